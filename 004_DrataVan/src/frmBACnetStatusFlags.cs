/*
 * Edits four status flags as check boxes. On Load, ScanPropertyString reads sProperty as four
 * comma-separated values and checks each box whose value is t, T or 1. OK writes the boxes back as
 * a string of 1s and 0s through BuildPropertyString and closes with DialogResult.OK. A value that
 * does not split into four parts shows an error message and leaves the boxes unchecked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetStatusFlags : DrataVan.DatatypeBaseForm	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		/// <summary>
		/// The order of the boxes matches the flag positions in the property string: InAlarm,
		/// Fault, Overridden, OutOfService.
		/// </summary>
		private System.Windows.Forms.CheckBox cbInAlarm;
		private System.Windows.Forms.CheckBox cbFault;
		private System.Windows.Forms.CheckBox cbOverridden;
		private System.Windows.Forms.CheckBox cbOutOfService;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBACnetStatusFlags(DTTextCtrl textctrl) : base(textctrl)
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
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cbInAlarm = new System.Windows.Forms.CheckBox();
			this.cbFault = new System.Windows.Forms.CheckBox();
			this.cbOverridden = new System.Windows.Forms.CheckBox();
			this.cbOutOfService = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 128);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(192, 4);
			this.pa_Seperator_001.TabIndex = 19;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(120, 144);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(40, 144);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cbInAlarm
			// 
			this.cbInAlarm.Location = new System.Drawing.Point(8, 8);
			this.cbInAlarm.Name = "cbInAlarm";
			this.cbInAlarm.Size = new System.Drawing.Size(160, 24);
			this.cbInAlarm.TabIndex = 24;
			this.cbInAlarm.Text = "In Alarm";
			// 
			// cbFault
			// 
			this.cbFault.Location = new System.Drawing.Point(8, 34);
			this.cbFault.Name = "cbFault";
			this.cbFault.Size = new System.Drawing.Size(160, 24);
			this.cbFault.TabIndex = 25;
			this.cbFault.Text = "Fault";
			// 
			// cbOverridden
			// 
			this.cbOverridden.Location = new System.Drawing.Point(8, 60);
			this.cbOverridden.Name = "cbOverridden";
			this.cbOverridden.Size = new System.Drawing.Size(160, 24);
			this.cbOverridden.TabIndex = 26;
			this.cbOverridden.Text = "Overridden";
			// 
			// cbOutOfService
			// 
			this.cbOutOfService.Location = new System.Drawing.Point(8, 86);
			this.cbOutOfService.Name = "cbOutOfService";
			this.cbOutOfService.Size = new System.Drawing.Size(160, 24);
			this.cbOutOfService.TabIndex = 27;
			this.cbOutOfService.Text = "Out of Service";
			// 
			// frmBACnetStatusFlags
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(208, 173);
			this.Controls.Add(this.cbOutOfService);
			this.Controls.Add(this.cbOverridden);
			this.Controls.Add(this.cbFault);
			this.Controls.Add(this.cbInAlarm);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetStatusFlags";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetStatusFlags";
			this.Load += new System.EventHandler(this.frmBACnetStatusFlags_Load);
			this.ResumeLayout(false);
		}
		#endregion

		// Load General Dialog Data and puts it into the Dialog elements
		protected override bool ScanPropertyString()
		{
			// A missing, empty or "---" value leaves all boxes unchecked and sProperty empty.
			if ((sProperty==null) || (sProperty == "") || (sProperty == "---"))
			{
				sProperty = "";
				return true;
			}

			// Parse
			char [] sepbrackets  = {','};
			string [] strBlocks;

			// Brackets become spaces rather than being removed, and the Trim calls below discard
			// them. sProperty keeps this altered form until BuildPropertyString rewrites it.
			sProperty = sProperty.Replace('(',' ');
			sProperty = sProperty.Replace(')',' ');
			// Split stops at four parts, so any extra values end up in the last block:
			// "(1,0,0,1,1)" gives a fourth block "1,1", which does not match and leaves
			// OutOfService unchecked. Fewer than three commas give fewer blocks and the error
			// below.
			strBlocks = sProperty.Split (sepbrackets, 4 );
			if ((strBlocks==null)||(strBlocks.Length!=4))
			{
				MessageBox.Show(this,Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_STATUS_FLAGS),Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			// Getting Data
			try {
				strBlocks[0] = strBlocks[0].Trim();
				// Only "t", "T" or "1" count as set, and anything else, including "true", clears
				// the box. For example, "(T, 0, f, 1)" checks only InAlarm and OutOfService.
				if ((strBlocks[0] == "t")||(strBlocks[0] == "T") ||(strBlocks[0] == "1") )
					this.cbInAlarm.Checked = true;
				else
					this.cbInAlarm.Checked = false;

				strBlocks[1] = strBlocks[1].Trim();
				if ((strBlocks[1] == "t")||(strBlocks[1] == "T") ||(strBlocks[1] == "1") )
					this.cbFault.Checked = true;
				else
					this.cbFault.Checked = false;

				strBlocks[2] = strBlocks[2].Trim();
				if ((strBlocks[2] == "t")||(strBlocks[2] == "T") ||(strBlocks[2] == "1") )
					this.cbOverridden.Checked = true;
				else
					this.cbOverridden.Checked = false;

				strBlocks[3] = strBlocks[3].Trim();
				if ((strBlocks[3] == "t")||(strBlocks[3] == "T") ||(strBlocks[3] == "1") )
					this.cbOutOfService.Checked = true;
				else
					this.cbOutOfService.Checked = false;
				return true;
			}
			catch
			{
				MessageBox.Show(this,Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_STATUS_FLAGS),Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			return false;
		}

		// Takes the Data from the Dialog elements and builts the propertystring
		protected override bool BuildPropertyString()
		{
			if (sProperty==null) return false;

			// All four flags are always written in fixed order: with only Fault checked the result
			// is "(0,1,0,0)", which ScanPropertyString reads back to the same boxes.
			sProperty = "(";
			if (cbInAlarm.Checked) 
				sProperty += "1,";
			else
				sProperty += "0,";
			if (cbFault.Checked)
				sProperty += "1,";
			else
				sProperty += "0,";
			if (cbOverridden.Checked) 
				sProperty += "1,";
			else
				sProperty += "0,";
			if (cbOutOfService.Checked) 
				sProperty += "1";
			else
				sProperty += "0";
			sProperty += ")";

			return true;
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set to OK even when BuildPropertyString returns false because
			// sProperty is null.
			BuildPropertyString();
			DialogResult=DialogResult.OK;
		}

		private void frmBACnetStatusFlags_Load(object sender, System.EventArgs e)
		{
			try {
				// Exceptions are ignored here, because ScanPropertyString reports its own parse
				// errors in a message box.
				ScanPropertyString();
			}
			catch {}
		}

	}
}
