// Stand-in piece for Sload5.exe, the controller upload/download tool, and the controller itself
// (devices that are not rebuilt): gives a DBX block of a PG5 source file as the controller holds
// it once that source is in its program, for an upload (/UPLDBLK=DBX13,"file") to read.
using System;
using System.Globalization;
using System.IO;
using System.Text;

using ElveRo.PG5;

namespace ElveRo.Stubs.Sload5
{
	public static class DBxBlock
	{
		/// <summary>
		/// Assembles the lines between "DBX iNumber" and "EDBX" of a source text, as DBSourceBuilder
		/// writes them: BYTE, WORD and DWORD values with the most significant byte first (decimal,
		/// "0..H" hexadecimal, or a media such as "R 100" stored as its address), and STRING "..."
		/// as its ASCII characters and a zero byte; comments after ";" and empty lines hold nothing.
		/// </summary>
		/// <returns>The bytes of the block, or null when the source has no such block.</returns>
		public static byte[] Assemble(string sSource, int iNumber)
		{
			MemoryStream block = null;
			foreach (string sRawLine in sSource.Split('\n'))
			{
				string sLine = StripComment(sRawLine).Trim();
				if (sLine.Length == 0)
					continue;
				if (block == null)
				{
					if (sLine == "DBX " + iNumber)
						block = new MemoryStream();
					continue;
				}
				if (sLine == "EDBX")
					return block.ToArray();
				int iSpace = sLine.IndexOf(' ');
				string sValue = sLine.Substring(iSpace + 1).Trim();
				switch (sLine.Substring(0, iSpace))
				{
					case "BYTE": Write(block, ParseValue(sValue), 1); break;
					case "WORD": Write(block, ParseValue(sValue), 2); break;
					case "DWORD": Write(block, ParseValue(sValue), 4); break;
					case "STRING":
						byte[] abyText = Encoding.ASCII.GetBytes(sValue.Trim('"'));
						block.Write(abyText, 0, abyText.Length);
						block.WriteByte(0);
						break;
					default: throw new FormatException("Unknown directive: " + sLine);
				}
			}
			return null;
		}

		private static string StripComment(string sLine)
		{
			bool bInString = false;
			for (int i = 0; i < sLine.Length; i++)
			{
				if (sLine[i] == '"')
					bInString = !bInString;
				else if (sLine[i] == ';' && !bInString)
					return sLine.Substring(0, i);
			}
			return sLine;
		}

		private static uint ParseValue(string sValue)
		{
			string[] asParts = sValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (asParts.Length == 2)
			{
				uint iNumber = uint.Parse(asParts[1]);
				switch (asParts[0])
				{
					case "R": return LanverexLib.REGISTER_BASE + 4 * iNumber;
					case "F": return LanverexLib.FLAG_BASE + iNumber;
					default: return iNumber;
				}
			}
			if (sValue.EndsWith("H"))
				return uint.Parse(sValue.Substring(0, sValue.Length - 1), NumberStyles.HexNumber);
			return uint.Parse(sValue);
		}

		private static void Write(Stream block, uint iValue, int iSize)
		{
			for (int i = iSize - 1; i >= 0; i--)
				block.WriteByte((byte)(iValue >> (8 * i)));
		}
	}
}
