/*
 * Holds the text, header level, indent count and paragraph format of one printed column;
 * PrintPrimitive2Columns shifts and narrows the column by Ident times ten units.
 */
namespace ElveRo.PG5.Printing
{
    #region Using Directives

    #endregion

    public sealed class CPrintColumn
    {
        #region Constructor

        public CPrintColumn(EheaderLevel headerLevel, string text, int ident, ParagraphFormat format)
        {
            HeaderLevel = headerLevel;
            Text = text;
            Ident = ident;
            Format = format;
        }
        #endregion

        #region public Variable's

        public EheaderLevel HeaderLevel;
        public string Text;
        public int Ident;
        public ParagraphFormat Format;
        #endregion
    }
}
