namespace ElveRo.PG5.Printing
{
    using System.Drawing;

    /// <summary>
    /// One piece of a printed body. OnBeginDraw starts a new print; for each page CalculateHeight
    /// tells how the piece fits in the remaining bounds, then Draw prints what fits.
    /// </summary>
    public interface IPrintPrimitive
    {
        float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF elementBounds, out DrawWithinBounds elementDrawWithinBounds);

        void OnBeginDraw();

        void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds);
    }

    /// <summary>An object that a print element prints.</summary>
    public interface IPrintable
    {
    }

    /// <summary>How a primitive fits in the bounds that remain on a page.</summary>
    public enum DrawWithinBounds
    {
        /// <summary>Drawn whole; the next primitive follows below it.</summary>
        FullFit,
        /// <summary>Drawn in part; the rest goes on the next page.</summary>
        PartialFit,
        /// <summary>Nothing fits; the primitive goes on the next page.</summary>
        NotFit,
        /// <summary>Draws its last part itself on this page, using the bounds it was given.</summary>
        ByAppendNoSpace,
        /// <summary>Draws a page's part itself on this page and needs a new page for the rest.</summary>
        NeedsNewPageToAppend
    }

    /// <summary>Paragraph levels of a printed document, from the title down.</summary>
    public enum EheaderLevel
    {
        headerOne,
        headerTwo,
        headerThree,
        headerFour
    }
}
