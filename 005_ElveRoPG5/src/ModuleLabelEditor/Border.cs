/*
 * A label element that draws a rectangle outline along the corners given by the shared position
 * manager, plus a dotted selection frame 6 units outside it while Selected is true. Its
 * visibility, line width and color come from the Item children of its XML category, matched by
 * name prefix. If a width or color item is missing or invalid, the label's common line settings
 * are used instead.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Diagnostics;
using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
internal class Border : LabelElement
{
    /// <summary>
    /// Visibility has no common fallback: it stays false unless an item whose name starts with
    /// "visible" has the text "1".
    /// </summary>
    private Boolean bVisible;
    private float fLineWidth;
    private Color color;
	private bool bSelected;
    
    public Border(PositionAndSizeManager positionAndSizeManager, XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties)
        : base(positionAndSizeManager, xLabelSubElement, commonLabelProperties)
    {
    }
	
	public bool Selected
	{
		get { return bSelected; }
		set { bSelected = value; }
	}

    public override void Draw(Graphics graphic)
    {
        if (bVisible)
        {
            Pen borderPen = new Pen(color, fLineWidth);

            graphic.DrawLine(borderPen, positionAndSizeManager.RefTopLeft, positionAndSizeManager.RefBottomLeft);
            graphic.DrawLine(borderPen, positionAndSizeManager.RefBottomLeft, positionAndSizeManager.RefBottomRight);
            graphic.DrawLine(borderPen, positionAndSizeManager.RefBottomRight, positionAndSizeManager.RefTopRight);
            graphic.DrawLine(borderPen, positionAndSizeManager.RefTopRight, positionAndSizeManager.RefTopLeft);
            borderPen.Dispose();
        }
		
        // The selection frame is drawn independently of bVisible, so a hidden border still shows
        // it. For example, corners (10,10) to (50,90) give a dotted frame from (4,4) to (56,96).
        if (bSelected)
        {
            Pen borderPen = new Pen(LE_Global.SELECTION_LINECOLOR, 1.0F);
			
			borderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            
            graphic.DrawLine(borderPen,
                             positionAndSizeManager.RefTopLeft.X - 6,
                             positionAndSizeManager.RefTopLeft.Y - 6,
                             positionAndSizeManager.RefBottomLeft.X - 6,
                             positionAndSizeManager.RefBottomLeft.Y + 6);
            graphic.DrawLine(borderPen,
                             positionAndSizeManager.RefBottomLeft.X - 6,
                             positionAndSizeManager.RefBottomLeft.Y + 6,
                             positionAndSizeManager.RefBottomRight.X + 6,
                             positionAndSizeManager.RefBottomRight.Y + 6);
            graphic.DrawLine(borderPen,
                             positionAndSizeManager.RefBottomRight.X + 6,
                             positionAndSizeManager.RefBottomRight.Y + 6,
                             positionAndSizeManager.RefTopRight.X + 6,
                             positionAndSizeManager.RefTopRight.Y - 6);
            graphic.DrawLine(borderPen,
                             positionAndSizeManager.RefTopRight.X + 6,
                             positionAndSizeManager.RefTopRight.Y - 6,
                             positionAndSizeManager.RefTopLeft.X - 6,
                             positionAndSizeManager.RefTopLeft.Y - 6);

            borderPen.Dispose();
        }
    }

    protected override void GetPropertiesFromXMLPropertyCategory(XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties)
    {
		// These locals record whether a valid width or color was read; the local color hides the
		// field, which is why the field is written as this.color.
		bool width = false;
		bool color = false;
		
		// Extract properties
		// -----------------
		string sXpath = "Item";
		XmlNodeList xlPropertys = xLabelSubElement.SelectNodes(sXpath);

		foreach (XmlNode xProperty in xlPropertys)
		{
			string sPropertyName = xProperty.Attributes["name"].Value;
			if (sPropertyName.StartsWith("visible"))
			{
				try
				{
					bVisible = (xProperty.InnerXml == "1");
				}
				catch
				{
					Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning : line visible property not valid !");
				}
			}
			else if (sPropertyName.StartsWith("width"))
			{
				try
				{
					// float.Parse uses the current culture, so a value that does not parse throws
					// and leaves width unset, which brings in the common width below.
					fLineWidth = float.Parse(xProperty.InnerXml);
					width = true;
				}
				catch
				{
					Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning : line width property not valid !");
				}
			}
			else if (sPropertyName.StartsWith("color"))
			{
				try
				{
					// Black is the fallback color passed to the converter; a color counts as found
					// whenever this call does not throw.
					this.color = ColorPropConverter.ColorFromXmlText(xProperty.InnerXml, Color.Black);
					color = true;
				}
				catch
				{
					Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning : line color property not valid !");
				}
			}
		}

		// Set common properties if not found (because when the element was created, this element was not yet defined)
		// -------------------------------------------------------------------------------------------------------------
		if(!width)
		{
			fLineWidth = commonLabelProperties.LineWidth;
		}
		
		if(!color)
		{
			this.color = commonLabelProperties.LineColor;
		}
    }
}
}
