/*
 * Property specification whose value is a pair of unsigned integers kept as a string, parsed and
 * formatted again through UintPair with the separator from rangeAndSeparator. The default and the
 * current value are both normalized this way, and a string that does not parse is replaced by
 * UintPair's own default.
 */
namespace ElveRo.PG5.XmlPropertyGrid
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using ElveRo.PG5.CustomDataType;

    #endregion

    /// <summary>
    /// Provides a specification of a property.
    /// </summary>
    public class PropertySpecUIntPair : PropertySpec
    {
        #region Public Variable's

        public UIntPairRagneAndSeparator rangeAndSeparator;
        #endregion

        #region constructor

        public PropertySpecUIntPair() : base()
        {
            rangeAndSeparator = new UIntPairRagneAndSeparator();
        }
        #endregion

        /// <summary>
        /// The grid sees the property as a string edited through UIntPairLimitedConverter; the
        /// default becomes the value when none was defined, and a hidden property gets only the
        /// Browsable attribute, even when it is read-only.
        /// </summary>
        public override void RegisterProperty()
        {
            sDotNetType = typeof(string).AssemblyQualifiedName;

            defaultValue = sDefaultValue;

            if (!bValueDefined)
            {
                sValue = sDefaultValue;
            }

            ConverterTypeName = typeof(UIntPairLimitedConverter).AssemblyQualifiedName;

            if (!bVisible) attributes = new Attribute[] {BrowsableAttribute.No};
            else
                if (bReadOnly)
                    attributes = new Attribute[] { ReadOnlyAttribute.Yes };
        }

        /// <summary>
        /// Parsing and formatting back normalizes the text to the form UintPair produces; the
        /// warning is skipped for read-only properties, but the fallback still applies.
        /// </summary>
        public override void SetDefaultValue (string sDefaultValue)
        {
            UintPair Digits = new UintPair(rangeAndSeparator.Separator);
            try
            {
                uint[] uiValues = Digits.GetValuesFromString(sDefaultValue);
                sDefaultValue = Digits.GetStringFromValues(uiValues);
            }
            catch
            {
                if (!this.bReadOnly)
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning,
                                      string.Format("Warning: '{0}' default value is not valid.",
                                                    Name));
                sDefaultValue = Digits.DefaultValue;
            }

            base.SetDefaultValue(sDefaultValue);
        }

        public override void SetValue(string sValue)
        {
            UintPair Digits = new UintPair(rangeAndSeparator.Separator);
            try
            {
                uint[] uiValues = Digits.GetValuesFromString(sValue);
                sValue = Digits.GetStringFromValues(uiValues);
                // Only a successful parse marks the value as defined, so RegisterProperty can
                // still put the default in place after an invalid value.
                bValueDefined = true;
            }
            catch
            {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning,
                                      string.Format("Warning: '{0}' value is not valid.",
                                                    Name));
                sValue = Digits.DefaultValue;
            }

            base.SetValue(sValue);
        }
    }
}
