using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;


namespace ExtendedComponentsA
{
	/// <summary>
	/// This class extends the System.Windows.Forms.NumericUpDown Control
	/// to support double values.
	/// </summary>
	public class ExtNumericUpDown : NumericUpDown
	{
		/// <summary>
		/// Captured once when the type is first used, so a later change of CurrentCulture is not
		/// picked up by the checks.
		/// </summary>
		public static string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		public static string  negativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
		public static string thousandSep = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
		private decimal workDecimal;
		/// <summary>
		/// Set while a check runs so that Text changes made by the control itself do not start
		/// another check.
		/// </summary>
		private bool bActive = false;
		/// <summary>
		/// Last accepted text, which is restored when a keystroke produces invalid input.
		/// </summary>
		private string sLastText = "";
		private string workText = "";

		/// <summary>
		/// The three different Types of this control
		/// </summary>
		protected enum NudType
		{
			/// <summary>
			/// Has decimals and may be positiv or negative
			/// </summary>
			Float,
			/// <summary>
			/// Has no decimals and must not be negative
			/// </summary>
			Unsigned,
			/// <summary>
			/// Has no decimals and can be negativ
			/// </summary>
			Signed
		}

		/// <summary>
		/// Init instance
		/// </summary>
		public ExtNumericUpDown()
		{
		}

		/// <summary>
		/// Checks to which Type this Instance belongs.
		/// Float if DecimalPlaces is greater zero.
		/// Signed if Minimum is smaller zero.
		/// Otherwise Unsigned.
		/// </summary>
		/// <returns>The Type depending on DecimalPlaces and Minimum</returns>
		protected NudType CheckType() 
		{
			// DecimalPlaces wins over Minimum, so a control with decimals and a negative Minimum
			// is checked as Float.
			if(DecimalPlaces > 0)
			{
				return NudType.Float;
			}
			else if(Minimum < 0)
			{
				return NudType.Signed;
			}
			else
			{
				return NudType.Unsigned;
			}
		}			

