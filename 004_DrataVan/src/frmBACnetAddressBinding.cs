/*
 * Edits a device instance number, a recipient number and a MAC address string, all stored in the
 * shared text property sProperty. On Load the form parses sProperty into the two up-down controls
 * and the MAC control. On OK it writes them back in the same bracketed layout and closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DrataVan.ExtendedComponents;

namespace DrataVan
{
	/// <summary>
	///	Child form for the BACnetAddressBinding editor.
	/// </summary>
	/// 
	/// <version>1.2.0.0 (03-22-04), first initial release</version>
	/// 
	public class frmBACnetAddressBinding : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Label txtDevInst;
		private System.Windows.Forms.Label txtMac;
		private System.Windows.Forms.Label txtNetNo;
		/// <summary>
		/// Both up-downs allow 0 to 4194302, as set in InitializeComponent; setting Value from a
		/// parsed number above that throws.
		/// </summary>
		private ExtendedComponents.ExtNumericUpDown nudRecAddress;
		private ExtendedComponents.ExtNumericUpDown nudDevInst;
		private ctrlMACAddress ctrlMAC;
		/// <summary>
		///	Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		///	..ctors.
		/// </summary>
		/// 
		public frmBACnetAddressBinding(DTTextCtrl textctrl):base(textctrl)
		{
			InitializeComponent();
			// Runs after InitializeComponent so that the controls it walks already exist.
			ToFlatStyle(this.Controls);
		}

		/// <summary>
		///	Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Build the sProperty string.
		/// </summary>
		protected override bool BuildPropertyString()
		{
			// A null property leaves nothing to write into; once Load has run, ScanPropertyString
			// has already turned null into an empty string.
			if(sProperty == null) return false;

			// Example: device 5, recipient 10 and MAC text M give ((device,5),(10,M)), which is
			// the layout ScanPropertyString reads back.
			sProperty = "(";							// Open brace

			sProperty += "(device,";
			sProperty += System.Convert.ToString(nudDevInst.Value).Replace(decimalSep, ".");
			sProperty += "),";

			sProperty += "(";
			sProperty += System.Convert.ToString(nudRecAddress.Value).Replace(decimalSep, ".");
			sProperty += ",";
			sProperty += ctrlMAC.PropertyString;
			sProperty += ")";

			sProperty += ")";							// Close brace

			return true;
		}
		/// <summary>
		/// Scan through the sProperty string.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				// No data are existing
				sProperty = "";
				return true;
			}

			// Cleanup property string from leading and trailing brackets
			sProperty = DeleteUnusedBrackets(sProperty);
			// Stripping brackets may leave no data, so the empty checks are repeated on the
			// result.
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				// No data are existing
				sProperty = "";
				return true;
			}
			// Split the complete sequence into 2 string.
			string [] sArray = ScanSequence(sProperty);
			if (sArray != null && sArray.Length == 2)
			{
				// Now scan the first sequence
				string s = DeleteUnusedBrackets(sArray[0]);
				string [] s1 = ScanSequence(s);
				if(s1 != null && s1.Length == 2)
				{
					// Device instance
					if(IsNumeric(s1[1]) == true)
						nudDevInst.Value = int.Parse(s1[1]);
					else
						nudDevInst.Value = 0;
				}
				// Now scan the second sequence
				s = DeleteUnusedBrackets(sArray[1]);
				// This splits on plain commas; a MAC string holding a comma yields more than two
				// parts, and then neither the recipient nor the MAC is set.
				string [] s2 = s.Split(',');
				if(s2 != null && s2.Length == 2)
				{
					// Recipient
					if(IsNumeric(s2[0]) == true)
						nudRecAddress.Value = int.Parse(s2[0]);
					else
						nudRecAddress.Value = 0;
					// Mac address
					ctrlMAC.PropertyString = s2[1];
				}
			}
			return true;
		}
		#region Component Designer generated code
		/// <summary>
		///	Required method for Designer support - do not modify
		///	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.txtDevInst = new System.Windows.Forms.Label();
			this.nudDevInst = new ExtendedComponents.ExtNumericUpDown();
			this.txtMac = new System.Windows.Forms.Label();
			this.txtNetNo = new System.Windows.Forms.Label();
			this.nudRecAddress = new ExtendedComponents.ExtNumericUpDown();
			this.ctrlMAC = new DrataVan.ctrlMACAddress();
			((System.ComponentModel.ISupportInitialize)(this.nudDevInst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRecAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(280, 161);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 1;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(200, 161);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 0;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 145);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(352, 4);
			this.pa_Seperator_001.TabIndex = 8;
			// 
			// txtDevInst
			// 
			this.txtDevInst.Location = new System.Drawing.Point(16, 8);
			this.txtDevInst.Name = "txtDevInst";
			this.txtDevInst.Size = new System.Drawing.Size(109, 24);
			this.txtDevInst.TabIndex = 5;
			this.txtDevInst.Text = "Device Instance No.:";
			this.txtDevInst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudDevInst
			// 
			this.nudDevInst.Location = new System.Drawing.Point(122, 10);
			this.nudDevInst.Maximum = new decimal(new int[] {
			4194302,
			0,
			0,
			0});
			this.nudDevInst.Name = "nudDevInst";
			this.nudDevInst.Size = new System.Drawing.Size(236, 20);
			this.nudDevInst.TabIndex = 2;
			// 
			// txtMac
			// 
			this.txtMac.Location = new System.Drawing.Point(16, 63);
			this.txtMac.Name = "txtMac";
			this.txtMac.Size = new System.Drawing.Size(100, 23);
			this.txtMac.TabIndex = 7;
			this.txtMac.Text = "MAC-Address:";
			this.txtMac.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNetNo
			// 
			this.txtNetNo.Location = new System.Drawing.Point(16, 36);
			this.txtNetNo.Name = "txtNetNo";
			this.txtNetNo.Size = new System.Drawing.Size(100, 23);
			this.txtNetNo.TabIndex = 6;
			this.txtNetNo.Text = "Network No.:";
			this.txtNetNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudRecAddress
			// 
			this.nudRecAddress.Location = new System.Drawing.Point(122, 37);
			this.nudRecAddress.Maximum = new decimal(new int[] {
			4194302,
			0,
			0,
			0});
			this.nudRecAddress.Name = "nudRecAddress";
			this.nudRecAddress.Size = new System.Drawing.Size(236, 20);
			this.nudRecAddress.TabIndex = 3;
			// 
			// ctrlMAC
			// 
			this.ctrlMAC.Location = new System.Drawing.Point(122, 63);
			this.ctrlMAC.Name = "ctrlMAC";
			this.ctrlMAC.PropertyString = "0x000000000";
			this.ctrlMAC.Size = new System.Drawing.Size(236, 53);
			this.ctrlMAC.TabIndex = 9;
			// 
			// frmBACnetAddressBinding
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(362, 192);
			this.Controls.Add(this.ctrlMAC);
			this.Controls.Add(this.txtMac);
			this.Controls.Add(this.txtNetNo);
			this.Controls.Add(this.nudRecAddress);
			this.Controls.Add(this.nudDevInst);
			this.Controls.Add(this.txtDevInst);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetAddressBinding";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetAddressBinding";
			this.Load += new System.EventHandler(this.frmBACnetAddressBinding_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudDevInst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRecAddress)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Form event methods
		//-------------------------------------------------------------------------
		//  Handling events
		//
		private void frmBACnetAddressBinding_Load(object sender, System.EventArgs e)
		{
			try 
			{
				// Parse exceptions, such as an out-of-range Value, are swallowed, so controls not
				// yet set keep their designer defaults.
				ScanPropertyString();
			}
			catch 
			{
			}
		}
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			// The button's own DialogResult is Cancel, so this assignment makes the form return
			// OK.
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		private void tbRecAddress_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
