/*
 * Edits which of 25 object types are supported, held as a parenthesised list of 25 flags. The
 * constructor files each check box into cbBoxes at the index given by its Tag, so the list order
 * follows tag numbers rather than screen layout. On Load, ScanPropertyString splits sProperty and
 * ticks the boxes. On OK, BuildPropertyString writes them back as 1 or 0 in index order. If a Tag
 * cannot be cast to string, isNotValid is set and both methods then return false at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan {
    /// <summary>
    /// Summary description for frmBACnetObjectTypesSupported.
    /// </summary>
    public class frmBACnetObjectTypesSupported : DatatypeBaseForm {
        /// <summary>
        /// Number of flags in the property string and of slots in cbBoxes; the designer gives the
        /// check boxes Tags 0 to 24, one each.
        /// </summary>
        private const int ARRAY_LENGTH = 25;

        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.Button bu_Cancel;
        private System.Windows.Forms.Button bu_OK;
        private CheckBox[] cbBoxes;
        private bool isNotValid;
        private System.Windows.Forms.CheckBox cbCalendar;
        private System.Windows.Forms.CheckBox cbBinaryValue;
        private System.Windows.Forms.CheckBox cbBinaryOutput;
        private System.Windows.Forms.CheckBox cbBinaryInput;
        private System.Windows.Forms.CheckBox cbAveraging;
        private System.Windows.Forms.CheckBox cbAnalogValue;
        private System.Windows.Forms.CheckBox cbAnalogOutput;
        private System.Windows.Forms.CheckBox cbAnalogInput;
        private System.Windows.Forms.CheckBox cbAccumulator;
        private System.Windows.Forms.CheckBox cbCommand;
        private System.Windows.Forms.CheckBox cbMultiStateValue;
        private System.Windows.Forms.CheckBox cbMultiStateInput;
        private System.Windows.Forms.CheckBox cbMultiStateOutput;
        private System.Windows.Forms.CheckBox cbDevice;
        private System.Windows.Forms.CheckBox cbEventEnrollment;
        private System.Windows.Forms.CheckBox cbFile;
        private System.Windows.Forms.CheckBox cbGroup;
        private System.Windows.Forms.CheckBox cbLoop;
        private System.Windows.Forms.CheckBox cbLifeSafetyPoint;
        private System.Windows.Forms.CheckBox cbLifeSafetyZone;
        private System.Windows.Forms.CheckBox cbNotificationClass;
        private System.Windows.Forms.CheckBox cbProgram;
        private System.Windows.Forms.CheckBox cbPulseConverter;
        private System.Windows.Forms.CheckBox cbSchedule;
        private System.Windows.Forms.CheckBox cbTrendLog;
        private System.ComponentModel.Container components = null;
        public frmBACnetObjectTypesSupported(DrataVan.DTTextCtrl textctrl): base(textctrl) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ToFlatStyle(this.Controls);
            cbBoxes = new CheckBox[ARRAY_LENGTH];
            this.isNotValid = false;
            foreach (System.Windows.Forms.Control c in this.Controls) {
                // Exact type comparison picks only plain CheckBox controls, so the buttons and the
                // separator panel are skipped.
                if (c.GetType() == typeof(System.Windows.Forms.CheckBox)) {
                    CheckBox tc = (CheckBox)c;
                    try {
                        if (tc.Tag != null) {
                            // The cast to string throws InvalidCastException for a non-string Tag,
                            // which is caught below.
                            int nr = Convert.ToInt32((string)tc.Tag);
                            cbBoxes[nr] = tc;
                        }
                    }
                    catch (System.InvalidCastException ice) {
                        System.Windows.Forms.MessageBox.Show(ice.Message, "Invalid Cast");
                        this.isNotValid = true;
                        // Returning here leaves later slots of cbBoxes unfilled; isNotValid keeps
                        // the scan and the build from using them.
                        return;
                    }
                }
            }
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.cbCalendar = new System.Windows.Forms.CheckBox();
            this.cbBinaryValue = new System.Windows.Forms.CheckBox();
            this.cbBinaryOutput = new System.Windows.Forms.CheckBox();
            this.cbBinaryInput = new System.Windows.Forms.CheckBox();
            this.cbAveraging = new System.Windows.Forms.CheckBox();
            this.cbAnalogValue = new System.Windows.Forms.CheckBox();
            this.cbAnalogOutput = new System.Windows.Forms.CheckBox();
            this.cbAnalogInput = new System.Windows.Forms.CheckBox();
            this.cbAccumulator = new System.Windows.Forms.CheckBox();
            this.cbCommand = new System.Windows.Forms.CheckBox();
            this.cbMultiStateValue = new System.Windows.Forms.CheckBox();
            this.cbMultiStateInput = new System.Windows.Forms.CheckBox();
            this.cbMultiStateOutput = new System.Windows.Forms.CheckBox();
            this.cbDevice = new System.Windows.Forms.CheckBox();
            this.cbEventEnrollment = new System.Windows.Forms.CheckBox();
            this.cbFile = new System.Windows.Forms.CheckBox();
            this.cbGroup = new System.Windows.Forms.CheckBox();
            this.cbLoop = new System.Windows.Forms.CheckBox();
            this.cbLifeSafetyPoint = new System.Windows.Forms.CheckBox();
            this.cbLifeSafetyZone = new System.Windows.Forms.CheckBox();
            this.cbNotificationClass = new System.Windows.Forms.CheckBox();
            this.cbProgram = new System.Windows.Forms.CheckBox();
            this.cbPulseConverter = new System.Windows.Forms.CheckBox();
            this.cbSchedule = new System.Windows.Forms.CheckBox();
            this.cbTrendLog = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(16, 336);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(432, 4);
            this.pa_Seperator_001.TabIndex = 19;
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(368, 352);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.Size = new System.Drawing.Size(72, 23);
            this.bu_Cancel.TabIndex = 23;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(288, 352);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.Size = new System.Drawing.Size(72, 23);
            this.bu_OK.TabIndex = 22;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // cbCalendar
            // 
            this.cbCalendar.Location = new System.Drawing.Point(16, 200);
            this.cbCalendar.Name = "cbCalendar";
            this.cbCalendar.Size = new System.Drawing.Size(192, 24);
            this.cbCalendar.TabIndex = 8;
            this.cbCalendar.Tag = "6";
            this.cbCalendar.Text = "Calendar";
            // 
            // cbBinaryValue
            // 
            this.cbBinaryValue.Location = new System.Drawing.Point(16, 176);
            this.cbBinaryValue.Name = "cbBinaryValue";
            this.cbBinaryValue.Size = new System.Drawing.Size(192, 24);
            this.cbBinaryValue.TabIndex = 7;
            this.cbBinaryValue.Tag = "5";
            this.cbBinaryValue.Text = "Binary Value";
            // 
            // cbBinaryOutput
            // 
            this.cbBinaryOutput.Location = new System.Drawing.Point(16, 152);
            this.cbBinaryOutput.Name = "cbBinaryOutput";
            this.cbBinaryOutput.Size = new System.Drawing.Size(192, 24);
            this.cbBinaryOutput.TabIndex = 6;
            this.cbBinaryOutput.Tag = "4";
            this.cbBinaryOutput.Text = "Binary Output";
            // 
            // cbBinaryInput
            // 
            this.cbBinaryInput.Location = new System.Drawing.Point(16, 128);
            this.cbBinaryInput.Name = "cbBinaryInput";
            this.cbBinaryInput.Size = new System.Drawing.Size(192, 24);
            this.cbBinaryInput.TabIndex = 5;
            this.cbBinaryInput.Tag = "3";
            this.cbBinaryInput.Text = "Binary Input";
            // 
            // cbAveraging
            // 
            this.cbAveraging.Location = new System.Drawing.Point(16, 104);
            this.cbAveraging.Name = "cbAveraging";
            this.cbAveraging.Size = new System.Drawing.Size(192, 24);
            this.cbAveraging.TabIndex = 4;
            this.cbAveraging.Tag = "18";
            this.cbAveraging.Text = "Averaging";
            // 
            // cbAnalogValue
            // 
            this.cbAnalogValue.Location = new System.Drawing.Point(16, 80);
            this.cbAnalogValue.Name = "cbAnalogValue";
            this.cbAnalogValue.Size = new System.Drawing.Size(192, 24);
            this.cbAnalogValue.TabIndex = 3;
            this.cbAnalogValue.Tag = "2";
            this.cbAnalogValue.Text = "Analog Value";
            // 
            // cbAnalogOutput
            // 
            this.cbAnalogOutput.Location = new System.Drawing.Point(16, 56);
            this.cbAnalogOutput.Name = "cbAnalogOutput";
            this.cbAnalogOutput.Size = new System.Drawing.Size(192, 24);
            this.cbAnalogOutput.TabIndex = 2;
            this.cbAnalogOutput.Tag = "1";
            this.cbAnalogOutput.Text = "Analog Output";
            // 
            // cbAnalogInput
            // 
            this.cbAnalogInput.Location = new System.Drawing.Point(16, 32);
            this.cbAnalogInput.Name = "cbAnalogInput";
            this.cbAnalogInput.Size = new System.Drawing.Size(192, 24);
            this.cbAnalogInput.TabIndex = 1;
            this.cbAnalogInput.Tag = "0";
            this.cbAnalogInput.Text = "Analog Input";
            // 
            // cbAccumulator
            // 
            this.cbAccumulator.Location = new System.Drawing.Point(16, 8);
            this.cbAccumulator.Name = "cbAccumulator";
            this.cbAccumulator.Size = new System.Drawing.Size(192, 24);
            this.cbAccumulator.TabIndex = 0;
            this.cbAccumulator.Tag = "23";
            this.cbAccumulator.Text = "Accumulator";
            // 
            // cbCommand
            // 
            this.cbCommand.Location = new System.Drawing.Point(16, 224);
            this.cbCommand.Name = "cbCommand";
            this.cbCommand.Size = new System.Drawing.Size(192, 24);
            this.cbCommand.TabIndex = 24;
            this.cbCommand.Tag = "7";
            this.cbCommand.Text = "Command";
            // 
            // cbMultiStateValue
            // 
            this.cbMultiStateValue.Location = new System.Drawing.Point(264, 152);
            this.cbMultiStateValue.Name = "cbMultiStateValue";
            this.cbMultiStateValue.Size = new System.Drawing.Size(192, 24);
            this.cbMultiStateValue.TabIndex = 34;
            this.cbMultiStateValue.Tag = "19";
            this.cbMultiStateValue.Text = "Multi-state Value";
            // 
            // cbMultiStateInput
            // 
            this.cbMultiStateInput.Location = new System.Drawing.Point(264, 104);
            this.cbMultiStateInput.Name = "cbMultiStateInput";
            this.cbMultiStateInput.Size = new System.Drawing.Size(192, 24);
            this.cbMultiStateInput.TabIndex = 32;
            this.cbMultiStateInput.Tag = "13";
            this.cbMultiStateInput.Text = "Multi-state Input";
            // 
            // cbMultiStateOutput
            // 
            this.cbMultiStateOutput.Location = new System.Drawing.Point(264, 128);
            this.cbMultiStateOutput.Name = "cbMultiStateOutput";
            this.cbMultiStateOutput.Size = new System.Drawing.Size(192, 24);
            this.cbMultiStateOutput.TabIndex = 33;
            this.cbMultiStateOutput.Tag = "14";
            this.cbMultiStateOutput.Text = "Multi-state Output";
            // 
            // cbDevice
            // 
            this.cbDevice.Location = new System.Drawing.Point(16, 248);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new System.Drawing.Size(192, 24);
            this.cbDevice.TabIndex = 25;
            this.cbDevice.Tag = "8";
            this.cbDevice.Text = "Device";
            // 
            // cbEventEnrollment
            // 
            this.cbEventEnrollment.Location = new System.Drawing.Point(16, 272);
            this.cbEventEnrollment.Name = "cbEventEnrollment";
            this.cbEventEnrollment.Size = new System.Drawing.Size(192, 24);
            this.cbEventEnrollment.TabIndex = 26;
            this.cbEventEnrollment.Tag = "9";
            this.cbEventEnrollment.Text = "Event Enrollment";
            // 
            // cbFile
            // 
            this.cbFile.Location = new System.Drawing.Point(16, 296);
            this.cbFile.Name = "cbFile";
            this.cbFile.Size = new System.Drawing.Size(192, 24);
            this.cbFile.TabIndex = 27;
            this.cbFile.Tag = "10";
            this.cbFile.Text = "File";
            // 
            // cbGroup
            // 
            this.cbGroup.Location = new System.Drawing.Point(264, 8);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(192, 24);
            this.cbGroup.TabIndex = 28;
            this.cbGroup.Tag = "11";
            this.cbGroup.Text = "Group";
            // 
            // cbLoop
            // 
            this.cbLoop.Location = new System.Drawing.Point(264, 32);
            this.cbLoop.Name = "cbLoop";
            this.cbLoop.Size = new System.Drawing.Size(192, 24);
            this.cbLoop.TabIndex = 29;
            this.cbLoop.Tag = "12";
            this.cbLoop.Text = "Loop";
            // 
            // cbLifeSafetyPoint
            // 
            this.cbLifeSafetyPoint.Location = new System.Drawing.Point(264, 56);
            this.cbLifeSafetyPoint.Name = "cbLifeSafetyPoint";
            this.cbLifeSafetyPoint.Size = new System.Drawing.Size(192, 24);
            this.cbLifeSafetyPoint.TabIndex = 30;
            this.cbLifeSafetyPoint.Tag = "21";
            this.cbLifeSafetyPoint.Text = "Life Safety Point";
            // 
            // cbLifeSafetyZone
            // 
            this.cbLifeSafetyZone.Location = new System.Drawing.Point(264, 80);
            this.cbLifeSafetyZone.Name = "cbLifeSafetyZone";
            this.cbLifeSafetyZone.Size = new System.Drawing.Size(192, 24);
            this.cbLifeSafetyZone.TabIndex = 31;
            this.cbLifeSafetyZone.Tag = "22";
            this.cbLifeSafetyZone.Text = "Life Safety Zone";
            // 
            // cbNotificationClass
            // 
            this.cbNotificationClass.Location = new System.Drawing.Point(264, 176);
            this.cbNotificationClass.Name = "cbNotificationClass";
            this.cbNotificationClass.Size = new System.Drawing.Size(192, 24);
            this.cbNotificationClass.TabIndex = 35;
            this.cbNotificationClass.Tag = "15";
            this.cbNotificationClass.Text = "Notification Class";
            // 
            // cbProgram
            // 
            this.cbProgram.Location = new System.Drawing.Point(264, 200);
            this.cbProgram.Name = "cbProgram";
            this.cbProgram.Size = new System.Drawing.Size(192, 24);
            this.cbProgram.TabIndex = 36;
            this.cbProgram.Tag = "16";
            this.cbProgram.Text = "Program";
            // 
            // cbPulseConverter
            // 
            this.cbPulseConverter.Location = new System.Drawing.Point(264, 224);
            this.cbPulseConverter.Name = "cbPulseConverter";
            this.cbPulseConverter.Size = new System.Drawing.Size(192, 24);
            this.cbPulseConverter.TabIndex = 37;
            this.cbPulseConverter.Tag = "24";
            this.cbPulseConverter.Text = "Pulse Converter";
            // 
            // cbSchedule
            // 
            this.cbSchedule.Location = new System.Drawing.Point(264, 248);
            this.cbSchedule.Name = "cbSchedule";
            this.cbSchedule.Size = new System.Drawing.Size(192, 24);
            this.cbSchedule.TabIndex = 38;
            this.cbSchedule.Tag = "17";
            this.cbSchedule.Text = "Schedule";
            // 
            // cbTrendLog
            // 
            this.cbTrendLog.Location = new System.Drawing.Point(264, 272);
            this.cbTrendLog.Name = "cbTrendLog";
            this.cbTrendLog.Size = new System.Drawing.Size(192, 24);
            this.cbTrendLog.TabIndex = 39;
            this.cbTrendLog.Tag = "20";
            this.cbTrendLog.Text = "Trend Log";
            // 
            // frmBACnetObjectTypesSupported
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(466, 383);
            this.Controls.Add(this.cbTrendLog);
            this.Controls.Add(this.cbSchedule);
            this.Controls.Add(this.cbPulseConverter);
            this.Controls.Add(this.cbProgram);
            this.Controls.Add(this.cbNotificationClass);
            this.Controls.Add(this.cbMultiStateValue);
            this.Controls.Add(this.cbMultiStateInput);
            this.Controls.Add(this.cbMultiStateOutput);
            this.Controls.Add(this.cbDevice);
            this.Controls.Add(this.cbEventEnrollment);
            this.Controls.Add(this.cbFile);
            this.Controls.Add(this.cbGroup);
            this.Controls.Add(this.cbLoop);
            this.Controls.Add(this.cbLifeSafetyPoint);
            this.Controls.Add(this.cbLifeSafetyZone);
            this.Controls.Add(this.cbCommand);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.cbBinaryValue);
            this.Controls.Add(this.cbCalendar);
            this.Controls.Add(this.cbAccumulator);
            this.Controls.Add(this.cbAnalogInput);
            this.Controls.Add(this.cbAnalogOutput);
            this.Controls.Add(this.cbAnalogValue);
            this.Controls.Add(this.cbAveraging);
            this.Controls.Add(this.cbBinaryInput);
            this.Controls.Add(this.cbBinaryOutput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBACnetObjectTypesSupported";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BACnetServicesSupported";
            this.Load += new System.EventHandler(this.frmForm_Load);
            this.ResumeLayout(false);

        }
        #endregion
        protected override bool ScanPropertyString() {
            if (this.isNotValid) return false;
            if (sProperty == null || sProperty == "" || sProperty == "---") {
                sProperty = "";
                return true;
            }
            char [] delim = {','};
            // Parentheses become spaces that Trim later removes, so "(1,0,...)" and "1,0,..."
            // parse the same.
            sProperty = sProperty.Replace('(',' ');
            sProperty = sProperty.Replace(')',' ');
            // The count limit of 25 puts any text after the 24th comma into the last element, so
            // extra values make that element fail to match and its box is cleared; fewer than 25
            // values is rejected below.
            string[] elements = sProperty.Split(delim,cbBoxes.Length);
            if (elements.Length != cbBoxes.Length) {
                MessageBox.Show(this, this.Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_OBJ_TYPES_SUPP),
                    this.Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            try {
                for (int i = 0; i < cbBoxes.Length; i++) {
                    elements[i] = elements[i].Trim();
                    // Only t, T or 1 tick a box; any other text, including an empty element,
                    // clears it. Example: "(1, 0, T, f, ...)" ticks boxes 0 and 2 and clears 1 and
                    // 3.
                    if (elements[i] == "t" || elements[i] == "T" || elements[i] == "1")
                        cbBoxes[i].Checked = true;
                    else
                        cbBoxes[i].Checked = false;
                }
            }
            catch {
                MessageBox.Show(this, this.Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_OBJ_TYPES_SUPP),
                    this.Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }
        protected override bool BuildPropertyString() {
            if (this.isNotValid) return false;
            if (sProperty == null) {
                return false;
            }
            sProperty = "(";
            // Output uses only 1 and 0, even when the scanned string used t or T.
            foreach (CheckBox cb in cbBoxes) {
                if (cb.Checked)
                    sProperty += "1";
                else 
                    sProperty += "0";
                // Since a box's Tag equals its index, a comma follows every flag except the one at
                // index 24: with only boxes 0 and 24 ticked the result is (1,0,0,...,0,1), with 25
                // digits and 24 commas.
                if (Convert.ToInt32((string)cb.Tag) < cbBoxes.Length - 1)
                    sProperty += ",";
            }
            sProperty +=")";
            return true;
        }
        private void bu_OK_Click(object sender, System.EventArgs e) {
            this.BuildPropertyString();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void frmForm_Load(object sender, System.EventArgs e) {
            // Scan failures are swallowed so the dialog still opens, and the boxes keep whatever
            // state they had.
            try {
                this.ScanPropertyString();
            }
            catch {
            }
        }
    }
}
