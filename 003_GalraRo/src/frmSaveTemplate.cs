/*
 * Asks for a preset name. On OK it ensures the name ends in ".bnv" and hands objToSave to the
 * config object for saving. The dialog closes with OK only when that save reports success;
 * otherwise it stays open for another name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmSaveTemplate.
	/// </summary>
	public class frmSaveTemplate : CallHelpForm
	{
		public System.Windows.Forms.TextBox tb_Name;
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		public System.Windows.Forms.ComboBox cb_Type;

		// Link to config object
		private PCD3Config config;
		/// <summary>
		/// Set by the caller before the dialog is shown, and passed to the save call unchanged.
		/// </summary>
		public object objToSave;

		private System.ComponentModel.Container components = null;

		public frmSaveTemplate(PCD3Config conf)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SystemTools.ToFlatStyle(this.Controls);

			// Kept for the OK handler, which performs the actual save.
			config = conf;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tb_Name = new System.Windows.Forms.TextBox();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cb_Type = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// tb_Name
			// 
			this.tb_Name.Location = new System.Drawing.Point(64, 16);
			this.tb_Name.MaxLength = 255;
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(248, 20);
			this.tb_Name.TabIndex = 0;
			this.tb_Name.Text = "Default.bnv";
			// 
			// la_Static_001
			// 
			this.la_Static_001.Location = new System.Drawing.Point(8, 16);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(48, 20);
			this.la_Static_001.TabIndex = 1;
			this.la_Static_001.Text = "Name:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 48);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(304, 4);
			this.pa_Seperator_001.TabIndex = 10;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(240, 64);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 9;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(160, 64);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 8;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cb_Type
			// 
			this.cb_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Type.Items.AddRange(new object[] {
														 "Server",
														 "Project"});
			this.cb_Type.Location = new System.Drawing.Point(64, 16);
			this.cb_Type.Name = "cb_Type";
			this.cb_Type.Size = new System.Drawing.Size(72, 21);
			this.cb_Type.TabIndex = 11;
			this.cb_Type.Visible = false;
			// 
			// frmSaveTemplate
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(322, 98);
			this.Controls.Add(this.cb_Type);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.la_Static_001);
			this.Controls.Add(this.tb_Name);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSaveTemplate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter a unique Presetname";
			this.ResumeLayout(false);

		}
		#endregion

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The check uses the trimmed text, so " test " is saved as "test.bnv".
			if (!tb_Name.Text.Trim().EndsWith(".bnv"))
				tb_Name.Text = tb_Name.Text.Trim() + ".bnv";

			// cb_Type is hidden and starts with no selection (index -1), so the flag is true only
			// if the caller selects index 0, "Server". If the save fails, no result is set and the
			// dialog stays open.
			if (config.SavePresetFile(this, objToSave, tb_Name.Text, cb_Type.SelectedIndex == 0))
				DialogResult = DialogResult.OK;
		}

	}
}
