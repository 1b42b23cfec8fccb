using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides a value element that is a signed long integer (32 bits).
	/// </summary>
	public class LIntElement : ADBElement
	{
		//-------------------------------------
		private int iValue;

		//-------------------------------------
		public int Value
		{
			get {return iValue;}
			set {iValue = value;}
		}

		//-------------------------------------
		public LIntElement(int iValue, string sComment) : base(sComment)
		{
			this.iValue = iValue;
		}

		public LIntElement(int iValue)
		{
			this.iValue = iValue;
		}

		//-------------------------------------
		public override string GetValueString()
		{
			// As IntElement, on 32 bits: -1 gives "0FFFFFFFFH".
			if (iValue >= 0)
				return iValue.ToString();
			return "0" + iValue.ToString("X") + "H";
		}

		public override int GetValueSize()
		{
			return 4;
		}

	}	// End of class

}	// End of namespace
