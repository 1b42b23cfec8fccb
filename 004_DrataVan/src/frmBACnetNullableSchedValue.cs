/*
 * Dialog for one schedule value that may also be NULL, with the editor chosen by TypeAny: a
 * numeric box for Unsigned, Signed and Real, an inactive/active combo for BinaryPV, and free text
 * for any other type. On Load the matching editor is configured and the other two are hidden, then
 * ScanPropertyString parses sProperty into it. OK calls BuildPropertyString to write sProperty
 * back and closes with DialogResult.OK. Selecting the NULL radio button disables the editors and
 * makes the result "[0] NULL".
 */
namespace DrataVan
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Form for a nullable BACnet schedule value
    /// </summary>
    public class frmBACnetNullableSchedValue : DatatypeBaseForm
    {
        private Button bu_Cancel;
        private Button bu_OK;
        private Panel pa_Seperator_001;
        private RadioButton rbNull;
        private RadioButton rbVal;
        /// <summary>
        /// nudValue, tbValue and cbValue share one location. Load hides the ones TypeAny does not
        /// use, so only one is visible.
        /// </summary>
        private ExtendedComponents.ExtNumericUpDown nudValue;
        private TextBox tbValue;
        private ComboBox cbValue;
        private Container components = null;

        /// <summary>
        /// Scans the string.
        /// </summary>
        /// <returns></returns>
        protected override bool ScanPropertyString()
        {
            // The value button is selected before parsing. A null, empty or "---" string is
            // treated as "".
            this.rbVal.Checked = true;
            if (this.sProperty == null || this.sProperty == "" || this.sProperty == "---")
            {
                this.sProperty = "";
            }
            // Preselected so that BinaryPV text matching neither state still shows "inactive".
            this.cbValue.SelectedItem = "inactive";
            string propertyString = this.sProperty;

            int iStart, iEnd;

            string sType;
            string sValue;

            uint iValue;
            int iSigned;
            string sFloat;
            float fFloat;

            // An optional leading "[tag]" is split off only when a ']' sits after position 0 and
            // before any quote. For example, "[2] 42" gives sType "2" and sValue "42", while
            // "'a]b'" stays whole as sValue because the quote comes first.
            iStart = propertyString.IndexOfAny("'\"".ToCharArray());
            iEnd = -1;
            iEnd = this.sProperty.IndexOf(']');
            sType = "";
            sValue = this.sProperty.Trim();
            if (iEnd > 0)
            {
                if (iStart < 0 || iEnd < iStart)
                {
                    sType = this.sProperty.Substring(0, iEnd).TrimStart('[').Trim();
                    sValue = this.sProperty.Substring(iEnd + 1).Trim();
                }
            }

            switch (this.TypeAny)
            {
                case AnyType.Unsigned:
                    // Unparseable numbers leave nudValue unchanged. Load must already have set a
                    // range that allows the parsed value, because NumericUpDown rejects a Value
                    // outside Minimum to Maximum.
                    if (uint.TryParse(sValue, out iValue))
                    {
                        this.nudValue.Value = Convert.ToDecimal(iValue);
                    }
                    break;
                case AnyType.Signed:
                    if (int.TryParse(sValue, out iSigned))
                    {
                        this.nudValue.Value = Convert.ToDecimal(iSigned);
                    }
                    break;
                case AnyType.Real:
                    // The text uses "." as its decimal point. It is swapped for decimalSep before
                    // parsing so that "2.5" reads correctly under the local culture, and
                    // BuildPropertyString swaps it back.
                    sFloat = sValue.Replace(".", decimalSep);
                    if (float.TryParse(sFloat, out fFloat))
                    {
                        this.nudValue.Value = Convert.ToDecimal(fFloat);
                    }
                    break;
                case AnyType.BinaryPV:
                    // Text starting with T or t counts as active, and F or f as inactive, so
                    // "True" and "false" both work. Any other text keeps the preselected
                    // "inactive".
                    if (sValue == "active" || sValue == "1" || (sValue.Length > 0 && sValue.ToUpper()[0] == 'T'))
                    {
                        this.cbValue.SelectedItem = "active";
                    }
                    else if (sValue == "inactive" || sValue == "0" || (sValue.Length > 0 && sValue.ToUpper()[0] == 'F'))
                    {
                        this.cbValue.SelectedItem = "inactive";
                    }
                    break;
                default:
                    if (Enum.IsDefined(typeof(ValueType), sType))
                    {
                        Enum.Parse(typeof(ValueType), sType, true);
                    }

                    // Free text keeps its tag, so "[9] abc" is shown again as "[9] abc".
                    if (string.IsNullOrEmpty(sType))
                    {
                        this.tbValue.Text = sValue; 
                    }
                    else
                    {
                        this.tbValue.Text = string.Format("[{0}] {1}", sType, sValue);
                    }
                    break;
            }

            // NULL is recognised in any case after the tag is removed, so "[0] NULL" and "null"
            // both select the NULL button.
            if (sValue.ToUpper() == "NULL")
            {
                rbNull.Checked = true;
            }
            else
            {
                rbVal.Checked = true;
            }

            // Called directly because setting Checked to its current value raises no
            // CheckedChanged. Without this call the editors' enabled state could disagree with the
            // radio buttons.
            this.rbNull_CheckedChanged(null, null);
            return true;
        }

        /// <summary>
        /// Builds the string.
        /// </summary>
        /// <returns></returns>
        protected override bool BuildPropertyString()
        {
            // A null sProperty returns false and stays null.
            if (this.sProperty == null)
            {
                return false;
            }

            // NULL is written as "[0] NULL" whatever TypeAny is, which is the form
            // ScanPropertyString recognises.
            if (rbNull.Checked)
            {
                this.sProperty = "[0] NULL";
            }
            else
            {
                string sReturn = "";
                switch (this.TypeAny)
                {
                    case AnyType.Unsigned:
                        sReturn = this.nudValue.Text;
                        break;
                    case AnyType.Signed:
                        sReturn = this.nudValue.Text;
                        break;
                    case AnyType.Real:
                        // nudValue.Text shows the local decimal separator, for example "3,5000"
                        // with four places under a comma culture, which becomes "3.5000".
                        sReturn = this.nudValue.Text.Replace(decimalSep, ".");
                        break;
                    case AnyType.BinaryPV:
                        sReturn = this.cbValue.Text;
                        break;
                    default:
                        // Typed NULL in any case is normalised to "[0] NULL". Other text, tag
                        // included, passes through unchanged.
                        sReturn = (this.tbValue.Text.ToUpper().Trim() == "NULL") ? "[0] NULL" : this.tbValue.Text;
                        break;
                }

                this.sProperty = sReturn;
            }
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the nullable schedule value form.
        /// </summary>
        public frmBACnetNullableSchedValue(DTTextCtrl textctrl)
            : base(textctrl)
        {
            InitializeComponent();
            ToFlatStyle(this.Controls);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.rbNull = new System.Windows.Forms.RadioButton();
            this.rbVal = new System.Windows.Forms.RadioButton();
            this.nudValue = new ExtendedComponents.ExtNumericUpDown();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.cbValue = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
            this.SuspendLayout();
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(106, 100);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bu_Cancel.TabIndex = 1;
            this.bu_Cancel.Text = "Cancel";
            this.bu_Cancel.Click += new System.EventHandler(this.bu_Cancel_Click);
            // 
            // bu_OK
            // 
            this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_OK.Location = new System.Drawing.Point(26, 100);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.Size = new System.Drawing.Size(75, 23);
            this.bu_OK.TabIndex = 0;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 84);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(178, 4);
            this.pa_Seperator_001.TabIndex = 24;
            // 
            // rbNull
            // 
            this.rbNull.AutoSize = true;
            this.rbNull.Location = new System.Drawing.Point(25, 52);
            this.rbNull.Name = "rbNull";
            this.rbNull.Size = new System.Drawing.Size(53, 17);
            this.rbNull.TabIndex = 3;
            this.rbNull.TabStop = true;
            this.rbNull.Text = "NULL";
            this.rbNull.UseVisualStyleBackColor = true;
            this.rbNull.CheckedChanged += new System.EventHandler(this.rbNull_CheckedChanged);
            // 
            // rbVal
            // 
            this.rbVal.AutoSize = true;
            this.rbVal.Location = new System.Drawing.Point(25, 13);
            this.rbVal.Name = "rbVal";
            this.rbVal.Size = new System.Drawing.Size(28, 17);
            this.rbVal.TabIndex = 2;
            this.rbVal.TabStop = true;
            this.rbVal.Text = " ";
            this.rbVal.UseVisualStyleBackColor = true;
            // 
            // nudValue
            // 
            this.nudValue.Location = new System.Drawing.Point(47, 13);
            this.nudValue.Name = "nudValue";
            this.nudValue.Size = new System.Drawing.Size(120, 20);
            this.nudValue.TabIndex = 25;
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(47, 13);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(100, 20);
            this.tbValue.TabIndex = 26;
            // 
            // cbValue
            // 
            this.cbValue.FormattingEnabled = true;
            this.cbValue.Items.AddRange(new object[] {
            "inactive",
            "active"});
            this.cbValue.Location = new System.Drawing.Point(47, 13);
            this.cbValue.Name = "cbValue";
            this.cbValue.Size = new System.Drawing.Size(121, 21);
            this.cbValue.TabIndex = 27;
            // 
            // frmBACnetNullableSchedValue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(188, 135);
            this.Controls.Add(this.cbValue);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.nudValue);
            this.Controls.Add(this.rbNull);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.Controls.Add(this.rbVal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBACnetNullableSchedValue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Value";
            this.Load += new System.EventHandler(this.frmBACnetNullableSchedValue_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void frmBACnetNullableSchedValue_Load(object sender, EventArgs e)
        {
            try
            {
                // Ranges must be set before ScanPropertyString assigns Value. Otherwise a negative
                // or large value would fall outside the control's default range and throw.
                switch (this.TypeAny)
                {
                    case AnyType.Real:
                        // All 96 mantissa bits set with scale 0 gives the full decimal range in
                        // both directions, shown with four decimal places.
                        this.nudValue.Minimum = new decimal(-1, -1, -1, true, 0);
                        this.nudValue.Maximum = new decimal(-1, -1, -1, false, 0);
                        this.nudValue.DecimalPlaces = 4;
                        this.cbValue.Hide();
                        this.tbValue.Hide();
                        break;
                    case AnyType.BinaryPV:
                        this.nudValue.Hide();
                        this.tbValue.Hide();
                        break;
                    case AnyType.Unsigned:
                        this.nudValue.Minimum = Convert.ToDecimal(uint.MinValue);
                        this.nudValue.Maximum = Convert.ToDecimal(uint.MaxValue);
                        this.nudValue.DecimalPlaces = 0;
                        this.cbValue.Hide();
                        this.tbValue.Hide();
                        break;
                    case AnyType.Signed:
                        this.nudValue.Minimum = Convert.ToDecimal(int.MinValue);
                        this.nudValue.Maximum = Convert.ToDecimal(int.MaxValue);
                        this.nudValue.DecimalPlaces = 0;
                        this.cbValue.Hide();
                        this.tbValue.Hide();
                        break;
                    default:
                        this.cbValue.Hide();
                        this.nudValue.Hide();
                        break;
                }

                // Any exception from setup or parsing is swallowed, leaving the form open with
                // whatever was set up to that point.
                ScanPropertyString();
            }
            catch
            {
            }
        }

        private void bu_OK_Click(object sender, EventArgs e)
        {
            // sProperty is rebuilt first, then setting DialogResult closes the modal dialog with
            // OK.
            BuildPropertyString();
            DialogResult = DialogResult.OK;
        }

        private void bu_Cancel_Click(object sender, EventArgs e)
        {
            
        }

        private void rbNull_CheckedChanged(object sender, EventArgs e)
        {
            // The editors are disabled while NULL is selected, because BuildPropertyString then
            // ignores their contents.
            this.tbValue.Enabled = !this.rbNull.Checked;
            this.cbValue.Enabled = !this.rbNull.Checked;
            this.nudValue.Enabled = !this.rbNull.Checked;
        }

        #endregion
    }
}
