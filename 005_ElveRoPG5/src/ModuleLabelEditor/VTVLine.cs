using System;
using System.Diagnostics;
using System.Xml;

using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
    /// <summary>
    /// Definition and interface of a vertical line.
    /// </summary>
    internal class VTVLine : LabelElement
    {
        private int iXPosition;
        private float fLineWidth;
        private System.Drawing.Color lineColor;
        private bool bVisible;

        /// <summary>
        /// Constructor from XmlElement.
        /// </summary>
        /// <param name="positionAndSizeManager">Edition area description (position,size,origine).</param>
        /// <param name="xLabelSubElement">Xml element.</param>
        /// <param name="commonLabelProperties">Common line properties (width,color).</param>
        public VTVLine(PositionAndSizeManager positionAndSizeManager, XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties) : base(positionAndSizeManager, xLabelSubElement, commonLabelProperties)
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
                // The line spans the full height at the title edge: the left edge plus the title
                // width normally, and the right edge minus the title width when inverted. Example:
                // left 0, width 100 and title width 12 give x 12 normally and 88 inverted.
                if(!bDrawInverted)
                {
                    // Normal line
                    graphic.DrawLine(linePen,
                                positionAndSizeManager.RefTopTitleLeft.X,positionAndSizeManager.RefTopLeft.Y, 
                                positionAndSizeManager.RefTopTitleLeft.X,positionAndSizeManager.RefBottomLeft.Y); 
                }
                else
                {
                    // Inverted line
                    graphic.DrawLine(linePen,
                                positionAndSizeManager.RefTopTitleRight.X,positionAndSizeManager.RefTopLeft.Y, 
                                positionAndSizeManager.RefTopTitleRight.X,positionAndSizeManager.RefBottomLeft.Y); 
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
        /// <param name="xHLineElement">Definition element for vertical line.</param>
        /// <param name="commonLabelProperties">Common line properties (width,color).</param>
        protected override void GetPropertiesFromXMLPropertyCategory(XmlElement xHLineElement, CommonLabelProperties commonLabelProperties)
        {
            // These flags record which items parsed, so the defaults below apply regardless of
            // item order.
            bool bDefinedXPosition=false;
            bool bDefinedWidth=false;
            bool bDefinedColor=false;
            bool bDefinedVisible=false;

            XmlNodeList itemNodes;
            // Only direct Item children are read. Names match by prefix, and a later item of the
            // same kind overwrites an earlier one.
            itemNodes=xHLineElement.SelectNodes("Item");
            foreach (XmlNode itemNode in itemNodes)
            {
                string sName;
                // Each Item needs a name attribute; this lookup is outside the try blocks.
                sName=itemNode.Attributes["name"].Value;

                if(sName.StartsWith("xposition"))
                {
                    try	
                    {
                        // A failed parse is only traced, and the item counts as missing.
                        iXPosition=int.Parse(itemNode.InnerXml);
                        bDefinedXPosition=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            String.Format("Warning : x position not valid ('{0}').",sName));
                    }
                }
                else if(sName.StartsWith("width"))
                {
                    try	
                    {
                        // float.Parse follows the current culture's decimal separator.
                        fLineWidth=float.Parse(itemNode.InnerXml);
                        bDefinedWidth=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            String.Format("Warning : line width not valid ('{0}').",sName));
                    }
                }
                else if(sName.StartsWith("color"))
                {
                    try	
                    {
                        // LE_Global.DEFAULT_LINECOLOR is passed as the converter's fallback; the
                        // catch runs only if the converter throws.
                        lineColor=ColorPropConverter.ColorFromXmlText(itemNode.InnerXml,LE_Global.DEFAULT_LINECOLOR);
                        bDefinedColor=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            String.Format("Warning : line color not valid ('{0}').",sName));
                    }
                }
                else if(sName.StartsWith("visible"))
                {
                    try	
                    {
                        // Only the exact text "1" means visible. The comparison cannot throw, so a
                        // visible item always counts as defined.
                        bVisible=itemNode.InnerXml=="1";
                        bDefinedVisible=true;
                    }
                    catch
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                            String.Format("Warning : line visible not valid ('{0}').",sName));
                    }
                }
            }
            // Without a valid x position, the line stays hidden only if a visible item was given;
            // otherwise the common LineVisible setting below decides.
            if(!bDefinedXPosition)
            {
                iXPosition=0;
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
