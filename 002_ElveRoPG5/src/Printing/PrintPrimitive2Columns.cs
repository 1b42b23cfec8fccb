/*
 * Lays out and prints one element made of one or two text columns. A print engine first calls
 * CalculateHeight to learn whether the element fits in the remaining bounds and how tall it is,
 * then Draw to render it with the engine's brush. Without a right column the left column spans the
 * full width; otherwise the width minus a fixed gap is split into two halves. Both methods shift
 * and narrow each column by its indent count times a fixed step.
 */
namespace ElveRo.PG5.Printing
{
    #region Using Directives

    using System;
    using System.Drawing;
    #endregion

    public class PrintPrimitive2Columns : IPrintPrimitive
    {
        #region Private Variables

        private CTwoColPrintElement Element;
        /// <summary>
        /// Horizontal step per indent level and space between the two columns, fixed at 10 and 40
        /// by the constructor.
        /// </summary>
        private readonly float fIdent;
        private readonly float fGap;
        #endregion

        #region Constructor

        public PrintPrimitive2Columns(CTwoColPrintElement element)
        {
            this.Element = element;
            fIdent = 10F;
            fGap = 40F;
        }
        #endregion

        #region Private Methode

        /// <summary>
        /// Returns the text height plus the space before and after when every character fits and
        /// that total is strictly below the bounds height; otherwise reports NotFit and returns 0.
        /// Example: width 500, Ident 1 and two columns give (500 - 40) / 2 - 10 = 220 as the width
        /// to measure in.
        /// </summary>
        private float CalculateHeight_helper(Graphics graphics, RectangleF elementBounds, CPrintColumn printColumn, bool oneCol, out DrawWithinBounds elementDrawWithinBounds)
        {
            int iCharsFitted, iLinesFilled;
            float fHeight_helper = 0;

            // define region of element to be drawn
            RectangleF SubElementSize;
            if (oneCol)
            {
                SubElementSize = new RectangleF(elementBounds.X,
                                                                   elementBounds.Y,
                                                                   elementBounds.Width - printColumn.Ident * fIdent,
                                                                   elementBounds.Height);
            }
            else
            {
                SubElementSize = new RectangleF(elementBounds.X,
                                                                   elementBounds.Y,
                                                                   (elementBounds.Width - fGap) / 2 - printColumn.Ident * fIdent,
                                                                   elementBounds.Height);
            }

            // measure strings that could fit into the area
            SizeF SizeText = graphics.MeasureString(
                printColumn.Text, printColumn.Format.font, SubElementSize.Size,
                printColumn.Format.stringFormat, out iCharsFitted, out iLinesFilled);

            // calculate space for empty lines between paragraphs or dependend on tag
            float fSpace = printColumn.Format.spaceBefore + printColumn.Format.spaceAfter;

            // check if fit to page, height of text + space is smaller than remaining area, and all chars fit into
            if (iCharsFitted == printColumn.Text.Length && SizeText.Height + fSpace < SubElementSize.Size.Height)
            {
                // E.g. a text 30 high with 5 before and 5 after needs 40 and fits only if the
                // bounds are taller than 40.
                fHeight_helper = SizeText.Height + fSpace;
                elementDrawWithinBounds = DrawWithinBounds.FullFit;
            }
            else
            {
                elementDrawWithinBounds = DrawWithinBounds.NotFit;
            }
            return fHeight_helper;
        }

        #endregion

        #region Public Accesors

        public void OnBeginDraw()
        {
        }

        /// <summary>
        /// In two-column mode the element is as tall as its taller column and counts as fitting
        /// only when both columns fit; since a column that does not fit yields 0, the height is
        /// meaningful only with FullFit.
        /// </summary>
        public float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF elementBounds, out DrawWithinBounds elementDrawWithinBounds)
        {
            float fHeight = 0;
            // Check whether one column or two
            if (Element.RightColumn == null)
            {
                DrawWithinBounds colDrawWithinBounds;
                fHeight = CalculateHeight_helper(graphics, elementBounds, Element.LeftColumn, true, out colDrawWithinBounds);
                elementDrawWithinBounds = colDrawWithinBounds;
            }
            else
            {
                DrawWithinBounds leftColDrawWithinBounds;
                float LeftColHeight = CalculateHeight_helper(graphics, elementBounds, Element.LeftColumn, false, out leftColDrawWithinBounds);
                DrawWithinBounds rightColDrawWithinBounds;
                float RightColHeight = CalculateHeight_helper(graphics, elementBounds, Element.RightColumn, false, out rightColDrawWithinBounds);
                fHeight = Math.Max(LeftColHeight, RightColHeight);
                elementDrawWithinBounds = (leftColDrawWithinBounds == DrawWithinBounds.FullFit && rightColDrawWithinBounds == DrawWithinBounds.FullFit)
                    ? DrawWithinBounds.FullFit : DrawWithinBounds.NotFit;
            }
            return fHeight;
        }

        /// <summary>
        /// Each column's rectangle starts spaceBefore below the top of the bounds; spaceAfter is
        /// only reserved in the height from CalculateHeight.
        /// </summary>
        public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            // Draw string

            RectangleF SubElementSize;
            float fColWith;

            if (Element.RightColumn == null)
            {
                fColWith = elementBounds.Width - Element.LeftColumn.Ident * fIdent;
            }
            else
            {
                // The left column's two-column width uses its own indent, matching the width it
                // was measured with.
                fColWith = (elementBounds.Width - fGap) / 2 - Element.LeftColumn.Ident * fIdent;
            }

            //Draw left column
            ParagraphFormat Paragraph = Element.LeftColumn.Format;
            SubElementSize = new RectangleF(elementBounds.X + Element.LeftColumn.Ident * fIdent,
                                                              elementBounds.Y + Paragraph.spaceBefore,
                                                              fColWith,
                                                              elementBounds.Height - Paragraph.spaceBefore);

            graphics.DrawString(Element.LeftColumn.Text, Paragraph.font, engine.PrintBrush, SubElementSize, Paragraph.stringFormat);

            if (Element.RightColumn != null)
            {
                //Draw right column
                Paragraph = Element.RightColumn.Format;
                fColWith = (elementBounds.Width - fGap) / 2 - Element.RightColumn.Ident * fIdent;
                // The right column begins half the gap past the middle: width 500 puts it at X +
                // 270, plus its indent times 10.
                SubElementSize = new RectangleF(elementBounds.X + (elementBounds.Width + fGap) / 2 + Element.RightColumn.Ident * fIdent,
                                                                  elementBounds.Y + Paragraph.spaceBefore,
                                                                  fColWith,
                                                                  elementBounds.Height - Paragraph.spaceBefore);

                graphics.DrawString(Element.RightColumn.Text, Paragraph.font, engine.PrintBrush, SubElementSize, Paragraph.stringFormat);
            }
        }
        #endregion
    }
}
