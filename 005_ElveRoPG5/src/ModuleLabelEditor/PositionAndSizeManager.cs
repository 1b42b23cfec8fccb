using System.Drawing;

namespace ElveRo.PG5.ModuleLabelEditor
{
    /// <summary>
    /// Sets and retrieves position and size.
    /// x,y point is relative to Origine property.
    /// </summary>
    internal class PositionAndSizeManager
    {
        /// <summary>
        /// TopLeft and the other corner points are relative to the origin; the Ref points add the
        /// origin to them.
        /// </summary>
        private int iX,iY,iHeight,iWidth;
        private int iVerticalTitleWidth;
        private int iXOrigine,iYOrigine;

        public PositionAndSizeManager(int iX, int iY, int iWidth, int iHeight)
        {
            this.iX = iX;
            this.iY = iY;

            this.iWidth = iWidth;
            this.iHeight = iHeight;

            // With zero title width, the title points coincide with the left and right edges.
            this.iVerticalTitleWidth=0;

            iXOrigine=iYOrigine=0;
        }

        public PositionAndSizeManager(int iX, int iY, int iWidth, int iHeight, int iVerticalTitleWidth)
        {
            this.iX = iX;
            this.iY = iY;

            this.iWidth = iWidth;
            this.iHeight = iHeight;

            this.iVerticalTitleWidth=iVerticalTitleWidth;

            iXOrigine=iYOrigine=0;
        }
        #region Internal interface

        #region Reference points of frame ( Top Left, Top Right, Bottom Left, Botton Right )
        public Point TopLeft { get { return new Point(iX,iY);}}
        public Point TopRight { get { return new Point(iX+iWidth,iY);}}
        public Point BottomLeft { get { return new Point(iX,iY+iHeight);}}
        public Point BottomRight { get { return new Point(iX+iWidth,iY+iHeight);}}
        #endregion

        #region Reference points relative to Origin, with real position and size


        /// <summary>
        /// Example: origin (10,20), x 5, y 6, width 100 and height 40 give RefTopLeft (15,26) and
        /// RefBottomRight (115,66).
        /// </summary>
        public Point RefTopLeft { get { return new Point(iXOrigine+iX,iYOrigine+iY);}}
        /// <summary>
        /// Integer division: a width of 101 puts the middle 50 to the right of the left edge.
        /// </summary>
        public Point RefTopMiddle { get { return new Point(iXOrigine+iX+iWidth/2,iYOrigine+iY);}}

        public Point RefTopTitleLeft { get { return new Point(iXOrigine+iX+iVerticalTitleWidth,iYOrigine+iY);}}
        /// <summary>
        /// Example: width 100 with title width 12 puts the title right edge 88 from the left edge.
        /// </summary>
        public Point RefTopTitleRight { get { return new Point(iXOrigine+iX+iWidth-iVerticalTitleWidth,iYOrigine+iY);}}

        public Point RefTopRight { get { return new Point(iXOrigine+iX+iWidth,iYOrigine+iY);}}
        public Point RefBottomLeft { get { return new Point(iXOrigine+iX,iYOrigine+iY+iHeight);}}
        public Point RefBottomMiddle { get { return new Point(iXOrigine+iX+iWidth/2,iYOrigine+iY+iHeight);}}
        public Point RefBottomRight { get { return new Point(iXOrigine+iX+iWidth,iYOrigine+iY+iHeight);}}
        #endregion

        /// <summary>
        /// Both constructors leave the origin at (0,0), so it must be set before the Ref points
        /// match the drawing area.
        /// </summary>
        public Point Origine 
        {
            get 
            { 
                return new Point(iXOrigine,iYOrigine);
            } 
            set
            {
                iXOrigine=value.X;iYOrigine=value.Y;
            } 
        }

        public Size Size { get { return new Size(iWidth,iHeight);}}

        /// <summary>
        /// All four bounds are inclusive, so points on the right and bottom edges count as inside.
        /// For x 0 and width 100, x from 0 to 100 passes.
        /// </summary>
        public bool IsInRef(Point point)
        {
            if((point.X >= RefTopLeft.X) 
                && (point.X <= RefTopRight.X) 
                && (point.Y >= RefTopLeft.Y) 
                && (point.Y <= RefBottomLeft.Y))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
