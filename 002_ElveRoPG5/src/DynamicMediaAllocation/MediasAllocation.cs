/*
 * Holds a controller's dynamic media allocation as typed value descriptions and converts it to and
 * from the ';'-separated "key=value" text. Parse applies a default text first, which also sets the
 * DefaultValue of every entry it names, and then the encoded text over it; if either text fails,
 * the result is null. Ranges and Values map the short text keys to the fields, and both Apply and
 * ToString go through them, so a key added there is parsed and written in one step. ToString
 * writes every entry, starting with HasVolatileFlags.
 */
using System.Collections.Generic;
using System.Text;

namespace ElveRo.PG5.DynamicMediaAllocation
{
	/// <summary>
	/// The dynamic media allocation of a controller, kept in the "dynamicspace" property as
	/// "key=value" pairs separated by ';', for example "HasVolatileFlags=1;LastTimer=31;R=4000-4999".
	/// </summary>
	public class MediasAllocation
	{
		public BoolValueDescription HasVolatileFlags = new BoolValueDescription(true);
		public IntValueDescription LastVolatileFlag = new IntValueDescription(0, 16383, 8191);
		public IntValueDescription LastTimer = new IntValueDescription(0, 1599, 31);
		public IntValueDescription TimerTimebase = new IntValueDescription(10, 10000, 100);
		public RangeValueDescription VolatileFlags = new RangeValueDescription(0, 16383, 0, 8191);
		public RangeValueDescription Counters = new RangeValueDescription(0, 1599, 1000, 1599);
		public RangeValueDescription Timers = new RangeValueDescription(0, 1599, 0, 31);
		public RangeValueDescription Registers = new RangeValueDescription(0, 16383, 10000, 16383);
		public RangeValueDescription Flags = new RangeValueDescription(0, 16383, 10000, 16383);
		public RangeValueDescription Texts = new RangeValueDescription(0, 7999, 3000, 3999);
		public RangeValueDescription DataBlocks = new RangeValueDescription(0, 7999, 3000, 3999);
		public RangeValueDescription RAMTexts = new RangeValueDescription(4000, 7999, 4000, 4999);
		public RangeValueDescription RAMDataBlocks = new RangeValueDescription(4000, 7999, 4000, 4999);

		/// <summary>
		/// Builds a new map on each call, so it always points at the current field objects; the
		/// text keys are exactly these strings ("C", "T", "R", "F", "TEXT", "DB", "RAMTEXT",
		/// "RAMDB", "VF").
		/// </summary>
		private Dictionary<string, RangeValueDescription> Ranges()
		{
			Dictionary<string, RangeValueDescription> d = new Dictionary<string, RangeValueDescription>();
			d["C"] = Counters; d["T"] = Timers; d["R"] = Registers; d["F"] = Flags;
			d["TEXT"] = Texts; d["DB"] = DataBlocks; d["RAMTEXT"] = RAMTexts; d["RAMDB"] = RAMDataBlocks;
			d["VF"] = VolatileFlags;
			return d;
		}

		private Dictionary<string, IntValueDescription> Values()
		{
			Dictionary<string, IntValueDescription> d = new Dictionary<string, IntValueDescription>();
			d["LastVolatileFlag"] = LastVolatileFlag; d["LastTimer"] = LastTimer; d["TimerTimebase"] = TimerTimebase;
			return d;
		}

		/// <summary>
		/// Parses an allocation; an empty text gives the defaults, a malformed one null.
		/// </summary>
		public static MediasAllocation Parse(string sEncoded)
		{
			return Parse(sEncoded, null);
		}

		/// <summary>
		/// Parses an allocation over the default one given as text (which sets the defaults).
		/// </summary>
		public static MediasAllocation Parse(string sEncoded, string sDefaults)
		{
			MediasAllocation ma = new MediasAllocation();
			// The defaults go first so the encoded text overrides them. For example, defaults
			// "R=4000-4999" followed by "R=5000-5999" leave Values at 5000-5999 and DefaultValues
			// at 4000-4999. A null or empty text makes Apply return true without changing
			// anything.
			if (!ma.Apply(sDefaults, true) || !ma.Apply(sEncoded, false))
				return null;
			return ma;
		}

		/// <summary>
		/// Stops at the first bad pair and returns false. Entries applied before that pair stay
		/// changed, but Parse then discards the whole object.
		/// </summary>
		private bool Apply(string sEncoded, bool bDefaults)
		{
			if (string.IsNullOrEmpty(sEncoded))
				return true;
			Dictionary<string, RangeValueDescription> ranges = Ranges();
			Dictionary<string, IntValueDescription> values = Values();
			foreach (string sPair in sEncoded.Split(';'))
			{
				// Blank pairs are skipped, so a trailing ';' or ";;" is accepted.
				if (sPair.Trim().Length == 0)
					continue;
				// The split is limited to two parts, so only the first '=' separates the key and
				// the value; "a=b=c" gives key "a" and value "b=c".
				string[] kv = sPair.Split(new char[] { '=' }, 2);
				if (kv.Length != 2)
					return false;
				string sKey = kv[0].Trim();
				string sValue = kv[1].Trim();
				int iValue;
				if (sKey == "HasVolatileFlags")
				{
					// Only "1" means true; "0", "true" or any other text gives false, and this key
					// never fails the parse.
					HasVolatileFlags.Value = sValue == "1";
					if (bDefaults)
						HasVolatileFlags.DefaultValue = HasVolatileFlags.Value;
				}
				else if (ranges.ContainsKey(sKey))
				{
					Range r = Range.Parse(sValue);
					if (r == null)
						return false;
					ranges[sKey].Values = r;
					if (bDefaults)
						ranges[sKey].DefaultValues = new Range(r.FirstValue, r.LastValue);
				}
				else if (values.ContainsKey(sKey) && int.TryParse(sValue, out iValue))
				{
					values[sKey].Value = iValue;
					if (bDefaults)
						values[sKey].DefaultValue = iValue;
				}
				else
					return false;
			}
			return true;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// HasVolatileFlags is written as "1" or "0", which is the form Apply reads back.
			sb.Append("HasVolatileFlags=").Append(HasVolatileFlags.Value ? "1" : "0");
			foreach (KeyValuePair<string, IntValueDescription> kv in Values())
				sb.Append(';').Append(kv.Key).Append('=').Append(kv.Value.Value);
			foreach (KeyValuePair<string, RangeValueDescription> kv in Ranges())
				sb.Append(';').Append(kv.Key).Append('=').Append(kv.Value.Values);
			return sb.ToString();
		}
	}
}
