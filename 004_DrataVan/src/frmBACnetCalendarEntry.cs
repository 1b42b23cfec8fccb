/*
 * A modal dialog that shows one calendar-entry text in a ctrlBACnetCalendarEntry and writes the
 * control's text back on OK. On Load the text held in sProperty goes to the control, and on OK it
 * is replaced by the control's text, so sProperty is the only state that goes in and comes out.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits one BACnetCalendarEntry of a calendar's date list; the text is the one the
	/// ctrlBACnetCalendarEntry reads and writes, such as "[0] ((?,01-05-2024))".
	/// </summary>
	public class frmBACnetCalendarEntry : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private ctrlBACnetCalendarEntry ctrlCalendarEntry;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Empty or "---" keeps the control's defaults; other text goes to the control as it is.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			ctrlCalendarEntry.PropertyString = sProperty;
			return true;
		}

		protected override bool BuildPropertyString()
		{
			// A null text stays null, and the control's value is not read.
			if (sProperty == null)
				return false;
			sProperty = ctrlCalendarEntry.PropertyString;
			return true;
		}

		public frmBACnetCalendarEntry(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.ctrlCalendarEntry = new DrataVan.ctrlBACnetCalendarEntry();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(264, 240);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(184, 240);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 224);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(328, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// ctrlCalendarEntry
			// 
			this.ctrlCalendarEntry.Location = new System.Drawing.Point(8, 8);
			this.ctrlCalendarEntry.Name = "ctrlCalendarEntry";
			this.ctrlCalendarEntry.Size = new System.Drawing.Size(328, 208);
			this.ctrlCalendarEntry.TabIndex = 0;
			// 
			// frmBACnetCalendarEntry
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(346, 272);
			this.Controls.Add(this.ctrlCalendarEntry);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetCalendarEntry";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetCalendarEntry";
			this.Load += new System.EventHandler(this.frmBACnetCalendarEntry_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmBACnetCalendarEntry_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception while scanning is swallowed, so the dialog still opens.
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			// Set whether or not the build succeeded; for a modal dialog this also closes the
			// form.
			this.DialogResult = DialogResult.OK;
		}
	}
}
