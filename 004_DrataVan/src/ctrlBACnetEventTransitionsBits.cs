/*
 * Edits a three-flag event-transition value as check boxes. ScanPropertyString reads the text held
 * in sPropertyString into the boxes, and BuildPropertyString writes the boxes back as text such as
 * "(1,0,1)". Both override hooks of DataTypeBaseCtrl, which owns sPropertyString. The flag order
 * is Off-Normal, Fault, Normal in both directions, so a scanned value builds back to the same
 * flags.
 */
namespace DrataVan
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Bit Control Panel for A BACnet Event Transition Bits Value
    /// </summary>
    public class ctrlBACnetEventTransitionsBits : DataTypeBaseCtrl
    {
        /// <summary>
        /// Designer container. InitializeComponent never assigns it, so Dispose finds it null and
        /// skips it.
        /// </summary>
        private IContainer components;
        private CheckBox cb_Normal;
        private CheckBox cb_Fault;
        private CheckBox cb_OffNormal;

        /// <summary>
        /// Constructor for ctrlBACnetEventTransitionsBits
        /// </summary>
        public ctrlBACnetEventTransitionsBits()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cb_Normal = new System.Windows.Forms.CheckBox();
            this.cb_Fault = new System.Windows.Forms.CheckBox();
            this.cb_OffNormal = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            this.Texts.Name = "Texts";
            // 
            // cb_Normal
            // 
            this.cb_Normal.Location = new System.Drawing.Point(8, 56);
            this.cb_Normal.Name = "cb_Normal";
            this.cb_Normal.Size = new System.Drawing.Size(144, 24);
            this.cb_Normal.TabIndex = 26;
            this.cb_Normal.Text = "Normal";
            // 
            // cb_Fault
            // 
            this.cb_Fault.Location = new System.Drawing.Point(8, 32);
            this.cb_Fault.Name = "cb_Fault";
            this.cb_Fault.Size = new System.Drawing.Size(144, 24);
            this.cb_Fault.TabIndex = 25;
            this.cb_Fault.Text = "Fault";
            // 
            // cb_OffNormal
            // 
            this.cb_OffNormal.Location = new System.Drawing.Point(8, 8);
            this.cb_OffNormal.Name = "cb_OffNormal";
            this.cb_OffNormal.Size = new System.Drawing.Size(144, 24);
            this.cb_OffNormal.TabIndex = 24;
            this.cb_OffNormal.Text = "Off-Normal";
            // 
            // ctrlBACnetEventTransitionsBits
            // 
            this.Controls.Add(this.cb_Normal);
            this.Controls.Add(this.cb_Fault);
            this.Controls.Add(this.cb_OffNormal);
            this.Name = "ctrlBACnetEventTransitionsBits";
            this.Size = new System.Drawing.Size(160, 88);
            this.Load += new System.EventHandler(this.ctrlBACnetEventTransitionsBits_Load);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Scans this.sPropertyString. Sets values in bitControl
        /// </summary>
        /// <returns>
        /// True: Parsing done successfully
        /// False: Parsing of this Property String was not possible -> use string property panel
        /// </returns>
        protected override bool ScanPropertyString()
        {
            // A null, empty or "---" string, or a control not yet hosted on a form, counts as
            // success and leaves every box as it is. The string is reset to "" so that a later
            // BuildPropertyString writes a value instead of returning false.
            if (this.sPropertyString == null ||
                this.sPropertyString == "" ||
                this.sPropertyString == "---" ||
                this.ParentForm == null)
            {
                this.sPropertyString = "";
                return true;
            }

            char[] charSeperators = new char[] { ',' };
            string[] sValues;

            // Parentheses are stripped before splitting, so "(T, 0, 1)" becomes "T, 0, 1".
            this.sPropertyString = this.sPropertyString.Replace("(", "");
            this.sPropertyString = this.sPropertyString.Replace(")", "");
            // The limit of 3 keeps any extra commas in the last part: "1,0,1,1" yields "1", "0"
            // and "1,1", and "1,1" matches no true form, so Normal is left unchecked. Fewer than
            // three parts, such as "1,0", fails with a message.
            sValues = this.sPropertyString.Split(charSeperators, 3);
            if (sValues.Length != 3)
            {
                MessageBox.Show(this,
                    this.Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_EVENT_TRANSITION_BITS),
                    this.Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            try
            {
                // Only "t", "T" or "1" after trimming sets a box. Anything else, including "true"
                // or "TRUE", clears it. The first part maps to Off-Normal.
                sValues[0] = sValues[0].Trim();
                if (sValues[0] == "t" || sValues[0] == "T" || sValues[0] == "1")
                {
                    this.cb_OffNormal.Checked = true;
                }
                else
                {
                    this.cb_OffNormal.Checked = false;
                }
                // The second part maps to Fault.
                sValues[1] = sValues[1].Trim();
                if (sValues[1] == "t" || sValues[1] == "T" || sValues[1] == "1")
                {
                    this.cb_Fault.Checked = true;
                }
                else
                {
                    this.cb_Fault.Checked = false;
                }
                // The third part maps to Normal.
                sValues[2] = sValues[2].Trim();
                if (sValues[2] == "t" || sValues[2] == "T" || sValues[2] == "1")
                {
                    this.cb_Normal.Checked = true;
                }
                else
                {
                    this.cb_Normal.Checked = false;
                }
            }
            catch
            {
                MessageBox.Show(this,
                    this.Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_EVENT_TRANSITION_BITS),
                    this.Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets this.sPropertyString depenting on bitcontrol value.
        /// </summary>
        /// <returns>
        /// True: Building done successfully
        /// False: Building  not possible, set sPropertyString to null
        /// </returns>
        protected override bool BuildPropertyString()
        {
            // A null string means there is nothing to edit, so the caller gets false and the
            // string stays null.
            if (this.sPropertyString == null)
            {
                return false;
            }

            // Output always uses 1 or 0 in the order Off-Normal, Fault, Normal. With only Fault
            // checked the result is "(0,1,0)", which ScanPropertyString reads back to the same
            // boxes.
            this.sPropertyString = ("(");
            if (cb_OffNormal.Checked)
            {
                this.sPropertyString = (this.sPropertyString + "1,");
            }
            else
            {
                this.sPropertyString = (this.sPropertyString + "0,");
            }
            if (cb_Fault.Checked)
            {
                this.sPropertyString = (this.sPropertyString + "1,");
            }
            else
            {
                this.sPropertyString = (this.sPropertyString + "0,");
            }
            if (cb_Normal.Checked)
            {
                this.sPropertyString = (this.sPropertyString + "1");
            }
            else
            {
                this.sPropertyString = (this.sPropertyString + "0");
            }

            this.sPropertyString = this.sPropertyString + ")";

            return true;
        }

        private void ctrlBACnetEventTransitionsBits_Load(object sender, EventArgs e)
        {

        }
    }
}
