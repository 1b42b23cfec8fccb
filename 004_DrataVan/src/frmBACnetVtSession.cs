/*
 * A dialog that edits a VT session made of a local session id, a remote session id, and a network
 * number with a MAC address. On Load, ScanPropertyString reads sProperty laid out as
 * "(local,remote,(network,mac))" into three number boxes and ctrlMAC. On OK, BuildPropertyString
 * writes them back in that same layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetVtSession.
	/// </summary>
	public class frmBACnetVtSession : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Label txtMac;
		private System.Windows.Forms.Label txtNetNo;
		private ExtendedComponents.ExtNumericUpDown nudRecAddress;
		private System.Windows.Forms.Label txtLocalId;
		private ExtendedComponents.ExtNumericUpDown nudLocal;
		private System.Windows.Forms.Label txtRemoteId;
		private ExtendedComponents.ExtNumericUpDown nudRemote;
		private ctrlMACAddress ctrlMAC;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Handler for setting up all values.
		/// </summary>
		/// <returns>true if success</returns>
		protected override bool ScanPropertyString()
		{
			//δ(φ,φ,ο) where ο= δ(0-16383,mac)
			if ((sProperty == null) || (sProperty == "") || (sProperty == "---"))
			{
				this.sProperty = "";
				return true;
			}

			sProperty = DeleteUnusedBrackets (sProperty);
			if((sProperty == null) || (sProperty == "") || (sProperty == "---"))
			{
				this.sProperty = "";
				return true;
			}
			// Exactly three fields are expected: local id, remote id and the bracketed network/MAC
			// pair, split on ','. Any other count leaves all controls unchanged.
			string[] sField = ScanSequence(sProperty);
			if ((sField != null) && (sField.Length == 3))
			{
				if (IsNumeric(sField[0]))
					this.nudLocal.Value = (decimal)int.Parse(sField[0]);
				else
					this.nudLocal.Value = 0;

				if (IsNumeric(sField[1]))
					this.nudRemote.Value = (decimal)int.Parse(sField[1]);
				else
					this.nudRemote.Value = 0;
				
				string sVtNormalAdr = DeleteUnusedBrackets(sField[2]);
				// The network/MAC pair is split on every ',', so it must contain exactly one
				// comma; otherwise the network number and MAC stay unchanged.
				string[] sField2 = sVtNormalAdr.Split(',');
				
				if ((sField2 != null) && (sField2.Length == 2))
				{
					if (IsNumeric(sField2[0]))
						this.nudRecAddress.Value = (decimal)int.Parse(sField2[0]);
					else
						this.nudRecAddress.Value = 0;

					ctrlMAC.PropertyString = sField2[1];
				}
			}
			return true;
		}
		/// <summary>
		/// Handler for building the right value-presentation string.
		/// </summary>
		/// <returns></returns>
		protected override bool BuildPropertyString()
		{
			if (sProperty == null)
				return false;

			// For example, local 3, remote 7, network 5 and MAC text m give "(3,7,(5,m))".
			sProperty = "(";

			// Decimals are formatted with the current culture, so its decimal separator is
			// replaced by '.' to give the same text under every culture.
			sProperty += Convert.ToString(this.nudLocal.Value).Replace(DatatypeBaseForm.decimalSep, ".") + ",";
			sProperty += Convert.ToString(this.nudRemote.Value).Replace(DatatypeBaseForm.decimalSep, ".") + ",";
			sProperty += "(" + Convert.ToString(this.nudRecAddress.Value).Replace(DatatypeBaseForm.decimalSep, ".") + ",";
			sProperty += ctrlMAC.PropertyString + ")";
			sProperty += ")";		// AbschlussKlammer des zu erstellenden Headers

			return true;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public frmBACnetVtSession(DTTextCtrl textctrl) : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
		}
		/// <summary>
		/// Release the ressources
		/// </summary>
		/// <param name="disposing">true if deletable resources shall be released</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht 
		/// mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.txtLocalId = new System.Windows.Forms.Label();
			this.nudLocal = new ExtendedComponents.ExtNumericUpDown();
			this.txtMac = new System.Windows.Forms.Label();
			this.txtNetNo = new System.Windows.Forms.Label();
			this.nudRecAddress = new ExtendedComponents.ExtNumericUpDown();
			this.txtRemoteId = new System.Windows.Forms.Label();
			this.nudRemote = new ExtendedComponents.ExtNumericUpDown();
			this.ctrlMAC = new ctrlMACAddress();
			((System.ComponentModel.ISupportInitialize)(this.nudLocal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRecAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRemote)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(280, 182);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(200, 182);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 166);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(352, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// txtLocalId
			// 
			this.txtLocalId.Location = new System.Drawing.Point(16, 8);
			this.txtLocalId.Name = "txtLocalId";
			this.txtLocalId.Size = new System.Drawing.Size(120, 24);
			this.txtLocalId.TabIndex = 25;
			this.txtLocalId.Text = "Local Session-Id.:";
			this.txtLocalId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudLocal
			// 
			this.nudLocal.Location = new System.Drawing.Point(119, 11);
			this.nudLocal.Maximum = new decimal(new int[] {
															  -1,
															  0,
															  0,
															  0});
			this.nudLocal.Name = "nudLocal";
			this.nudLocal.Size = new System.Drawing.Size(236, 20);
			this.nudLocal.TabIndex = 26;
			// 
			// txtMac
			// 
			this.txtMac.Location = new System.Drawing.Point(16, 88);
			this.txtMac.Name = "txtMac";
			this.txtMac.Size = new System.Drawing.Size(100, 23);
			this.txtMac.TabIndex = 40;
			this.txtMac.Text = "MAC-Address:";
			this.txtMac.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNetNo
			// 
			this.txtNetNo.Location = new System.Drawing.Point(16, 64);
			this.txtNetNo.Name = "txtNetNo";
			this.txtNetNo.Size = new System.Drawing.Size(100, 23);
			this.txtNetNo.TabIndex = 39;
			this.txtNetNo.Text = "Network No.:";
			this.txtNetNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudRecAddress
			// 
			this.nudRecAddress.Location = new System.Drawing.Point(119, 65);
			this.nudRecAddress.Maximum = new decimal(new int[] {
																   65535,
																   0,
																   0,
																   0});
			this.nudRecAddress.Name = "nudRecAddress";
			this.nudRecAddress.Size = new System.Drawing.Size(236, 20);
			this.nudRecAddress.TabIndex = 42;
			// 
			// txtRemoteId
			// 
			this.txtRemoteId.Location = new System.Drawing.Point(16, 32);
			this.txtRemoteId.Name = "txtRemoteId";
			this.txtRemoteId.Size = new System.Drawing.Size(120, 24);
			this.txtRemoteId.TabIndex = 43;
			this.txtRemoteId.Text = "Remote Session-Id.:";
			this.txtRemoteId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudRemote
			// 
			this.nudRemote.Location = new System.Drawing.Point(119, 35);
			this.nudRemote.Maximum = new decimal(new int[] {
															   -1,
															   0,
															   0,
															   0});
			this.nudRemote.Name = "nudRemote";
			this.nudRemote.Size = new System.Drawing.Size(236, 20);
			this.nudRemote.TabIndex = 44;
			// 
			// ctrlMAC
			// 
			this.ctrlMAC.Location = new System.Drawing.Point(119, 91);
			this.ctrlMAC.Name = "ctrlMAC";
			this.ctrlMAC.PropertyString = "0x000000000";
			this.ctrlMAC.Size = new System.Drawing.Size(236, 53);
			this.ctrlMAC.TabIndex = 45;
			this.ctrlMAC.Load += new System.EventHandler(this.ctrlMAC_Load);
			// 
			// frmBACnetVtSession
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(362, 213);
			this.Controls.Add(this.ctrlMAC);
			this.Controls.Add(this.nudRemote);
			this.Controls.Add(this.txtRemoteId);
			this.Controls.Add(this.txtMac);
			this.Controls.Add(this.txtNetNo);
			this.Controls.Add(this.nudRecAddress);
			this.Controls.Add(this.nudLocal);
			this.Controls.Add(this.txtLocalId);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetVtSession";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetVTSession";
			this.Load += new System.EventHandler(this.frmBACnetVtSession_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudLocal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRecAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRemote)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion 
		//
		// Event-Handling
		//
		private void frmBACnetVtSession_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions while scanning are discarded, so the dialog still opens with the
				// fields set up to that point.
				ScanPropertyString();
			}
			catch 
			{
			}
		}
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			// The button applies its designer DialogResult of Cancel before Click is raised; this
			// assignment then replaces it with OK.
			this.DialogResult = DialogResult.OK;
		}

		private void tbRecAddress_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void ctrlMAC_Load(object sender, System.EventArgs e)
		{
		}
	}
}
