/*
 * Pairs a paragraph-format array, created at the given length with null entries until filled, with
 * a floating-point gap value.
 */
namespace ElveRo.PG5.Printing
{
    #region Using Directives

    #endregion

    public class CPrintSettings
    {
        #region Constructor

        public CPrintSettings(int size, float gap)
        {
            ParagraphList = new ParagraphFormat[size];
            Gap = gap;
        }
        #endregion

        #region Public Variable's

        public ParagraphFormat[] ParagraphList;
        public float Gap;
        #endregion
    }
}
