using System;
using System.Globalization;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Zusammenfassung für DatatypeBaseForm.
	/// </summary>
	public class DatatypeBaseForm : Form
	{
		/// <summary>
		/// Read once when the class is first used, so a later change of the thread's culture is not
		/// picked up.
		/// </summary>
		static public string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		public string sHelpKey;

		public DTTextCtrl Texts = null;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Panel pa_Seperator_001;
		public bool bSimple = false;

		public AnyType TypeAny;
		protected string sProperty;

		public DatatypeBaseForm() : base()
		{
            this.KeyDown += new KeyEventHandler(DatatypeBaseForm_KeyDown);
            // Lets the form see F1 before the focused child control does.
            this.KeyPreview = true;
            this.Load += new EventHandler(DatatypeBaseForm_Load);

            this.CancelButton = this.bu_Cancel;
		}

		public DatatypeBaseForm(DTTextCtrl textctrl) : base()
		{
			this.Texts = textctrl;

			this.sHelpKey = this.Texts[DTTextCtrl.TextId.HELPKEY_EDIT_PROP];

            this.KeyDown += new KeyEventHandler(DatatypeBaseForm_KeyDown);
            this.KeyPreview = true;
            this.Load += new EventHandler(DatatypeBaseForm_Load);

			this.CancelButton = this.bu_Cancel;
		}

		/// <summary>
		/// Walks the whole control tree, including controls nested in panels and group boxes.
		/// </summary>
		protected void ToFlatStyle(Control.ControlCollection coll)
		{
			foreach (Control ctrl in coll)
			{
                if (ctrl is ButtonBase)
                {
                    // Buttons that take their picture from an ImageList keep their style, because
                    // FlatStyle.System does not draw images.
                    if ((ctrl as ButtonBase).ImageList == null)
                    {
                        (ctrl as ButtonBase).FlatStyle = System.Windows.Forms.FlatStyle.System;
                    }
                }
                else if(ctrl is GroupBox)
                {
                    (ctrl as GroupBox).FlatStyle = System.Windows.Forms.FlatStyle.System;
                }
				ToFlatStyle(ctrl.Controls);
			}
		}

		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(152, 240);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 29;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(72, 240);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 28;
			this.bu_OK.Text = "OK";
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 224);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(216, 4);
			this.pa_Seperator_001.TabIndex = 27;
			// 
			// DatatypeBaseForm
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(234, 272);
			this.Controls.AddRange(new Control[] {
													 this.bu_Cancel,
													 this.bu_OK,
													 this.pa_Seperator_001});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatatypeBaseForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}

		public void SetPropertyString(string sProperty)
		{
			this.sProperty = sProperty;
		}
	
		public string GetPropertyString()
		{
			return sProperty;
		}
	
		/// <summary>
		/// Wenn unnötige Klammern um den Ausdruck festgestellt werden, werden sie entfernt
		/// </summary>
		/// <param name="sProperty"></param>
		/// <returns></returns>
		public string DeleteUnusedBrackets(string sProperty)
		{
			// Only input that starts with "(" is touched. Each pass strips one enclosing pair, but
			// only when nothing follows its closing bracket: "((a,b))" becomes "a,b", while
			// "(a),(b)" stays as it is. "()" returns null.
			if (sProperty.Trim().StartsWith("("))
			{
				string[] sData = new string[2];
				do
				{
					sData[0] = sProperty;
					sData[1] = "";
					sData = ParseBrackets(sData[0]);
					// A null rest means the bracket pair spanned the whole expression, so the
					// inner text can replace it.
					if (sData[1] == null)
					{
						// A bracket that never closes comes back unchanged, and another pass
						// would find it again.
						if (sData[0] == sProperty)
							break;
						sProperty = sData[0];
					}
					// Stop as soon as the text no longer opens with a bracket; "(a),b" after
					// stripping must not be parsed again.
					if (sProperty!=null && sProperty!="" && sProperty[0] != '(' )
						break;
				}while (sData[1] == null && sData[0] != null && sData[0].IndexOf("(",0) >= 0);
			}
			return sProperty;
		}
		/// <summary>
		/// Wenn unnötige Klammern um den Ausdruck festgestellt werden, werden sie entfernt
		/// </summary>
		/// <param name="sProperty"></param>
		/// <returns></returns>
		public string DeleteOuterBrackets(string sProperty)
		{
			// Strips exactly one enclosing pair, and only if nothing follows it. Unlike
			// DeleteUnusedBrackets it does not require a leading "(", and text before the first
			// "(" is dropped.
			string[] sData = new string[2];
			sData[0] = sProperty;
			sData[1] = "";
			sData = ParseBrackets(sData[0]);
			if (sData[1] == null)
			{
				sProperty = sData[0];
			}
			return sProperty;
		}
		
		/// <summary>
		/// Datum in BACnet-Syntax konvertieren
		/// </summary>
		/// <param name="dtDate">Datum</param>
		/// <returns>BACnet-String</returns>
		public string BuildDateString(DateTime dtDate)
		{
			// The weekday is always written as "?". Day and month are padded to two digits and the
			// year to four, so day 7 of month 3 gives "07-03-" before the year.
			return String.Format("(?,{0:D2}-{1:D2}-{2:D4})", dtDate.Day,dtDate.Month,dtDate.Year);
		}
		public DateTime ScanDateString(string sDate)
		{
			// Empty, null and "---" mean no value and fall back to the current date rather than
			// failing.
			if (sDate == null || sDate == "" || sDate == "---")
			{
				return DateTime.Now;
			}
			sDate = DeleteUnusedBrackets(sDate);
			// An empty bracket pair holds no value either.
			if (sDate == null)
			{
				return DateTime.Now;
			}
	
			char []charData = {','};
			string []strData;
			strData = sDate.Split(charData);
			// Expects exactly "weekday,day-month-year". Any other shape quietly yields the current
			// date without a message.
			if (strData.GetLength(0) != 2)
				return DateTime.Now;

			strData[0] = strData[0].Trim();
			char day_of_week = strData[0][0];
			strData[1] = strData[1].Trim();
			charData[0] = '-';
			strData = strData[1].Split(charData);
			if (strData.GetLength(0) != 3)
				return DateTime.Now;
			// A wildcard in any date field cannot become a DateTime, so the current date is used.
			if (string.Compare(strData[2], "?")==0)
			{
				return DateTime.Now;
			}
			if (string.Compare(strData[1], "?")==0)
			{
				return DateTime.Now;
			}
			if (string.Compare(strData[0], "?")==0)
			{
				return DateTime.Now;
			}

			DateTime date;
			try
			{
				// Fields are in day-month-year order, matching BuildDateString. An out-of-range
				// day or month lands in the catch.
				date = new DateTime(int.Parse(strData[2]), int.Parse(strData[1]), int.Parse(strData[0]), 0,0,0,0);
			}
			catch
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_DATETIME), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				date = DateTime.Now;
			}
			return date;	
		}
	
		/// <summary>
		/// Splittet einen BACnetTimeValue-String in seine Bestandteile
		/// <BACnetTimeValue speziell für COV-Subscription>
		/// BACnetTimeValue ::= SEQUENCE {
		///	    time           Time,
		///	    value          BACnetPropertyValue }
		///
		/// Zeitangabe in HH:MM:SS:uu
		/// unspecified = *:*:*:*
		///
		/// −− context tag 0 { Time }
		/// BACnetPropertyValue ::= SEQUENCE {
		///		propertyIdentifier			[0] BACnetPropertyIdentifier,
		///		propertyArrayIndex			[1] Unsigned OPTIONAL, -- used only with array datatypes
		///											-- if omitted with an array then
		///											-- the entire array is referenced
		///		propertyValue				[2] ABSTRACT-SYNTAX.&Type,
		///		priority					[3] Unsigned (1..16) OPTIONAL
		///															-- used only when property is
		///															-- both commandable and contexts as
		///															-- a command to a prioritized object
		///		}
		/// 
		/// </summary>
		/// <param name="sTime"></param>
		/// <returns>Zeitangabe in String umgewandelt, ValueType und Value</returns>
		protected string[] ScanTimeString(string sTime)
		{
			string []strResult = new string[3];
			string []strData = null;
			// Empty input returns three null entries and not null; null is kept for parse errors,
			// which have already been reported to the user.
			if (sTime == null || sTime == "" || sTime == "---")
			{
				return strResult;
			}
			sTime = DeleteUnusedBrackets(sTime);
			// DeleteUnusedBrackets returns null for "()".
			if (sTime == null)
				return null;

			char []charData = {','};
			strData = sTime.Split(charData);
			// The single split means a comma inside the time or the value makes the string
			// unreadable.
			if (strData.GetLength(0) != 2)
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_TIME_STRING), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			try
			{
				strResult[0] = DeleteUnusedBrackets(strData[0]);
				// "(12:00:00:00),[4] 21.5" gives time "12:00:00:00", type "4" and value "21.5". A
				// missing "[" or "]" throws and is reported below.
				strResult[1] = strData[1].Substring( strData[1].IndexOf("[",0)+1,strData[1].IndexOf("]",0) - strData[1].IndexOf("[",0) -1);
				strResult[2] = strData[1].Substring( strData[1].IndexOf("]",0)+1 );
				for (int i=0;i<strResult.GetLength(0);i++)
				{
					strResult[i] = strResult[i].Trim();
				}

				// String in Zahl konvertieren
				int nValueType = int.Parse(strResult[1]);
				// bekannte Enums ersetzen
				ValueType eType = (ValueType) nValueType;
				// A type number that does not parse as an integer ends in the catch below.
				strResult[1] = eType.ToString();
			}
			catch
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_TIME_STRING), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			return strResult;
		}
	
		/// <summary>
		/// Baut einen BACnetTimeValue-String aus seinen Bestandteilen
		/// </summary>
		/// <param name="sTime">Zeitangabe in HH:MM:SS:uu   unspecified = *:*:*:*</param>
		/// <param name="eType">ValueType</param>
		/// <param name="sValue"></param>
		/// <returns>BACnetTimeValue als string</returns>
		protected string BuildTimeString(string sTime, ValueType eType, string sValue)
		{
			// Unlike the other overloads, this one leaves the value's decimal separator as given.
			return String.Format("(({0}),[{1}] {2})", sTime, (int)eType, sValue);
		}
		protected string BuildTimeString(string sTime, string sType, string sValue)
		{
			object eEnum;
			// Values are written with "." whatever the local culture, so with "," as separator
			// "21,5" becomes "21.5".
			string sResult = sValue.Replace(decimalSep,".");
			// IsDefined matches names case-sensitively, so only exact names get past this check
			// despite the ignore-case Parse. Any other name returns null.
			if (Enum.IsDefined(typeof(ValueType), sType))
			{
				eEnum = Enum.Parse(typeof(ValueType), sType, true);
				return String.Format("(({0}),[{1}] {2})", sTime, (int)eEnum, sResult);
			}
			else
			{
				return null;
			}
		}
		protected string BuildTimeString(string sTime, int nType, string sValue)
		{
			string sResult = sValue.Replace(decimalSep,".");
			return String.Format("(({0}),[{1}] {2})", sTime, nType, sResult);
		}
		protected virtual bool ScanPropertyString()
		{
			if (sProperty == null)
				return false;
			
			return true;
		}

		/// <summary>
		/// This Function builds the property string from the data fields
		/// </summary>
		/// <returns></returns>
		protected virtual bool BuildPropertyString()
		{
			// falls kein Inhalt gesetzt, dann Fehler
			if (sProperty==null)
				return false;
			return true;
		}

		/// <summary>
		/// Parse a string for all "," which are not within "'"
		/// </summary>
		/// <param name="sToParse">String to Parse</param>
		/// <returns>array of strings</returns>
		public string []ScanSequence(string sToParse)
		{
			// Splits only on commas that are outside quotes and outside brackets. "a,(b,c),'d,e'"
			// gives "a", "(b,c)" and "'d,e'". Elements are not trimmed, and "" gives an empty
			// array.
			if (sToParse == null)
				return null;
			
			ArrayList alStr = new ArrayList();
			int nBrackets = 0;
			int ixOld = -1;
			int ix = 0;
			int ii = -1;
			bool bInString = false;
			char chSep = '\0';

			foreach( char c in sToParse)
			{
				ii++;
				if (c == '*')        // Wildcard
					continue;
				if (c == '+')        // Wildcard
					continue;
				if (c == '(')
				{
					nBrackets++;
					continue;
				}
				if (c == ')')
				{
					nBrackets--;
					continue;
				}
				// Either quote character opens a string, but only the same character closes it, so
				// "it's" inside double quotes stays literal.
				if (c == '"' || c == '\'')
				{
					if (!bInString)
					{
						bInString = true;
						chSep = c;
					}
					else
					{
						if (c == chSep)
						{
							bInString = false;
							chSep = '\0';
						}
					}
					continue;
				}

				if (c == ',')
				{
					if (!bInString)
					{
						// Empty elements between two commas are kept as "".
						if (nBrackets==0)
						{
							ix = ii;
							string str = sToParse.Substring(ixOld+1, ix-(ixOld+1));
							alStr.Add(str);
							ixOld = ix;
						}
					}
				}
			}
			// Den Rest nachziehen, wenn vorhanden
			if (ixOld < sToParse.Length-1)
			{
				// A trailing comma adds no empty last element.
				string str = sToParse.Substring(ixOld+1);
				alStr.Add(str);
			}

			return (string [])alStr.ToArray(typeof(string));
		}
		
		/// <summary>
		/// Zerlegt einen String in seine 
		/// öffnende Klammer, Sequenz und abschliessende Klammer
		/// </summary>
		/// <param name="sSrc"></param>
		/// <returns></returns>
		public string[] ParseBrackets(string sSrc)
		{
			// Returns the text inside the first top-level bracket pair and the trimmed text after
			// it. "(a,(b)) ,x" gives "a,(b)" and ",x". Text before the first "(" is dropped, and
			// empty parts become null.
			string []sResult = new string[2];
			// Eingabeparameter testen
			if (sSrc == null)
				return sResult;

			// Vorbelegungen
			int nBrackets = 0;     // Level der Verschachtelung
			int ii = 0;            // Index des Zeichens im String
			int nIxStart = 0;      // Index der ersten Klammerauf
			int nIxEnd = sSrc.Length;       // Index der letzten Klammerzu
			bool bInStart = false; // Soeben ersten Klammerauf gefunden?

			// Wenn keine Klammer(auf) im Ausdruck vorhanden, da gleich raus
			if (sSrc.IndexOf("(") == -1)
			{
				// With no bracket the whole input counts as the content and there is no rest.
				sResult[0] = (string)sSrc.Clone();
				sResult[1] = null;
				return sResult;
			}

			// Den String einzeln untersuchen
			
			try
			{
				foreach( char c in sSrc)
				{
					if (c == '(')          // Eine Klammer auf gefunden
					{
						if (!bInStart)     // wenn noch nicht in der Sequenz, 
						{
							nIxStart = ii; // dann die erste "(" merken
						}
						nBrackets++;       // einen Level höher
						bInStart = true;   // Jetzt sind wir in der Sequenz
					}
					else if (c == ')')     // Eine Klammer zu gefunden
					{
						// The index is taken before the level drops, so after the loop nIxEnd
						// marks the ")" that closed the first pair.
						if (nBrackets!=0)  // Wenn nicht die Erste Klammer zu -> Index abspeichern
						{
							nIxEnd = ii;
						}
						nBrackets--;       // einen Level tiefer
					}
					if (bInStart == true && nBrackets == 0)
					{
						break;             // Sequenz erkannt;
					}
					ii++;
				}
				sResult[0] = (string)sSrc.Clone();
				sResult[1] = (string)sSrc.Clone();
				// If no pair closes, nIxEnd is still the length, this Remove throws and the catch
				// returns the input whole.
				sResult[1] = sResult[1].Remove(0,nIxEnd+1);
				sResult[1] = sResult[1].Trim();
				sResult[0] = sResult[0].Remove(nIxEnd, sResult[0].Length - nIxEnd);
				sResult[0] = sResult[0].Remove(0,nIxStart+1);
				sResult[0] = sResult[0].Trim();
				if (sResult[0] == "")
					sResult[0] = null;
				if (sResult[1] == "")
					sResult[1] = null;
				
			}
			catch (Exception e)
			{
				// The result mirrors the no-bracket case: whole input, null rest.
				Trace.WriteLine("ParseBrackets(...)", e.Message);
				sResult[0] = (string)sSrc.Clone();
				sResult[1] = null;
			}
			return sResult;
		}
		
		/// <summary>
		/// Tests for numeric
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public bool IsNumeric(string s)
		{
			if (s == null)
				return false;
			if (string.Compare(s, "") == 0)
				return false;

			// Only digits count, so signs and decimal separators make it false. char.IsDigit also
			// accepts decimal digits from other scripts.
			string mString = s.Trim();
			char[] charArray = mString.ToCharArray();
			foreach(char c in charArray)
			{
				if (!char.IsDigit(c))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Bearbeitet die HELP-Aufrufe
		/// </summary>
		/// <param name="keyword">Wenn keyword == null -> Inhaltsverzeichnis</param>
		private void ShowHelp(string keyword)
		{
			// Without a help file F1 does nothing.
			if (DatatypeInterface.sHelpFile == "")
				return;

			HelpNavigator nav = HelpNavigator.TableOfContents;
			// A null keyword opens the table of contents instead of the index.
			if (keyword != null)
				nav = HelpNavigator.KeywordIndex;
			Help.ShowHelp(this, DatatypeInterface.sHelpFile, nav, keyword);
		}

		private void DatatypeBaseForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if(e.KeyCode == Keys.F1)
            {
                e.Handled = true; // sonst kommt manchmal Dialog "Diese Seite kann nicht angezeigt werden..."
                ShowHelp(sHelpKey);
            }
		}

		private void DatatypeBaseForm_Load(object sender, System.EventArgs e)
		{
			// A dialog opened from another data type dialog takes over the owner's bSimple
			// setting.
			if (Owner is DatatypeBaseForm)
				this.bSimple = (Owner as DatatypeBaseForm).bSimple;
		}
	}
}
