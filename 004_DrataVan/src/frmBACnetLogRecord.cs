/*
 * Edits one log record held as a bracketed text string in sProperty: a date and time timestamp, a
 * log datum tagged with a type number in square brackets, and optional status flags. On load the
 * form fills its lists, and ScanPropertyString splits sProperty into these parts and loads them
 * into the child editors. Changing the selected type shows only the editor for that type. OK calls
 * BuildPropertyString, which reads the editors back into the same layout, for example
 * ((date,time),([4] 42),(flags)). Status flags are edited in a separate dialog, and their text is
 * kept in a text box that stays hidden while it is empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan {
	public class frmBACnetLogRecord : DatatypeBaseForm {
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;


		private System.Windows.Forms.GroupBox grpTimstamp;
		private ctrlBACnetDate ctrlTsDate;
		private ctrlBACnetTime ctrlTsTime;
		private System.Windows.Forms.GroupBox grpLogDatum;
		private System.Windows.Forms.Label txtLdType;
		private System.Windows.Forms.ComboBox cbbLdType;
		private System.Windows.Forms.ComboBox cbbValue;
		private ExtendedComponents.ExtNumericUpDown nudFloatValue;
		private ExtendedComponents.ExtNumericUpDown nudUnsValue;
		private ExtendedComponents.ExtNumericUpDown nudSignValue;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.GroupBox grpStatusFlags;
		private System.Windows.Forms.Button buStatusFlags;
		/// <summary>
		/// Holds the status flags text exactly as scanned or as returned by the flags dialog; an
		/// empty value means the record has no flags.
		/// </summary>
		private System.Windows.Forms.TextBox tbSfFlags;
		private System.Windows.Forms.CheckBox cbLsLogDisabled;
		private System.Windows.Forms.CheckBox cbLsBuffPurged;
		/// <summary>
		/// Shown only for type 7, which carries no data.
		/// </summary>
		private System.Windows.Forms.Label txtNullValue;
		private ctrlBACnetError ctrlError;
		private System.Windows.Forms.Label txtValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Property Data and Scan, Build Functions
		/// <summary>
		/// Returns true on every path. Any exception thrown by malformed input reaches the caller;
		/// the Load handler swallows it.
		/// </summary>
		protected override bool ScanPropertyString() {
			if (sProperty == null || sProperty == "" || sProperty == "---") {
				sProperty = "";
				return true;
			}
			sProperty = DeleteUnusedBrackets(sProperty);
			// Checked a second time because removing the brackets can leave an empty string.
			if (sProperty == null || sProperty == "" || sProperty == "---") {
				sProperty = "";
				return true;
			}
			string[] frame = ScanSequence(sProperty);
			// Frame 0 is the timestamp, frame 1 is the log datum and the optional frame 2 is the
			// status flags.
			if (frame != null && frame.Length >= 2) {
				// Timestamp ========================================================================
				string tsStr = DeleteUnusedBrackets(frame[0]);
				if (tsStr != null && tsStr != "") {
					string[] tsFrame = ScanSequence(tsStr);
					if (tsFrame != null && tsFrame.Length == 2) {
						ctrlTsDate.PropertyString = tsFrame[0];
						ctrlTsTime.PropertyString = tsFrame[1];
					}
				}
				// Log Datum  =======================================================================
				string ldStr = DeleteUnusedBrackets(frame[1]);
				if (ldStr != null && ldStr != "") {
					// IndexOf searches only the first character. With "[3] 42", valType is "3]",
					// which is trimmed to "3", and ldFrame is "42". With "[10] (abc)", valType is
					// "10". A type that is not numeric falls back to 0.
					string valType = ldStr.Substring(ldStr.IndexOf("[", 0, 1) + 1, 2);
					string ldFrame = ldStr.Substring(ldStr.IndexOf("]", 0) + 1);
					ldFrame = ldFrame.Trim();
					valType = valType.TrimEnd(']');
					int type = 0;
					if (IsNumeric(valType)) {
						type = int.Parse(valType);
					}
					for (int i = 0; i < LogTypes.Length; i++) {
						if (LogTypes[i].type == type) {
							// Setting SelectedItem raises SelectedIndexChanged, which shows the
							// matching editor. An unknown type leaves the previous selection in
							// place.
							cbbLdType.SelectedItem = LogTypes[i];
							break;
						}
					}
					switch (type) {
						case 0 : {
							ldFrame = DeleteUnusedBrackets(ldFrame);
							if (ldFrame != null && ldFrame != "") {
								string[] uFrame = ScanSequence(ldFrame);
								if (uFrame != null && uFrame.Length == 2) {
									// "1" or the name of the true entry counts as checked; any
									// other value clears the box.
									cbLsLogDisabled.Checked = (uFrame[0] == "1" || uFrame[0] == BACnetBoolean.Boolean[1].name) ? true : false;
									cbLsBuffPurged.Checked = (uFrame[1] == "1" || uFrame[1] == BACnetBoolean.Boolean[1].name) ? true : false;
								}
							}
							break;
						}
						case 1 : {
							if (ldFrame == "1" || ldFrame == BACnetBoolean.Boolean[1].name) {
								cbbValue.SelectedItem = BACnetBoolean.Boolean[1];
							} else {
								cbbValue.SelectedItem = BACnetBoolean.Boolean[0];
							}
							break;
						}
						case 2 :
						case 9 : {
							if (ldFrame != "") {
								try {
									// Stored text always uses "." as the decimal point, so it is
									// switched to the local separator before conversion.
									// Unparsable text gives 0. A value outside the control's
									// Minimum or Maximum is rejected by the control and is not
									// caught here.
									nudFloatValue.Value = Convert.ToDecimal(ldFrame.Replace(".", decimalSep));
								} catch (FormatException) {
									nudFloatValue.Value = 0;
								}
							}
							break;
						}
						case 3 : case 4 : {
							if (IsNumeric(ldFrame)) {
								nudUnsValue.Value = long.Parse(ldFrame);
							} else {
								nudUnsValue.Value = 0;
							}
							break;
						}
						case 5 : {
							int signValue;
							// Text that is not a valid int, including text that overflows, sets 0.
							if (int.TryParse(ldFrame, out signValue)) {
								nudSignValue.Value = signValue;
							} else {
								nudSignValue.Value = 0;
							}
							break;
						}
						case 6 :
						case 10 : {
							tbValue.Text = DeleteUnusedBrackets(ldFrame);
							break;
						}
						case 8 : {
							ctrlError.PropertyString = ldFrame;
							break;
						}
						default : {
							break;
						}
					}
				}
				if (frame.Length > 2) {
					// Setting this text raises TextChanged, which shows the box.
					tbSfFlags.Text = frame[2];
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false only when sProperty is null; otherwise it overwrites sProperty completely.
		/// </summary>
		protected override bool BuildPropertyString() {
			if (sProperty == null) {
				return false;
			}
			sProperty = "(";
			// Timestamp 
			sProperty += "(" + ctrlTsDate.PropertyString + "," + ctrlTsTime.PropertyString + "),";
			// Log Datum
			int type = ((ObjectPropertyType)cbbLdType.SelectedItem).type;
			// The space after the bracket matches the Trim in ScanPropertyString, so a built
			// string scans back to the same values.
			sProperty += "([" + Convert.ToString(type) + "] ";
			switch (type) {
				case 0 : {
					sProperty += "(";
					sProperty += (cbLsLogDisabled.Checked) ? "1," : "0,";
					sProperty += (cbLsBuffPurged.Checked) ? "1" : "0";
					sProperty += ")";
					break;
				}
				case 1 : {  
					// Writes the displayed name of the boolean entry, which the scan accepts as
					// well as "1".
					sProperty += cbbValue.Text;
					break;
				}
				case 2 :
				case 9 : {
					// Switches the local separator back to ".", the reverse of the conversion in
					// the scan.
					sProperty += Convert.ToString(nudFloatValue.Value).Replace(decimalSep, ".");
					break;
				}
				case 3 :
				case 4 : {
					sProperty += Convert.ToString(nudUnsValue.Value);
					break;
				}
				case 5 : {
					sProperty += Convert.ToString(nudSignValue.Value);
					break;
				}
				case 6 :
				case 10 : {
					// The scan removes these brackets again with DeleteUnusedBrackets.
					sProperty += "("+tbValue.Text+")";
					break;
				}
				case 7 : {
					sProperty += "NULL";
					break;
				}
				case 8 : {
					sProperty += ctrlError.PropertyString;
					break;
				}
				default : {
					break;
				}
			}
			sProperty += ")";
			// Status Flags (optional)
			if (tbSfFlags.Text != "") {
				// Brackets are removed before wrapping so that flags text that already has
				// brackets is not wrapped twice.
				sProperty += ",(" + DeleteUnusedBrackets(tbSfFlags.Text) + ")";
			}
			sProperty += ")";
			return true;
		}
		#endregion Property Data and Scan, Build Functions


		#region Construction and Destruction
		/// <summary>
		/// ToFlatStyle runs after InitializeComponent because it works on the controls that
		/// InitializeComponent creates.
		/// </summary>
		public frmBACnetLogRecord(DTTextCtrl textctrl) : base(textctrl) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// set Flatstyle
			ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Construction and Destruction


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.grpTimstamp = new System.Windows.Forms.GroupBox();
			this.ctrlTsTime = new DrataVan.ctrlBACnetTime();
			this.ctrlTsDate = new DrataVan.ctrlBACnetDate();
			this.grpLogDatum = new System.Windows.Forms.GroupBox();
			this.ctrlError = new DrataVan.ctrlBACnetError();
			this.txtNullValue = new System.Windows.Forms.Label();
			this.cbLsBuffPurged = new System.Windows.Forms.CheckBox();
			this.cbLsLogDisabled = new System.Windows.Forms.CheckBox();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.nudSignValue = new ExtendedComponents.ExtNumericUpDown();
			this.nudUnsValue = new ExtendedComponents.ExtNumericUpDown();
			this.nudFloatValue = new ExtendedComponents.ExtNumericUpDown();
			this.cbbValue = new System.Windows.Forms.ComboBox();
			this.txtValue = new System.Windows.Forms.Label();
			this.cbbLdType = new System.Windows.Forms.ComboBox();
			this.txtLdType = new System.Windows.Forms.Label();
			this.grpStatusFlags = new System.Windows.Forms.GroupBox();
			this.buStatusFlags = new System.Windows.Forms.Button();
			this.tbSfFlags = new System.Windows.Forms.TextBox();
			this.grpTimstamp.SuspendLayout();
			this.grpLogDatum.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudSignValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudUnsValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFloatValue)).BeginInit();
			this.grpStatusFlags.SuspendLayout();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(256, 480);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 2;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_OK.Location = new System.Drawing.Point(176, 480);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 1;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 472);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(328, 4);
			this.pa_Seperator_001.TabIndex = 24;
			// 
			// grpTimstamp
			// 
			this.grpTimstamp.Controls.Add(this.ctrlTsTime);
			this.grpTimstamp.Controls.Add(this.ctrlTsDate);
			this.grpTimstamp.Location = new System.Drawing.Point(8, 16);
			this.grpTimstamp.Name = "grpTimstamp";
			this.grpTimstamp.Size = new System.Drawing.Size(328, 192);
			this.grpTimstamp.TabIndex = 25;
			this.grpTimstamp.TabStop = false;
			this.grpTimstamp.Text = "Timestamp";
			// 
			// ctrlTsTime
			// 
			this.ctrlTsTime.Location = new System.Drawing.Point(8, 88);
			this.ctrlTsTime.Name = "ctrlTsTime";
			this.ctrlTsTime.PropertyString = "(?:?:?.?)";
			this.ctrlTsTime.Size = new System.Drawing.Size(264, 96);
			this.ctrlTsTime.TabIndex = 1;
			// 
			// ctrlTsDate
			// 
			this.ctrlTsDate.Location = new System.Drawing.Point(8, 24);
			this.ctrlTsDate.Name = "ctrlTsDate";
			this.ctrlTsDate.PropertyString = "(?,?-?-?)";
			this.ctrlTsDate.Size = new System.Drawing.Size(304, 64);
			this.ctrlTsDate.TabIndex = 0;
			// 
			// grpLogDatum
			// 
			this.grpLogDatum.Controls.Add(this.ctrlError);
			this.grpLogDatum.Controls.Add(this.txtNullValue);
			this.grpLogDatum.Controls.Add(this.cbLsBuffPurged);
			this.grpLogDatum.Controls.Add(this.cbLsLogDisabled);
			this.grpLogDatum.Controls.Add(this.tbValue);
			this.grpLogDatum.Controls.Add(this.nudSignValue);
			this.grpLogDatum.Controls.Add(this.nudUnsValue);
			this.grpLogDatum.Controls.Add(this.nudFloatValue);
			this.grpLogDatum.Controls.Add(this.cbbValue);
			this.grpLogDatum.Controls.Add(this.txtValue);
			this.grpLogDatum.Controls.Add(this.cbbLdType);
			this.grpLogDatum.Controls.Add(this.txtLdType);
			this.grpLogDatum.Location = new System.Drawing.Point(8, 216);
			this.grpLogDatum.Name = "grpLogDatum";
			this.grpLogDatum.Size = new System.Drawing.Size(328, 176);
			this.grpLogDatum.TabIndex = 26;
			this.grpLogDatum.TabStop = false;
			this.grpLogDatum.Text = "Log-Datum";
			// 
			// ctrlError
			// 
			this.ctrlError.Location = new System.Drawing.Point(112, 48);
			this.ctrlError.Name = "ctrlError";
			this.ctrlError.PropertyString = "(0,0)";
			this.ctrlError.Size = new System.Drawing.Size(200, 120);
			this.ctrlError.TabIndex = 11;
			// 
			// txtNullValue
			// 
			this.txtNullValue.Location = new System.Drawing.Point(120, 56);
			this.txtNullValue.Name = "txtNullValue";
			this.txtNullValue.TabIndex = 10;
			this.txtNullValue.Text = "NULL";
			this.txtNullValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbLsBuffPurged
			// 
			this.cbLsBuffPurged.Location = new System.Drawing.Point(120, 80);
			this.cbLsBuffPurged.Name = "cbLsBuffPurged";
			this.cbLsBuffPurged.TabIndex = 9;
			this.cbLsBuffPurged.Text = "Buffer purged";
			// 
			// cbLsLogDisabled
			// 
			this.cbLsLogDisabled.Location = new System.Drawing.Point(120, 56);
			this.cbLsLogDisabled.Name = "cbLsLogDisabled";
			this.cbLsLogDisabled.TabIndex = 8;
			this.cbLsLogDisabled.Text = "Log disabled";
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(120, 56);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(184, 20);
			this.tbValue.TabIndex = 7;
			this.tbValue.Text = "";
			// 
			// nudSignValue
			// 
			this.nudSignValue.Location = new System.Drawing.Point(120, 56);
			this.nudSignValue.Maximum = new System.Decimal(new int[] {
			2147483647,
			0,
			0,
			0});
			this.nudSignValue.Minimum = new System.Decimal(new int[] {
			-2147483648,
			0,
			0,
			-2147483648});
			this.nudSignValue.Name = "nudSignValue";
			this.nudSignValue.Size = new System.Drawing.Size(184, 20);
			this.nudSignValue.TabIndex = 6;
			// 
			// nudUnsValue
			// 
			this.nudUnsValue.Location = new System.Drawing.Point(120, 56);
			this.nudUnsValue.Maximum = new System.Decimal(new int[] {
			-1,
			0,
			0,
			0});
			this.nudUnsValue.Name = "nudUnsValue";
			this.nudUnsValue.Size = new System.Drawing.Size(184, 20);
			this.nudUnsValue.TabIndex = 5;
			// 
			// nudFloatValue
			// 
			this.nudFloatValue.DecimalPlaces = 4;
			this.nudFloatValue.Location = new System.Drawing.Point(120, 56);
			this.nudFloatValue.Maximum = new System.Decimal(new int[] {
			4194302,
			0,
			0,
			0});
			this.nudFloatValue.Minimum = new System.Decimal(new int[] {
			4194302,
			0,
			0,
			-2147483648});
			this.nudFloatValue.Name = "nudFloatValue";
			this.nudFloatValue.Size = new System.Drawing.Size(184, 20);
			this.nudFloatValue.TabIndex = 4;
			// 
			// cbbValue
			// 
			this.cbbValue.Location = new System.Drawing.Point(120, 56);
			this.cbbValue.Name = "cbbValue";
			this.cbbValue.Size = new System.Drawing.Size(176, 21);
			this.cbbValue.TabIndex = 3;
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(8, 56);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(96, 23);
			this.txtValue.TabIndex = 2;
			this.txtValue.Text = "Value:";
			this.txtValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbLdType
			// 
			this.cbbLdType.Location = new System.Drawing.Point(120, 25);
			this.cbbLdType.Name = "cbbLdType";
			this.cbbLdType.Size = new System.Drawing.Size(184, 21);
			this.cbbLdType.TabIndex = 1;
			this.cbbLdType.SelectedIndexChanged += new System.EventHandler(this.cbbLdType_SelectedIndexChanged);
			// 
			// txtLdType
			// 
			this.txtLdType.Location = new System.Drawing.Point(8, 24);
			this.txtLdType.Name = "txtLdType";
			this.txtLdType.Size = new System.Drawing.Size(96, 23);
			this.txtLdType.TabIndex = 0;
			this.txtLdType.Text = "Type of Value:";
			this.txtLdType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpStatusFlags
			// 
			this.grpStatusFlags.Controls.Add(this.buStatusFlags);
			this.grpStatusFlags.Controls.Add(this.tbSfFlags);
			this.grpStatusFlags.Location = new System.Drawing.Point(8, 400);
			this.grpStatusFlags.Name = "grpStatusFlags";
			this.grpStatusFlags.Size = new System.Drawing.Size(328, 64);
			this.grpStatusFlags.TabIndex = 27;
			this.grpStatusFlags.TabStop = false;
			this.grpStatusFlags.Text = "Status Flags";
			// 
			// buStatusFlags
			// 
			this.buStatusFlags.Location = new System.Drawing.Point(16, 24);
			this.buStatusFlags.Name = "buStatusFlags";
			this.buStatusFlags.Size = new System.Drawing.Size(56, 24);
			this.buStatusFlags.TabIndex = 0;
			this.buStatusFlags.Text = "Set";
			this.buStatusFlags.Click += new System.EventHandler(this.buStatusFlags_Click);
			// 
			// tbSfFlags
			// 
			this.tbSfFlags.Location = new System.Drawing.Point(120, 26);
			this.tbSfFlags.Name = "tbSfFlags";
			this.tbSfFlags.Size = new System.Drawing.Size(184, 20);
			this.tbSfFlags.TabIndex = 8;
			this.tbSfFlags.Text = "";
			this.tbSfFlags.TextChanged += new System.EventHandler(this.tbSfFlags_TextChanged);
			// 
			// frmBACnetLogRecord
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(346, 511);
			this.Controls.Add(this.grpStatusFlags);
			this.Controls.Add(this.grpLogDatum);
			this.Controls.Add(this.grpTimstamp);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.CancelButton = this.bu_Cancel;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetLogRecord";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetLogRecord";
			this.Load += new System.EventHandler(this.frmBACnetLogRecord_Load);
			this.grpTimstamp.ResumeLayout(false);
			this.grpLogDatum.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudSignValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudUnsValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFloatValue)).EndInit();
			this.grpStatusFlags.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code


		#region User defined methods
		private void frmBACnetLogRecord_Load(object sender, System.EventArgs e) {
			foreach (ObjectPropertyType type in LogTypes) {
				cbbLdType.Items.Add(type);
			}
			// Each assignment raises SelectedIndexChanged, so the log-status editors are visible
			// before scanning. This needs LogTypes to have at least two entries.
			cbbLdType.SelectedIndex = 1;
			cbbLdType.SelectedIndex = 0;
			foreach (ObjectPropertyType type in BACnetBoolean.Boolean) {
				cbbValue.Items.Add(type);
			}
			cbbValue.SelectedIndex = 0;

			// hide the internal textboxes
			tbSfFlags.Hide();

			// process catched string if exist
			try {
				// On a scan error the dialog still opens, showing the defaults or whatever values
				// were already loaded.
				ScanPropertyString();
			} catch {
				// do nothing
			}
		}

		private void bu_OK_Click(object sender, System.EventArgs e) {
			// The return value is ignored. Setting DialogResult closes the modal dialog with OK.
			BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Most value editors share one position, so all of them are hidden first and then only the
		/// editor for the selected type is shown. Types outside 0 to 10 leave all of them hidden.
		/// </summary>
		private void cbbLdType_SelectedIndexChanged(object sender, System.EventArgs e) {
			ObjectPropertyType selItem = (ObjectPropertyType)cbbLdType.SelectedItem;
			nudFloatValue.Hide();
			cbbValue.Hide();
			nudSignValue.Hide();
			nudUnsValue.Hide();
			cbLsLogDisabled.Hide();
			cbLsBuffPurged.Hide();
			tbValue.Hide();
			txtNullValue.Hide();
			ctrlError.Hide();
			switch(selItem.type) {
				case 0 : {
					cbLsLogDisabled.Show();
					cbLsBuffPurged.Show();
					break;
				}
				case 1 : {
					cbbValue.Show();
					break;
				}
				case 2 : 
				case 9 : {
					nudFloatValue.Show();
					break;
				}
				case 3 : case 4 : {
					nudUnsValue.Show();
					break;
				}
				case 5 : {
					nudSignValue.Show();
					break;
				}
				case 6 : 
				case 10 : {
					tbValue.Show();
					break;
				}
				case 7 : {
					txtNullValue.Show();
					break;
				}
				case 8 : {
					ctrlError.Show();
					break;
				}
				default : {
					break;
				}
			}
		}

		private void buStatusFlags_Click(object sender, System.EventArgs e) {
			// The current flags are passed in and are replaced only when that dialog returns OK.
			frmBACnetStatusFlags frmDialog = new frmBACnetStatusFlags(Texts);
			frmDialog.SetPropertyString(tbSfFlags.Text);
			if (frmDialog.ShowDialog(this) == DialogResult.OK) {
				tbSfFlags.Text = frmDialog.GetPropertyString();
			}
		}

		// textchanged event to show/hide the internal controls as needed
		private void tbSfFlags_TextChanged(object sender, System.EventArgs e) {
			// The box is visible only while it holds flags, so an empty record shows just the Set
			// button.
			if (tbSfFlags.Text == "") {
				tbSfFlags.Hide();
			} else {
				tbSfFlags.Show();
			}
		}
		#endregion User defined methods


		#region Constant and Variable Declaration
		/// <summary>
		/// Each entry's type number equals its position in the array. The scan, however, finds
		/// entries by type number, not by position.
		/// </summary>
		private static ObjectPropertyType[] LogTypes = new ObjectPropertyType[] {
			new ObjectPropertyType("log-status",0),
			new ObjectPropertyType("boolean-value",1),
			new ObjectPropertyType("real-value",2),
			new ObjectPropertyType("enum-value",3),
			new ObjectPropertyType("unsigned-value",4),
			new ObjectPropertyType("signed-value",5),
			new ObjectPropertyType("bitstring-value",6),
			new ObjectPropertyType("null-value",7),
			new ObjectPropertyType("failure",8),
			new ObjectPropertyType("time-change",9),
			new ObjectPropertyType("any-value",10)
		};
		#endregion Constant and Variable Declaration
		
	}
}
