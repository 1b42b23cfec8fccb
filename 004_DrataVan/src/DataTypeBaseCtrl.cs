/*
 * Base user control for data type editors. It keeps a serialized property string that subclasses
 * build from their widgets (BuildPropertyString) and parse back into them (ScanPropertyString). It
 * hands bracket, sequence, date and number parsing to the hosting DatatypeBaseForm. Each helper
 * looks up ParentForm at call time and returns a fixed fallback when the control is not on such a
 * form. The TypeAny object is taken from that form when the Load event runs.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;


namespace DrataVan
{
	/// <summary>
	/// Summary description for DataTypeBaseCtrl.
	/// </summary>
	public class DataTypeBaseCtrl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Read once, when the class is first used, so it holds the separator of the culture
        /// current at that moment and ignores later culture changes.
        /// </summary>
        public static String decimalSep =
            System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        protected DTTextCtrl Texts;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        protected AnyType TypeAny;

        protected String sPropertyString;

        /// <summary>
        /// ParentForm is only non-null once the control sits on a form, so a control made with new
        /// and not yet added takes the else branch and gets its own DTTextCtrl.
        /// </summary>
        public DataTypeBaseCtrl()
        {

            InitializeComponent();

            /* Get object from parent form */
            if (this.ParentForm is DatatypeBaseForm)
            {
                Texts = (this.ParentForm as DatatypeBaseForm).Texts;
            }
            else
            {
                Texts = new DTTextCtrl();
            }


        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            // 
            // DataTypeBaseCtrl
            // 
            this.Name = "DataTypeBaseCtrl";
            this.Size = new System.Drawing.Size(192, 168);
            this.Load += new System.EventHandler(this.DataTypeBaseCtrl_Load);

		}
		#endregion

        /// <summary>
        /// Reading rebuilds the string from the current widgets first, so the value matches what is
        /// on screen; writing stores the text and then parses it into the widgets.
        /// </summary>
        public String PropertyString
        {
            get
            {
                this.BuildPropertyString();
                return sPropertyString;
            }
            set
            {
                sPropertyString = value;

                // Any exception from parsing is swallowed, so the widgets may be only partly set
                // and sPropertyString keeps whatever the scan had left in it.
                try
                {
                    ScanPropertyString();
                }
                catch
                {
                    return;
                }
            }
        }

        /// <summary>
        /// The base versions only clear the string; derived editors override both to produce and
        /// consume their own format.
        /// </summary>
        protected virtual Boolean BuildPropertyString()
        {
            sPropertyString = "";
            return true;
        }

        protected virtual Boolean ScanPropertyString()
        {
            sPropertyString = "";
            return true;
        }


        /// <summary>
        /// Each helper asks the hosting DatatypeBaseForm on every call; off such a form they return
        /// null, an empty string, false or DateTime.Now instead of parsing.
        /// </summary>
        public String[] ParseBrackets(String sSrc)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).ParseBrackets(sSrc);
            }
            return null;
        }

        public String DeleteUnusedBrackets(String sSrc)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).DeleteUnusedBrackets(sSrc);
            }
            return "";
        }

        public String DeleteOuterBrackets(String sSrc)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).DeleteOuterBrackets(sSrc);
            }
            return "";
        }

        public DateTime ScanDateString(String sDate)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).ScanDateString(sDate);
            }
            return DateTime.Now;
        }

        public String BuildDateString(DateTime dtDate)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).BuildDateString(dtDate);
            }
            return "";
        }

        public String[] ScanSequence(String sToParse)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).ScanSequence(sToParse);
            }
            return null;
        }

        public Boolean IsNumeric(String s)
        {
            if (this.ParentForm is DatatypeBaseForm)
            {
                return (this.ParentForm as DatatypeBaseForm).IsNumeric(s);
            }
            return false;
        }

        private void DataTypeBaseCtrl_Load(object sender, System.EventArgs e)
        {
            /* Get object from parent form */
            if (this.ParentForm is DatatypeBaseForm)
            {
                // TypeAny stays null until Load has run, and stays null if the control is not
                // hosted on a DatatypeBaseForm.
                TypeAny = (this.ParentForm as DatatypeBaseForm).TypeAny;
            }
        }
    }
}
