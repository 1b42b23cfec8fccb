/*
 * Edits a calendar entry held as text in sPropertyString. ScanPropertyString parses it into the
 * type combo and then either the two ctrlBACnetDate children or the three week-and-day combos, and
 * BuildPropertyString writes the selection back in the same "[n] (...)" form. The type combo's
 * change handler decides which fields are visible, so the type is always set before the fields are
 * filled. Dates pass through the child controls' own PropertyString, while week-and-day fields are
 * written as combo indices, with "?" for index 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits a BACnetCalendarEntry, the choice of a date "[0] ((?,01-05-2024))", a date range
	/// "[1] ((?,01-05-2024),(?,31-05-2024))" or a week and day "[2] (month,week,weekday)", where
	/// each week-and-day field is a number or "?" for any.
	/// </summary>
	public class ctrlBACnetCalendarEntry : DataTypeBaseCtrl
	{
		private System.Windows.Forms.Label txtType;
		private System.Windows.Forms.ComboBox cbbType;
		private System.Windows.Forms.Label txtFrom;
		private DrataVan.ctrlBACnetDate ctrlDateFrom;
		private System.Windows.Forms.Label txtTo;
		private DrataVan.ctrlBACnetDate ctrlDateTo;
		private System.Windows.Forms.Label txtMonth;
		private System.Windows.Forms.ComboBox cbWnMonth;
		private System.Windows.Forms.Label txtWeek;
		private System.Windows.Forms.ComboBox cbWnWeek;
		private System.Windows.Forms.Label txtDay;
		private System.Windows.Forms.ComboBox cbWnDay;
		private System.ComponentModel.IContainer components = null;

		public ctrlBACnetCalendarEntry()
		{
			InitializeComponent();
			// Index 1 then 0 makes SelectedIndexChanged run, so only the date fields show.
			cbbType.SelectedIndex = 1;
			cbbType.SelectedIndex = 0;
			// The three week-and-day combos start at index 0, which BuildPropertyString writes as
			// "?".
			cbWnMonth.SelectedIndex = 0;
			cbWnWeek.SelectedIndex = 0;
			cbWnDay.SelectedIndex = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.txtType = new System.Windows.Forms.Label();
			this.cbbType = new System.Windows.Forms.ComboBox();
			this.txtFrom = new System.Windows.Forms.Label();
			this.ctrlDateFrom = new DrataVan.ctrlBACnetDate();
			this.txtTo = new System.Windows.Forms.Label();
			this.ctrlDateTo = new DrataVan.ctrlBACnetDate();
			this.txtMonth = new System.Windows.Forms.Label();
			this.cbWnMonth = new System.Windows.Forms.ComboBox();
			this.txtWeek = new System.Windows.Forms.Label();
			this.cbWnWeek = new System.Windows.Forms.ComboBox();
			this.txtDay = new System.Windows.Forms.Label();
			this.cbWnDay = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// txtType
			// 
			this.txtType.Location = new System.Drawing.Point(8, 8);
			this.txtType.Name = "txtType";
			this.txtType.Size = new System.Drawing.Size(80, 21);
			this.txtType.TabIndex = 0;
			this.txtType.Text = "Entry Type:";
			this.txtType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbType
			// 
			this.cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbType.Items.AddRange(new object[] {
														 "Date",
														 "Date Range",
														 "Week and Day"});
			this.cbbType.Location = new System.Drawing.Point(96, 8);
			this.cbbType.Name = "cbbType";
			this.cbbType.Size = new System.Drawing.Size(160, 21);
			this.cbbType.TabIndex = 1;
			this.cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbType_SelectedIndexChanged);
			// 
			// txtFrom
			// 
			this.txtFrom.Location = new System.Drawing.Point(8, 40);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(100, 16);
			this.txtFrom.TabIndex = 2;
			this.txtFrom.Text = "Date:";
			// 
			// ctrlDateFrom
			// 
			this.ctrlDateFrom.Location = new System.Drawing.Point(8, 56);
			this.ctrlDateFrom.Name = "ctrlDateFrom";
			this.ctrlDateFrom.Size = new System.Drawing.Size(304, 64);
			this.ctrlDateFrom.TabIndex = 3;
			// 
			// txtTo
			// 
			this.txtTo.Location = new System.Drawing.Point(8, 128);
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(100, 16);
			this.txtTo.TabIndex = 4;
			this.txtTo.Text = "To:";
			// 
			// ctrlDateTo
			// 
			this.ctrlDateTo.Location = new System.Drawing.Point(8, 144);
			this.ctrlDateTo.Name = "ctrlDateTo";
			this.ctrlDateTo.Size = new System.Drawing.Size(304, 64);
			this.ctrlDateTo.TabIndex = 5;
			// 
			// txtMonth
			// 
			this.txtMonth.Location = new System.Drawing.Point(8, 40);
			this.txtMonth.Name = "txtMonth";
			this.txtMonth.Size = new System.Drawing.Size(80, 21);
			this.txtMonth.TabIndex = 6;
			this.txtMonth.Text = "Month:";
			this.txtMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbWnMonth
			// 
			this.cbWnMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWnMonth.Items.AddRange(new object[] {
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
			this.cbWnMonth.Location = new System.Drawing.Point(96, 40);
			this.cbWnMonth.Name = "cbWnMonth";
			this.cbWnMonth.Size = new System.Drawing.Size(160, 21);
			this.cbWnMonth.TabIndex = 7;
			// 
			// txtWeek
			// 
			this.txtWeek.Location = new System.Drawing.Point(8, 72);
			this.txtWeek.Name = "txtWeek";
			this.txtWeek.Size = new System.Drawing.Size(80, 21);
			this.txtWeek.TabIndex = 8;
			this.txtWeek.Text = "Week:";
			this.txtWeek.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbWnWeek
			// 
			this.cbWnWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWnWeek.Items.AddRange(new object[] {
														  "unsp.",
														  "days 1-7",
														  "days 8-14",
														  "days 15-21",
														  "days 22-28",
														  "days 29-31",
														  "last 7 days"});
			this.cbWnWeek.Location = new System.Drawing.Point(96, 72);
			this.cbWnWeek.Name = "cbWnWeek";
			this.cbWnWeek.Size = new System.Drawing.Size(160, 21);
			this.cbWnWeek.TabIndex = 9;
			// 
			// txtDay
			// 
			this.txtDay.Location = new System.Drawing.Point(8, 104);
			this.txtDay.Name = "txtDay";
			this.txtDay.Size = new System.Drawing.Size(80, 21);
			this.txtDay.TabIndex = 10;
			this.txtDay.Text = "Day of Week:";
			this.txtDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbWnDay
			// 
			this.cbWnDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWnDay.Items.AddRange(new object[] {
														 "unsp.",
														 "Monday",
														 "Tuesday",
														 "Wednesday",
														 "Thursday",
														 "Friday",
														 "Saturday",
														 "Sunday"});
			this.cbWnDay.Location = new System.Drawing.Point(96, 104);
			this.cbWnDay.Name = "cbWnDay";
			this.cbWnDay.Size = new System.Drawing.Size(160, 21);
			this.cbWnDay.TabIndex = 11;
			// 
			// ctrlBACnetCalendarEntry
			// 
			this.Controls.Add(this.txtType);
			this.Controls.Add(this.cbbType);
			this.Controls.Add(this.txtFrom);
			this.Controls.Add(this.ctrlDateFrom);
			this.Controls.Add(this.txtTo);
			this.Controls.Add(this.ctrlDateTo);
			this.Controls.Add(this.txtMonth);
			this.Controls.Add(this.cbWnMonth);
			this.Controls.Add(this.txtWeek);
			this.Controls.Add(this.cbWnWeek);
			this.Controls.Add(this.txtDay);
			this.Controls.Add(this.cbWnDay);
			this.Name = "ctrlBACnetCalendarEntry";
			this.Size = new System.Drawing.Size(336, 280);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads "[n] (value)". A missing or unknown tag, or a week and day without three fields,
		/// shows the parse error and leaves the fields as they are.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			// Empty text or "---" leaves every field unchanged and counts as success. The same
			// happens while the control has no parent form, so nothing is parsed until it sits in
			// one.
			if (sPropertyString == null || sPropertyString.Trim() == "" || sPropertyString.Trim() == "---" || this.ParentForm == null)
				return true;

			// For "[2] (5,?,1)", nOpen is 0 and nClose is 2, so the tag "2" gives nType 2. The
			// rest, trimmed and passed through DeleteUnusedBrackets, becomes sValue.
			string s = DeleteUnusedBrackets(sPropertyString.Trim());
			int nOpen = s.IndexOf("[");
			int nClose = s.IndexOf("]");
			int nType = -1;
			// The tag must be numeric text between the first '[' and the first ']', and the ']'
			// must come after the '['. Otherwise nType stays -1 and no value is read.
			if (nOpen >= 0 && nClose > nOpen && IsNumeric(s.Substring(nOpen + 1, nClose - nOpen - 1)))
				nType = int.Parse(s.Substring(nOpen + 1, nClose - nOpen - 1));
			string sValue = nType < 0 ? null : DeleteUnusedBrackets(s.Substring(nClose + 1).Trim());
			// Only a week-and-day value is split here, so its field count can be checked before
			// any control is changed.
			string[] wn = (nType == 2 && sValue != null) ? ScanSequence(sValue) : null;
			if (nType < 0 || nType > 2 || sValue == null || (nType == 2 && (wn == null || wn.Length != 3)))
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_CAL_ENTRY), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Setting the type first runs the change handler, so the matching fields are already
			// visible when they are filled.
			this.cbbType.SelectedIndex = nType;
			switch (nType)
			{
				case 0:
					this.ctrlDateFrom.PropertyString = sValue;
					break;
				case 1:
					// For a range, sDates[0] becomes the start date. sDates[1], when not null,
					// goes through ParseBrackets again and its first part becomes the end date.
					string[] sDates = ParseBrackets(sValue);
					this.ctrlDateFrom.PropertyString = sDates[0];
					if (sDates[1] != null)
						this.ctrlDateTo.PropertyString = ParseBrackets(sDates[1])[0];
					break;
				default:
					// Each number becomes the combo index, so "5" selects May and "?" selects
					// unsp.
					SetIndex(this.cbWnMonth, wn[0]);
					SetIndex(this.cbWnWeek, wn[1]);
					SetIndex(this.cbWnDay, wn[2]);
					break;
			}
			return true;
		}

		/// <summary>
		/// A field's number is its combo index; "?" or a number out of range is index 0, any.
		/// </summary>
		private void SetIndex(ComboBox cb, string s)
		{
			// For cbWnWeek, which has 7 items, "6" selects "last 7 days" and "7" falls back to
			// index 0.
			int n = 0;
			if (IsNumeric(s))
				n = int.Parse(s.Trim());
			cb.SelectedIndex = (n < cb.Items.Count) ? n : 0;
		}

		private string GetIndex(ComboBox cb)
		{
			// Sunday, at index 7, writes "7", and unsp. writes "?". Either one reads back to the
			// same selection through SetIndex.
			return cb.SelectedIndex > 0 ? Convert.ToString(cb.SelectedIndex) : "?";
		}

		protected override bool BuildPropertyString()
		{
			// Any index other than 1 or 2 builds a single date. Week and day gives, for example,
			// "[2] (5,?,1)" for May, any week, Monday.
			switch (this.cbbType.SelectedIndex)
			{
				case 1:
					sPropertyString = "[1] (" + ctrlDateFrom.PropertyString + "," + ctrlDateTo.PropertyString + ")";
					break;
				case 2:
					sPropertyString = "[2] (" + GetIndex(cbWnMonth) + "," + GetIndex(cbWnWeek) + "," + GetIndex(cbWnDay) + ")";
					break;
				default:
					sPropertyString = "[0] (" + ctrlDateFrom.PropertyString + ")";
					break;
			}
			return true;
		}

		/// <summary>
		/// Shows the fields of the selected entry type; the second date only for a range.
		/// </summary>
		private void cbbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool bDate = cbbType.SelectedIndex != 2;
			txtFrom.Visible = bDate;
			ctrlDateFrom.Visible = bDate;
			txtTo.Visible = cbbType.SelectedIndex == 1;
			ctrlDateTo.Visible = cbbType.SelectedIndex == 1;
			txtMonth.Visible = !bDate;
			cbWnMonth.Visible = !bDate;
			txtWeek.Visible = !bDate;
			cbWnWeek.Visible = !bDate;
			txtDay.Visible = !bDate;
			cbWnDay.Visible = !bDate;
			// The label reads "From:" only while the second date shows; otherwise it reads
			// "Date:".
			txtFrom.Text = cbbType.SelectedIndex == 1 ? "From:" : "Date:";
		}
	}
}
