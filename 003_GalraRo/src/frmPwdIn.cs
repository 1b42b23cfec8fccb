/*
 * Modal password prompt with a masked password box and a hidden identification box; OK or Enter
 * closes it with DialogResult.OK, Cancel or Escape with DialogResult.Cancel, and callers then read
 * the public text boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Summary description for frmPwdIn.
	/// </summary>
	public class frmPwdIn : CallHelpForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Label la_Static_001;
		/// <summary>
		/// Public so the caller can read the typed password once the dialog returns.
		/// </summary>
		public System.Windows.Forms.TextBox tb_Pwd;
		/// <summary>
		/// Hidden, like its label, from the designer on; a caller must make both visible to use it.
		/// </summary>
		public System.Windows.Forms.TextBox tb_Ident;
		private System.Windows.Forms.Label la_Static_002;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPwdIn()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Called after InitializeComponent so the control collection it receives is already
			// filled.
			SystemTools.ToFlatStyle( this.Controls );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.tb_Pwd = new System.Windows.Forms.TextBox();
			this.tb_Ident = new System.Windows.Forms.TextBox();
			this.la_Static_002 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(200, 66);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 20;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.bu_OK.Location = new System.Drawing.Point(120, 66);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 19;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 50);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(264, 4);
			this.pa_Seperator_001.TabIndex = 18;
			// 
			// la_Static_001
			// 
			this.la_Static_001.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_001.Location = new System.Drawing.Point(8, 8);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(80, 23);
			this.la_Static_001.TabIndex = 21;
			this.la_Static_001.Text = "Password:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tb_Pwd
			// 
			this.tb_Pwd.Location = new System.Drawing.Point(96, 8);
			this.tb_Pwd.Name = "tb_Pwd";
			this.tb_Pwd.PasswordChar = '*';
			this.tb_Pwd.Size = new System.Drawing.Size(176, 20);
			this.tb_Pwd.TabIndex = 22;
			// 
			// tb_Ident
			// 
			this.tb_Ident.Location = new System.Drawing.Point(96, 40);
			this.tb_Ident.Name = "tb_Ident";
			this.tb_Ident.Size = new System.Drawing.Size(176, 20);
			this.tb_Ident.TabIndex = 24;
			this.tb_Ident.Visible = false;
			// 
			// la_Static_002
			// 
			this.la_Static_002.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_002.Location = new System.Drawing.Point(8, 40);
			this.la_Static_002.Name = "la_Static_002";
			this.la_Static_002.Size = new System.Drawing.Size(80, 23);
			this.la_Static_002.TabIndex = 23;
			this.la_Static_002.Text = "Identification:";
			this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_002.Visible = false;
			// 
			// frmPwdIn
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(280, 99);
			this.Controls.Add(this.tb_Ident);
			this.Controls.Add(this.la_Static_002);
			this.Controls.Add(this.tb_Pwd);
			this.Controls.Add(this.la_Static_001);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPwdIn";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Password";
			this.Load += new System.EventHandler(this.frmPwdIn_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The OK button has no DialogResult of its own, unlike Cancel, so setting it here is
			// what closes the modal dialog.
			DialogResult = DialogResult.OK;
		}

		private void frmPwdIn_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
