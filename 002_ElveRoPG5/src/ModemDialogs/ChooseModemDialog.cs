/*
 * Lists the modems read from the modem ini file, preselects the one matching ModemName (ignoring
 * case) and hands back the selected name when OK is clicked. Add and Edit open EditModemDialog,
 * update the list item and write that modem to the file at once through SaveModem, so these
 * changes persist even if the dialog is then cancelled. ReadOnly must be set before the form
 * loads, because Load uses it to disable OK, Add and Edit.
 */
using System;
using System.Windows.Forms;

namespace ElveRo.PG5.ModemDialogs
{
	/// <summary>
	/// Dialog box to choose a modem from the PCDModem.ini list, where modems are also added and
	/// edited (with EditModemDialog).
	/// </summary>
	public class ChooseModemDialog : System.Windows.Forms.Form
	{
		//-----------------------------------
		// Set before ShowDialog; ModemName holds the chosen modem after OK.

		public string ModemName = string.Empty;
		/// <summary>
		/// Read in Load to disable the buttons and again in buttonEdit_Click, which double-clicking
		/// a row also triggers.
		/// </summary>
		public bool ReadOnly;

		//-----------------------------------
		private System.Windows.Forms.ListView listViewModems;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnInit;
		private System.Windows.Forms.ColumnHeader columnReset;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		//-----------------------------------
		public ChooseModemDialog()
		{
			InitializeComponent();
		}

		//-----------------------------------
		private void ChooseModemDialog_Load(object sender, System.EventArgs e)
		{
			// The file is read again each time the dialog loads, so the list shows its current
			// contents.
			foreach (LanverexLib.PcdModemData modem in LanverexLib.ReadPcdModemFile(LanverexLib.GetPcdModemFilePath()))
			{
				ListViewItem item = listViewModems.Items.Add(modem.ModemName);
				item.SubItems.Add(modem.InitString);
				item.SubItems.Add(modem.ResetString);
				// Names are compared ignoring case, so "Modem A" preselects "MODEM A".
				if (String.Compare(modem.ModemName, ModemName, true) == 0)
				{
					item.Selected = true;
					item.EnsureVisible();
				}
			}

			// With OK disabled, only Cancel closes the dialog, and ModemName keeps its original
			// value.
			buttonOK.Enabled = !ReadOnly;
			buttonAdd.Enabled = !ReadOnly;
			buttonEdit.Enabled = !ReadOnly;
		}

		//-----------------------------------
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			EditModemDialog dialog = new EditModemDialog(true);
			dialog.ModemListView = listViewModems;
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			ListViewItem item = listViewModems.Items.Add(dialog.ModemName);
			item.SubItems.Add(dialog.InitString);
			item.SubItems.Add(dialog.ResetString);
			// The selection is cleared so the new item is the only selected one, which OK reads as
			// SelectedItems[0].
			listViewModems.SelectedItems.Clear();
			item.Selected = true;
			item.EnsureVisible();
			// A null old name means nothing is removed from the file; a new section is written
			// under the new name.
			SaveModem(null, item);
		}

		//-----------------------------------
		private void buttonEdit_Click(object sender, System.EventArgs e)
		{
			// The check is needed because double-clicking the list also calls this handler, and
			// double-click is not disabled by ReadOnly.
			if (ReadOnly || listViewModems.SelectedItems.Count == 0)
				return;

			ListViewItem item = listViewModems.SelectedItems[0];
			EditModemDialog dialog = new EditModemDialog(false);
			dialog.ModemListView = listViewModems;
			dialog.ModemName = item.Text;
			dialog.InitString = item.SubItems[1].Text;
			dialog.ResetString = item.SubItems[2].Text;
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			// The old name is kept before the item is overwritten so SaveModem can remove the old
			// section after a rename.
			string sOldName = item.Text;
			item.Text = dialog.ModemName;
			item.SubItems[1].Text = dialog.InitString;
			item.SubItems[2].Text = dialog.ResetString;
			SaveModem(sOldName, item);
		}

		//-----------------------------------
		/// <summary>
		/// Writes one modem into the PCDModem.ini file, in place of sOldName when it was renamed.
		/// </summary>
		private void SaveModem(string sOldName, ListViewItem item)
		{
			// Reads the whole file, changes only this modem's section and writes everything back,
			// so the other modems' sections are kept.
			string sPath = LanverexLib.GetPcdModemFilePath();
			IniFile ini = new IniFile();
			ini.Read(sPath);
			// The old section is removed only on a real rename; names that differ only in case
			// skip the removal.
			if (sOldName != null && String.Compare(sOldName, item.Text, true) != 0)
				ini.RemoveSection(sOldName);
			ini.SetEntryValue(item.Text, "Init", item.SubItems[1].Text);
			ini.SetEntryValue(item.Text, "Reset", item.SubItems[2].Text);
			ini.Write(sPath);
		}

		//-----------------------------------
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// With no modem selected the name stays as it was.
			if (listViewModems.SelectedItems.Count > 0)
				ModemName = listViewModems.SelectedItems[0].Text;
		}

		//-----------------------------------
		private void InitializeComponent()
		{
			this.listViewModems = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnInit = new System.Windows.Forms.ColumnHeader();
			this.columnReset = new System.Windows.Forms.ColumnHeader();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewModems
			// 
			this.listViewModems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName, this.columnInit, this.columnReset });
			this.listViewModems.FullRowSelect = true;
			this.listViewModems.HideSelection = false;
			this.listViewModems.Location = new System.Drawing.Point(12, 12);
			this.listViewModems.MultiSelect = false;
			this.listViewModems.Name = "listViewModems";
			this.listViewModems.Size = new System.Drawing.Size(460, 220);
			this.listViewModems.TabIndex = 0;
			this.listViewModems.View = System.Windows.Forms.View.Details;
			this.listViewModems.DoubleClick += new System.EventHandler(this.buttonEdit_Click);
			this.columnName.Text = "Modem";
			this.columnName.Width = 160;
			this.columnInit.Text = "Initialisation String";
			this.columnInit.Width = 180;
			this.columnReset.Text = "Reset String";
			this.columnReset.Width = 110;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(12, 244);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "&Add...";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(93, 244);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new System.Drawing.Size(75, 23);
			this.buttonEdit.TabIndex = 2;
			this.buttonEdit.Text = "&Edit...";
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(316, 244);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(397, 244);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// ChooseModemDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(484, 279);
			this.Controls.Add(this.listViewModems);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChooseModemDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Modems";
			this.Load += new System.EventHandler(this.ChooseModemDialog_Load);
			this.ResumeLayout(false);
		}
	}
}
