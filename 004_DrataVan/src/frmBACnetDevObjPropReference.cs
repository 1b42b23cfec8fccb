/*
 * A dialog that edits an object-property reference together with a device instance number, where
 * -1 stands for the local device. On Load, ScanPropertyString splits sProperty with ScanSequence.
 * It hands the object, property and any array index to ctrlObjPropReference and puts the device
 * instance into nudDevInst. On OK, BuildPropertyString takes the child control's string back,
 * appends the device entry and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetDevObjPropReference.
	/// </summary>
	public class frmBACnetDevObjPropReference : DatatypeBaseForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private ctrlBACnetObjPropReference ctrlObjPropReference;
		private System.Windows.Forms.Label label1;
		private ExtendedComponents.ExtNumericUpDown nudDevInst;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBACnetDevObjPropReference(DTTextCtrl textctrl)
            : base(textctrl)
		{
			InitializeComponent();
			ToFlatStyle(this.Controls);
			// Starts at -1, the local device, which is also the lowest value nudDevInst allows;
			// its highest is 4194302.
			this.nudDevInst.Value = -1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">set TRUE if attached resources shall be released</param>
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
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.ctrlObjPropReference = new ctrlBACnetObjPropReference();
			this.label1 = new System.Windows.Forms.Label();
			this.nudDevInst = new ExtendedComponents.ExtNumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nudDevInst)).BeginInit();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(16, 224);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(296, 4);
			this.pa_Seperator_001.TabIndex = 19;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(232, 240);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bu_OK.Location = new System.Drawing.Point(152, 240);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// ctrlObjPropReference
			// 
			this.ctrlObjPropReference.Location = new System.Drawing.Point(16, 8);
			this.ctrlObjPropReference.Name = "ctrlObjPropReference";
			this.ctrlObjPropReference.PropertyString = "";
			this.ctrlObjPropReference.Size = new System.Drawing.Size(288, 152);
			this.ctrlObjPropReference.TabIndex = 24;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 176);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 23);
			this.label1.TabIndex = 25;
			this.label1.Text = "Device Inst. No. (-1 = local):";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudDevInst
			// 
			this.nudDevInst.Location = new System.Drawing.Point(200, 176);
			this.nudDevInst.Maximum = new decimal(new int[] {
																4194302,
																0,
																0,
																0});
			this.nudDevInst.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																-2147483648});
			this.nudDevInst.Name = "nudDevInst";
			this.nudDevInst.Size = new System.Drawing.Size(88, 20);
			this.nudDevInst.TabIndex = 26;
			this.nudDevInst.Value = new decimal(new int[] {
															  1,
															  0,
															  0,
															  -2147483648});
			// 
			// frmBACnetDevObjPropReference
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(314, 271);
			this.Controls.Add(this.nudDevInst);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ctrlObjPropReference);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetDevObjPropReference";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetDeviceObjectPropertyReference";
			this.Load += new System.EventHandler(this.frmBACnetDevObjPropReference_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudDevInst)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Revert your property-string into the single values.
		/// </summary>
		/// <returns>true if success</returns>
		protected override bool ScanPropertyString()
		{
			if ((this.sProperty == null) || (this.sProperty == "") || (this.sProperty == "---"))
			{
				this.sProperty = "";
				return true;
			}

			this.sProperty = DeleteUnusedBrackets (this.sProperty);
			if((this.sProperty == null) || (this.sProperty == ""))
			{
				this.sProperty = "";
				return true;
			}

			string[] s = ScanSequence(this.sProperty);

			if ((s == null) || (s.Length < 2))
			{
				return true;
			}
			// The first two entries always go to the child control. A third entry containing '('
			// is the device entry; any other third entry is an array index and is appended.
			string s2 = s[0] + "," + s[1];
			// Reset first, so a missing or unreadable device entry leaves the local device
			// selected.
			this.nudDevInst.Value = -1;
			if (s.Length > 2)
			{
				if (s[2].IndexOf("(") > -1)			// no array-index avail.
				{
					string sDev = DeleteUnusedBrackets(s[2]);
					string[] sDevPart = ScanSequence(sDev);
					// A device entry must split into exactly two parts, such as "device" and "12".
					// Only the second part is read, and only if it lies within nudDevInst's range.
					if (sDevPart.Length != 2)
					{
						MessageBox.Show((IWin32Window)this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_DEVICE_ENTRY), 
							Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
					else
					{
						int iDev;
						if (IsNumeric(sDevPart[1]) && int.TryParse(sDevPart[1], out iDev)
							&& (iDev >= this.nudDevInst.Minimum) && (iDev <= this.nudDevInst.Maximum))
							this.nudDevInst.Value = (decimal)iDev;
					}
				}
				else
				{
					s2 = s2 + "," + s[2];		// the array-index
					// With an array index present, the device entry can only be a fourth element.
					if (s.Length == 4)
					{
						string sDev = DeleteUnusedBrackets(s[3]);
						string[] sDevPart = ScanSequence(sDev);
						if (sDevPart.Length != 2)
						{
							MessageBox.Show((IWin32Window)this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_DEVICE_ENTRY), 
								Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else
						{
							int iDev;
							if (IsNumeric(sDevPart[1]) && int.TryParse(sDevPart[1], out iDev)
								&& (iDev >= this.nudDevInst.Minimum) && (iDev <= this.nudDevInst.Maximum))
								this.nudDevInst.Value = (decimal)iDev;
						}
					}

				}
			}
			this.ctrlObjPropReference.PropertyString = s2;
			return true;
		}

		/// <summary>
		/// Create the string in the proper format.
		/// </summary>
		/// <returns>true if success</returns>
		protected override bool BuildPropertyString()
		{
			// This null test looks at sProperty before the child control's value overwrites it.
			if (this.sProperty == null)
				return false;

			this.sProperty = this.ctrlObjPropReference.PropertyString;
			// The device entry is only added when the child gave a non-empty reference and the
			// instance text is numeric. For example, a reference stripped to "x,y" with device 12
			// becomes "(x,y,(device,12))"; otherwise the child's string is kept as is.
			if ((this.sProperty != "") && (IsNumeric(this.nudDevInst.Text)))
			{
				this.sProperty = DeleteUnusedBrackets(this.sProperty);
				this.sProperty = this.sProperty + ",(device," + this.nudDevInst.Text + ")";
				this.sProperty = "(" + this.sProperty + ")";
			}
			return true;
		}
		// 
		// Events
		//
	
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}

		private void frmBACnetDevObjPropReference_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions while scanning are discarded, so the dialog still opens with whatever
				// was set before the failure.
				ScanPropertyString();
			}
			catch
			{
			}
		}
	}
}
