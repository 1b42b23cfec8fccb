using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;

namespace DrataVan.ExtendedComponents
{
	/// <summary>
	///	Enhanced NumericUpDownControl 
	/// </summary>
	/// 
	/// <version>1.4.0.0 (16-03-2004)</version>
	/// 
	public class ExtNumericUpDown : NumericUpDown
	{

		/// <summary>
		///	Public constants
		/// </summary>
		public static string		decimalSep			= 
			System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		/// <summary>
		/// These culture values are read once, when the class is first used, and are not refreshed
		/// later.
		/// </summary>
		public static string		negativeSign		= 
			System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
		public static string		thousandSep			= 
			System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;

		/// <summary>
		///	Protected Types
		/// </summary>
		protected enum NudType
		{
			/// <summary>
			/// CheckType returns Float whenever DecimalPlaces &gt; 0, before Minimum is looked at;
			/// otherwise it returns Signed only if Minimum &lt; 0.
			/// </summary>
			Float,
			Unsigned,
			Signed
		}

		/// <summary>
		///	Private members
		/// </summary>
		private decimal				workDecimal;
		/// <summary>
		/// Guards against re-entry, because setting Text inside the checks raises TextChanged
		/// again.
		/// </summary>
		private bool				bActive;
		/// <summary>
		/// Last accepted text, restored when a keystroke is rejected.
		/// </summary>
		private string				sLastText			= "";
		private string				workText			= "";

		/// <summary>
		///	Initialize
		/// </summary>
		public ExtNumericUpDown() : base()
		{
		}
		/// <summary>
		///	Needed for calling from 'OnTextChanged'
		/// </summary>
		private delegate void testDel(EventArgs e);

		/// <summary>
		///	Check if Int, Float etc.
		/// </summary>
		protected NudType CheckType()
		{
			// first checks for DecimalPlaces
			if(DecimalPlaces > 0)
				return NudType.Float;

			// Is a signed number?
			if(this.Minimum < 0)
				return NudType.Signed;

			// only unsigned
			return NudType.Unsigned;

		}

