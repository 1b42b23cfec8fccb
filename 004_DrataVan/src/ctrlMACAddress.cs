using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits a MAC address as an octet string in hex, written as "0x" and the hex digits, e.g.
	/// "0x0A0B0C0D".
	/// </summary>
	public class ctrlMACAddress : DataTypeBaseCtrl
	{
		private System.Windows.Forms.Label txtPrefix;
		private System.Windows.Forms.TextBox tbMAC;
		private System.Windows.Forms.Label txtHint;
		private System.ComponentModel.IContainer components = null;

		public ctrlMACAddress()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.txtPrefix = new System.Windows.Forms.Label();
			this.tbMAC = new System.Windows.Forms.TextBox();
			this.txtHint = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtPrefix
			// 
			this.txtPrefix.Location = new System.Drawing.Point(0, 2);
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.Size = new System.Drawing.Size(20, 20);
			this.txtPrefix.TabIndex = 0;
			this.txtPrefix.Text = "0x";
			this.txtPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMAC
			// 
			this.tbMAC.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.tbMAC.Location = new System.Drawing.Point(20, 2);
			this.tbMAC.Name = "tbMAC";
			this.tbMAC.Size = new System.Drawing.Size(212, 20);
			this.tbMAC.TabIndex = 1;
			this.tbMAC.Text = "";
			this.tbMAC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMAC_KeyPress);
			// 
			// txtHint
			// 
			this.txtHint.Location = new System.Drawing.Point(20, 26);
			this.txtHint.Name = "txtHint";
			this.txtHint.Size = new System.Drawing.Size(212, 20);
			this.txtHint.TabIndex = 2;
			this.txtHint.Text = "hex digits, two per octet";
			// 
			// ctrlMACAddress
			// 
			this.Controls.Add(this.txtPrefix);
			this.Controls.Add(this.tbMAC);
			this.Controls.Add(this.txtHint);
			this.Name = "ctrlMACAddress";
			this.Size = new System.Drawing.Size(236, 53);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads "0x..." (or the bare digits). A text with other than hex digits leaves the field
		/// unchanged and returns false.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			string s = sPropertyString == null ? "" : sPropertyString.Trim();
			if (s == "---")
				s = "";
			if (s.StartsWith("0x") || s.StartsWith("0X"))
				s = s.Substring(2);
			foreach (char c in s)
			{
				if (Uri.IsHexDigit(c) == false)
					return false;
			}
			this.tbMAC.Text = s.ToUpper();
			return true;
		}

		/// <summary>
		/// Writes "0x" and the digits in upper case; an empty field gives "0x00", and an odd count
		/// of digits is led by a 0, so the octets are whole.
		/// </summary>
		protected override bool BuildPropertyString()
		{
			string s = this.tbMAC.Text.Trim().ToUpper();
			if (s.Length % 2 == 1)
				s = "0" + s;
			if (s == "")
				s = "00";
			sPropertyString = "0x" + s;
			return true;
		}

		private void tbMAC_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only hex digits and control keys (backspace, paste) get into the field.
			if (!Char.IsControl(e.KeyChar) && !Uri.IsHexDigit(e.KeyChar))
				e.Handled = true;
		}
	}
}
