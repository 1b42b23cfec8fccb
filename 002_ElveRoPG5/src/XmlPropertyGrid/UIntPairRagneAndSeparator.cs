/*
 * Holds the allowed range and the separator characters for an unsigned-integer pair property. The
 * limits start at 0 and uint.MaxValue and are kept as decimal text. Setting a limit parses the
 * text and falls back to that start value when parsing fails, and GetMin and GetMax parse again
 * with the same fallbacks.
 */
namespace ElveRo.PG5.XmlPropertyGrid
{
    #region Using Directives

    using System.Diagnostics;

    #endregion


    public class UIntPairRagneAndSeparator : Range
    {
        #region Constructor

        public UIntPairRagneAndSeparator()
            : base()
        {
            sMin = 0U.ToString();
            sMax = uint.MaxValue.ToString();
            cSeparator = ElveRo.PG5.CustomDataType.UintPair.cDEFAULT_SEPARATOR;
        }

        protected char[] cSeparator;

        #endregion

        #region Public Methods

        public uint GetMin()
        {
            uint uiMin = 0U;
            try
            {
                uiMin = uint.Parse(sMin);
            }
            catch
            {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo,
                                 string.Format("Info: specified min value is not valid."));
            }
            return uiMin;
        }

        public uint GetMax()
        {
            uint uiMax = uint.MaxValue;
            try
            {
                uiMax = uint.Parse(sMax);
            }
            catch
            {
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo,
                                 "Info: specified max value is not valid.");
            }
            return uiMax;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Invalid text does not throw: "abc" stores "0", and a trace note is written only when the
        /// switch's info level is on.
        /// </summary>
        public override string Min
        {
            set
            {
                uint uiMin = 0U;
                try
                {
                    uiMin = uint.Parse(value);
                }
                catch
                {
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo,
                                     "Info: specified min value is not valid.");
                }
                base.Min = uiMin.ToString();
            }
        }

        /// <summary>
        /// "-1" or any text above 4294967295 fails to parse as uint, so "4294967295" is stored.
        /// </summary>
        public override string Max
        {
            set
            {
                uint uiMax = uint.MaxValue;
                try
                {
                    uiMax = uint.Parse(value);
                }
                catch
                {
                    Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo,
                                 "Info: specified max value is not valid.");
                }
                base.Max = uiMax.ToString();
            }
        }

        /// <summary>
        /// An empty array is ignored and the previous separator stays; the array itself is stored,
        /// so later changes the caller makes to it show through.
        /// </summary>
        public char[] Separator
        {
            get { return cSeparator; }
            set
            {
                if (value.Length > 0)
                {
                    cSeparator = value;
                    return;
                }
                Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceInfo,
                                 "Info: specified separator is not valid.");
            }
        }

        #endregion
    }
}
