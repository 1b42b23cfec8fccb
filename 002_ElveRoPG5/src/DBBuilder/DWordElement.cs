using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides a value element that is an unsigned double word (32 bits), written in decimal or
	/// in hexadecimal.
	/// </summary>
	public class DWordElement : ADBElement
	{
		//-------------------------------------
		private uint iValue;
		private bool bToHex;

		//-------------------------------------
		public uint Value
		{
			get {return iValue;}
			set {iValue = value;}
		}

		//-------------------------------------
		/// <param name="bToHex">True writes the value in hexadecimal.</param>
		public DWordElement(uint iValue, string sComment, bool bToHex) : base(sComment)
		{
			this.iValue = iValue;
			this.bToHex = bToHex;
		}

		public DWordElement(uint iValue, string sComment) : this(iValue, sComment, false)
		{
		}

		public DWordElement(uint iValue)
		{
			this.iValue = iValue;
		}

		//-------------------------------------
		public override string GetValueString()
		{
			// Hexadecimal in the form IntElement uses: 255 gives "0FFH".
			if (bToHex)
				return "0" + iValue.ToString("X") + "H";
			return iValue.ToString();
		}

		public override int GetValueSize()
		{
			return 4;
		}

	}	// End of class

}	// End of namespace
