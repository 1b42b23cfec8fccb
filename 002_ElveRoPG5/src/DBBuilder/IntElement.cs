using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides a value element that is a signed integer (16 bits).
	/// </summary>
	public class IntElement : ADBElement
	{
		//-------------------------------------
		private short iValue;

		//-------------------------------------
		public short Value
		{
			get {return iValue;}
			set {iValue = value;}
		}

		//-------------------------------------
		public IntElement(short iValue, string sComment) : base(sComment)
		{
			this.iValue = iValue;
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="iValue">Integer (16-bit) value of the element.</param>
		public IntElement(short iValue)
		{
			this.iValue = iValue;
		}
		
		//-------------------------------------
		/// <returns>String of the value in the form needed for a db file.</returns>
		public override string GetValueString()
		{
			// Non-negative values are written in decimal, for example 42 gives "42".
			if	(iValue >= 0)
			{
				return iValue.ToString();
			}
			else
			{
				// Negative values are written as 16-bit hex with an "H" suffix, and the leading
				// "0" keeps the text starting with a digit. For example, -1 gives "0FFFFH" and
				// -32768 gives "08000H".
				return "0" + iValue.ToString("X") + "H";
			}
		}

		//-------------------------------------
		/// <returns>Size in bytes.</returns>
		public override int GetValueSize()
		{
			// Always 2 bytes, whatever the value.
			return 2;
		}

	}	// End of class

}	// End of namespace