		/// <summary>
		///	Check for valid input
		/// </summary>
		protected bool CheckFloat()
		{

			// A lone minus sign is accepted so that typing a negative number can begin.
			if(this.Text == negativeSign)
				return true;

			string vSigns = "0123456789" + decimalSep + negativeSign;
			if(this.ThousandsSeparator == true) vSigns += thousandSep;

			// CheckValid tests characters only, not their order; text like "1-2" passes here,
			// fails to parse and is rejected.
			if(CheckValid(vSigns) == true)
			{

				try
				{

					double d = double.Parse(workText);
					workDecimal = System.Convert.ToDecimal(d);

					// To large check
					if(workDecimal > Maximum)
					{
						this.Text = Maximum.ToString();
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
					}
					// To small check
					else if(workDecimal < Minimum)
					{
						this.Text = Minimum.ToString();
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
					}
					else
					{
						// DecimalPlaces checks
						string [] sArray = workText.Split(decimalSep[0]);
						// One decimal separator?
						if(sArray != null && sArray.Length == 2 && sArray[1].Length > DecimalPlaces)
						{
							// Too much DecimalPlaces
							decimal tmp = decimal.Round(workDecimal, this.DecimalPlaces);
							// Worked example with DecimalPlaces 2: "1.239" rounds to 1.24, which
							// is greater than 1.239, so 0.01 is subtracted to give 1.23; "-1.239"
							// gives -1.23. Extra digits are cut toward zero.
							decimal tmp1 = System.Convert.ToDecimal(1/Math.Pow(10, this.DecimalPlaces));
							if(tmp >= 0 && tmp > workDecimal)
								tmp -= tmp1;
							else if(tmp < 0 && tmp < workDecimal)
								tmp += tmp1;
							this.Text = tmp.ToString();
							this.Select(this.Text.Length + 1, 0);			// All characters shown
							sLastText = this.Text.ToString();
						}
					}

				}
				catch
				{
					return false;
				}

				return true;
			}
			return false;
		}
		/// <summary>
		///	Check for valid input
		/// </summary>
		protected bool CheckSigned()
		{

			if(this.Text == negativeSign)
				return true;

			string vSigns = "0123456789" + negativeSign;
			if(this.ThousandsSeparator == true) vSigns += thousandSep;

			if(CheckValid(vSigns) == true)
			{

				try
				{

					// Text outside the int range throws and is rejected rather than clamped.
					int i = int.Parse(workText, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands);
					workDecimal = System.Convert.ToDecimal(i);

					// To large check
					if(workDecimal > Maximum)
					{
						this.Text = Maximum.ToString();
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
					}
					// To small check
					else if(workDecimal < Minimum)
					{
						this.Text = Minimum.ToString();
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
					}
		
				}
				catch
				{
					// Negative sign at correct position?
					if(workText == "-")
					{
						this.Text = "-1";
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
						return true;
					}
					return false;
				}

				return true;
			}
			return false;
		}
		/// <summary>
		///	Check for valid input
		/// </summary>
		protected bool CheckUnsigned()
		{

			string vSigns = "0123456789";
			if(this.ThousandsSeparator == true) vSigns += thousandSep;

			if(CheckValid(vSigns) == true)
			{

				try
				{

					// Text above uint.MaxValue throws and is rejected rather than clamped.
					uint ui = uint.Parse(workText, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands);
					workDecimal = System.Convert.ToDecimal(ui);

					// To large check
					if(workDecimal > Maximum)
					{
						this.Text = Maximum.ToString();
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
					}
					// To small check
					else if(workDecimal < Minimum)
					{
						this.Text = Minimum.ToString();
						this.Select(this.Text.Length, 0);			// All characters shown
						sLastText = this.Text.ToString();
					}
		
				}
				catch
				{
					return false;
				}

				return true;
			}
			return false;
		}
		/// <summary>
		///	Check for valid input
		/// </summary>
		protected bool CheckValid(string validSigns)
		{

			char [] ch = workText.ToCharArray();
			foreach(char c in ch)
			{
				if(validSigns.IndexOf(c, 0) < 0)
					return false;
			}
			return true;
		}
		/// <summary>
		///	Overridden to check numerical values
		/// </summary>
		protected override void OnTextChanged(EventArgs e) 
		{

			// No loop clashes
			if(this.bActive) return;
			// Returning before the base call means text set by the checks raises no TextChanged to
			// listeners.
			base.OnTextChanged(e);

			bActive = true;

			workText = this.Text.ToString();

			// Empty?
			if(workText == "") 
			{
				bActive = false;
				return;
			}

			bool bRet = false;
			// What kind of number?
			switch(CheckType())
			{
				case NudType.Float:
					bRet = CheckFloat();
					break;
				case NudType.Signed:
					bRet = CheckSigned();
					break;
				case NudType.Unsigned:
					bRet = CheckUnsigned();
					break;
			}

			if(bRet == false)
			{
				// Wrong input -> last input
				this.Text = sLastText.ToString();
				this.Select(this.Text.Length, 0);			// All characters shown		
			}
			else
			{
				// Remember last input
				sLastText = this.Text.ToString();
			}

			bActive = false;

		}

		/// <summary>
		///	Overridden to check numerical values uppon leaving
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e) 
		{
			// No loop clashes
			if(this.bActive) return;

			bActive = true;

			workText = this.Text.ToString();
			// Empty text on leaving becomes Minimum, or "0", and base validation is skipped in
			// that case.
			if(workText == "") 
			{
				if(Minimum != 0)
					this.Text = Minimum.ToString();
				else
					this.Text = "0";
				this.Select(this.Text.Length, 0);			// All characters shown
				sLastText = this.Text.ToString();
			}
			else
				base.OnValidating(e);

			bActive = false;

		}
	}

}
