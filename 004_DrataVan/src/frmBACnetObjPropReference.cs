/*
 * A dialog that hosts a ctrlBACnetObjPropReference and moves the sProperty string into that
 * control on load and back out on OK. The form does no parsing of its own. ScanPropertyString only
 * turns null, empty or "---" into an empty string, and the control receives the value through its
 * PropertyString.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetObjPropReference.
	/// </summary>
	public class frmBACnetObjPropReference : DatatypeBaseForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ctrlBACnetObjPropReference	ctrlObjPropReference;

		public frmBACnetObjPropReference(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Switch to Flat style
			//
			ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.ctrlObjPropReference = new DrataVan.ctrlBACnetObjPropReference();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 168);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(296, 4);
			this.pa_Seperator_001.TabIndex = 19;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(224, 184);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(144, 184);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// ctrlObjPropReference
			// 
			this.ctrlObjPropReference.Location = new System.Drawing.Point(16, 16);
			this.ctrlObjPropReference.Name = "ctrlObjPropReference";
			this.ctrlObjPropReference.PropertyString = null;
			this.ctrlObjPropReference.Size = new System.Drawing.Size(288, 144);
			this.ctrlObjPropReference.TabIndex = 24;
			// 
			// frmBACnetObjPropReference
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(314, 215);
			this.Controls.Add(this.ctrlObjPropReference);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetObjPropReference";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetObjectPropertyReference";
			this.Load += new System.EventHandler(this.frmBACnetStatusFlags_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Null, empty or "---" becomes ""; any other value is returned unchanged and handed to the
		/// control afterwards.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			// クリア入力
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			return true;
		}


		protected override bool BuildPropertyString()
		{
			// クリア入力
			if (sProperty == null)
			{
				return false;
			}
			// The result is whatever the control reports. A null sProperty returns false without
			// reading the control.
			sProperty = ctrlObjPropReference.PropertyString;
			return true;
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// Create a new `sProperty' string
			BuildPropertyString();
			// The return value of BuildPropertyString is ignored.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// This handler is wired to this form's Load event in InitializeComponent.
		/// </summary>
		private void frmBACnetStatusFlags_Load(object sender, System.EventArgs e)
		{
			// Parse `sOldProperty' and fill the fields
			try
			{
				ScanPropertyString();
			}
			catch
			{
			}
			// This runs after the scan even if it threw, so the control always gets the current
			// sProperty.
			ctrlObjPropReference.PropertyString = sProperty;
		}
	}
}
