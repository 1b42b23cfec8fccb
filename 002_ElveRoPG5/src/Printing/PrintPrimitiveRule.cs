/*
 * A print element that takes a fixed band 5 units high. It reports FullFit or NotFit just as other
 * elements do, and draws a line across the full bounds width at the band's vertical centre, using
 * the engine's brush.
 */
namespace ElveRo.PG5.Printing
{
    using System.Drawing;

    /// <summary>A horizontal line across the width, in the middle of a small band.</summary>
    public class PrintPrimitiveRule : IPrintPrimitive
    {
        private const float fHEIGHT = 5F;

        public float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF elementBounds, out DrawWithinBounds elementDrawWithinBounds)
        {
            elementDrawWithinBounds = fHEIGHT <= elementBounds.Height ? DrawWithinBounds.FullFit : DrawWithinBounds.NotFit;
            return fHEIGHT;
        }

        public void OnBeginDraw()
        {
        }

        public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            // A new pen is made from the brush for each drawing and disposed of right after.
            using (Pen pen = new Pen(engine.PrintBrush))
                graphics.DrawLine(pen, elementBounds.Left, fYPos + fHEIGHT / 2, elementBounds.Right, fYPos + fHEIGHT / 2);
        }
    }
}
