/*
 * Shows a dialog where the user picks a user interface language from the ones the language manager
 * lists, and returns the choice through Language. The constructor builds the controls and then
 * calls SetLanguage, which creates the language manager on first use, translates the form, and
 * seeds the result with the current global language. On load, the combo box gets one LanguageData
 * per available language, and the current language is preselected. Clicking OK copies the selected
 * entry's ID into the result. On Cancel the value from SetLanguage stays, so callers then read the
 * current language unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LM = ElveRo.PG5.LanguageManagement;
using HM = ElveRo.PG5.HelpManagement;

namespace ElveRo.PG5.DeviceConfigurator
{
    /// <summary>
    /// This class manages the option form.
    /// </summary>
    public class OptionsForm : System.Windows.Forms.Form, LM.ILanguage
    {
        #region Consts
        /// <summary>
        /// Help topic key shared by the Help button and the F1 help request, so both open the same
        /// page.
        /// </summary>
        private const string sHELPTOPIC = "TPC_OptionsForm";
        #endregion // Consts

        #region Members
        /// <summary>
        /// Value returned by Language: it starts as the current global language and changes only in
        /// the OK click handler.
        /// </summary>
        private string sLanguage;
        /// <summary>
        /// Created lazily in SetLanguage; it must exist before OptionsForm_Load runs, which the
        /// constructor ensures.
        /// </summary>
        private LM.LanguageManager languageManager;
        #endregion // Members

        #region Windows Form Elements
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonHelp;
        private GroupBox groupBox1;
        private System.Windows.Forms.Label labelLanguage;
        private ComboBox comboBoxLanguage;
        #endregion // Windows Form Elements

        #region Constructors
        public OptionsForm()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because SetLanguage translates controls that
            // must already exist and creates the manager the Load handler uses.
            SetLanguage();
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Get selected language.
        /// </summary>
        public string Language
        {
            get { return sLanguage; }
        }
        #endregion // Properties

        #region Events
        private void OptionsForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // List available languages
                LanguageData languageData;
                // This loop variable hides the sLanguage field, so filling the list never changes
                // the dialog's result.
                foreach (string sLanguage in languageManager.AvailableLanguages)
                {
                    // The display text is looked up in section "Languages" under "@B." plus the
                    // ID, so ID "EN" uses key "@B.EN"; ToString returns that text for the combo
                    // box.
                    languageData = new LanguageData(sLanguage, languageManager.GetMessage("Languages", "@B." + sLanguage));
                    comboBoxLanguage.Items.Add(languageData);
                    // If no available language matches the current one, nothing is preselected.
                    if (sLanguage == LM.LanguageManager.Language)
                    {
                        comboBoxLanguage.SelectedItem = languageData;
                    }
                }
            }
            catch (System.Exception)
            {
                // no error is shown
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With no selection, SelectedItem is null, reading LanguageID throws, and the
                // catch falls back to the current global language.
                sLanguage = ((LanguageData)comboBoxLanguage.SelectedItem).LanguageID;
            }
            catch (System.Exception)
            {
                sLanguage = LM.LanguageManager.Language;
            }
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
          HM.HelpManager.ShowTopic(this, sHELPTOPIC);
        }

        private void OptionsForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HM.HelpManager.ShowTopic(this, sHELPTOPIC);
            // Marks the request handled so it is not passed on to the parent window as well.
            hlpevent.Handled = true;
        }
        #endregion // Events

        #region LM.ILanguage Members
        public void SetLanguage()
        {
            // Reuses the existing manager when SetLanguage is called again through the ILanguage
            // interface.
            if (languageManager == null)
                languageManager = new LM.LanguageManager(this);

            // Refreshes sLanguage as well, so calling this later resets any earlier OK choice to
            // the current global language.
            languageManager.SetControlLanguage(this);

            // Update local variables
            sLanguage = LM.LanguageManager.Language;
        }
        #endregion // LM.ILanguage Members

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new GroupBox();
            this.comboBoxLanguage = new ComboBox();
            this.labelLanguage = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(214, 203);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(134, 203);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonHelp.Location = new System.Drawing.Point(10, 203);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 5;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxLanguage);
            this.groupBox1.Controls.Add(this.labelLanguage);
            this.groupBox1.Location = new System.Drawing.Point(10, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(276, 180);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Location = new System.Drawing.Point(55, 66);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(131, 21);
            this.comboBoxLanguage.TabIndex = 1;
            // 
            // labelLanguage
            // 
            this.labelLanguage.Location = new System.Drawing.Point(55, 40);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(76, 15);
            this.labelLanguage.TabIndex = 0;
            this.labelLanguage.Text = "Language :";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(297, 236);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OptionsForm_HelpRequested);
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// This class is used in Combo box language comboBox items.
    /// </summary>
    public class LanguageData
    {
        #region Members
        private string sLanguage;
        private string sLanguageID;
        #endregion // Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageData"/> class.
        /// </summary>
        /// <param name="sID">The short language text (like EN, FR, DE,...).</param>
        /// <param name="sLanguage">The full language text (like English, French, German,...).</param>
        public LanguageData(string sID, string sLanguage)
        {
            this.sLanguage = sLanguage;
            sLanguageID = sID;
        }
        #endregion // Constructors

        #region Overrides
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // The ComboBox shows items by their ToString, so the full language name appears in the
            // list and the ID stays hidden.
            return sLanguage;
        }
        #endregion // Overrides

        #region Properties
        /// <summary>
        /// Gets the full language text (like English, French, German,...).
        /// </summary>
        /// <value>The full language text (like English, French, German,...).</value>
        public string Language
        {
            get { return sLanguage; }
        }

        /// <summary>
        /// Gets the short language text (like EN, FR, DE,...).
        /// </summary>
        /// <value>The short language text (like EN, FR, DE,...).</value>
        public string LanguageID
        {
            get { return sLanguageID; }
        }
        #endregion // Properties
    }
}
