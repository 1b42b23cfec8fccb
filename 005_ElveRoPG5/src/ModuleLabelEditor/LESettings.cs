using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using ElveRo.PG5.XMLTools;

namespace ElveRo.PG5.ModuleLabelEditor
{
    /// <summary>
    /// User editor settings definition and save.
    /// </summary>
    [Serializable()]
    internal class LESettings
    {
        private FormWindowState mainFormState;
        private Point mainFormLocation;
        private Size mainFormSize;

        private float fPrintPageScaleFactor;
        private int iXPrintOffset,iYPrintOffset;

        #region Internal interface
        /// <summary>
        /// Only this constructor assigns the print scale and offsets, since they have no setters.
        /// </summary>
        internal LESettings()
        {
            // Window state, location and size start from the LE_Global defaults until assigned
            // through the setters.
            mainFormState=FormWindowState.Normal;
            mainFormLocation=LE_Global.MAINFORM_LOCATION;
            mainFormSize=LE_Global.MAINFORM_SIZE;

            // A scale of 0.8 draws a 100-unit picture at 80 units.
            fPrintPageScaleFactor=0.8f;
            iXPrintOffset=30;
            iYPrintOffset=31;
        }

        #region User editor settings

        internal FormWindowState MainFormState
        {
            get {return mainFormState;}
            set {mainFormState=value;}
        }

        internal Point MainFormLocation
        {
            get {return mainFormLocation;}
            set {mainFormLocation=value;}
        }

        internal Size MainFormSize
        {
            get {return mainFormSize;}
            set {mainFormSize=value;}
        }

        #endregion

        #region Document settings

        /// <summary>
        /// Scale factor applied to picture.
        /// </summary>
        internal float PrintPageScaleFactor
        {
            get {return fPrintPageScaleFactor;}
        }

        /// <summary>
        /// Printing offset on the X axis.
        /// </summary>
        internal int XPrintOffset
        {
            get {return iXPrintOffset;}       
        }

        /// <summary>
        /// Printing offset on the Y axis.
        /// </summary>
        internal int YPrintOffset
        {
            get {return iYPrintOffset;}       
        }

        #endregion

        #endregion
    }
}
