/*
 * Modal picker for a server device. The caller fills sEntries before showing the dialog. Load adds
 * the entries after the fixed "none" item, and OK stores the choice in nResult and bPreset for the
 * caller to read. With no control box and no cancel button, OK is the only button that closes the
 * dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmEDEDeviceChoice.
	/// </summary>
	public class frmEDEDeviceChoice : CallHelpForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		public System.Windows.Forms.ComboBox cb_Device;
		private System.Windows.Forms.Button bu_OK;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Position among the non-empty entries that were added, or -1 when "none" is chosen.
		/// </summary>
		public int nResult;
		public bool bPreset;
		private System.Windows.Forms.CheckBox cbPreset;
		/// <summary>
		/// Read only in Load, so it must be set before the form is first shown. Empty strings are
		/// skipped, which means nResult counts only the entries that were added.
		/// </summary>
		public string[] sEntries;

		public frmEDEDeviceChoice()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            SystemTools.ToFlatStyle(Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cb_Device = new System.Windows.Forms.ComboBox();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cbPreset = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// cb_Device
			// 
			this.cb_Device.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Device.Items.AddRange(new object[] {
														  "none"});
			this.cb_Device.Location = new System.Drawing.Point(16, 16);
			this.cb_Device.Name = "cb_Device";
			this.cb_Device.Size = new System.Drawing.Size(256, 21);
			this.cb_Device.TabIndex = 0;
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 80);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(264, 4);
			this.pa_Seperator_001.TabIndex = 8;
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(192, 96);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 16;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cbPreset
			// 
			this.cbPreset.Location = new System.Drawing.Point(16, 48);
			this.cbPreset.Name = "cbPreset";
			this.cbPreset.Size = new System.Drawing.Size(224, 24);
			this.cbPreset.TabIndex = 17;
			this.cbPreset.Text = "Use Presets";
			// 
			// frmEDEDeviceChoice
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 127);
			this.ControlBox = false;
			this.Controls.Add(this.cbPreset);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.cb_Device);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEDEDeviceChoice";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose Server Device";
			this.Load += new System.EventHandler(this.frmEDEDeviceChoice_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void bu_OK_Click(object sender, EventArgs e) {
			// "none" sits at index 0, so the shift maps it to -1. With sEntries {"A","","B"},
			// picking B gives index 2 minus 1, which is 1, not B's position in sEntries.
			nResult = cb_Device.SelectedIndex - 1;
			bPreset = cbPreset.Checked;
			DialogResult = DialogResult.OK;
		}

		private void frmEDEDeviceChoice_Load(object sender, System.EventArgs e) {
			if (sEntries != null)
				foreach (string s in sEntries)
					if (s != "")
						cb_Device.Items.Add(s);

			// The dialog always opens on "none" with presets off.
			cb_Device.SelectedIndex = 0;
			cbPreset.Checked = false;
		}
    }
}
