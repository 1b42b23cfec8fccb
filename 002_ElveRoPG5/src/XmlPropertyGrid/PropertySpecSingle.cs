/*
 * Describes float properties of the XML property grid and their allowed range. Values and defaults
 * are parsed as float before being stored, with invalid text becoming 0. RegisterProperty sets
 * SingleLimitedConverter, which rejects typed values outside the limits held in its static fields.
 * Those statics are shared by every float property, so they must be set for the property being
 * edited.
 */
namespace ElveRo.PG5.XmlPropertyGrid {
    using System;
    using System.Diagnostics;
    using System.ComponentModel;

    public class PropertySpecSingle: PropertySpec {
        public SingleRange range;  

        public PropertySpecSingle() {
            this.range = new SingleRange();
        }

        public override void RegisterProperty() {
            this.sDotNetType = typeof(float).AssemblyQualifiedName;
            this.defaultValue = this.sDefaultValue;
            // bValueDefined is set only by a successful parse in SetValue; without one, the value
            // falls back to the default string.
            if (!this.bValueDefined)
                this.sValue = this.sDefaultValue;
            this.ConverterTypeName = typeof(SingleLimitedConverter).AssemblyQualifiedName;

            // Hidden properties get only BrowsableAttribute.No and return early. Visible
            // properties keep any attributes already set, unless they are read-only, in which case
            // the attributes are replaced by ReadOnlyAttribute.Yes.
            if (!this.bVisible) {
                this.attributes = new Attribute[] { BrowsableAttribute.No };
                return;
            }
            if (this.bReadOnly) {
                this.attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            }
        }

        /// <summary>
        /// Unparsable text is stored as 0 and traced unless the property is read-only. float.Parse
        /// uses the current culture, so "1.5" and "1,5" read differently from one locale to
        /// another.
        /// </summary>
        public override void SetDefaultValue(string sDefaultValue) {
            float fValue = 0F;
            try {
                fValue = float.Parse(sDefaultValue);
            }
            catch {
                if (!this.bReadOnly)
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' default value is not valid.", this.Name));
            }
            base.SetDefaultValue(fValue.ToString());
        }

        /// <summary>
        /// Only a successful parse marks the value as defined. Text that fails to parse is stored
        /// as 0 and leaves bValueDefined as it was.
        /// </summary>
        public override void SetValue(string sValue) {
            float fValue = 0F;
            try {
                fValue = float.Parse(sValue);
                this.bValueDefined = true;
            }
            catch {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' value is not valid.", this.Name));
            }

            base.SetValue(fValue.ToString());
        }
    }

    public class SingleRange : Range {
        /// <summary>
        /// By default the range spans all floats, stored as text.
        /// </summary>
        public SingleRange() {
            this.sMin = float.MinValue.ToString();
            this.sMax = float.MaxValue.ToString();
        }

        /// <summary>
        /// Stored text that cannot be parsed falls back to float.MinValue, leaving the range open
        /// below.
        /// </summary>
        public float GetMin() {
            float min = float.MinValue;
            try {
                min = float.Parse(this.sMin);
            }
            catch {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, "Warning: SingleRange: Min value is not valid.");
            }
            return min;
        }

        /// <summary>
        /// Stored text that cannot be parsed falls back to float.MaxValue, leaving the range open
        /// above.
        /// </summary>
        public float GetMax() {
            float max = float.MaxValue;
            try {
                max = float.Parse(this.sMax);
            }
            catch {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, "Warning: SingleRange: Max value is not valid.");
            }
            return max;
        }

        /// <summary>
        /// Invalid text becomes float.MinValue. Valid text is normalised through float before it is
        /// stored.
        /// </summary>
        public override string Min {
            set {
                float min = float.MinValue;
                try {
                    min = float.Parse(value);
                }
                catch {
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, "Info: min value (string) is not valid.");
                }
                base.Min = min.ToString();
            }
        }

        public override string Max {
            set {
                float max = float.MaxValue;
                try {
                    max = float.Parse(value);
                }
                catch {
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, "Info: max value (string) is not valid.");
                }
                base.Max = max.ToString();
            }
        }
    }

    #region Custom TypeConverter
	/// <summary>Description for SingleConverter.</summary>
    public class SingleLimitedConverter : System.ComponentModel.SingleConverter {
        /// <summary>
        /// Static limits shared by all float properties. Both start at 0, so until they are set
        /// only 0 passes.
        /// </summary>
        public static float fMinValue;
        public static float fMaxValue;

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            object returnedValue = base.ConvertFrom(context, culture, value);

            // The bounds are inclusive. For example, with limits 0 and 100, the value 150 throws
            // with the range in its message, while 100 is accepted.
            if ((float)returnedValue < SingleLimitedConverter.fMinValue ||
                (float)returnedValue > SingleLimitedConverter.fMaxValue)
                throw new System.Exception(string.Format("Value not in the valid range ({0} <= value <= {1}).", SingleLimitedConverter.fMinValue.ToString(), SingleLimitedConverter.fMaxValue.ToString()));
            
            return returnedValue;
        }
    }
    #endregion
}
