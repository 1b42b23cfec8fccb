/*
 * Edits a single time value by handing sProperty to an embedded ctrlBACnetTime on load and reading
 * the control's PropertyString back when OK is clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetTime.
	/// </summary>
	public class frmBACnetTime : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.ComponentModel.Container components;
		private ctrlBACnetTime ctrlValue;

		protected override bool ScanPropertyString()
		{
			// Empty or "---" input normalises sProperty to "" and leaves the control at the value
			// set in InitializeComponent.
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			ctrlValue.PropertyString = sProperty;

			return true;
		}

		protected override bool BuildPropertyString ()
		{
			// A null sProperty returns false and stays null; otherwise the control's string
			// replaces it.
			if (sProperty == null)return false;
			sProperty = ctrlValue.PropertyString;
			return true;
		}


		public frmBACnetTime(DTTextCtrl textctrl) : base (textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ToFlatStyle(Controls);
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
			this.ctrlValue = new DrataVan.ctrlBACnetTime();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(200, 128);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(120, 128);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 112);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(272, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// ctrlValue
			// 
			this.ctrlValue.Location = new System.Drawing.Point(8, 8);
			this.ctrlValue.Name = "ctrlValue";
			this.ctrlValue.PropertyString = "(?:?:?.?)";
			this.ctrlValue.Size = new System.Drawing.Size(264, 96);
			this.ctrlValue.TabIndex = 0;
			// 
			// frmBACnetTime
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(290, 159);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ctrlValue,
																		  this.bu_Cancel,
																		  this.bu_OK,
																		  this.pa_Seperator_001});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetTime";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Time";
			this.Load += new System.EventHandler(this.frmBACnetTime_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmBACnetTime_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions are swallowed so the dialog still opens, showing the control's
				// current value.
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			// Set only after BuildPropertyString, so a caller seeing OK can read the rebuilt
			// string.
			this.DialogResult = DialogResult.OK;
		}
	}
}
