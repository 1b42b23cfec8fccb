/*
 * Base for print managers that each own one PrintEngine, created on construction. The body element
 * and print information are read straight from that engine, and Print opens its print dialog.
 * Derived classes supply setup and preview, passing their preview form settings to the engine
 * through PrintPreview.
 */
namespace ElveRo.PG5.Printing {
    
    using System.Windows.Forms;
	
	public abstract class PrintManager {
        // Print engine
        protected PrintEngine printEngine;

        protected PrintManager() {
			this.printEngine = new PrintEngine();
		}

		public PrintElement BodyElement { 
			get { return this.printEngine.Body; }
		}

		public PrintInformation PrintInfo { 
			get { return this.printEngine.printInformation; }
		}

		public virtual void Print() {
			this.printEngine.ShowPrintDialog();
		}

		public abstract void PrintSetup();
        public abstract void ShowPrintPreview(Form parentForm);
		protected void PrintPreview(Form parentForm, FormSettings previewFormSetting) {
			this.printEngine.ShowPreview(parentForm, previewFormSetting);
		}
	}
}
