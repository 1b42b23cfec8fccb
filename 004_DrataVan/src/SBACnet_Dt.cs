/*
 * Three dialogs let the user edit a text value held in sProperty: a COV subscription record, a
 * time synchronization mode, and a list of unsigned values. In each dialog, the Load handler calls
 * ScanPropertyString to fill the controls from sProperty and swallows any exception. The OK
 * handler calls BuildPropertyString to write the controls back into sProperty, then sets
 * DialogResult.OK. When sProperty is null, empty or "---", the scan sets it to "" and the controls
 * keep their designer defaults.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DrataVan.ExtendedComponents;

namespace DrataVan
{
	/// <summary>
	/// Edits a COV subscription: recipient plus process number, monitored property reference,
	/// confirmed flag, time remaining and an optional COV increment.
	/// </summary>
	public class frmBACnetCOVSubscription : DatatypeBaseForm
	{
		/// <summary>
		/// Needs at least four top-level elements from ScanSequence; with fewer, every control
		/// keeps its default. Returns true on every path that finishes.
		/// </summary>
		protected override bool ScanPropertyString() {
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			
			// Brackets are stripped before splitting, and the value is checked again because
			// stripping can leave nothing.
			sProperty = DeleteUnusedBrackets(sProperty);
			
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			
			string[] values = ScanSequence(sProperty);

			if (values != null)
				if (values.Length >= 4)
				{
					// values[0] = recipient
					string s = DeleteUnusedBrackets(values[0]);
					if (s != null && s != "")
					{
						// The recipient element must split into exactly two parts, recipient and
						// process number; any other count leaves both controls untouched.
						string[] tvalue = ScanSequence(s);
						if (tvalue != null)
							if (tvalue.Length == 2)
							{
								ctrlRecipient.PropertyString = tvalue[0];
								if (IsNumeric(tvalue[1]))
								{
									// A number above the control's Maximum of 4194302 makes the
									// Value setter throw. The Load handler's catch then ends
									// parsing, so later fields are not filled.
									nudRecProcess.Value = int.Parse(tvalue[1]);
								}
							}
					}
					ctrPropRef.PropertyString = values[1];
					
					// Only "T" or "1" checks the box; "F", "0" or anything else clears it.
					cbiConfNotif.Checked = ((values[2] == "T") || (values[2] == "1"));
					
					if (IsNumeric(values[3]))
					{
						nudTime.Value = int.Parse(values[3]);
					}
					else
					{
						nudTime.Value = 0;
					}
					if (values.Length > 4)
					{
						try
						{
							// The text uses '.' as its decimal point, so it is swapped for
							// decimalSep before Convert.ToDecimal parses it in the current
							// culture.
							decimal val = Convert.ToDecimal(values[4].Replace(".", decimalSep)); 
							nudCovIncr.Value = val;
						}
						catch (FormatException fe)
						{
							// A malformed increment is ignored and nudCovIncr keeps its previous
							// value.
							fe.ToString();
						}
					}
				}

			return true;
		}

		/// <summary>
		/// Produces "((recipient,process),reference,T|F,time[,increment])". For example, recipient
		/// R, process 5, reference P, unchecked, time 60 and increment 0 give "((R,5),P,F,60)".
		/// Returns false without change when sProperty is null.
		/// </summary>
		protected override bool BuildPropertyString() {
			if (sProperty == null) 
				return false;

			sProperty = "(";
			sProperty = sProperty + "(" + ctrlRecipient.PropertyString + ",";
			sProperty = sProperty + nudRecProcess.Text + "),";
			sProperty = sProperty + ctrPropRef.PropertyString + ",";
			sProperty += cbiConfNotif.Checked ? "T," : "F,";
			sProperty += nudTime.Text;
			
			// A zero increment is left out, giving four elements, which matches the optional fifth
			// element that ScanPropertyString reads.
			if (nudCovIncr.Value != 0)
			{
				// Turns decimalSep back into '.', so the stored text does not depend on culture.
				sProperty = sProperty + "," + nudCovIncr.Text.Replace(decimalSep, ".");
			}

			sProperty += ")";
			
			return true;
		}

		//Konstruktion/Destruktion------------------------------------------------
		public frmBACnetCOVSubscription(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			ToFlatStyle(Controls);
		}
		
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		//Windows Form-Designer generierter Code----------------------------------------------
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.GroupBox grpRecipient;
		private System.Windows.Forms.Label txtRecProcess;
		private ExtendedComponents.ExtNumericUpDown nudRecProcess;
		private ctrlBACnetRecipient ctrlRecipient;
		private System.Windows.Forms.GroupBox grpPropRef;
		private ExtendedComponents.ExtNumericUpDown nudTime;
		private System.Windows.Forms.Label txtTime;
		/// <summary>
		/// InitializeComponent sets this range to -1 through 4194302 with four decimal places.
		/// </summary>
		private ExtendedComponents.ExtNumericUpDown nudCovIncr;
		private System.Windows.Forms.Label txtCovIncr;
		private ctrlBACnetObjPropReference ctrPropRef;
		private System.Windows.Forms.CheckBox cbiConfNotif;

		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.grpRecipient = new System.Windows.Forms.GroupBox();
			this.nudRecProcess = new ExtendedComponents.ExtNumericUpDown();
			this.txtRecProcess = new System.Windows.Forms.Label();
			this.ctrlRecipient = new ctrlBACnetRecipient();
			this.grpPropRef = new System.Windows.Forms.GroupBox();
			this.ctrPropRef = new ctrlBACnetObjPropReference();
			this.nudTime = new ExtendedComponents.ExtNumericUpDown();
			this.txtTime = new System.Windows.Forms.Label();
			this.cbiConfNotif = new System.Windows.Forms.CheckBox();
			this.nudCovIncr = new ExtendedComponents.ExtNumericUpDown();
			this.txtCovIncr = new System.Windows.Forms.Label();
			this.grpRecipient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRecProcess)).BeginInit();
			this.grpPropRef.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCovIncr)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(264, 504);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(72, 23);
			this.bu_Cancel.TabIndex = 1;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(184, 504);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(72, 23);
			this.bu_OK.TabIndex = 0;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 488);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(336, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// grpRecipient
			// 
			this.grpRecipient.Controls.Add(this.nudRecProcess);
			this.grpRecipient.Controls.Add(this.txtRecProcess);
			this.grpRecipient.Controls.Add(this.ctrlRecipient);
			this.grpRecipient.Location = new System.Drawing.Point(8, 8);
			this.grpRecipient.Name = "grpRecipient";
			this.grpRecipient.Size = new System.Drawing.Size(328, 184);
			this.grpRecipient.TabIndex = 2;
			this.grpRecipient.TabStop = false;
			this.grpRecipient.Text = "Recipient";
			// 
			// nudRecProcess
			// 
			this.nudRecProcess.Location = new System.Drawing.Point(152, 145);
			this.nudRecProcess.Maximum = new decimal(new int[] {
																   4194302,
																   0,
																   0,
																   0});
			this.nudRecProcess.Name = "nudRecProcess";
			this.nudRecProcess.TabIndex = 42;
			// 
			// txtRecProcess
			// 
			this.txtRecProcess.Location = new System.Drawing.Point(16, 144);
			this.txtRecProcess.Name = "txtRecProcess";
			this.txtRecProcess.TabIndex = 1;
			this.txtRecProcess.Text = "Recipient Process:";
			this.txtRecProcess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ctrlRecipient
			// 
			this.ctrlRecipient.Location = new System.Drawing.Point(16, 24);
			this.ctrlRecipient.Name = "ctrlRecipient";
			this.ctrlRecipient.PropertyString = "([0] (device,0))";
			this.ctrlRecipient.Size = new System.Drawing.Size(264, 112);
			this.ctrlRecipient.TabIndex = 0;
			// 
			// grpPropRef
			// 
			this.grpPropRef.Controls.Add(this.ctrPropRef);
			this.grpPropRef.Location = new System.Drawing.Point(8, 200);
			this.grpPropRef.Name = "grpPropRef";
			this.grpPropRef.Size = new System.Drawing.Size(328, 192);
			this.grpPropRef.TabIndex = 3;
			this.grpPropRef.TabStop = false;
			this.grpPropRef.Text = "Monitored Property Reference";
			// 
			// ctrPropRef
			// 
			this.ctrPropRef.Location = new System.Drawing.Point(16, 24);
			this.ctrPropRef.Name = "ctrPropRef";
			this.ctrPropRef.PropertyString = "";
			this.ctrPropRef.Size = new System.Drawing.Size(296, 160);
			this.ctrPropRef.TabIndex = 0;
			// 
			// nudTime
			// 
			this.nudTime.Location = new System.Drawing.Point(200, 424);
			this.nudTime.Maximum = new decimal(new int[] {
															 4194302,
															 0,
															 0,
															 0});
			this.nudTime.Name = "nudTime";
			this.nudTime.TabIndex = 6;
			// 
			// txtTime
			// 
			this.txtTime.Location = new System.Drawing.Point(16, 424);
			this.txtTime.Name = "txtTime";
			this.txtTime.TabIndex = 5;
			this.txtTime.Text = "Time remaining:";
			this.txtTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbiConfNotif
			// 
			this.cbiConfNotif.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbiConfNotif.Location = new System.Drawing.Point(16, 400);
			this.cbiConfNotif.Name = "cbiConfNotif";
			this.cbiConfNotif.Size = new System.Drawing.Size(296, 24);
			this.cbiConfNotif.TabIndex = 4;
			this.cbiConfNotif.Text = "Issue confirmed Notifications:";
			// 
			// nudCovIncr
			// 
			this.nudCovIncr.DecimalPlaces = 4;
			this.nudCovIncr.Location = new System.Drawing.Point(200, 448);
			this.nudCovIncr.Maximum = new decimal(new int[] {
																4194302,
																0,
																0,
																0});
			this.nudCovIncr.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																-2147483648});
			this.nudCovIncr.Name = "nudCovIncr";
			this.nudCovIncr.TabIndex = 44;
			// 
			// txtCovIncr
			// 
			this.txtCovIncr.Location = new System.Drawing.Point(16, 448);
			this.txtCovIncr.Name = "txtCovIncr";
			this.txtCovIncr.TabIndex = 45;
			this.txtCovIncr.Text = "COV-Increment:";
			this.txtCovIncr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmBACnetCOVSubscription
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(346, 536);
			this.Controls.Add(this.txtCovIncr);
			this.Controls.Add(this.nudCovIncr);
			this.Controls.Add(this.cbiConfNotif);
			this.Controls.Add(this.nudTime);
			this.Controls.Add(this.txtTime);
			this.Controls.Add(this.grpPropRef);
			this.Controls.Add(this.grpRecipient);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetCOVSubscription";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetCOVSubscription";
			this.Load += new System.EventHandler(this.frmBACnetCOVSubscription_Load);
			this.grpRecipient.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudRecProcess)).EndInit();
			this.grpPropRef.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCovIncr)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Any parse exception is swallowed, so the dialog still opens with whichever fields were
		/// filled before the failure.
		/// </summary>
		private void frmBACnetCOVSubscription_Load(object sender, System.EventArgs e)
		{
			try
			{
				ScanPropertyString();
			}
			catch
			{}
		}

		/// <summary>
		/// The designer gives bu_OK DialogResult.Cancel, so this assignment, made after building,
		/// is what makes ShowDialog return OK.
		/// </summary>
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// Edits a time synchronization mode: SLAVE, or MASTER with a time and an optional "UTC_"
	/// prefix.
	/// </summary>
	public class frmTimeSyncMode : DatatypeBaseForm
	{
		/// <summary>
		/// Text before the first '(' picks the mode, and text inside the parentheses goes to
		/// tbTime. For example, "UTC_MASTER(01:00:00)" checks UTC and puts "01:00:00" in tbTime.
		/// </summary>
		protected override bool ScanPropertyString() {
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}

			int iBrackPos;
			string s = "MASTER";
			iBrackPos = sProperty.IndexOf("(");
			if (iBrackPos != -1)
			{
				s = sProperty.Substring(0,iBrackPos);
			}
			else
			{
				s = sProperty;
			}
			s = s.Trim();

			if (s == "SLAVE")
			{
				// Selecting index 1 raises SelectedIndexChanged, which hides the time field and
				// the UTC box.
				cbbMode.SelectedIndex = 1;
			}
			else if (s.EndsWith("MASTER"))
			{
				if (s.StartsWith("UTC_"))
				{
					cbUTC.Checked = true;
				}
				else
				{
					cbUTC.Checked = false;
				}
				s = sProperty.Substring(iBrackPos+1);
				s = s.Trim();
				// TrimEnd removes every trailing ')', not just one.
				s = s.TrimEnd(new char[] {')'});
				if (cbbMode.SelectedIndex == 0)
				{
					tbTime.Text = s;
				}
			}

			return true;
		}

		/// <summary>
		/// SLAVE gives just the combo text. MASTER gives "MASTER(t)" or "UTC_MASTER(t)", with t
		/// taken from tbTime.
		/// </summary>
		protected override bool BuildPropertyString() {
			if (sProperty == null) 
				return false;

			sProperty = cbbMode.Text;
			if (cbbMode.SelectedIndex == 0)
			{
				if (cbUTC.Checked)
				{
					sProperty = "UTC_" + cbbMode.Text;
				}
				
				sProperty = sProperty + "(" + tbTime.Text + ")"; 
			}

			return true;
		}

		//Konstruktion/Destruktion------------------------------------------------
		public frmTimeSyncMode(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			ToFlatStyle(Controls);
		}
		
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		//Windows Form-Designer generierter Code----------------------------------------------
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.ComboBox cbbMode;
		private System.Windows.Forms.TextBox tbTime;
		private System.Windows.Forms.Label txtTime;
		private System.Windows.Forms.CheckBox cbUTC;
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.cbbMode = new System.Windows.Forms.ComboBox();
			this.tbTime = new System.Windows.Forms.TextBox();
			this.txtTime = new System.Windows.Forms.Label();
			this.cbUTC = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(141, 88);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(61, 88);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 23);
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 72);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(205, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// cbbMode
			// 
			this.cbbMode.Items.AddRange(new object[] {
														 "MASTER",
														 "SLAVE"});
			this.cbbMode.Location = new System.Drawing.Point(8, 8);
			this.cbbMode.Name = "cbbMode";
			this.cbbMode.Size = new System.Drawing.Size(136, 21);
			this.cbbMode.TabIndex = 25;
			this.cbbMode.Text = "MASTER";
			this.cbbMode.SelectedIndexChanged += new System.EventHandler(this.cbbMode_SelectedIndexChanged);
			// 
			// tbTime
			// 
			this.tbTime.Location = new System.Drawing.Point(8, 40);
			this.tbTime.Name = "tbTime";
			this.tbTime.Size = new System.Drawing.Size(64, 20);
			this.tbTime.TabIndex = 26;
			// 
			// txtTime
			// 
			this.txtTime.Location = new System.Drawing.Point(88, 34);
			this.txtTime.Name = "txtTime";
			this.txtTime.Size = new System.Drawing.Size(100, 32);
			this.txtTime.TabIndex = 27;
			this.txtTime.Text = "minutes or time (HH:MM:SS)";
			this.txtTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbUTC
			// 
			this.cbUTC.AutoSize = true;
			this.cbUTC.Location = new System.Drawing.Point(169, 10);
			this.cbUTC.Name = "cbUTC";
			this.cbUTC.Size = new System.Drawing.Size(48, 17);
			this.cbUTC.TabIndex = 28;
			this.cbUTC.Text = "UTC";
			this.cbUTC.UseVisualStyleBackColor = true;
			// 
			// frmTimeSyncMode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(225, 127);
			this.Controls.Add(this.cbUTC);
			this.Controls.Add(this.txtTime);
			this.Controls.Add(this.tbTime);
			this.Controls.Add(this.cbbMode);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTimeSyncMode";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Time Synchronization Mode";
			this.Load += new System.EventHandler(this.frmTimeSyncMode_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void frmTimeSyncMode_Load(object sender, System.EventArgs e)
		{
			// Selecting 1 and then 0 leaves the combo on MASTER with the change handler run for
			// index 0, so the time controls are visible before parsing may switch to SLAVE.
			cbbMode.SelectedIndex = 1;
			cbbMode.SelectedIndex = 0;
			try
			{
				ScanPropertyString();
			}
			catch
			{}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;

		}

		/// <summary>
		/// The time field, its label and the UTC box are shown only for index 0 (MASTER).
		/// </summary>
		private void cbbMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtTime.Hide();
			tbTime.Hide();
			cbUTC.Hide();
			if (cbbMode.SelectedIndex == 0)
			{
				txtTime.Show();
				tbTime.Show();
				cbUTC.Show();
			}
		}


	}

	/// <summary>
	/// Edits a parenthesized, comma-separated list of unsigned values shown as rows of lv_List.
	/// </summary>
	public class frmBACnetUIntArray : DatatypeBaseForm
	{
		/// <summary>
		/// Pruefung des uebergebenen Property Sting
		/// </summary>
		/// <returns>bool: ist String ok = true, Zum loeschen des String EmptyString uebergeben!!</returns>
		protected override bool ScanPropertyString() {
			// Each element returned by ScanSequence is appended as a row, with its raw text in
			// both Text and Tag.
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}

			sProperty = DeleteUnusedBrackets(sProperty);
			
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";
				return true;
			}
			
			string[] values = ScanSequence(sProperty);

			if (values != null)
				foreach (string s in values)
				{
					string item = s;
					ListViewItem lvitem = lv_List.Items.Add(item);
					lvitem.Tag = item;
					
				}

			return true;
		}

		/// <summary>
		/// Joins the row Tags inside parentheses. For example, rows "1" and "2" give "(1,2)", and
		/// an empty list gives "()".
		/// </summary>
		protected override bool BuildPropertyString() {

			if (sProperty == null) 
				return false;

			sProperty = "(";
			foreach(ListViewItem lvitem in lv_List.Items)
			{
				// Tag, not Text, supplies the value; Add and Edit keep the two equal.
				sProperty = sProperty + (string)lvitem.Tag + ",";
			}
			// sProperty always starts with "(", so it is never empty here, and only the final
			// comma is removed.
			if (sProperty != "" && sProperty[sProperty.Length-1] == ',')
				sProperty = sProperty.Remove(sProperty.Length-1,1);
			sProperty += ")";
			return true;
		}
		//Konstruktion/Destruktion------------------------------------------------
		public frmBACnetUIntArray(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			ToFlatStyle(Controls);
		}
		
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		//Windows Form-Designer generierter Code----------------------------------------------
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Edit;
		private System.Windows.Forms.Button bu_Add;
		private System.Windows.Forms.Button bu_Del;
		private System.Windows.Forms.ListView lv_List;
		private System.Windows.Forms.ColumnHeader ch_String;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBACnetUIntArray));
			this.lv_List = new System.Windows.Forms.ListView();
			this.ch_String = new System.Windows.Forms.ColumnHeader();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Edit = new System.Windows.Forms.Button();
			this.bu_Add = new System.Windows.Forms.Button();
			this.bu_Del = new System.Windows.Forms.Button();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// lv_List
			// 
			this.lv_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.ch_String});
			this.lv_List.FullRowSelect = true;
			this.lv_List.GridLines = true;
			this.lv_List.LabelWrap = false;
			this.lv_List.Location = new System.Drawing.Point(8, 8);
			this.lv_List.Name = "lv_List";
			this.lv_List.Size = new System.Drawing.Size(280, 176);
			this.lv_List.TabIndex = 0;
			this.lv_List.View = System.Windows.Forms.View.Details;
			this.lv_List.DoubleClick += new System.EventHandler(this.lv_List_DoubleClick);
			// 
			// ch_String
			// 
			this.ch_String.Text = "Unsigned";
			this.ch_String.Width = 259;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(208, 248);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 35;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(128, 248);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 34;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 232);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(288, 4);
			this.pa_Seperator_001.TabIndex = 33;
			// 
			// bu_Edit
			// 
			this.bu_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Edit.ImageIndex = 1;
			this.bu_Edit.ImageList = this.ilButtonPics;
			this.bu_Edit.Location = new System.Drawing.Point(104, 193);
			this.bu_Edit.Name = "bu_Edit";
			this.bu_Edit.Size = new System.Drawing.Size(88, 25);
			this.bu_Edit.TabIndex = 37;
			this.bu_Edit.Text = "Edit";
			this.bu_Edit.Click += new System.EventHandler(this.bu_Edit_Click);
			// 
			// bu_Add
			// 
			this.bu_Add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Add.ImageIndex = 0;
			this.bu_Add.ImageList = this.ilButtonPics;
			this.bu_Add.Location = new System.Drawing.Point(8, 193);
			this.bu_Add.Name = "bu_Add";
			this.bu_Add.Size = new System.Drawing.Size(89, 25);
			this.bu_Add.TabIndex = 36;
			this.bu_Add.Text = "Add";
			this.bu_Add.Click += new System.EventHandler(this.bu_Add_Click);
			// 
			// bu_Del
			// 
			this.bu_Del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bu_Del.ImageIndex = 2;
			this.bu_Del.ImageList = this.ilButtonPics;
			this.bu_Del.Location = new System.Drawing.Point(200, 193);
			this.bu_Del.Name = "bu_Del";
			this.bu_Del.Size = new System.Drawing.Size(88, 25);
			this.bu_Del.TabIndex = 38;
			this.bu_Del.Text = "Delete";
			this.bu_Del.Click += new System.EventHandler(this.bu_Del_Click);
			// 
			// ilButtonPics
			// 
			this.ilButtonPics.ImageSize = new System.Drawing.Size(15, 15);
			this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
			this.ilButtonPics.TransparentColor = System.Drawing.Color.Aqua;
			// 
			// frmBACnetUIntArray
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(306, 278);
			this.Controls.Add(this.bu_Add);
			this.Controls.Add(this.bu_Del);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.lv_List);
			this.Controls.Add(this.bu_Edit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetUIntArray";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Array of Unsigned";
			this.Load += new System.EventHandler(this.frmBACnetUIntArray_Load);
			this.ResumeLayout(false);

		}
		
		//Event-Handler-------------------------------------------

		private void frmBACnetUIntArray_Load(object sender, System.EventArgs e)
		{
			try
			{
				ScanPropertyString();
			}
			catch
			{}
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}

		private void bu_Add_Click(object sender, System.EventArgs e)
		{
			// A new value comes from a frmBACnetUnsigned dialog started with an empty string, and
			// a row is added only on an OK result.
			frmBACnetUnsigned dlgData = new frmBACnetUnsigned(Texts);
			dlgData.SetPropertyString("");
			if (dlgData.ShowDialog(this) == DialogResult.OK)
			{
				string newstring = dlgData.GetPropertyString();
				ListViewItem lvitem = lv_List.Items.Add(newstring);
				if (lvitem != null)
					lvitem.Tag = newstring;
			}
		}

		private void bu_Edit_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count == 0)
				return;

			frmBACnetUnsigned dlgData = new frmBACnetUnsigned(Texts);
			// Only the first selected row is edited, even when several are selected.
			dlgData.SetPropertyString((string)lv_List.SelectedItems[0].Tag);
			if (dlgData.ShowDialog(this) == DialogResult.OK)
			{
				string newstring = dlgData.GetPropertyString();
				lv_List.SelectedItems[0].Text = newstring;
				lv_List.SelectedItems[0].Tag = newstring;
			}
		}

		private void bu_Del_Click(object sender, System.EventArgs e)
		{
			if (lv_List.SelectedItems.Count == 0)
				return;
			
			// The confirmation text lists each selected row on its own line.
			string message = Texts.GetText(DTTextCtrl.TextId.DEL_ELEMENT);
			foreach (ListViewItem lvitem in lv_List.SelectedItems)
			{
				message = message + lvitem.Text + "\n";
			}
			DialogResult result = DialogResult.Yes;
			// The question is asked only when bSimple is true; otherwise result stays Yes and the
			// rows are deleted without asking.
			if (bSimple)
			{
				result = MessageBox.Show(this, message,  Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.YesNo, MessageBoxIcon.Warning); 
			}

			if (result == DialogResult.Yes)
			{
				foreach (ListViewItem lvitem in lv_List.SelectedItems)
				{
					lvitem.Remove();
				}
			}
		}

		private void lv_List_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a row behaves exactly like the Edit button.
			bu_Edit_Click(sender, e);
		}
	}
}
