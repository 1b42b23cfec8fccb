/*
 * Abstract base keeping minimum and maximum limits as text, empty until set; the setters are
 * write-only and virtual, so subclasses can check input and read the protected fields.
 */
namespace ElveRo.PG5.XmlPropertyGrid
{
    #region Using Directives

    #endregion

    public abstract class Range
    {
        #region Constructor

        protected Range()
        {
            sMin = string.Empty;
            sMax = string.Empty;
        }

        #endregion

        #region protected Variables

        protected string sMin;
        protected string sMax;
        #endregion

        #region Public Properties

        public virtual string Min
        {
            set { sMin = value; }
        }

        public virtual string Max
        {
            set { sMax = value; }
        }

        #endregion
    }
}
