using System.Collections;
using System.Drawing;
using System.Collections.Generic;

namespace ElveRo.PG5.Printing
{
    public class PrintElement
    {
        private IPrintable printObject;
        private ArrayList printPrimitives = new ArrayList();
        private bool bMorePages;
        private int iPrimitiveStartNumber;

        //
        // Construction/Initialization
        //

        public PrintElement(IPrintable printObject)
        {
            this.printObject = printObject;
        }

        /// <summary>
        /// Only the primitive list is emptied; the resume index keeps its value until OnBeginDraw
        /// resets it.
        /// </summary>
        public void Clear()
        {
            printPrimitives.Clear();
        }

        //
        // Methods
        //

        public void AddElements(List<CTwoColPrintElement> printerElements)
        {
            PrintPrimitive2Columns printPrimitive;

            foreach (CTwoColPrintElement element in printerElements)
            {
                printPrimitive = new PrintPrimitive2Columns(element);

                AddPrimitive(printPrimitive);
            }
        }

        public void AddShortText(string sText, Font printFont)
        {
            AddPrimitive(new PrintPrimitivShortText(sText, printFont));
        }

        public void AddText(string sText, Font printFont)
        {
            AddPrimitive(new PrintPrimitiveText(sText, printFont));
        }

        public void AddPrimitive(IPrintPrimitive primitive)
        {
            printPrimitives.Add(primitive);
        }

        public void AddHorizontalRule()
        {
            AddPrimitive(new PrintPrimitiveRule());
        }

        /// <summary>
        /// A blank line is an empty short text, so its height comes from the given font.
        /// </summary>
        public void AddBlankLine(Font printFont)
        {
            AddShortText("", printFont);
        }

        /// <summary>
        /// Each primitive's height is measured against the full page bounds and the results are
        /// summed, so the fit result is ignored and the total can exceed one page.
        /// </summary>
        public float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF pageBounds)
        {
            float fCurrentHeight = 0;
            DrawWithinBounds drawWithinThisPageBounds;
            float fPrimitiveHeight;

            // tally up the bounds of all the print primitives to return total height...
            foreach (IPrintPrimitive primitive in printPrimitives)
            {
                fPrimitiveHeight = primitive.CalculateHeight(engine, graphics, pageBounds, out drawWithinThisPageBounds);
                fCurrentHeight += fPrimitiveHeight;
            }

            return fCurrentHeight;
        }

        public void OnBeginDraw()
        {
            // reset primitive start number...
            iPrimitiveStartNumber = 0;

            // for printing...
            foreach (IPrintPrimitive primitive in printPrimitives)
            {
                primitive.OnBeginDraw();
            }
        }

        public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            bMorePages = false;

            DrawWithinBounds drawWithinThisPageBounds;

            // Drawing resumes at the primitive that did not finish on the previous page, so
            // OnBeginDraw must run before the first page to start again at zero.
            for (int iPrimitiveNumber = this.iPrimitiveStartNumber; iPrimitiveNumber < printPrimitives.Count; iPrimitiveNumber++)
            {
                // Draw each primitive in turn...
                IPrintPrimitive primitive = (IPrintPrimitive)printPrimitives[iPrimitiveNumber];
                float fPrimitiveHeight = primitive.CalculateHeight(engine, graphics, elementBounds, out drawWithinThisPageBounds);

                // A full fit, or a primitive that appends its last part itself, moves the position
                // down and shrinks the remaining bounds, so the next primitive starts directly below.
                if (drawWithinThisPageBounds == DrawWithinBounds.FullFit || drawWithinThisPageBounds == DrawWithinBounds.ByAppendNoSpace)
                {
                    primitive.Draw(engine, fYPos, graphics, elementBounds);
                    fYPos += fPrimitiveHeight;
                    elementBounds.Y = fYPos;
                    elementBounds.Height -= fPrimitiveHeight;
                }
                else
                {
                    if (drawWithinThisPageBounds == DrawWithinBounds.PartialFit || drawWithinThisPageBounds == DrawWithinBounds.NeedsNewPageToAppend)
                    {
                        // A partially fitting primitive, or one that needs a new page to append the
                        // rest, draws what fits now and is drawn again on the next page, so it has
                        // to keep track of how far it got.
                        primitive.Draw(engine, fYPos, graphics, elementBounds);

                        // Remember to continue with this primitive on the next page...
                        iPrimitiveStartNumber = iPrimitiveNumber;
                        bMorePages = true; // needs another page...
                        break;
                    }
                    else if (iPrimitiveNumber == this.iPrimitiveStartNumber)
                    {
                        // The first primitive of the page does not fit the empty page either, and
                        // no later page is taller: it is drawn cut at the page end and the next
                        // primitive starts the next page.
                        primitive.Draw(engine, fYPos, graphics, elementBounds);
                        iPrimitiveStartNumber = iPrimitiveNumber + 1;
                        bMorePages = iPrimitiveStartNumber < printPrimitives.Count;
                        break;
                    }
                    else
                    {
                        // no fit - just remember to draw this primitive on a new page...
                        iPrimitiveStartNumber = iPrimitiveNumber;
                        bMorePages = true; // needs another page...
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This is only meaningful after Draw, which resets it to false on every call.
        /// </summary>
        public bool MorePages
        {
            get
            {
                return bMorePages;
            }
        }
    }
}
