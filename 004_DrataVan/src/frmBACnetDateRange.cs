/*
 * Edits a date range held as two bracketed date values, each shown in its own ctrlBACnetDate. On
 * Load, ScanPropertyString splits sProperty with ParseBrackets, giving the first part to the From
 * control and the first group of the rest to the To control. OK joins both controls' strings back
 * into sProperty through BuildPropertyString and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetDateRange : DrataVan.DatatypeBaseForm	{
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Both date controls start from the designer value "(?,?-?-?)" and keep it when the
		/// property string supplies nothing for them.
		/// </summary>
		private DrataVan.ctrlBACnetDate ctrlDateFrom;
		private DrataVan.ctrlBACnetDate ctrlDateTo;

		public frmBACnetDateRange(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			//
			// this form uses flat button style (define in base class)
			//
			ToFlatStyle(Controls);
		}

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
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.ctrlDateFrom = new DrataVan.ctrlBACnetDate();
			this.ctrlDateTo = new DrataVan.ctrlBACnetDate();
			this.SuspendLayout();
			// 
			// la_Static_001
			// 
			this.la_Static_001.Location = new System.Drawing.Point(144, 64);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(24, 24);
			this.la_Static_001.TabIndex = 1;
			this.la_Static_001.Text = "to";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(248, 176);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(168, 176);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 160);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(320, 4);
			this.pa_Seperator_001.TabIndex = 21;
			// 
			// ctrlDateFrom
			// 
			this.ctrlDateFrom.Location = new System.Drawing.Point(16, 0);
			this.ctrlDateFrom.Name = "ctrlDateFrom";
			this.ctrlDateFrom.PropertyString = "(?,?-?-?)";
			this.ctrlDateFrom.Size = new System.Drawing.Size(320, 64);
			this.ctrlDateFrom.TabIndex = 24;
			// 
			// ctrlDateTo
			// 
			this.ctrlDateTo.Location = new System.Drawing.Point(16, 88);
			this.ctrlDateTo.Name = "ctrlDateTo";
			this.ctrlDateTo.PropertyString = "(?,?-?-?)";
			this.ctrlDateTo.Size = new System.Drawing.Size(320, 56);
			this.ctrlDateTo.TabIndex = 25;
			// 
			// frmBACnetDateRange
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(338, 207);
			this.Controls.Add(this.ctrlDateTo);
			this.Controls.Add(this.ctrlDateFrom);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.la_Static_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetDateRange";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetDateRange";
			this.Load += new System.EventHandler(this.frmBACnetDateRange_Load);
			this.ResumeLayout(false);

		}
		#endregion

		// Load General Dialog Data and puts it into the Dialog elements
		protected override bool ScanPropertyString()
		{
			// Null, empty or "---" leave both controls at their defaults and sProperty empty.
			if ((sProperty==null) || (sProperty == "") || (sProperty == "---"))
			{
				sProperty = "";
				return true;
			}

			// Redundant brackets are removed first, and if nothing remains the value counts as
			// empty.
			sProperty = DeleteUnusedBrackets(sProperty);

			if ((sProperty==null) || (sProperty == ""))
			{
				sProperty="";
				return true;
			}

			string [] strParsed = ParseBrackets(sProperty);

			// parse first date control
			if ((strParsed!=null)&&(strParsed[0]!=null))
				ctrlDateFrom.PropertyString=strParsed[0];

			// try to parse second date control
			if ((strParsed!=null)&&(strParsed[1]!=null)) 
			{	
				// The remainder after the first group is parsed again, and only its first group is
				// used for the end date.
				strParsed = ParseBrackets(strParsed[1]);
				if ((strParsed!=null)&&(strParsed[0]!=null))
					ctrlDateTo.PropertyString=strParsed[0];
			}

			return true;
		}

		// Takes the Data from the Dialog elements and builts the propertystring
		protected override bool BuildPropertyString()
		{
			if (sProperty==null) return false;

			// Each control supplies its own bracketed string, and the two are joined as
			// "(From,To)".
			sProperty = String.Format("({0},{1})",ctrlDateFrom.PropertyString,ctrlDateTo.PropertyString);
			return true;
		}

		private void frmBACnetDateRange_Load(object sender, System.EventArgs e)
		{
			// Parse errors are ignored, so each control keeps whatever was set before the failure.
			try {
				// Get Propertystring and build dialog content
				ScanPropertyString();
			}
			catch {}
		}

		// OK button: Save Changes back in propertystring
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// take actual dialog status
			BuildPropertyString();

			// OK is reported even if BuildPropertyString returned false.
			DialogResult=DialogResult.OK;
		}
	}
}
