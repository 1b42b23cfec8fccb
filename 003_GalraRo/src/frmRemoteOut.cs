/*
 * Dialog asking for a network number (0 to 65535), a phone number and a masked password, exposed
 * as public fields. OK returns DialogResult.OK, while Cancel or Escape returns Cancel.
 */
using System;
using GalraRo;
using System.Drawing;
using System.Windows.Forms;
using DrataVan.ExtendedComponents;

namespace GalraRo
{
	public class frmRemoteOut : CallHelpForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Label la_Static_002;
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.Label la_Static_003;

		public System.Windows.Forms.TextBox tb_Pwd;
		public System.Windows.Forms.TextBox tb_RemoteNo;
		public DrataVan.ExtendedComponents.ExtNumericUpDown ud_NetNo;
		
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public frmRemoteOut()
		{
			InitializeComponent();
			// Flat Style
			SystemTools.ToFlatStyle(Controls);
		}
		    
		protected override void Dispose( bool disposing )
    {
			if( disposing && (components != null) ) components.Dispose();
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.tb_RemoteNo = new System.Windows.Forms.TextBox();
			this.la_Static_002 = new System.Windows.Forms.Label();
			this.tb_Pwd = new System.Windows.Forms.TextBox();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.la_Static_003 = new System.Windows.Forms.Label();
			this.ud_NetNo = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.ud_NetNo)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(205, 120);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(125, 120);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(13, 104);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(264, 4);
			this.pa_Seperator_001.TabIndex = 21;
			// 
			// tb_RemoteNo
			// 
			this.tb_RemoteNo.Location = new System.Drawing.Point(96, 40);
			this.tb_RemoteNo.Name = "tb_RemoteNo";
			this.tb_RemoteNo.Size = new System.Drawing.Size(184, 20);
			this.tb_RemoteNo.TabIndex = 28;
			// 
			// la_Static_002
			// 
			this.la_Static_002.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_002.Location = new System.Drawing.Point(8, 40);
			this.la_Static_002.Name = "la_Static_002";
			this.la_Static_002.Size = new System.Drawing.Size(80, 23);
			this.la_Static_002.TabIndex = 27;
			this.la_Static_002.Text = "PhoneNo:";
			this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tb_Pwd
			// 
			this.tb_Pwd.Location = new System.Drawing.Point(96, 72);
			this.tb_Pwd.Name = "tb_Pwd";
			this.tb_Pwd.PasswordChar = '*';
			this.tb_Pwd.Size = new System.Drawing.Size(184, 20);
			this.tb_Pwd.TabIndex = 26;
			this.tb_Pwd.TextChanged += new System.EventHandler(this.tb_Pwd_TextChanged);
			// 
			// la_Static_001
			// 
			this.la_Static_001.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_001.Location = new System.Drawing.Point(8, 72);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(80, 23);
			this.la_Static_001.TabIndex = 25;
			this.la_Static_001.Text = "Password:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_001.Click += new System.EventHandler(this.la_Static_001_Click);
			// 
			// la_Static_003
			// 
			this.la_Static_003.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_003.Location = new System.Drawing.Point(8, 8);
			this.la_Static_003.Name = "la_Static_003";
			this.la_Static_003.Size = new System.Drawing.Size(136, 23);
			this.la_Static_003.TabIndex = 29;
			this.la_Static_003.Text = "NetworkNo:";
			this.la_Static_003.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ud_NetNo
			// 
			this.ud_NetNo.Location = new System.Drawing.Point(192, 8);
			this.ud_NetNo.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.ud_NetNo.Name = "ud_NetNo";
			this.ud_NetNo.Size = new System.Drawing.Size(88, 20);
			this.ud_NetNo.TabIndex = 30;
			// 
			// frmRemoteOut
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(290, 151);
			this.Controls.Add(this.ud_NetNo);
			this.Controls.Add(this.la_Static_003);
			this.Controls.Add(this.tb_RemoteNo);
			this.Controls.Add(this.tb_Pwd);
			this.Controls.Add(this.la_Static_002);
			this.Controls.Add(this.la_Static_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRemoteOut";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remote Out";
			((System.ComponentModel.ISupportInitialize)(this.ud_NetNo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void tb_Pwd_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		#endregion

		private void la_Static_001_Click(object sender, System.EventArgs e)
		{
		
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// bu_OK has no DialogResult of its own, so this handler sets it, which closes the
			// modal form.
			this.DialogResult = DialogResult.OK;
		}



	}
}
