/*
 * Edits a PageSettings object's orientation and margins and keeps free header and footer texts.
 * Margins are shown in millimetres with one decimal place but stored in hundredths of an inch.
 * Setting StandardPageSettings loads its values into the controls, and OK writes the controls back
 * into that same object. Derived dialogs put their own controls in panel1 and may override
 * btn_Ok_Click and ShowHelpOnContents. The buttons call these through delegates, so the overrides
 * run.
 */
namespace ElveRo.PG5.Printing
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using ElveRo.PG5.LanguageManagement;

    /// <summary>
    /// Page setup shared by the reports: orientation, margins (in millimetres), header and footer.
    /// A report's own choices go in panel1 of a derived dialog. OK writes the choices into
    /// StandardPageSettings, HeaderConfiguration and FooterConfiguration.
    /// </summary>
    public class CustomPageSetupDialog : Form, ILanguage
    {
        /// <summary>
        /// Created on the first SetLanguage call and reused after that.
        /// </summary>
        protected LanguageManager languageManager;
        protected Panel panel1;
        private PageSettings pageSettings = new PageSettings();

        private GroupBox groupBoxOrientation;
        private RadioButton radioButtonPortrait;
        private RadioButton radioButtonLandscape;
        private GroupBox groupBoxMargins;
        private Label labelLeft, labelRight, labelTop, labelBottom;
        private NumericUpDown numericLeft, numericRight, numericTop, numericBottom;
        private Label labelHeader, labelFooter;
        private TextBox textBoxHeader, textBoxFooter;
        private Button btn_Ok, btn_Cancel, btn_Help;

        public CustomPageSetupDialog()
        {
            InitializeComponent();
        }

        public PageSettings StandardPageSettings
        {
            get { return pageSettings; }
            // The caller's object itself is kept, so OK changes that instance in place.
            set { pageSettings = value; ShowPageSettings(); }
        }

        public string HeaderConfiguration
        {
            // The text boxes are the only storage for the header and footer texts.
            get { return textBoxHeader.Text; }
            set { textBoxHeader.Text = value; }
        }

        public string FooterConfiguration
        {
            get { return textBoxFooter.Text; }
            set { textBoxFooter.Text = value; }
        }

        public void SetLanguage()
        {
            if (languageManager == null)
                languageManager = new LanguageManager(this);
            languageManager.SetControlLanguage(this);
        }

        private void ShowPageSettings()
        {
            radioButtonLandscape.Checked = pageSettings.Landscape;
            radioButtonPortrait.Checked = !pageSettings.Landscape;
            SetMillimetres(numericLeft, pageSettings.Margins.Left);
            SetMillimetres(numericRight, pageSettings.Margins.Right);
            SetMillimetres(numericTop, pageSettings.Margins.Top);
            SetMillimetres(numericBottom, pageSettings.Margins.Bottom);
        }

        private static void SetMillimetres(NumericUpDown numeric, int iHundredthsOfInch)
        {
            // Converts hundredths of an inch to millimetres at 0.254 mm each, rounded to one
            // decimal; for example, 39 becomes 9.906, which rounds to 9.9.
            decimal mm = (decimal)Math.Round(iHundredthsOfInch * 0.254, 1);
            // Clamps the value into the control's limits, 0 to 100 mm after AddMargin; for
            // example, 500 hundredths (127 mm) shows as 100.
            numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, mm));
        }

        private static int GetHundredthsOfInch(NumericUpDown numeric)
        {
            // The reverse conversion rounds to whole hundredths; for example, 9.9 mm / 0.254 =
            // 38.98 gives 39, so a round trip can move a value by one hundredth.
            return (int)Math.Round((double)numeric.Value / 0.254);
        }

        /// <summary>Takes the choices and closes with OK.</summary>
        protected virtual void btn_Ok_Click(object sender, EventArgs e)
        {
            pageSettings.Landscape = radioButtonLandscape.Checked;
            // Replaces the Margins object rather than editing its fields.
            pageSettings.Margins = new Margins(GetHundredthsOfInch(numericLeft), GetHundredthsOfInch(numericRight),
                GetHundredthsOfInch(numericTop), GetHundredthsOfInch(numericBottom));
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Shows the help of this dialog; a report's dialog shows its own topic.</summary>
        protected virtual void ShowHelpOnContents()
        {
            ElveRo.PG5.HelpManagement.HelpManager.ShowTopic(this, "TPC_PrintSettings");
        }

        private void InitializeComponent()
        {
            groupBoxOrientation = new GroupBox();
            radioButtonPortrait = new RadioButton();
            radioButtonLandscape = new RadioButton();
            groupBoxMargins = new GroupBox();
            labelLeft = new Label(); labelRight = new Label(); labelTop = new Label(); labelBottom = new Label();
            numericLeft = new NumericUpDown(); numericRight = new NumericUpDown();
            numericTop = new NumericUpDown(); numericBottom = new NumericUpDown();
            labelHeader = new Label(); labelFooter = new Label();
            textBoxHeader = new TextBox(); textBoxFooter = new TextBox();
            panel1 = new Panel();
            btn_Ok = new Button(); btn_Cancel = new Button(); btn_Help = new Button();
            SuspendLayout();

            groupBoxOrientation.Name = "groupBoxOrientation";
            groupBoxOrientation.Text = "Orientation";
            groupBoxOrientation.SetBounds(12, 8, 353, 48);
            radioButtonPortrait.Name = "radioButtonPortrait";
            radioButtonPortrait.Text = "Portrait";
            radioButtonPortrait.SetBounds(14, 18, 120, 22);
            radioButtonPortrait.Checked = true;
            radioButtonLandscape.Name = "radioButtonLandscape";
            radioButtonLandscape.Text = "Landscape";
            radioButtonLandscape.SetBounds(180, 18, 120, 22);
            groupBoxOrientation.Controls.AddRange(new Control[] { radioButtonPortrait, radioButtonLandscape });

            groupBoxMargins.Name = "groupBoxMargins";
            groupBoxMargins.Text = "Margins (mm)";
            groupBoxMargins.SetBounds(12, 62, 353, 78);
            AddMargin(labelLeft, "labelLeft", "Left:", numericLeft, "numericLeft", 14, 20);
            AddMargin(labelRight, "labelRight", "Right:", numericRight, "numericRight", 180, 20);
            AddMargin(labelTop, "labelTop", "Top:", numericTop, "numericTop", 14, 48);
            AddMargin(labelBottom, "labelBottom", "Bottom:", numericBottom, "numericBottom", 180, 48);

            labelHeader.Name = "labelHeader";
            labelHeader.Text = "Header:";
            labelHeader.SetBounds(12, 150, 70, 20);
            textBoxHeader.Name = "textBoxHeader";
            textBoxHeader.SetBounds(90, 148, 275, 20);
            labelFooter.Name = "labelFooter";
            labelFooter.Text = "Footer:";
            labelFooter.SetBounds(12, 178, 70, 20);
            textBoxFooter.Name = "textBoxFooter";
            textBoxFooter.SetBounds(90, 176, 275, 20);

            panel1.Name = "panel1";
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.SetBounds(12, 206, 353, 180);

            btn_Ok.Name = "btn_Ok";
            btn_Ok.Text = "OK";
            btn_Ok.SetBounds(110, 396, 80, 25);
            btn_Ok.Click += delegate(object sender, EventArgs e) { btn_Ok_Click(sender, e); };
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Text = "Cancel";
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.SetBounds(197, 396, 80, 25);
            btn_Help.Name = "btn_Help";
            btn_Help.Text = "Help";
            btn_Help.SetBounds(284, 396, 80, 25);
            btn_Help.Click += delegate { ShowHelpOnContents(); };

            AcceptButton = btn_Ok;
            CancelButton = btn_Cancel;
            ClientSize = new Size(377, 431);
            Controls.AddRange(new Control[] { groupBoxOrientation, groupBoxMargins, labelHeader, textBoxHeader,
                labelFooter, textBoxFooter, panel1, btn_Ok, btn_Cancel, btn_Help });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "CustomPageSetupDialog";
            Text = "Page Setup";
            ResumeLayout(false);
        }

        /// <summary>
        /// Sets up one margin: the label sits 2 pixels lower than its numeric box and 64 pixels to
        /// the left of it. The numeric box allows one decimal and a maximum of 100, and both
        /// controls go into the margins group.
        /// </summary>
        private void AddMargin(Label label, string sLabelName, string sText, NumericUpDown numeric, string sName, int x, int y)
        {
            label.Name = sLabelName;
            label.Text = sText;
            label.SetBounds(x, y + 2, 60, 20);
            numeric.Name = sName;
            numeric.DecimalPlaces = 1;
            numeric.Maximum = 100;
            numeric.SetBounds(x + 64, y, 70, 20);
            groupBoxMargins.Controls.Add(label);
            groupBoxMargins.Controls.Add(numeric);
        }
    }
}
