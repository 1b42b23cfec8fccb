/*
 * Dialog that lets the user switch the shared PCD3Config between simple and expert mode. Load
 * copies the inverse of SimpleMode into the expert checkbox, and OK writes the checkbox back.
 * Switching from simple to expert needs a Yes in a warning box before anything is saved. Cancel
 * closes through the designer-set DialogResult and leaves the config untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmConfGeneral.
	/// </summary>
	public class frmConfGeneral : CallHelpForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.CheckBox cb_HexValues;
		/// <summary>
		/// Config object given to the constructor and edited in place: Load reads SimpleMode from
		/// it and bu_OK_Click writes it.
		/// </summary>
		PCD3Config pcd3Config;
		private System.Windows.Forms.CheckBox cb_ExpertMode;

		private System.ComponentModel.Container components = null;

		public frmConfGeneral(PCD3Config cg)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            SystemTools.ToFlatStyle(Controls);
			pcd3Config = cg;
			// sHelpKey is assigned here but not declared in this class, so it belongs to the base
			// form; its value comes from the config's text table.
			sHelpKey = cg.Texts[TextCtrl.TextId.HELPKEY_CONF_GENERAL];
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
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cb_ExpertMode = new System.Windows.Forms.CheckBox();
			this.cb_HexValues = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 64);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(248, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(184, 80);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(104, 80);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cb_ExpertMode
			// 
			this.cb_ExpertMode.Location = new System.Drawing.Point(8, 8);
			this.cb_ExpertMode.Name = "cb_ExpertMode";
			this.cb_ExpertMode.Size = new System.Drawing.Size(248, 24);
			this.cb_ExpertMode.TabIndex = 26;
			this.cb_ExpertMode.Text = "activate \"Expert User Mode\"";
			// 
			// cb_HexValues
			// 
			this.cb_HexValues.Location = new System.Drawing.Point(8, 32);
			this.cb_HexValues.Name = "cb_HexValues";
			this.cb_HexValues.Size = new System.Drawing.Size(248, 24);
			this.cb_HexValues.TabIndex = 27;
			this.cb_HexValues.Text = "show Port Address in HEX (0xBAC0)";
			// 
			// frmConfGeneral
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(266, 111);
			this.Controls.Add(this.cb_HexValues);
			this.Controls.Add(this.cb_ExpertMode);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfGeneral";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.frmConfGeneral_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void bu_OK_Click(object sender, System.EventArgs e) {
			// Only the simple-to-expert change asks first. If the user answers No, DialogResult
			// stays unset, so the dialog remains open with nothing saved.
			if (cb_ExpertMode.Checked && pcd3Config.SimpleMode) {
				if (MessageBox.Show(this, pcd3Config.Texts.GetText(TextCtrl.TextId.WARN_EXPERT_MODE),
					pcd3Config.Texts.GetText(TextCtrl.TextId.WARNING_HEAD),
					MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes) {
						pcd3Config.SimpleMode = !cb_ExpertMode.Checked;
						this.DialogResult = DialogResult.OK;
				}
			} else {
				// Covers unchecking and leaving expert mode unchanged. For example, unchecking
				// while in expert mode sets SimpleMode to true and closes the dialog.
				pcd3Config.SimpleMode = !cb_ExpertMode.Checked;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void frmConfGeneral_Load(object sender, System.EventArgs e) {
			// The checkbox shows the inverse of SimpleMode. The hex checkbox is hidden on every
			// load, so the user cannot change it.
			cb_ExpertMode.Checked = !pcd3Config.SimpleMode;
			cb_HexValues.Hide();
		}
	}
}
