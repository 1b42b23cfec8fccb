namespace ElveRo.PG5.IOSymbolEdition
{
	using System;
	using System.Diagnostics;
	using System.Text.RegularExpressions;
	using System.Xml;

	/// <summary>
	/// Converts the symbols property of an I/O module, which holds the name, comment and tags of
	/// each symbol all separated by tabs ("A\tca\tta\tB\tcb\ttb"), into one definition a symbol
	/// ("A\tca\tta") and back.
	/// </summary>
	public sealed class IOSymbolDefinitionConverter
	{
		public static TraceSwitch IOSymbolSwitch = new TraceSwitch("IOSymbolSwitch", "PG5 I/O symbol edition trace switch");

		/// <summary>
		/// A symbol name: names of letters, digits and '_' that begin with a letter or '_',
		/// joined by '.' (group names). An empty name defines no symbol.
		/// </summary>
		private static readonly Regex symbolNameRegex = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)*$");

		/// <summary>
		/// The definitions of the symbols to edit, one for each symbol of the defaults (or of the
		/// value when there are no defaults); a symbol the value lacks takes its default.
		/// </summary>
		public static string[] GetSymbolsDefinitionFromXmlString(string sSymbols, string sDefaultSymbols, string sDisplayedPropertyName,
			XmlNode xPropertyNode, out string[] aszDefaultSymbols, out int iSymbolsCount)
		{
			aszDefaultSymbols = Split(sDefaultSymbols, sDisplayedPropertyName);
			string[] aszSymbols = Split(sSymbols, sDisplayedPropertyName);
			iSymbolsCount = aszDefaultSymbols.Length > 0 ? aszDefaultSymbols.Length : aszSymbols.Length;

			string[] aszDefinitions = new string[iSymbolsCount];
			for (int i = 0; i < iSymbolsCount; i++)
			{
				if (i < aszSymbols.Length)
					aszDefinitions[i] = aszSymbols[i];
				else if (i < aszDefaultSymbols.Length)
					aszDefinitions[i] = aszDefaultSymbols[i];
				else
					aszDefinitions[i] = "\t\t";
			}
			return aszDefinitions;
		}

		/// <summary>
		/// The symbols property made of one definition a symbol.
		/// </summary>
		public static string GetXmlStringFromSymbolsDefinition(string[] aszDefinitions)
		{
			return string.Join("\t", aszDefinitions);
		}

		public static bool IsSymbolNameValid(string sName)
		{
			return sName.Length == 0 || symbolNameRegex.IsMatch(sName);
		}

		/// <summary>
		/// One definition a symbol; a text whose field count is not a multiple of three holds none.
		/// </summary>
		private static string[] Split(string sSymbols, string sDisplayedPropertyName)
		{
			if (string.IsNullOrEmpty(sSymbols))
				return new string[0];
			string[] aszFields = sSymbols.Split('\t');
			if (aszFields.Length % 3 != 0)
			{
				Trace.WriteLineIf(IOSymbolSwitch.TraceError, string.Format("Error: '{0}' symbols definition not valid.", sDisplayedPropertyName));
				return new string[0];
			}
			string[] aszDefinitions = new string[aszFields.Length / 3];
			for (int i = 0; i < aszDefinitions.Length; i++)
				aszDefinitions[i] = string.Join("\t", aszFields, i * 3, 3);
			return aszDefinitions;
		}
	}
}
