using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ElveRo.BravoDor;
using ElveRo.SFtpCli.Params;

namespace ElveRo.SFtpCli
{
	/// <summary>
	/// Main window: the settings in a property grid, through the view that fits the mode, and the
	/// buttons that copy the file between the PC and the PCD ("Download" is PC to PCD, "Upload" is
	/// PCD to PC) or explore the PCD.
	/// </summary>
	internal class Form1 : Form
	{
		private readonly ProgramParams m_params = Program.Settings;
		private bool m_running;

		private PropertyGrid propertyGrid = new PropertyGrid();
		private ProgressBar progressBar = new ProgressBar();
		private Label lblStatus = new Label();
		private Button btnDownload, btnUpload, btnExplore, btnCancel;

		public Form1()
		{
			m_params.Load(Program.DefaultSettingsFile);
			InitializeComponent();
			if (m_params.Expert)
				propertyGrid.SelectedObject = new Prop_ftp(m_params);
			else if (m_params.isActionDownload)
				propertyGrid.SelectedObject = new Prop_ftp_Dnld(m_params);
			else if (m_params.isActionUpload)
				propertyGrid.SelectedObject = new Prop_ftp_Upld(m_params);
			else if (m_params.isActionExplore)
				propertyGrid.SelectedObject = new Prop_ftp_Expl(m_params);
			else
				propertyGrid.SelectedObject = new Prop_ftp(m_params);
			btnDownload.Visible = m_params.Expert || m_params.isActionDownload;
			btnUpload.Visible = m_params.Expert || m_params.isActionUpload;
			btnExplore.Visible = m_params.Expert || m_params.isActionExplore;
			m_params.TitleText = "SFtp - " + (m_params.Expert ? "Expert" : m_params.Action) + " - " + Path.GetFileName(Program.DefaultSettingsFile);
			Text = m_params.TitleText;
		}

		private void InitializeComponent()
		{
			Size = new Size(540, 520);
			propertyGrid.Dock = DockStyle.Fill;
			progressBar.Dock = DockStyle.Bottom;
			lblStatus.Dock = DockStyle.Bottom;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 64;
			btnDownload = NewButton(buttons, "Download", delegate { Download(); });
			btnUpload = NewButton(buttons, "Upload", delegate { Upload(); });
			btnExplore = NewButton(buttons, "Explore", delegate { Explore(); });
			NewButton(buttons, "Save", delegate { m_params.Save(Program.DefaultSettingsFile); });
			NewButton(buttons, "Help", delegate { Help.ShowHelp(this, Path.Combine(Application.StartupPath, m_params.HelpFilename.Replace("_xx.", "_" + m_params.Language + "."))); });
			btnCancel = NewButton(buttons, "Close", btnCancel_Click);
			Controls.Add(propertyGrid);
			Controls.Add(lblStatus);
			Controls.Add(progressBar);
			Controls.Add(buttons);
		}

		private static Button NewButton(Control parent, string text, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Click += click;
			parent.Controls.Add(b);
			return b;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (!m_params.Autostart)
				return;
			if (m_params.isActionDownload)
				Download();
			else if (m_params.isActionUpload)
				Upload();
			else if (m_params.isActionExplore)
				Explore();
		}

		/// <summary>
		/// The PC file; an empty PC file name takes the PCD file's.
		/// </summary>
		internal string PcPathName
		{
			get { return Path.Combine(m_params.PcDirname, String.IsNullOrEmpty(m_params.PcFilename) ? m_params.PcdFilename : m_params.PcFilename); }
		}

		/// <summary>
		/// The PCD file's URL; an empty PCD file name takes the PC file's.
		/// </summary>
		internal string PcdUrl
		{
			get { return m_params.FtpBaseUrl + Divers.PcdJoin(m_params.PcdDirname, String.IsNullOrEmpty(m_params.PcdFilename) ? m_params.PcFilename : m_params.PcdFilename); }
		}

		internal void Download()
		{
			Run(delegate(CFtpCli cli) { return cli.CopyToPcd(PcPathName, PcdUrl); });
		}

		internal void Upload()
		{
			Run(delegate(CFtpCli cli) { return cli.CopyFromPcd(PcdUrl, PcPathName); });
		}

		internal void Explore()
		{
			using (SelectPcdFile wnd = new SelectPcdFile(m_params.FtpBaseUrl, SelectWhat.FILES_ONLY))
			{
				wnd.ShowDialog(this);
			}
		}

		/// <summary>
		/// Runs the transfer in the background, with progress and cancel.
		/// Silent, or an automatic close, closes the window when it ends.
		/// </summary>
		private void Run(Func<CFtpCli, bool> job)
		{
			Program.Cancel = false;
			SetRunning(true);
			CFtpCli cli = new CFtpCli();
			cli.User = m_params.User;
			cli.Password = m_params.Password;
			cli.NotificationType = Notification.CALLBACK;
			// The transfer runs on a thread of its own; progress and the end are handed to the window's
			// thread, whatever synchronization context the caller has.
			cli.FtpProgress += delegate(string from, string to, uint total, uint current, ProgressOp op, uint tag)
			{
				int percent = total > 0 ? (int)(100L * current / total) : 0;
				BeginInvoke(new MethodInvoker(delegate { progressBar.Value = Math.Min(percent, 100); }));
				return (int)(Program.Cancel ? NotificationAnswer.IDCANCEL : NotificationAnswer.IDOK);
			};
			Thread worker = new Thread(delegate()
			{
				bool ok = false;
				string error = null;
				try { ok = job(cli); }
				catch (Exception exc) { error = exc.Message; }
				BeginInvoke(new MethodInvoker(delegate
				{
					if (error == null)
						error = Program.Cancel ? "Cancelled" : cli.LastError;
					SetRunning(false);
					lblStatus.Text = ok ? "Done" : error;
					Program.Trace?.TraceTrace("Transfer {0}: {1}\n", ok ? "done" : "failed", lblStatus.Text);
					if (m_params.Silent || (ok && m_params.isAutoclose))
						Close();
					else if (!ok)
						MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}));
			});
			worker.IsBackground = true;
			worker.Start();
		}

		private void SetRunning(bool running)
		{
			m_running = running;
			btnDownload.Enabled = btnUpload.Enabled = btnExplore.Enabled = !running;
			btnCancel.Text = running ? "Cancel" : "Close";
			progressBar.Value = 0;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (m_running)
				Program.Cancel = true;
			else
				Close();
		}
	}
}
