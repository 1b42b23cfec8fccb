namespace ElveRo.PG5.DynamicMediaAllocation
{
	/// <summary>
	/// Result of checking one value of the allocation dialog.
	/// </summary>
	public enum ValidationResult
	{
		Valid,
		Warning,
		Error
	}

	/// <summary>
	/// A media type allocated dynamically: the addresses it may take (Range), the block given
	/// to the dynamic allocation (Values) and how many are used by the program (Used).
	/// </summary>
	public class RangeValueDescription
	{
		public Range Range;
		public Range Values;
		public Range DefaultValues;
		public int Used;

		public RangeValueDescription(int iMin, int iMax, int iFirst, int iLast)
		{
			Range = new Range(iMin, iMax);
			Values = new Range(iFirst, iLast);
			DefaultValues = new Range(iFirst, iLast);
		}

		public ValidationResult Validate(out string sMessage)
		{
			sMessage = string.Empty;
			if (!Range.Contains(Values))
			{
				sMessage = string.Format("The range must lie within {0}.", Range);
				return ValidationResult.Error;
			}
			if (Values.LastValue - Values.FirstValue + 1 < Used)
			{
				sMessage = string.Format("{0} are used, more than the range holds.", Used);
				return ValidationResult.Warning;
			}
			return ValidationResult.Valid;
		}
	}

	/// <summary>
	/// A single number setting (last timer, timebase, last volatile flag) and its limits.
	/// </summary>
	public class IntValueDescription
	{
		public Range Range;
		public int Value;
		public int DefaultValue;

		public IntValueDescription(int iMin, int iMax, int iValue)
		{
			Range = new Range(iMin, iMax);
			Value = iValue;
			DefaultValue = iValue;
		}

		public ValidationResult Validate(out string sMessage)
		{
			sMessage = string.Empty;
			if (Value < Range.FirstValue || Value > Range.LastValue)
			{
				sMessage = string.Format("The value must lie within {0}.", Range);
				return ValidationResult.Error;
			}
			return ValidationResult.Valid;
		}
	}

	/// <summary>
	/// A yes/no setting and its default.
	/// </summary>
	public class BoolValueDescription
	{
		public bool Value;
		public bool DefaultValue;

		public BoolValueDescription(bool bValue)
		{
			Value = bValue;
			DefaultValue = bValue;
		}
	}
}
