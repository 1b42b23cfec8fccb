/*
 * Integer and unsigned property specs for the XML property grid, plus the type converters that
 * check edited values against limits. The specs parse their texts, store 0 and trace a warning on
 * bad input, and name their converter when registered. Converters are shared by type, so the
 * limits are static fields that the grid manager sets each time a property is selected; a typed
 * value is checked against the limits of the last selected property.
 */
namespace ElveRo.PG5.XmlPropertyGrid {
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using ElveRo.PG5.CustomDataType;

	/// <summary>
	/// Integer property checked by IntLimitedConverter; a missing value falls back to the default.
	/// </summary>
	public class PropertySpecInt : PropertySpec {
		/// <summary>
		/// The bounds are kept as text; the manager fills them from the item's Range min and max
		/// attributes.
		/// </summary>
		public IntRange range = new IntRange();

		public override void RegisterProperty() {
			this.sDotNetType = typeof(int).AssemblyQualifiedName;
			// When no valid value was set, the default becomes the value before the base
			// registration.
			if (!this.bValueDefined)
				this.sValue = this.sDefaultValue;
			base.RegisterProperty();
			this.ConverterTypeName = typeof(IntLimitedConverter).AssemblyQualifiedName;
		}

		public override void SetDefaultValue(string sDefaultValue) {
			int iValue = 0;
			// An unparsable default is stored as "0"; for example, "abc" gives "0". The warning is
			// skipped for read-only properties.
			if (!int.TryParse(sDefaultValue, out iValue) && !this.bReadOnly)
				Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' default value is not valid.", this.Name));
			base.SetDefaultValue(iValue.ToString());
		}

		public override void SetValue(string sValue) {
			int iValue = 0;
			// bValueDefined is set only on success. A failed value is still passed on as "0", but
			// RegisterProperty then replaces it with the default if no earlier value was valid.
			if (int.TryParse(sValue, out iValue))
				this.bValueDefined = true;
			else
				Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' value is not valid.", this.Name));
			base.SetValue(iValue.ToString());
		}
	}

	/// <summary>
	/// Unsigned integer property checked by UIntLimitedConverter.
	/// </summary>
	public class PropertySpecUInt : PropertySpec {
		/// <summary>
		/// Unsigned properties use the pair range type for their limits.
		/// </summary>
		public UIntPairRagneAndSeparator range = new UIntPairRagneAndSeparator();

		public override void RegisterProperty() {
			this.sDotNetType = typeof(uint).AssemblyQualifiedName;
			if (!this.bValueDefined)
				this.sValue = this.sDefaultValue;
			base.RegisterProperty();
			this.ConverterTypeName = typeof(UIntLimitedConverter).AssemblyQualifiedName;
		}

		public override void SetDefaultValue(string sDefaultValue) {
			uint uiValue = 0;
			if (!uint.TryParse(sDefaultValue, out uiValue) && !this.bReadOnly)
				Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' default value is not valid.", this.Name));
			base.SetDefaultValue(uiValue.ToString());
		}

		public override void SetValue(string sValue) {
			uint uiValue = 0;
			// Negative text such as "-1" fails uint.TryParse, so it is treated as invalid and
			// stored as "0".
			if (uint.TryParse(sValue, out uiValue))
				this.bValueDefined = true;
			else
				Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' value is not valid.", this.Name));
			base.SetValue(uiValue.ToString());
		}
	}

	/// <summary>
	/// Range with bounds kept as text; the defaults cover the whole int range.
	/// </summary>
	public class IntRange : Range {
		/// <summary>
		/// Starting from the full int range means that an item without Range limits accepts any
		/// int.
		/// </summary>
		public IntRange() {
			this.sMin = int.MinValue.ToString();
			this.sMax = int.MaxValue.ToString();
		}

		public int GetMin() {
			int min;
			// A bound that cannot be parsed falls back to the widest limit; for example, Min "x"
			// gives int.MinValue.
			return int.TryParse(this.sMin, out min) ? min : int.MinValue;
		}

		public int GetMax() {
			int max;
			return int.TryParse(this.sMax, out max) ? max : int.MaxValue;
		}
	}

	#region Custom TypeConverter
	/// <summary>Int32 converter refusing values out of the selected property's range.</summary>
	public class IntLimitedConverter : System.ComponentModel.Int32Converter {
		/// <summary>
		/// Both limits start at 0, which accepts only 0 until a property is selected.
		/// </summary>
		public static int iMinValue;
		public static int iMaxValue;

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			// The base conversion may throw on non-numeric text before the range is checked.
			object returnedValue = base.ConvertFrom(context, culture, value);
			// Both bounds are inclusive; for example, with 1..10, "10" passes and "11" is refused.
			if ((int)returnedValue < IntLimitedConverter.iMinValue || (int)returnedValue > IntLimitedConverter.iMaxValue)
				throw new System.Exception(string.Format("Value not in the valid range ({0} <= value <= {1}).", IntLimitedConverter.iMinValue, IntLimitedConverter.iMaxValue));
			return returnedValue;
		}
	}

	/// <summary>UInt32 converter refusing values out of the selected property's range.</summary>
	public class UIntLimitedConverter : System.ComponentModel.UInt32Converter {
		public static uint uiMinValue;
		public static uint uiMaxValue;

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			object returnedValue = base.ConvertFrom(context, culture, value);
			if ((uint)returnedValue < UIntLimitedConverter.uiMinValue || (uint)returnedValue > UIntLimitedConverter.uiMaxValue)
				throw new System.Exception(string.Format("Value not in the valid range ({0} <= value <= {1}).", UIntLimitedConverter.uiMinValue, UIntLimitedConverter.uiMaxValue));
			return returnedValue;
		}
	}

	/// <summary>
	/// Text of unsigned numbers split by the selected property's separator; each number must be in
	/// its range.
	/// </summary>
	public class UIntPairLimitedConverter : System.ComponentModel.StringConverter {
		public static uint uiMinValue;
		public static uint uiMaxValue;
		public static char[] cSeparator = UintPair.cDEFAULT_SEPARATOR;

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			// The pair is built with the separator of the last selected property.
			UintPair pair = new UintPair(UIntPairLimitedConverter.cSeparator);
			uint[] values;
			// Any failure of the base conversion or of the split is reported with one message that
			// names the first separator character.
			try {
				values = pair.GetValuesFromString((string)base.ConvertFrom(context, culture, value));
			}
			catch {
				throw new System.Exception(string.Format("Values must be unsigned numbers separated by '{0}'.", UIntPairLimitedConverter.cSeparator[0]));
			}
			// Every number in the text must lie within the same inclusive range.
			foreach (uint uiValue in values)
				if (uiValue < UIntPairLimitedConverter.uiMinValue || uiValue > UIntPairLimitedConverter.uiMaxValue)
					throw new System.Exception(string.Format("Value not in the valid range ({0} <= value <= {1}).", UIntPairLimitedConverter.uiMinValue, UIntPairLimitedConverter.uiMaxValue));
			// Returns the text rebuilt by the pair from the parsed numbers, not the text as it was
			// typed.
			return pair.GetStringFromValues(values);
		}
	}
	#endregion
}
