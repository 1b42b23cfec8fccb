using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Provides a value element that is an ASCII string, stored with a terminating zero byte.
	/// </summary>
	public class StringElement : ADBElement
	{
		//-------------------------------------
		private string sValue;

		//-------------------------------------
		public string Value
		{
			get {return sValue;}
			set {sValue = value;}
		}

		//-------------------------------------
		public StringElement(string sValue, string sComment) : base(sComment)
		{
			this.sValue = sValue;
		}

		public StringElement(string sValue)
		{
			this.sValue = sValue;
		}

		//-------------------------------------
		/// <returns>The string between double quotes.</returns>
		public override string GetValueString()
		{
			return "\"" + sValue + "\"";
		}

		/// <returns>The characters and the terminating zero.</returns>
		public override int GetValueSize()
		{
			return sValue.Length + 1;
		}

		protected override string GetDirective()
		{
			return "STRING";
		}

	}	// End of class

}	// End of namespace