		/// <summary>
		/// Checks the current input if is could represent a valid handling
		/// Valid are digits 0-9, the decimal separator and the negative sign.
		/// If valid it is checked for the maximum and minimum value
		/// and for the number of decimals.
		/// </summary>
		/// <returns></returns>
		protected bool CheckFloat()
		{
			// if only the negative sign is entered then return
			if(this.Text == negativeSign)
				return true;	
			// define the valid signs
			string validSigns = "0123456789" + decimalSep + negativeSign;
			// if ThousandsSeparator is set then add the separator too
			if(ThousandsSeparator)
				validSigns += thousandSep;
			// The negative sign and separators are accepted anywhere, e.g. "1-2" passes here;
			// Parse then throws and the input is rejected.
			if(CheckValid(validSigns))
			{
				try
				{
					// store the value in double for checking of Max/Min
					double number = double.Parse(workText);
					// Values a decimal cannot hold make ToDecimal throw, which also rejects the
					// input.
					workDecimal = System.Convert.ToDecimal(number);
					// check Maximum
					if (workDecimal > Maximum)
					{
						this.Text  = Maximum.ToString();
						this.Select (this.Text.Length, 0);
						sLastText = this.Text.ToString();
					}
						// check Minimum
					else if (workDecimal < Minimum)
					{
						// Clamping runs on every keystroke, so with Minimum 10, typing a first
						// digit 5 turns the text into "10" at once.
						this.Text = Minimum.ToString();
						this.Select (this.Text.Length, 0);
						sLastText = this.Text.ToString();
					}
						// if input has too many decimals, fix it
					else
					{
						// Splits on the first character of the separator only, e.g. "1.237" gives
						// "1" and "237".
						string [] values = workText.Split(new char[] { decimalSep[0] });
						if( values != null && values.Length == 2 && values[1].Length > DecimalPlaces)
						{
							decimal diff; 
							// Round can move away from zero, so the steps below take back one unit
							// of the last place, which cuts the extra digits off instead. With 2
							// places, 1.237 rounds to 1.24, which is above 1.237, so it becomes
							// 1.23, and -1.237 becomes -1.23.
							decimal round = Decimal.Round (workDecimal,(int)DecimalPlaces);
							try
							{
								// One unit of the last kept place, e.g. 0.01 for DecimalPlaces 2.
								diff = System.Convert.ToDecimal(1/Math.Pow(10,
									DecimalPlaces));
							}
							catch
							{
								return false;
							}

							// round input down
							if (round >= 0 && round > workDecimal)
							{
								round -= diff;
							}
								// round input up
							else if (round < 0 && round < workDecimal )
							{
								round += diff;
							}

							// update text and reselect last character
							this.Text = round.ToString();
							this.Select (this.Text.Length+1, 0);
							sLastText = this.Text.ToString();
						}
					}
				}
				catch(Exception)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks the current input if is could represent a valid handling.
		/// Valid are digits 0-9 and the negative sign.
		/// If valid it is checked for the maximum and minimum value
		/// </summary>
		/// <returns></returns>
		protected bool CheckSigned()
		{
			// if only the negative sign is entered then return
			if(this.Text == negativeSign)
				return true;	
			// define valid signs
			string validSigns = "0123456789" + negativeSign;
			// if ThousandsSeparator is set then add the separator too
			if(ThousandsSeparator)
				validSigns += thousandSep;
			if(CheckValid(validSigns))
			{
				try 
				{
					// store the value in int for checking of Max/Min
					int number = int.Parse(workText, NumberStyles.Integer | NumberStyles.AllowThousands);
					// Input outside the int range makes Parse throw and is rejected even if
					// Maximum allows it.
					workDecimal = System.Convert.ToDecimal(number);
						// check Maximum
					if (workDecimal > Maximum)
					{
						this.Text  = Maximum.ToString();
						this.Select (this.Text.Length, 0);
						sLastText = this.Text.ToString();
					}
						// check Minimum
					else if(workDecimal < Minimum)
					{
						this.Text  = Minimum.ToString();
						this.Select (this.Text.Length, 0);
						sLastText = this.Text.ToString();
					}
				}
				catch(Exception)
				{
					// If textbox only contains the '-' sign then fix it
					if(workText == "-")
					{
						this.Text  = "-1";
						this.Select (this.Text.Length, 0);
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
		/// Checks the current input if is could represent a valid handling.
		/// Valid are digits 0-9.
		/// If valid it is checked for the maximum and minimum value
		/// </summary>
		/// <returns></returns>
		protected bool CheckUnsigned()
		{
			// define valid signs
			string validSigns = "0123456789";
			// if ThousandsSeparator is set then add the separator too
			if(ThousandsSeparator)
				validSigns += thousandSep;
			if(CheckValid(validSigns))
			{
				try 
				{
					// store the value in uint for checking of Max/Min

					uint number = uint.Parse(workText, NumberStyles.Integer | NumberStyles.AllowThousands);
					workDecimal = System.Convert.ToDecimal(number);
					// check Maximum
					if (workDecimal > Maximum)
					{
						this.Text  = Maximum.ToString();
						this.Select (this.Text.Length, 0);
						sLastText = this.Text.ToString();
					}
						// check Minimum
					else if (workDecimal < Minimum)
					{
						this.Text  = Minimum.ToString();
						this.Select (this.Text.Length, 0);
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
		/// Checks the current input for valid signs.
		/// Returns false if any character is not one of validSigns.
		/// </summary>
		/// <param name="validSigns"></param>
		/// <returns></returns>
		protected bool CheckValid(string validSigns)
		{
			// check every character against validSigns
			char [] values = workText.ToCharArray();
			foreach (char s in values)
				if(validSigns != null && validSigns.IndexOf(s,0) < 0)
					return false;
			// if all is okay return true
			return true;
		}

		/// <summary>
		/// Target of validation.
		/// This will only check input for the textbox to which this Control belongs.
		/// </summary>
		/// <param name="e">EventArg</param>
		protected override void OnTextChanged(EventArgs e)
		{
			// If already validating stop here
			if(bActive)
			{
				// Text set by the checks ends here, which stops recursion; base.OnTextChanged is
				// not raised for those changes.
				return;
			}

			// Validation start
			base.OnTextChanged (e);
			bActive = true;
			// fetch and store input
			workText = this.Text.ToString();
			// if already empty return
			if(workText.Length == 0)
			{
				// Validation end
				bActive = false;
				// Empty text is let through without touching sLastText; OnValidating fills it when
				// the control loses focus.
				return;
			}
			
			bool check = false;
			// check input depending on type
			switch(CheckType())
			{
				case NudType.Float:
					check = CheckFloat();
					break;
				case NudType.Signed:
					check = CheckSigned();
					break;
				case NudType.Unsigned:
					check = CheckUnsigned();
					break;
				default:
					break;
			}

			// if not valid restore last input
			if(!check)
			{
				// This assignment re-enters OnTextChanged and returns at once because bActive is
				// still set.
				this.Text = sLastText.ToString();
				this.Select (Text.Length, 0);
			}
			else
			{
				// store last input
				sLastText = this.Text.ToString();
			}
			// Validation end
			bActive = false;
		}

		/// <summary>
		/// Target of validation.
		/// Checks if this Control is empty if so the the Minimum is entered
		/// or if Minimum is zero then zero.
		/// Otherwise the base validation is done.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidating(CancelEventArgs e)
		{
			// If already validating stop here
			if(bActive)
			{
				return;
			}
			// Validation start
			bActive = true;
			// store and check input
			workText = this.Text.ToString();
			// Empty text is never passed to the base validation; it is replaced by Minimum first.
			if(workText.Length == 0)
			{
				// if empty the the Minimum
				if(Minimum != 0)
					this.Text = Minimum.ToString();
				else
					this.Text = "0";
				// place cursor at the end and store input
				this.Select (this.Text.Length, 0);
				sLastText = this.Text.ToString();
			}
			else
			{
				// do base at the end of Validation
				base.OnValidating (e);
			}

			// Validation end
			bActive = false;
		}
	}
}
