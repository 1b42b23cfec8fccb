namespace ElveRo.PG5.Printing {
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Windows.Forms;

    // SPEC:
    // A SpecificPrintSettings derivative is the COLLECTION of all data that are saved with the report layout:
    // PageSettings and additional data that relate to the directly printing options.
    // 
    // The purpose is to save all custom data to future use (for example, to restore the user last preview layout)
    // 
    // NOTES: 
    // This class is use as structure with the sole scope to save a report print settings and defines only data,
    // so all data are public.
    // 
    // For backwards compatibility is obligatory define default values for every specific attributes.
    // For example, due to the case 'file format changed adding a new specific attribute in a future report layout version' 
    // the deserialize method does not find the values of this attribute in this future file 
    // (because has been saved with the previous version of specific print settings class file does not contain
    // the undefined attribute) but as a default constructor is defined in this class, the undefined attribute is initialized as well 
    // (only if there is a right initizalization statement !) and the deserialize method exits without errors.
    // 
    // This class derivates need to be modified when any modifications are made to PrintEngine and PrintManager classes.
    // For example, when new data that must been saved are added to these classes derivates.

    [Serializable]
    public abstract class SpecificPrintSettings {
		/// <summary>
		/// Margins are in hundredths of an inch, the unit PageSettings.Margins uses.
		/// </summary>
		public bool bLandscape;
		public int iMarginLeft; // hundreths of an inch
		public int iMarginRight; // hundreths of an inch
		public int iMarginTop; // hundreths of an inch
		public int iMarginBottom; // hundreths of an inch
		public PrintRange PrintRange;
		public int iFromPage;
		public int iToPage;
		/// <summary>
		/// iCopies is neither copied to nor read from PageSettings by the two update methods.
		/// </summary>
		public int iCopies;

        public FormSettings previewFormSettings;


		/// <summary>
		/// Fields added later need a default here so older serialized files still deserialize, as
		/// the SPEC above explains.
		/// </summary>
		protected SpecificPrintSettings() {
			this.previewFormSettings = new FormSettings();
		}

        public abstract void InitializeSpecificValue();

		/// <summary>
		/// Applies the saved layout to PageSettings; the reverse method reads back the same fields,
		/// so the two must stay in step.
		/// </summary>
		public void UpdatePageSettingsWithSpecificSettings(System.Drawing.Printing.PageSettings pageSettings) {
			pageSettings.Landscape = this.bLandscape;
			pageSettings.Margins.Left = this.iMarginLeft;
			pageSettings.Margins.Right = this.iMarginRight;
			pageSettings.Margins.Top = this.iMarginTop;
			pageSettings.Margins.Bottom = this.iMarginBottom;
			pageSettings.PrinterSettings.PrintRange = this.PrintRange;
			pageSettings.PrinterSettings.FromPage = this.iFromPage;
			pageSettings.PrinterSettings.ToPage = this.iToPage;
		}

		public void UpdateSpecificSettingWithPageSettings(System.Drawing.Printing.PageSettings pageSettings) {
			this.bLandscape = pageSettings.Landscape;
			this.iMarginLeft = pageSettings.Margins.Left;
			this.iMarginRight = pageSettings.Margins.Right;
			this.iMarginTop = pageSettings.Margins.Top;
			this.iMarginBottom = pageSettings.Margins.Bottom;
			this.PrintRange = pageSettings.PrinterSettings.PrintRange;
			this.iFromPage = pageSettings.PrinterSettings.FromPage;
			this.iToPage = pageSettings.PrinterSettings.ToPage;
		}

		public FormSettings PrintPreviewFormSettings {
            get { return this.previewFormSettings; }
			set { this.previewFormSettings = value; }
		}
	}

    [Serializable]
    public class FormSettings {
        public Point printPreviewLocation;
        public Size printPreviewSize;
        public FormWindowState printPreviewWndState;

        public FormSettings() {
            // Preview window defaults, used when no settings were saved.
            this.printPreviewLocation = new Point(20, 20);
            this.printPreviewSize = new Size(600, 500);
            this.printPreviewWndState = FormWindowState.Normal;
        }
    }
}
