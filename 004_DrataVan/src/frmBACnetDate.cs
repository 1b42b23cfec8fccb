/*
 * Dialog that edits a single date property string by handing it to a ctrlBACnetDate control and
 * reading it back. Load pushes sProperty into the control, and OK copies the control's
 * PropertyString into sProperty for GetPropertyString.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetDate.
	/// </summary>
	public class frmBACnetDate : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private DrataVan.ctrlBACnetDate ctrlValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override bool ScanPropertyString()
		{
			// Null, empty and "---" all reach the control as "". Any other text is passed on
			// unparsed.
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
			}
			ctrlValue.PropertyString = sProperty;
			return true;
		}

		/// <summary>
		/// This Function builds the property string from the data fields
		/// </summary>
		/// <returns></returns>
		protected override bool BuildPropertyString()
		{
			// falls kein Inhalt gesetzt, dann Fehler
			if (sProperty == null)
				return false;
			// The control's string replaces sProperty unchanged.
			sProperty = ctrlValue.PropertyString;
			return true;
		}

		public frmBACnetDate(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
            ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.ctrlValue = new DrataVan.ctrlBACnetDate();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(232, 88);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			this.bu_Cancel.Click += new System.EventHandler(this.bu_Cancel_Click);
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(152, 88);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 72);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(304, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// ctrlValue
			// 
			this.ctrlValue.Location = new System.Drawing.Point(8, 8);
			this.ctrlValue.Name = "ctrlValue";
			this.ctrlValue.PropertyString = "(?,?-?-?)";
			this.ctrlValue.Size = new System.Drawing.Size(296, 64);
			this.ctrlValue.TabIndex = 25;
			// 
			// frmBACnetDate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(314, 119);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ctrlValue,
																		  this.bu_Cancel,
																		  this.bu_OK,
																		  this.pa_Seperator_001});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetDate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Date";
			this.Load += new System.EventHandler(this.frmBACnetDate_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmBACnetDate_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from the control while it parses is swallowed here, so the form
				// still opens.
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The control's value is copied into sProperty first, so it is already stored when the
			// dialog reports OK.
			BuildPropertyString();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void bu_Cancel_Click(object sender, System.EventArgs e)
		{
		}
	}
}
