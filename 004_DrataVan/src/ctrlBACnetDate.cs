/*
 * Lets a user edit a date in which the day of week, day, month and year can each be left
 * unspecified, and exchanges it with the base class as sPropertyString. ScanPropertyString splits
 * that string into four fields and selects the matching combo entries. BuildPropertyString writes
 * the selections back in the same order, with "?" for each unspecified field. Every combo change
 * runs CorrectDate, which clamps an impossible day and recomputes a chosen weekday. Combo indices
 * equal the stored numbers: weekday 1-7 from Monday, day 1-31 plus 32 for "last day", and month
 * 1-12 plus 13 and 14.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// This Control let an User select a date from the ZALLANOR-Datatype.
	/// </summary>
	public class ctrlBACnetDate : DataTypeBaseCtrl
	{
		private System.Windows.Forms.ComboBox cbDayOfMonth;
		private System.Windows.Forms.ComboBox cbMonth;
		private System.Windows.Forms.ComboBox cbYear;
		private System.Windows.Forms.ComboBox cbDayOfWeek;
		private System.Windows.Forms.Label txtDayOfMonth;
		private System.Windows.Forms.Label txtMonth;
		private System.Windows.Forms.Label txtYear;
		private System.Windows.Forms.Label txtDayOfWeek;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// yearMin is ten years before the current year and yearMax is 2099; together they bound
		/// the year list and the clamping of scanned years.
		/// </summary>
		private int yearMin, yearMax;		// according to the BACnet-Spec.

		/// <summary>
		/// Constructor of the Control.
		/// </summary>
		public ctrlBACnetDate()
		{
			// Das erforderliche Windows.Forms-Klassen-Gerüst
			InitializeComponent();
			
			// set centrual values for this control
			DateTime dt = DateTime.Now;
			int y = dt.Year;
			yearMin = y - 10;
			yearMax = 2099;		// according to the BACnet-Specification, all other values must now be interpreted as "d.c."

			// init of year-combobox
			cbYear.Items.Clear();
			cbYear.Items.Add("unsp.");		// unspecified
			// The loop stops before yearMax, so index 1 holds yearMin and the last item is 2098;
			// index 0 is unspecified.
			for (int i=yearMin; i<yearMax; i++)
			{
				cbYear.Items.Add(Convert.ToString(i));
			}
			cbYear.SelectedIndex = 0;
		}
		/// <summary>
		/// Release ressources.
		/// </summary>
		/// <param name="disposing">set TRUE if resources and managed resources shall be released.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht 
		/// mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbDayOfMonth = new System.Windows.Forms.ComboBox();
			this.cbMonth = new System.Windows.Forms.ComboBox();
			this.cbYear = new System.Windows.Forms.ComboBox();
			this.cbDayOfWeek = new System.Windows.Forms.ComboBox();
			this.txtDayOfMonth = new System.Windows.Forms.Label();
			this.txtMonth = new System.Windows.Forms.Label();
			this.txtYear = new System.Windows.Forms.Label();
			this.txtDayOfWeek = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cbDayOfMonth
			// 
			this.cbDayOfMonth.Items.AddRange(new object[] {
															  "unsp.",
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7",
															  "8",
															  "9",
															  "10",
															  "11",
															  "12",
															  "13",
															  "14",
															  "15",
															  "16",
															  "17",
															  "18",
															  "19",
															  "20",
															  "21",
															  "22",
															  "23",
															  "24",
															  "25",
															  "26",
															  "27",
															  "28",
															  "29",
															  "30",
															  "31",
															  "last day"});
			this.cbDayOfMonth.Location = new System.Drawing.Point(8, 32);
			this.cbDayOfMonth.Name = "cbDayOfMonth";
			this.cbDayOfMonth.Size = new System.Drawing.Size(56, 21);
			this.cbDayOfMonth.TabIndex = 0;
			this.cbDayOfMonth.Text = "unsp.";
			this.cbDayOfMonth.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
			// 
			// cbMonth
			// 
			this.cbMonth.Items.AddRange(new object[] {
														 "unsp.",
														 "January",
														 "February",
														 "March",
														 "April",
														 "May",
														 "June",
														 "July",
														 "August",
														 "September",
														 "October",
														 "November",
														 "December",
														 "Odd Month",
														 "Even Month"});
			this.cbMonth.Location = new System.Drawing.Point(72, 32);
			this.cbMonth.Name = "cbMonth";
			this.cbMonth.Size = new System.Drawing.Size(72, 21);
			this.cbMonth.TabIndex = 1;
			this.cbMonth.Text = "unsp.";
			this.cbMonth.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
			// 
			// cbYear
			// 
			this.cbYear.Location = new System.Drawing.Point(152, 32);
			this.cbYear.Name = "cbYear";
			this.cbYear.Size = new System.Drawing.Size(56, 21);
			this.cbYear.TabIndex = 2;
			this.cbYear.Text = "unsp.";
			this.cbYear.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
			// 
			// cbDayOfWeek
			// 
			this.cbDayOfWeek.Items.AddRange(new object[] {
															 "unsp.",
															 "Monday",
															 "Tuesday",
															 "Wednesday",
															 "Thursday",
															 "Friday",
															 "Saturday",
															 "Sunday"});
			this.cbDayOfWeek.Location = new System.Drawing.Point(216, 32);
			this.cbDayOfWeek.Name = "cbDayOfWeek";
			this.cbDayOfWeek.Size = new System.Drawing.Size(80, 21);
			this.cbDayOfWeek.TabIndex = 3;
			this.cbDayOfWeek.Text = "unsp.";
			this.cbDayOfWeek.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
			// 
			// txtDayOfMonth
			// 
			this.txtDayOfMonth.Location = new System.Drawing.Point(8, 8);
			this.txtDayOfMonth.Name = "txtDayOfMonth";
			this.txtDayOfMonth.Size = new System.Drawing.Size(64, 23);
			this.txtDayOfMonth.TabIndex = 4;
			this.txtDayOfMonth.Text = "Day";
			this.txtDayOfMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMonth
			// 
			this.txtMonth.Location = new System.Drawing.Point(72, 8);
			this.txtMonth.Name = "txtMonth";
			this.txtMonth.Size = new System.Drawing.Size(50, 23);
			this.txtMonth.TabIndex = 5;
			this.txtMonth.Text = "Month";
			this.txtMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtYear
			// 
			this.txtYear.Location = new System.Drawing.Point(152, 8);
			this.txtYear.Name = "txtYear";
			this.txtYear.Size = new System.Drawing.Size(50, 23);
			this.txtYear.TabIndex = 6;
			this.txtYear.Text = "Year";
			this.txtYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDayOfWeek
			// 
			this.txtDayOfWeek.Location = new System.Drawing.Point(216, 8);
			this.txtDayOfWeek.Name = "txtDayOfWeek";
			this.txtDayOfWeek.Size = new System.Drawing.Size(80, 23);
			this.txtDayOfWeek.TabIndex = 7;
			this.txtDayOfWeek.Text = "Day of Week";
			this.txtDayOfWeek.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ctrlBACnetDate
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.txtDayOfWeek,
																		  this.txtYear,
																		  this.txtMonth,
																		  this.txtDayOfMonth,
																		  this.cbDayOfWeek,
																		  this.cbYear,
																		  this.cbMonth,
																		  this.cbDayOfMonth});
			this.Name = "ctrlBACnetDate";
			this.Size = new System.Drawing.Size(304, 64);
			this.Load += new System.EventHandler(this.ctrlBACnetDate_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// properly set all controls.
		/// </summary>
		/// <returns>true if success</returns>
		protected override bool ScanPropertyString ()
		{
			//			δ(*,6,*,*)
			// month:	1-14
			// day:		1-32
			// wday:	1-7 resp. Monday-Sunday

			if ((sPropertyString == null) || (sPropertyString == "") || (sPropertyString == "---") || (this.ParentForm == null))
			{
				// Missing input, "---" or a control not yet placed on a form reset the string to
				// empty and leave every combo as it is.
				this.sPropertyString = "";
				return true;
			}

			sPropertyString = DeleteUnusedBrackets (sPropertyString);
			if((sPropertyString == null) || (sPropertyString == "") || (sPropertyString == "---"))
			{
				this.sPropertyString = "";
				return true;
			}

			// Turning the comma after the weekday into '-' lets all four fields split on one
			// separator: "2,15-06-Y" becomes "2-15-06-Y", giving weekday 2, day 15, month 6 and
			// year Y.
			sPropertyString = sPropertyString.Replace(",","-");
			char[] cSep = {'-'};
			string[] sField = sPropertyString.Split(cSep,4);
			string s = "";

			// Any other field count leaves every combo unchanged, and "?" leaves its own combo
			// unchanged.
			if ((sField != null) && (sField.Length == 4))
			{
				s = sField[0].Trim();
				if ((s != "?") && (IsNumeric(s)) )
				{
					int i = int.Parse(s);
					if ((i >= 1)  && (i <= 7))		// Monday - Sunday
					{
						cbDayOfWeek.SelectedIndex = i;
					}

				}
				else if ((s != "?") && (!IsNumeric(s)))
				{
					// A weekday name is matched by prefix, so "Mon" selects Monday; with no match
					// the combo stays as it is.
					int k=0;
                    k = cbDayOfWeek.FindString(s);
                    if (k>-1)
						cbDayOfWeek.SelectedIndex = k;
				}

				
				s = sField[1].Trim();
				if ((s != "?") && (IsNumeric(s))) 
				{
					int i = int.Parse(s);
					// 32 selects the "last day" entry; numbers outside 1-32 are ignored.
					if ((i >= 1)  && (i <= 32))		// first - last day
					{
						cbDayOfMonth.SelectedIndex = i;
					}
				}
				
				s = sField[2].Trim();
				if ((s != "?") && (IsNumeric(s))) 
				{
					int i = int.Parse(s);
					if ((i >= 1)  && (i <= 14))		// January - Even Month
					{
						cbMonth.SelectedIndex = i;
					}
				}
				else if ((s != "?") && (!IsNumeric(s)))
				{
					int k = 0;
                    k = cbMonth.FindString(s);
                    if (k > -1)
						cbMonth.SelectedIndex = k;
				}
				
				s = sField[3].Trim();
				if ((s != "?") && (IsNumeric(s))) 
				{
					int i = int.Parse(s);
					// A year before yearMin falls back to the first listed year and one past
					// yearMax to the last; any other year must appear as an item.
					if (i < yearMin)
						cbYear.SelectedIndex = 1;
					else if (i > yearMax)
						cbYear.SelectedIndex = cbYear.Items.Count-1;
					else
					{
						int k = 0;
						k = cbYear.FindString(Convert.ToString(i));
						if (k > -1)
							cbYear.SelectedIndex = k;
					}
				}
				CorrectDate();
			}
			return true;
		}

		/// <summary>
		/// Create the proper property-string from the format of the ZALLANOR-Datatype-Converter.
		/// </summary>
		/// <returns>the ready parsed property-value</returns>
		protected override bool BuildPropertyString ()
		{
			// Builds "(weekday,dd-mm-yyyy)". For example, Tuesday, day 5, March and year Y give
			// "(2,05-03-Y)", and all unspecified gives "(?,?-?-?)".
			sPropertyString = "(";							// eq. (*,1,*,*)

			if (cbDayOfWeek.SelectedIndex == 0)		// unspecified
				sPropertyString += "?,";
			else
				sPropertyString += Convert.ToString(cbDayOfWeek.SelectedIndex) + ",";

			if (cbDayOfMonth.SelectedIndex == 0)		// unspecified
				sPropertyString += "?-";
			else
			{
				string s = Convert.ToString(cbDayOfMonth.SelectedIndex);
				if (s.Length == 1)
					s = "0" + s;
				sPropertyString += s + "-";
			}

			if(cbMonth.SelectedIndex == 0)			// unspecified
				sPropertyString += "?-";
			else
			{
				string s = Convert.ToString(cbMonth.SelectedIndex);
				if (s.Length == 1)
					s = "0" + s;
				sPropertyString += s + "-";
			}

			// The year is written from its text because its index is a position in the list, not
			// the year.
			if(cbYear.SelectedIndex == 0)				// unspecified
				sPropertyString += "?";
			else
				sPropertyString += cbYear.Text;
	
			sPropertyString += ")";

			return true;
		}
		//
		// Events
		//
		private void ctrlBACnetDate_Load(object sender, System.EventArgs e)
		{
		}
		private void CorrectDate()			// during administering the date
		{
			bool bN = false;
			// The date is only checked when day, month and year are concrete; "unsp.", "last day",
			// months 13 and 14 or an unspecified year skip the check.
			if (!IsNumeric((string)cbDayOfMonth.SelectedItem))
				bN = true;

			if ((cbMonth.SelectedIndex < 1) || (cbMonth.SelectedIndex > 12))
				bN = true;

			if (!IsNumeric((string)cbYear.SelectedItem))
				bN = true;

			if (!bN)
			{
				DateTime dt;
				try
				{ 
					dt = new DateTime (int.Parse((string)cbYear.SelectedItem),cbMonth.SelectedIndex, int.Parse((string)cbDayOfMonth.SelectedItem));
					if ((string)cbDayOfWeek.SelectedItem != "unsp.")
					{
						// DayOfWeek counts Sunday as 0, so it is moved to 7 to match the list,
						// where Monday is 1 and Sunday is 7; an unspecified weekday is left alone.
						int iddd = (int)dt.DayOfWeek;
						if (iddd == 0)
							iddd = 7;
						cbDayOfWeek.SelectedIndex = iddd;
					}
				}
				catch(System.ArgumentOutOfRangeException e)
				{
					e.ToString();		// well-known, do not care about
					// The date did not exist, so the day is clamped to the month's length; for
					// example, day 31 in month 4 becomes 30. The index change raises
					// cb_SelectedIndexChanged and runs CorrectDate again.
					switch (cbMonth.SelectedIndex)
					{
						case 2: int y = int.Parse((string)cbYear.SelectedItem);		// February
							int dd=28;
							// A year divisible by 4 and not by 100, or divisible by 400, gives
							// February 29 days, so day 30 there becomes 29.
							if (y % 4 == 0)			// for february in leapyear!!
							{
								if ((y % 100 != 0) || (y % 400 == 0))
									dd = 29;
							}
							if (cbDayOfMonth.SelectedIndex > dd)
								cbDayOfMonth.SelectedIndex = dd;
							break;
							
						case 4:
						case 6:
						case 9:
						case 11: if (cbDayOfMonth.SelectedIndex > 30)
													  cbDayOfMonth.SelectedIndex = 30;
							break;
						case 1:
						case 3:
						case 5:
						case 7:
						case 8:
						case 10:
						case 12: break;		// ok, no correction necessary for these
					}

					try 
					{
						dt = new DateTime(int.Parse((string)cbYear.SelectedItem), cbMonth.SelectedIndex, int.Parse((string)cbDayOfMonth.SelectedItem));
						if ((string)cbDayOfWeek.SelectedItem != "unsp.")
						{
							int iDow = (int)dt.DayOfWeek;
							if (iDow == 0)
								iDow = 7;
							cbDayOfWeek.SelectedIndex = iDow;
						}
					}
					catch (System.Exception e1)
					{
						e1.ToString();
						MessageBox.Show("Date-Error!");
					}
				}
			}
		}

		private void cb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CorrectDate();		// for each date the same
		}
	}
}
