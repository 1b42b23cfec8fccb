using System;

namespace ElveRo.PG5.SymbolDefinitionBuilder
{
	/// <summary>
	/// One symbol of the CPU source files: its name, media type, address and comment, written as
	/// an EQU declaration, for example "DigIn0 EQU I 32\t\t;first input".
	/// </summary>
	public class SymbolDefinition
	{
		private string sName;
		private SymbolType symbolType;
		private int iValue;
		private string sComment;
		private bool bPublic;

		/// <param name="sName">Symbol name.</param>
		/// <param name="symbolType">Media type of the symbol.</param>
		/// <param name="iValue">Media address, or the value of a constant.</param>
		/// <param name="sComment">Comment; null or empty writes none.</param>
		/// <param name="bPublic">True declares the symbol public (PUBL).</param>
		public SymbolDefinition(string sName, SymbolType symbolType, int iValue, string sComment, bool bPublic)
		{
			this.sName = sName;
			this.symbolType = symbolType;
			this.iValue = iValue;
			this.sComment = sComment;
			this.bPublic = bPublic;
		}

		/// <summary>
		/// A public symbol.
		/// </summary>
		public SymbolDefinition(string sName, SymbolType symbolType, int iValue, string sComment)
			: this(sName, symbolType, iValue, sComment, true)
		{
		}

		public string Name { get { return sName; } set { sName = value; } }
		public SymbolType Type { get { return symbolType; } set { symbolType = value; } }
		public int Value { get { return iValue; } set { iValue = value; } }
		public string Comment { get { return sComment; } set { sComment = value; } }
		public bool Public { get { return bPublic; } set { bPublic = value; } }

		/// <returns>The declaration line, for example "Count EQU R 100\t\t;counter".</returns>
		public string GetSymbolDeclaration()
		{
			string sDeclaration = sName + " EQU " + GetMediaString(symbolType, iValue);
			if (!string.IsNullOrEmpty(sComment))
				sDeclaration += "\t\t;" + sComment;
			return sDeclaration;
		}

		/// <returns>The media and its address as the assembler reads them: "R 100", "DB 4000", or
		/// "5" for a constant.</returns>
		public static string GetMediaString(SymbolType symbolType, int iValue)
		{
			switch (symbolType)
			{
				case SymbolType.Input:		return "I " + iValue.ToString();
				case SymbolType.Output:		return "O " + iValue.ToString();
				case SymbolType.Flag:		return "F " + iValue.ToString();
				case SymbolType.Register:	return "R " + iValue.ToString();
				case SymbolType.Counter:	return "C " + iValue.ToString();
				case SymbolType.Timer:		return "T " + iValue.ToString();
				case SymbolType.Text:		return "TEXT " + iValue.ToString();
				case SymbolType.DataBlock:	return "DB " + iValue.ToString();
				default:					return iValue.ToString();
			}
		}
	}
}
