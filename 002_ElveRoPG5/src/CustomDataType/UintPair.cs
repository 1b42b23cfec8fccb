using System;
using System.Text;

namespace ElveRo.PG5.CustomDataType
{
	/// <summary>
	/// A list of unsigned numbers written in one string with separators, such as "98;263".
	/// </summary>
	public class UintPair
	{
		public static readonly char[] cDEFAULT_SEPARATOR = new char[] { ';' };

		private char[] cSeparator;

		public UintPair() : this(cDEFAULT_SEPARATOR)
		{
		}

		/// <summary>
		/// Every character given separates values; the first is used to write them.
		/// </summary>
		public UintPair(char[] cSeparator)
		{
			this.cSeparator = (cSeparator == null || cSeparator.Length == 0) ? cDEFAULT_SEPARATOR : cSeparator;
		}

		/// <summary>
		/// The text of a pair of zeros.
		/// </summary>
		public string DefaultValue
		{
			get { return GetStringFromValues(new uint[] { 0, 0 }); }
		}

		/// <summary>
		/// Parses the values; throws FormatException or OverflowException on a bad value.
		/// </summary>
		public uint[] GetValuesFromString(string sValue)
		{
			if (sValue == null)
				throw new ArgumentNullException("sValue");
			string[] parts = sValue.Split(cSeparator);
			uint[] values = new uint[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				values[i] = uint.Parse(parts[i].Trim());
			return values;
		}

		public string GetStringFromValues(uint[] values)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
					sb.Append(cSeparator[0]);
				sb.Append(values[i]);
			}
			return sb.ToString();
		}
	}
}
