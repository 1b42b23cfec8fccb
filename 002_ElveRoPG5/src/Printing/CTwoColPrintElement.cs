namespace ElveRo.PG5.Printing
{
    #region Using Directives

    #endregion

    /// <summary>
    /// creates the CTwoColPrintElement class
    /// </summary>
    public sealed class CTwoColPrintElement
    {
        #region Constructor

        /// <param name="left">the left column</param>
        /// <param name="right">the right column</param>
        public CTwoColPrintElement(CPrintColumn left, CPrintColumn right)
        {
            // LeftColumn must be set, because the printer always dereferences it.
            LeftColumn = left;
            // A null right column makes the printer use the full width for the left column.
            RightColumn = right;
        }
        #endregion

        #region public Variable's

        /// <summary>
        /// the left Column
        /// </summary>
        public CPrintColumn LeftColumn;
        /// <summary>
        /// the right Column
        /// </summary>
        public CPrintColumn RightColumn;
        #endregion
    }
}
