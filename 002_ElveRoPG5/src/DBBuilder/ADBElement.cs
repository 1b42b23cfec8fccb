using System;

namespace ElveRo.PG5.DBBuilder
{
	/// <summary>
	/// Base of every element of a data block source: one value, its size in bytes and an optional
	/// comment. DBSourceBuilder writes each element as one line of the DB or DBX text.
	/// </summary>
	public abstract class ADBElement
	{
		//-------------------------------------
		private string sComment;

		//-------------------------------------
		public string Comment
		{
			get {return sComment;}
			set {sComment = value;}
		}

		//-------------------------------------
		protected ADBElement()
		{
		}

		/// <param name="sComment">Comment written after the value; null writes none.</param>
		protected ADBElement(string sComment)
		{
			this.sComment = sComment;
		}

		//-------------------------------------
		/// <returns>String of the value in the form needed for a db file.</returns>
		public abstract string GetValueString();

		/// <returns>Size in bytes.</returns>
		public abstract int GetValueSize();

		//-------------------------------------
		/// <returns>The directive that stores the value, named by its size: BYTE, WORD, DWORD.</returns>
		protected virtual string GetDirective()
		{
			switch (GetValueSize())
			{
				case 1:		return "BYTE";
				case 2:		return "WORD";
				default:	return "DWORD";
			}
		}

		/// <returns>The element's source line, for example "\tWORD 42\t; count".</returns>
		public override string ToString()
		{
			string sLine = "\t" + GetDirective() + " " + GetValueString();
			if (sComment != null)
				sLine += "\t; " + sComment;
			return sLine;
		}

	}	// End of class

}	// End of namespace
