using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ElveRo.BravoDor;

namespace ElveRo.SFtpCli
{
	internal enum SelectWhat { FILES_ONLY, DIRS_ONLY }

	/// <summary>
	/// Browses the PCD's file system over FTP, with the settings' user and password. Picks a file
	/// (FILES_ONLY) or a directory (DIRS_ONLY), and makes directories, renames and deletes entries.
	/// </summary>
	internal class SelectPcdFile : Form
	{
		// One line of a Unix-style directory listing: type, ..., size, date (3 parts), name
		private static readonly Regex m_listLine = new Regex(@"^([d-])\S*\s+\S+\s+\S+\s+\S+\s+(\d+)\s+\S+\s+\S+\s+\S+\s(.+)$");

		private readonly SelectWhat m_what;
		private readonly CFtpCli m_cli = new CFtpCli();
		private bool m_status;
		private string m_url;

		private ListView lvEntries = new ListView();
		private TextBox tbName = new TextBox();
		private Label lblPath = new Label();
		private Label lblStatus = new Label();

		public SelectPcdFile(string url, SelectWhat what)
		{
			m_what = what;
			m_cli.User = Program.Settings.User;
			m_cli.Password = Program.Settings.Password;
			m_cli.FtpResult += delegate(bool status, string data, uint tag) { m_status = status; };
			InitializeComponent();
			ShowDirectory(url);
		}

		private void InitializeComponent()
		{
			Text = m_what == SelectWhat.DIRS_ONLY ? "Select a PCD directory" : "Select a PCD file";
			Size = new Size(520, 420);
			StartPosition = FormStartPosition.CenterParent;
			lvEntries.View = View.Details;
			lvEntries.Dock = DockStyle.Fill;
			lvEntries.FullRowSelect = true;
			lvEntries.MultiSelect = false;
			lvEntries.HideSelection = false;
			lvEntries.Columns.Add("Name", 300);
			lvEntries.Columns.Add("Size", 100);
			lvEntries.DoubleClick += lvEntries_DoubleClick;
			lblPath.Dock = DockStyle.Top;
			lblStatus.Dock = DockStyle.Bottom;
			tbName.Width = 150;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 64;
			buttons.Controls.Add(NewButton("Up", delegate { bool b; string s = Divers.GetPcdParentDirectory(m_url, out b); if (b) ShowDirectory(s); }));
			buttons.Controls.Add(tbName);
			buttons.Controls.Add(NewButton("New folder", delegate { MakeDirectory(tbName.Text); }));
			buttons.Controls.Add(NewButton("Rename", delegate { if (Selected != null) Rename(Selected.Text, tbName.Text); }));
			buttons.Controls.Add(NewButton("Delete", delegate { if (Selected != null) Delete(Selected.Text); }));
			// FILES_ONLY takes no directory: OK with one selected leaves the browser open.
			Button ok = NewButton("OK", delegate { if (m_what == SelectWhat.DIRS_ONLY || Selected == null || !(bool)Selected.Tag) DialogResult = DialogResult.OK; });
			Button cancel = NewButton("Cancel", delegate { });
			cancel.DialogResult = DialogResult.Cancel;
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(lvEntries);
			Controls.Add(lblPath);
			Controls.Add(buttons);
			Controls.Add(lblStatus);
		}

		private static Button NewButton(string text, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Click += click;
			return b;
		}

		/// <summary>
		/// Full URL of the chosen file, or of the chosen directory (the one shown when none is
		/// selected); it starts with the URL the browser was opened on.
		/// </summary>
		public string SelectedPathName
		{
			get
			{
				ListViewItem item = Selected;
				if (m_what == SelectWhat.FILES_ONLY)
					return item == null ? String.Empty : m_url + item.Text;
				bool isComponent;
				Divers.GetPcdParentDirectory(m_url, out isComponent);
				string dir = isComponent ? m_url.TrimEnd('/') : m_url;
				return item == null ? dir : m_url + item.Text;
			}
		}

		private ListViewItem Selected
		{
			get { return lvEntries.SelectedItems.Count > 0 ? lvEntries.SelectedItems[0] : null; }
		}

		/// <summary>
		/// Lists the directory url; directories first. DIRS_ONLY shows no files.
		/// </summary>
		internal void ShowDirectory(string url)
		{
			m_url = url.EndsWith("/") ? url : url + "/";
			lblPath.Text = m_url;
			string list = m_cli.List(m_url);
			lvEntries.BeginUpdate();
			lvEntries.Items.Clear();
			List<ListViewItem> files = new List<ListViewItem>();
			foreach (string line in list.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Match m = m_listLine.Match(line);
				if (!m.Success || m.Groups[3].Value == "." || m.Groups[3].Value == "..")
					continue;
				bool isDir = m.Groups[1].Value == "d";
				ListViewItem item = new ListViewItem(new string[] { m.Groups[3].Value, isDir ? "<DIR>" : m.Groups[2].Value });
				item.Tag = isDir;
				if (isDir)
					lvEntries.Items.Add(item);
				else if (m_what == SelectWhat.FILES_ONLY)
					files.Add(item);
			}
			lvEntries.Items.AddRange(files.ToArray());
			lvEntries.EndUpdate();
			lblStatus.Text = m_status ? String.Empty : m_cli.LastError;
		}

		// The library gives no error for a directory that exists or one at the top level, so
		// a failure says only that the folder was not made.
		internal bool MakeDirectory(string name)
		{
			if (Done(m_cli.MakePcdDirectory(m_url + name + "/")))
				return true;
			lblStatus.Text = "The folder " + name + " was not made.";
			return false;
		}

		internal bool Rename(string name, string newName)
		{
			if (newName.Length == 0)
			{
				lblStatus.Text = "Type the new name first.";
				return false;
			}
			return Done(m_cli.RenamePcdFile(m_url + name, newName));
		}

		internal bool Delete(string name)
		{
			ListViewItem item = Find(name);
			bool isDir = item != null && (bool)item.Tag;
			return Done(isDir ? m_cli.RemovePcdDirectory(m_url + name + "/") : m_cli.DeletePcdFile(m_url + name));
		}

		internal ListViewItem Find(string name)
		{
			foreach (ListViewItem item in lvEntries.Items)
				if (item.Text == name)
					return item;
			return null;
		}

		// Lists the directory again after a change, and shows the error of a failed one.
		private bool Done(bool status)
		{
			string error = m_cli.LastError;
			ShowDirectory(m_url);
			if (!status)
				lblStatus.Text = error;
			return status;
		}

		private void lvEntries_DoubleClick(object sender, EventArgs e)
		{
			if (Selected == null)
				return;
			if ((bool)Selected.Tag)
				ShowDirectory(m_url + Selected.Text);
			else
				DialogResult = DialogResult.OK;
		}
	}
}
