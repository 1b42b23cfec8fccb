/*
 * Edits a single character-string property in a small dialog. On Load, ScanPropertyString strips
 * the double quotes around the inherited sProperty and shows the rest in tbString. On OK,
 * BuildPropertyString wraps the edited text in quotes again before the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan {
    /// <summary>
    /// Summary description for frmBACnetCharacterString.
    /// </summary>
    public class frmBACnetCharacterString : DatatypeBaseForm {
        private System.Windows.Forms.Button bu_Cancel;
        private System.Windows.Forms.Button bu_OK;
        private System.Windows.Forms.Panel pa_Seperator_001;
        private System.Windows.Forms.TextBox tbString;
        private System.ComponentModel.Container components = null;            
        protected override bool ScanPropertyString() {
            // A missing, empty or "---" value becomes an empty string, and the text box keeps the
            // empty text set in the constructor.
            if (sProperty == null || sProperty == "" || sProperty == "---") {
                sProperty = "";
                return true;
            }
            char [] trimChars = {'\"','\"'};
            // Trim removes every leading and trailing quote, not just one pair: two quotes, ab,
            // two quotes becomes ab, while quotes inside the text stay.
            sProperty = sProperty.Trim(trimChars);
            this.tbString.Text = sProperty;
            return true;
        }
        protected override bool BuildPropertyString() {
            // Returns false only while sProperty is null; the scan in Load turns a null value into
            // an empty string.
            if (sProperty == null) {
                return false;
            }
            sProperty = "\"";
            sProperty += this.tbString.Text;
            sProperty += "\"";
            return true;
        }
        public frmBACnetCharacterString(DrataVan.DTTextCtrl textctrl): base(textctrl) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ToFlatStyle(this.Controls);
            this.tbString.Text = "";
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
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.tbString = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(184, 72);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 2;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_OK.Location = new System.Drawing.Point(104, 72);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 1;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(bu_OK_Click);
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(8, 56);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(248, 4);
            this.pa_Seperator_001.TabIndex = 24;
            // 
            // tbString
            // 
            this.tbString.Location = new System.Drawing.Point(16, 24);
            this.tbString.Name = "tbString";
            this.tbString.Size = new System.Drawing.Size(240, 20);
            this.tbString.TabIndex = 0;
            this.tbString.Text = "";
            // 
            // frmBACnetCharacterString
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(266, 111);
            this.Controls.Add(this.tbString);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBACnetCharacterString";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BACnetCharacterString";
            this.Load += new System.EventHandler(frmBACnetCharacterString_Load);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Exceptions from the scan are swallowed so the dialog still opens.
        /// </summary>
        private void frmBACnetCharacterString_Load(object sender, System.EventArgs e) {
                try {
                    this.ScanPropertyString();
                }
                catch {
                }
        }
        private void bu_OK_Click(object sender, System.EventArgs e) {
            this.BuildPropertyString();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
