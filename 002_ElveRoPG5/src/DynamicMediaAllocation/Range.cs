namespace ElveRo.PG5.DynamicMediaAllocation
{
	/// <summary>
	/// An inclusive range of media addresses, written "first-last".
	/// </summary>
	public class Range
	{
		public int FirstValue;
		public int LastValue;

		public Range(int iFirst, int iLast)
		{
			FirstValue = iFirst;
			LastValue = iLast;
		}

		public bool Contains(Range other)
		{
			return other.FirstValue >= FirstValue && other.LastValue <= LastValue;
		}

		public override string ToString()
		{
			return FirstValue.ToString() + "-" + LastValue.ToString();
		}

		/// <summary>
		/// Parses "first-last"; null when malformed or reversed.
		/// </summary>
		public static Range Parse(string sRange)
		{
			if (sRange == null)
				return null;
			int ix = sRange.IndexOf('-', 1);
			int iFirst, iLast;
			if (ix < 0 || !int.TryParse(sRange.Substring(0, ix), out iFirst) || !int.TryParse(sRange.Substring(ix + 1), out iLast) || iLast < iFirst)
				return null;
			return new Range(iFirst, iLast);
		}
	}
}
