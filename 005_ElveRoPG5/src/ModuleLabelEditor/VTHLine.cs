using System;
using System.Diagnostics;
using System.Xml;

using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
    /// <summary>
    /// Definition and interface of a horizontal line.
    /// </summary>
    internal class VTHLine : LabelElement
    {
        private int iYPosition;
        private float fLineWidth;
        private System.Drawing.Color lineColor;
        private bool bVisible;

        /// <summary>
        /// Constructor from XmlElement.
        /// </summary>
        /// <param name="positionAndSizeManager">Edition area description (position,size,origine).</param>
        /// <param name="xLabelSubElement">Xml element.</param>
        /// <param name="commonLabelProperties">Common line properties (width,color).</param>
        public VTHLine(PositionAndSizeManager positionAndSizeManager, XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties) : base(positionAndSizeManager, xLabelSubElement, commonLabelProperties)
        {
        }

        #region Internal interface
        /// <summary>
        /// Nothing is drawn while the line is hidden. bDrawInverted and positionAndSizeManager are
        /// not set in this class.
        /// </summary>
        public override void Draw(System.Drawing.Graphics graphic)
        {
            if(bVisible)
            {
                System.Drawing.Pen  linePen=new System.Drawing.Pen(lineColor, fLineWidth);
                // Normal: the line sits iYPosition below the top and runs from the title left to
                // the right edge. Inverted: it sits iYPosition above the bottom and runs from the
                // left edge to the title right. Example: top 0, height 40 and y position 10 give y
                // 10 normally and 30 inverted.
                if(!bDrawInverted)
                {
                    // Normal line
                    graphic.DrawLine(linePen,
                                positionAndSizeManager.RefTopTitleLeft.X,positionAndSizeManager.RefTopLeft.Y+iYPosition, 
                                positionAndSizeManager.RefTopRight.X,positionAndSizeManager.RefTopMiddle.Y+iYPosition); 
                }
                else
                {
                    // Inverted line
                    graphic.DrawLine(linePen,
                                positionAndSizeManager.RefTopLeft.X,positionAndSizeManager.RefBottomLeft.Y-iYPosition, 
                                positionAndSizeManager.RefTopTitleRight.X,positionAndSizeManager.RefBottomLeft.Y-iYPosition); 
                }
                // A new pen is made on each call and released after drawing.
                linePen.Dispose();
            }
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Set element properties from definition XmlElement.
        /// </summary>
        /// <param name="xHLineElement">Definition element for horizontal line.</param>
        /// <param name="commonLabelProperties">Common line properties (width,color).</param>
        protected override void GetPropertiesFromXMLPropertyCategory(XmlElement xHLineElement, CommonLabelProperties commonLabelProperties)
        {
            // These flags record which items parsed, so the defaults below apply whatever the item
            // order.
            bool bDefinedYPosition=false;
            bool bDefinedWidth=false;
            bool bDefinedColor=false;
            bool bDefinedVisible=false;

            XmlNodeList itemNodes;
            // Only direct Item children are read. Names match by prefix, so "width2" counts as
            // width, and a later item of the same kind overwrites an earlier one.
            itemNodes=xHLineElement.SelectNodes("Item");
            foreach (XmlNode itemNode in itemNodes)
            {
                string sName;
                // Each Item needs a name attribute; this lookup is outside the try blocks.
                sName=itemNode.Attributes["name"].Value;

                if(sName.StartsWith("yposition"))
                {
                    try	
                    {
                        // A failed parse is only traced. The item then counts as missing and takes
                        // the default below.
                        iYPosition=int.Parse(itemNode.InnerXml);
                        bDefinedYPosition=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            string.Format("Warning : y position not valid ('{0}').",sName));
                    }
                }
                else if(sName.StartsWith("width"))
                {
                    try	
                    {
                        // float.Parse uses the current culture's decimal separator.
                        fLineWidth=float.Parse(itemNode.InnerXml);
                        bDefinedWidth=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            string.Format("Warning : line width not valid ('{0}').",sName));
                    }
                }
                else if(sName.StartsWith("color"))
                {
                    try	
                    {
                        lineColor=ColorPropConverter.ColorFromXmlText(itemNode.InnerXml,LE_Global.DEFAULT_LINECOLOR);
                        bDefinedColor=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            string.Format("Warning : line color not valid ('{0}').",sName));
                    }
                }
                else if(sName.StartsWith("visible"))
                {
                    try	
                    {
                        // Only the exact text "1" means visible, so "true" or "1 " read as hidden.
                        // This comparison cannot throw, so a visible item always counts as
                        // defined.
                        bVisible=itemNode.InnerXml=="1";
                        bDefinedVisible=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            string.Format("Warning : line visible not valid ('{0}').",sName));
                    }
                }
            }
            // This hide holds only when a visible item was given; otherwise the common LineVisible
            // setting below replaces it.
            if(!bDefinedYPosition)
            {
                iYPosition=0;
                bVisible=false;
            }
            if(!bDefinedWidth)
            {
                fLineWidth=commonLabelProperties.LineWidth;
            }
            if(!bDefinedColor)
            {
                lineColor=commonLabelProperties.LineColor;
            }
            if(!bDefinedVisible)
            {
                bVisible=commonLabelProperties.LineVisible;
            }
        }
        #endregion
    }
}
