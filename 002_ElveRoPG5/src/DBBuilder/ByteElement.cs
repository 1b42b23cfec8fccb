using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides a value element that is an unsigned byte (8 bits).
	/// </summary>
	public class ByteElement : ADBElement
	{
		//-------------------------------------
		private byte btValue;

		//-------------------------------------
		public byte Value
		{
			get {return btValue;}
			set {btValue = value;}
		}

		//-------------------------------------
		public ByteElement(byte btValue, string sComment) : base(sComment)
		{
			this.btValue = btValue;
		}

		public ByteElement(byte btValue)
		{
			this.btValue = btValue;
		}

		//-------------------------------------
		public override string GetValueString()
		{
			return btValue.ToString();
		}

		public override int GetValueSize()
		{
			return 1;
		}

	}	// End of class

}	// End of namespace
