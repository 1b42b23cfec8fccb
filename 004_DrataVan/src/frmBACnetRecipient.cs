/*
 * A dialog that wraps ctrlBACnetRecipient. On load, the sProperty string is handed to the control,
 * and on OK the control's string is read back into sProperty. The designer gives the control a
 * default PropertyString. That default stays in place when the input is null, empty or "---",
 * because ScanPropertyString then does not pass the value on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetRecipient : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.ComponentModel.Container components = null;
		private ctrlBACnetRecipient ctrlRecipient;

		protected override bool ScanPropertyString()
		{
			// Clear input
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			// Only non-empty input overwrites the control's designer default.
			ctrlRecipient.PropertyString	= sProperty;
			return true;
		}


		protected override bool BuildPropertyString()
		{
			// Clear input
			if (sProperty == null)
			{
				return false;
			}
			// A null sProperty returns false. Otherwise sProperty is replaced entirely by the
			// control's string.
			sProperty = ctrlRecipient.PropertyString;
			return true;
		}

		public frmBACnetRecipient(DTTextCtrl textctrl) : base(textctrl)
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
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.ctrlRecipient = new DrataVan.ctrlBACnetRecipient();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(263, 164);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(183, 164);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 148);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(335, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// ctrlRecipient
			// 
			this.ctrlRecipient.Location = new System.Drawing.Point(8, 8);
			this.ctrlRecipient.Name = "ctrlRecipient";
			this.ctrlRecipient.PropertyString = "([0] (device,0))";
			this.ctrlRecipient.Size = new System.Drawing.Size(347, 130);
			this.ctrlRecipient.TabIndex = 25;
			// 
			// frmBACnetRecipient
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(356, 195);
			this.Controls.Add(this.ctrlRecipient);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetRecipient";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetRecipient";
			this.Load += new System.EventHandler(this.frmBACnetRecipient_Load);
			this.ResumeLayout(false);

		}
		#endregion


		// Load the form
		private void frmBACnetRecipient_Load(object sender, System.EventArgs e)
		{
			// Parse `sOldProperty' and fill the fields
			try
			{
				// Exceptions from the control while it takes the string are ignored.
				ScanPropertyString();
			}
			catch
			{
			}
		}


		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// Create a new `sProperty' string
			BuildPropertyString();
			// The return value of BuildPropertyString is ignored.
			DialogResult = DialogResult.OK;
		}
	}
}
