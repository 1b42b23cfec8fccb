/*
 * Describes string properties of the XML property grid and their length limits. RegisterProperty
 * makes StringLimitedConverter the converter, which checks typed text against minimum and maximum
 * lengths held in static fields. Those statics are shared by every string property, so they must
 * be set for the property being edited. StringLength keeps its limits as text, starting at 1 and
 * 80.
 */
namespace ElveRo.PG5.XmlPropertyGrid {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    
    public class PropertySpecString: PropertySpec {
        public StringLength stringLength;      

        public PropertySpecString() {
            this.stringLength = new StringLength();
        }

        public override void RegisterProperty() {
            this.sDotNetType = typeof(string).AssemblyQualifiedName;
            // The default string is taken as it is written, without parsing.
            this.defaultValue = this.sDefaultValue;
            this.ConverterTypeName = typeof(StringLimitedConverter).AssemblyQualifiedName;

            if (!this.bVisible) {
                this.attributes = new Attribute[] { BrowsableAttribute.No };
                return;
            }
            if (this.bReadOnly) {
                this.attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            }
        }
    }

    public class StringLength {
        private string sMinLength;
        private string sMaxLength;

        public StringLength() {
            this.sMinLength = (1).ToString();
            this.sMaxLength = (80).ToString();
        }

        /// <summary>
        /// Only text that parses as a non-negative whole number replaces the limit. Anything else,
        /// such as "-5", is traced and the previous limit stays.
        /// </summary>
        public string MinLength {
            set {
                try {
                    uint max = uint.Parse(value);
                    this.sMinLength = max.ToString();
                }
                catch {
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, "Info: string min length not valid.");
                }
            }
        }

        /// <summary>
        /// Follows the same rule as MinLength.
        /// </summary>
        public string MaxLength {
            set {
                try {
                    uint max = uint.Parse(value);
                    this.sMaxLength = max.ToString();
                }
                catch {
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, "Info: string max length not valid.");
                }
            }
        }

        /// <summary>
        /// The setters accept values up to uint.MaxValue, so a stored "4294967295" overflows int
        /// here and falls back to 1.
        /// </summary>
        public int GetMinLength() {
            int min = 1;
            try {
                min = int.Parse(this.sMinLength);
            }
            catch {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, "Info: string min length not valid.");
            }
            return min;
        }

        /// <summary>
        /// Falls back to 80 on the same parse failure.
        /// </summary>
        public int GetMaxLength() {
            int max = 80;
            try {
                max = int.Parse(this.sMaxLength);
            }
            catch {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo, "Info: string max length not valid.");
            }
            return max;
        }
    }

    #region Custom TypeConverter
    /// <summary>Description for StringConverter.</summary>
	public class StringLimitedConverter: System.ComponentModel.StringConverter {
        /// <summary>
        /// Both limits start at 0, so until they are set, any non-empty text fails as too long.
        /// </summary>
        public static int iMinLength;
        public static int iMaxLength;

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            object returnedValue = base.ConvertFrom(context, culture, value);
            int iStringLength = ((string)returnedValue).Length;

            // The maximum is checked first. With limits 1 and 80, empty text reports Missing text,
            // 81 characters report too long, and 1 to 80 characters pass; with a minimum of 3,
            // "ab" reports too short.
            if (iStringLength > StringLimitedConverter.iMaxLength)
                throw new System.Exception(string.Format("Text is too long (max {0} characters)", StringLimitedConverter.iMaxLength.ToString()));

            if (iStringLength < StringLimitedConverter.iMinLength) {
                if (iStringLength == 0)
                    throw new System.Exception("Missing text");
                else
                    throw new System.Exception(string.Format("Text is too short (min {0} characters).", StringLimitedConverter.iMinLength.ToString()));
            }
            return returnedValue;
        }
    }
    #endregion
}
