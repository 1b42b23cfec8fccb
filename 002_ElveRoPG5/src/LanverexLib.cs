using System;
using System.Text;

namespace ElveRo.PG5
{
	/// <summary>
	/// Shared helpers of the PG5 library.
	/// </summary>
	public class LanverexLib
	{
		/// <summary>
		/// Removes the white space at the end of the string builder.
		/// </summary>
		public static void TrimRight(ref StringBuilder sb)
		{
			int len = sb.Length;
			while (len > 0 && Char.IsWhiteSpace(sb[len - 1]))
				len--;
			sb.Length = len;
		}
	}
}
