/*
 * Describes how a paragraph is printed: its font, the space before and after it, and a
 * StringFormat with near alignment and word trimming.
 */
namespace ElveRo.PG5.Printing
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    #endregion

    [Serializable()]
    public class ParagraphFormat
    {
        /// <summary>
        /// After deserialization stringFormat is null because it is not serialized; call
        /// initStringFormat before the format is used to measure or draw.
        /// </summary>
        public ParagraphFormat()
        {
            //need a constuctor without arguments to be serialsable
        }

        public ParagraphFormat(Font font, float spaceBefore, float spaceAfter)
        {
            this.font = font;
            this.spaceBefore = spaceBefore;
            this.spaceAfter = spaceAfter;

            initStringFormat();
        }

        /// <summary>
        /// handles the StringFormat which can't be serialized
        /// </summary>
        public void initStringFormat()
        {
            stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.Trimming = StringTrimming.Word;
            stringFormat.LineAlignment = StringAlignment.Near;
        }

        /// <summary>
        /// Converts millimetres to display units (hundredths of an inch) by way of tenths of a
        /// millimetre, e.g. 25.4 mm becomes 254 tenths and then 100.
        /// </summary>
        public static float ConvertFromMm(float value)
        {
            return ((float) PrinterUnitConvert.Convert((value*
                                                   10d),
                                                  PrinterUnit.TenthsOfAMillimeter,
                                                  PrinterUnit.Display));
        }

        public Font font;
        public float spaceBefore;
        public float spaceAfter;
        [NonSerialized()] public StringFormat stringFormat;
    }
}
