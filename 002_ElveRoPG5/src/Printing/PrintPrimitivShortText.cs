/*
 * A print element for one line of text. Its height is the font's line height, and CalculateHeight
 * reports FullFit only when that height fits in the remaining bounds, otherwise NotFit. Draw
 * renders the text in a single-line box at fYPos without wrapping, trimming it with an ellipsis
 * when it is too wide.
 */
namespace ElveRo.PG5.Printing
{
    using System.Drawing;

    /// <summary>A one-line text, cut with an ellipsis when too wide; it never breaks across pages.</summary>
    public class PrintPrimitivShortText : IPrintPrimitive
    {
        private readonly string sText;
        private readonly Font printFont;
        private readonly StringFormat stringFormat;

        public PrintPrimitivShortText(string sText, Font printFont)
        {
            this.sText = sText;
            this.printFont = printFont;
            // NoWrap together with EllipsisCharacter keeps the text on one line and ends it with
            // "..." instead of breaking it.
            stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
        }

        public float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF elementBounds, out DrawWithinBounds elementDrawWithinBounds)
        {
            float fHeight = printFont.GetHeight(graphics);
            elementDrawWithinBounds = fHeight <= elementBounds.Height ? DrawWithinBounds.FullFit : DrawWithinBounds.NotFit;
            return fHeight;
        }

        /// <summary>
        /// Holds no state between drawings, so there is nothing to reset.
        /// </summary>
        public void OnBeginDraw()
        {
        }

        public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            // The box height is computed the same way as in CalculateHeight, so the drawn line
            // matches the height that was reserved.
            RectangleF line = new RectangleF(elementBounds.X, fYPos, elementBounds.Width, printFont.GetHeight(graphics));
            graphics.DrawString(sText, printFont, engine.PrintBrush, line, stringFormat);
        }
    }
}
