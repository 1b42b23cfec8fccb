/*
 * A dialog that edits a time stamp by choice: three radio buttons pick the kind, and
 * rb_CheckedChanged enables only the inputs that kind uses. On Load, ScanPropertyString splits the
 * text held in sProperty into its tag and value and fills the inputs. On OK, BuildPropertyString
 * writes a text in the same tagged form back into sProperty. The time control is shared by the
 * time and the date-and-time choices.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits a BACnetTimeStamp, the choice of a time "[0] 12:00:00.00", a sequence number
	/// "[1] 5" or a date and time "[2] ((?,01-05-2024),12:00:00.00)".
	/// </summary>
	public class frmBACnetTimeStamp : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.RadioButton rbTime;
		private System.Windows.Forms.RadioButton rbSequence;
		private System.Windows.Forms.RadioButton rbDateTime;
		private ExtendedComponents.ExtNumericUpDown nudSequence;
		private ctrlBACnetDate ctrlDate;
		private ctrlBACnetTime ctrlTime;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A text without a known "[n]" tag, or a date and time that is not two elements, shows
		/// the parse error and keeps the defaults.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			string s = DeleteUnusedBrackets(sProperty.Trim());
			int nOpen = s.IndexOf("[");
			int nClose = s.IndexOf("]");
			// The tag counts only when the text starts with '[': "[1] 5" gives nOpen 0, nClose 2,
			// sTag "1" and sValue "5".
			string sTag = (nOpen == 0 && nClose > 0) ? s.Substring(1, nClose - 1).Trim() : "";
			string sValue = (nClose > 0) ? s.Substring(nClose + 1).Trim() : "";
			// Only a date and time is split further; its value must come out as two elements, date
			// first and time second.
			string[] sDateTime = (sTag == "2") ? ScanSequence(DeleteUnusedBrackets(sValue)) : null;
			if ((sTag == "1" && !IsNumeric(sValue)) || (sTag == "2" && (sDateTime == null || sDateTime.Length != 2))
				|| (sTag != "0" && sTag != "1" && sTag != "2"))
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_TIMESTAMP), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			switch (sTag)
			{
				case "0":
					rbTime.Checked = true;
					ctrlTime.PropertyString = sValue;
					break;
				case "1":
					rbSequence.Checked = true;
					// A number above the maximum set on nudSequence makes the Value setter throw,
					// which the Load handler's empty catch absorbs.
					nudSequence.Value = decimal.Parse(sValue);
					break;
				// Reached only for tag "2", as the check above has turned away every other tag.
				default:
					rbDateTime.Checked = true;
					ctrlDate.PropertyString = sDateTime[0];
					ctrlTime.PropertyString = sDateTime[1];
					break;
			}
			return true;
		}

		protected override bool BuildPropertyString()
		{
			if (sProperty == null)
				return false;
			// The choice is taken from the radio buttons, so sequence 5 is written as "[1] 5";
			// time is the fallback when neither other button is checked.
			if (rbSequence.Checked)
				sProperty = "[1] " + Convert.ToString(nudSequence.Value);
			else if (rbDateTime.Checked)
				sProperty = "[2] (" + ctrlDate.PropertyString + "," + ctrlTime.PropertyString + ")";
			else
				sProperty = "[0] " + ctrlTime.PropertyString;
			return true;
		}

		public frmBACnetTimeStamp(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
			// Checking it fires rb_CheckedChanged, so the inputs start enabled for a time before
			// Load scans any text.
			rbTime.Checked = true;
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
			this.rbTime = new System.Windows.Forms.RadioButton();
			this.rbSequence = new System.Windows.Forms.RadioButton();
			this.rbDateTime = new System.Windows.Forms.RadioButton();
			this.nudSequence = new ExtendedComponents.ExtNumericUpDown();
			this.ctrlDate = new DrataVan.ctrlBACnetDate();
			this.ctrlTime = new DrataVan.ctrlBACnetTime();
			((System.ComponentModel.ISupportInitialize)(this.nudSequence)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(240, 288);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 8;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(160, 288);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 7;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 272);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(304, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// rbTime
			// 
			this.rbTime.Location = new System.Drawing.Point(8, 8);
			this.rbTime.Name = "rbTime";
			this.rbTime.Size = new System.Drawing.Size(96, 24);
			this.rbTime.TabIndex = 0;
			this.rbTime.Text = "Time";
			this.rbTime.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbSequence
			// 
			this.rbSequence.Location = new System.Drawing.Point(104, 8);
			this.rbSequence.Name = "rbSequence";
			this.rbSequence.Size = new System.Drawing.Size(104, 24);
			this.rbSequence.TabIndex = 1;
			this.rbSequence.Text = "Sequence No.";
			this.rbSequence.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbDateTime
			// 
			this.rbDateTime.Location = new System.Drawing.Point(208, 8);
			this.rbDateTime.Name = "rbDateTime";
			this.rbDateTime.Size = new System.Drawing.Size(104, 24);
			this.rbDateTime.TabIndex = 2;
			this.rbDateTime.Text = "Date and Time";
			this.rbDateTime.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// nudSequence
			// 
			this.nudSequence.Location = new System.Drawing.Point(8, 40);
			this.nudSequence.Maximum = new System.Decimal(new int[] {
																	65535,
																	0,
																	0,
																	0});
			this.nudSequence.Name = "nudSequence";
			this.nudSequence.Size = new System.Drawing.Size(120, 20);
			this.nudSequence.TabIndex = 3;
			// 
			// ctrlDate
			// 
			this.ctrlDate.Location = new System.Drawing.Point(8, 72);
			this.ctrlDate.Name = "ctrlDate";
			this.ctrlDate.Size = new System.Drawing.Size(304, 64);
			this.ctrlDate.TabIndex = 4;
			// 
			// ctrlTime
			// 
			this.ctrlTime.Location = new System.Drawing.Point(8, 144);
			this.ctrlTime.Name = "ctrlTime";
			this.ctrlTime.Size = new System.Drawing.Size(264, 96);
			this.ctrlTime.TabIndex = 5;
			// 
			// frmBACnetTimeStamp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(322, 320);
			this.Controls.Add(this.rbTime);
			this.Controls.Add(this.rbSequence);
			this.Controls.Add(this.rbDateTime);
			this.Controls.Add(this.nudSequence);
			this.Controls.Add(this.ctrlDate);
			this.Controls.Add(this.ctrlTime);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetTimeStamp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetTimeStamp";
			this.Load += new System.EventHandler(this.frmBACnetTimeStamp_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudSequence)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only the fields of the checked choice can be edited.
		/// </summary>
		private void rb_CheckedChanged(object sender, System.EventArgs e)
		{
			nudSequence.Enabled = rbSequence.Checked;
			ctrlDate.Enabled = rbDateTime.Checked;
			ctrlTime.Enabled = !rbSequence.Checked;
		}

		private void frmBACnetTimeStamp_Load(object sender, System.EventArgs e)
		{
			try
			{
				ScanPropertyString();
			}
			catch
			{
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}
	}
}
