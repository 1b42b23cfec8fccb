/*
 * Edits three numbers held in sProperty as "(a,b,c)", read into the off-normal, fault and normal
 * up-down controls in that order. Load runs ScanPropertyString to fill the controls, and OK runs
 * BuildPropertyString to write them back in the same order. Each control allows values up to 255.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
	public class frmBACnetPriority : DatatypeBaseForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private ExtendedComponents.ExtNumericUpDown ud_OffNormal;
		private ExtendedComponents.ExtNumericUpDown ud_Normal;
		private ExtendedComponents.ExtNumericUpDown ud_Fault;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Scans the string property and set the Controlls to the values.
		/// </summary>
		/// <returns>If Property can be scanned return true otherwise false.</returns>
		protected override bool ScanPropertyString()
		{
			// Null, empty or "---" becomes "" and the controls keep their default values.
			if(sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			
			char[] tokens = {','};
			// Parentheses become spaces, not deleted, and the later Trim strips them: "(3, 5,7)"
			// splits to " 3"," 5","7 ", giving 3, 5, 7.
			sProperty = sProperty.Replace('(',' ');
			sProperty = sProperty.Replace(')',' ');
			// With a split limit of 3, extra commas stay in the last piece: "(1,2,3,4)" leaves
			// "3,4 ", which fails int.Parse. Fewer than two commas fails the length check.
			string[] pair = sProperty.Split(tokens, 3);
			if(pair == null || pair.Length != 3)
			{
				MessageBox.Show(this,Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_PRIORITY_VALUES), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// The controls are set one by one, so if a later value fails to parse or set, the
			// earlier controls keep their new values.
			try
			{
			pair[0] = pair[0].Trim();
			this.ud_OffNormal.Value = int.Parse(pair[0]);
			pair[1] = pair[1].Trim();
			this.ud_Fault.Value = int.Parse(pair[1]);
			pair[2] = pair[2].Trim();
			this.ud_Normal.Value = int.Parse(pair[2]);
			}
			catch
			{
				MessageBox.Show(this,Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_PRIORITY_VALUES), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
	
		/// <summary>
		/// Build the property string with the values from the Controlls.
		/// </summary>
		/// <returns>If a new property was build, return true else false.</returns>
		protected override bool BuildPropertyString()
		{
			// A null sProperty is left unchanged and the method reports false.
			if(sProperty == null)
			{
				return false;
			}
			
			// The order is off-normal, fault, normal, matching the scan order: 3, 5, 7 gives
			// "(3,5,7)".
			sProperty = "("+this.ud_OffNormal.Value.ToString()+","+this.ud_Fault.Value.ToString()+","+this.ud_Normal.Value.ToString()+")";
			return true;
		}

		public frmBACnetPriority(DTTextCtrl textctrl) : base (textctrl)
		{
			//
			// Windows Form-Designer Unterstützung. Der Aufruf ist für den Windows Form-Designer sehr wichtig.
			//
			InitializeComponent();

			ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.ud_OffNormal = new ExtendedComponents.ExtNumericUpDown();
			this.ud_Normal = new ExtendedComponents.ExtNumericUpDown();
			this.ud_Fault = new ExtendedComponents.ExtNumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.ud_OffNormal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_Normal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_Fault)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(152, 104);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 26;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(72, 104);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 25;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 88);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(216, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// ud_OffNormal
			// 
			this.ud_OffNormal.Location = new System.Drawing.Point(104, 8);
			this.ud_OffNormal.Maximum = new System.Decimal(new int[] {
																																	 255,
																																	 0,
																																	 0,
																																	 0});
			this.ud_OffNormal.Name = "ud_OffNormal";
			this.ud_OffNormal.TabIndex = 27;
			// 
			// ud_Normal
			// 
			this.ud_Normal.Location = new System.Drawing.Point(104, 56);
			this.ud_Normal.Maximum = new System.Decimal(new int[] {
																																 255,
																																 0,
																																 0,
																																 0});
			this.ud_Normal.Name = "ud_Normal";
			this.ud_Normal.TabIndex = 28;
			// 
			// ud_Fault
			// 
			this.ud_Fault.Location = new System.Drawing.Point(104, 32);
			this.ud_Fault.Maximum = new System.Decimal(new int[] {
																																255,
																																0,
																																0,
																																0});
			this.ud_Fault.Name = "ud_Fault";
			this.ud_Fault.TabIndex = 29;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 30;
			this.label1.Text = "Off-Normal:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 31;
			this.label2.Text = "Fault:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 23);
			this.label3.TabIndex = 32;
			this.label3.Text = "Normal:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmBACnetPriority
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(234, 135);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ud_Fault);
			this.Controls.Add(this.ud_Normal);
			this.Controls.Add(this.ud_OffNormal);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetPriority";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetPriority";
			this.Load += new System.EventHandler(this.frmBACnetPriority_Load);
			((System.ComponentModel.ISupportInitialize)(this.ud_OffNormal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_Normal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_Fault)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmBACnetPriority_Load(object sender, System.EventArgs e)
		{
		// Errors are already reported inside ScanPropertyString, and any other exception is
		// swallowed so the dialog still opens.
		try
			{
				ScanPropertyString();
			}
			catch{}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The return value is ignored and the form result is set to OK after the string is
			// rebuilt.
			BuildPropertyString();
			DialogResult = DialogResult.OK;
		}
	}
}
