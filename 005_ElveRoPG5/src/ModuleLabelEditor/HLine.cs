/*
 * A horizontal line on a module label, configured from the Item children of its XML category and
 * drawn at a vertical offset across the label's reference points. The base constructor calls
 * GetPropertiesFromXMLPropertyCategory, so the fields are filled as the object is built. An item
 * that is missing or cannot be parsed falls back to the shared CommonLabelProperties. Draw only
 * paints the line when it is visible, taking its position from the PositionAndSizeManager at draw
 * time.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Diagnostics;
using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
	internal class HLine: LabelElement
	{
		#region private attributes

		private int iYPosition;
		private float fLineWidth;
		private Color lineColor;
		private bool bVisible;

		#endregion private attributes

		#region constructor

		public HLine(PositionAndSizeManager positionAndSizeManager, XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties) : base(positionAndSizeManager, xLabelSubElement, commonLabelProperties)
		{
		}
		#endregion constructor

		#region public methods
		//
		// all elements like to draw
		public override void Draw(Graphics graphic)
		{
			if (bVisible)
			{
				// a pen to draw all lines
				Pen penLine = new Pen(lineColor, fLineWidth);
				// The line runs from the reference top-left X to the top-middle X, and iYPosition
				// is added to each point's Y; with iYPosition 40, both ends sit 40 units below
				// their reference points.
				graphic.DrawLine(penLine,
					positionAndSizeManager.RefTopLeft.X, positionAndSizeManager.RefTopLeft.Y + iYPosition,
					positionAndSizeManager.RefTopMiddle.X, positionAndSizeManager.RefTopMiddle.Y + iYPosition); 
				// A new pen is made and disposed on each Draw call, because colour and width are
				// per element.
				penLine.Dispose();
			}
		}

		#endregion public methods

		#region protected methods
		protected override void GetPropertiesFromXMLPropertyCategory(XmlElement xHLineElement, CommonLabelProperties commonLabelProperties)
		{
			bool	bYPosFound, bWidthFound, bColorFound, bVisibleFound;
				
			bYPosFound = bWidthFound = bColorFound = bVisibleFound = false;
				
			// XmlNodeList of property XML element
			string tag = "Item";
			XmlNodeList nodes = xHLineElement.SelectNodes(tag);
			
			string itemName;
			foreach (XmlNode xItem in nodes)
			{
				itemName = xItem.Attributes["name"].Value;
				// Names are matched with StartsWith and tested in a fixed order (y position,
				// width, colour, visible), so a name such as "width2" is read as the width. If an
				// item repeats, the last valid value wins.
				if (itemName.StartsWith(LE_Global.sPROPID_YPOSITION)) // vertical position of the line
				{
					try
					{
						// A parse failure is only traced and leaves its found flag false, so the
						// default below is applied instead.
						iYPosition = int.Parse(xItem.InnerXml);
						bYPosFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Warning : y position not valid ('{0}').", itemName));
					}
				}
				else if (itemName.StartsWith(LE_Global.sPROPID_WIDTH)) // width of the line
				{
					try
					{
						fLineWidth = float.Parse(xItem.InnerXml);
						bWidthFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Warning : line width not valid ('{0}').", itemName));
					}
				}
				else if (itemName.StartsWith(LE_Global.sPROPID_COLOR)) // line color
				{
					try
					{
						lineColor = ColorPropConverter.ColorFromXmlText(xItem.InnerXml, LE_Global.DEFAULT_LINECOLOR);
						bColorFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Warning : line color not valid ('{0}').", itemName));
					}
				}
				else if (itemName.StartsWith(LE_Global.sPROPID_VISIBLE)) // line visible
				{
					try
					{
						// Only the exact text "1" makes the line visible; "true" or " 1" give
						// false.
						bVisible = (xItem.InnerXml == "1");
						bVisibleFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Warning : line visible not valid ('{0}').", itemName));
					}
				}

			}
			// set default values if item of item not found
			if (bYPosFound == false)  {iYPosition = 0; bVisible = false;}
			// With no y position the line sits at 0 and is hidden, unless no visible item was
			// found either; in that case the fallback below sets visibility from the common
			// properties.
			if (bWidthFound == false)  fLineWidth = commonLabelProperties.LineWidth;
			if (bColorFound == false)  lineColor = commonLabelProperties.LineColor;
			if (bVisibleFound == false)  bVisible = commonLabelProperties.LineVisible;

		} // end GetPropertiesFromPropertyCategory();
		#endregion protected methods
	}
}
