/*
 * Defines two label elements that read their text, y offset, height, font, colour and visibility
 * from the "Item" children of an XML element and draw that text centred in a rectangle built from
 * the reference points of a PositionAndSizeManager. In each class,
 * GetPropertiesFromXMLPropertyCategory matches item names by prefix, falls back to
 * CommonLabelProperties for a missing height, font or colour, and hides the element when the text
 * or the y position is missing. Draw uses the inherited bDrawInverted to choose which reference
 * edges anchor the rectangle. VTHText draws the text unrotated, while VTVText passes a 90 degree
 * angle to DrawText.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Xml;

using ElveRo.PG5.Messages;
using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
	#region label class

	#region vertical title horizontal text
	/// <summary>
	/// Vertical title, horizontal text contour
	/// </summary>
	class VTHText : LabelElement
	{
		#region constructor
		/// <summary>
		/// constructor
		/// </summary>
		public VTHText
		(
			PositionAndSizeManager positionAndSizeManager,
			XmlElement xLabelSubElement,
			CommonLabelProperties commonLabelProperties
		)
		: base(positionAndSizeManager, xLabelSubElement, commonLabelProperties) {}
		#endregion

		#region member methods
		/// <summary>
		/// draw this element
		/// </summary>
		public override void Draw(Graphics graphic)
		{
			// return if not visible
			if(!bVisible) return;

			Rectangle rect;
			// Not inverted: the box starts at the title's left edge, lies iYPosition below the top
			// reference and reaches to the right edge. For example, RefTopTitleLeft.X=20,
			// RefTopRight.X=120, RefTopLeft.Y=10, iYPosition=30 and iHeight=12 give (20, 40, 100,
			// 12).
			if(!bDrawInverted)
			{
				// non inverted
				Point refTopTitleLeft = positionAndSizeManager.RefTopTitleLeft;
				rect = new Rectangle
				(
					refTopTitleLeft.X,
					positionAndSizeManager.RefTopLeft.Y + iYPosition,
					positionAndSizeManager.RefTopRight.X - positionAndSizeManager.RefTopTitleLeft.X,
					iHeight
				);
			}
			else
			{
				// inverted
				Point refTopLeft = positionAndSizeManager.RefTopLeft;
				// Inverted: the offset is measured up from the bottom reference, so with
				// RefBottomLeft.Y=200, iYPosition=30 and iHeight=12 the top is 158 and the box
				// ends 30 above the bottom. X starts at RefTopLeft.X, but the width is still the
				// span from the title's left edge to the right edge.
				rect = new Rectangle
				(
					refTopLeft.X,
					positionAndSizeManager.RefBottomLeft.Y - iYPosition - iHeight,
					positionAndSizeManager.RefTopRight.X - positionAndSizeManager.RefTopTitleLeft.X,
					iHeight
				);
			}
			
			// draw text
			StringFormat stringFormat = new StringFormat();
			// Centring on both axes keeps the text in the middle of the box whatever the length of
			// the string.
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			Brush brush = new SolidBrush(textColor);
			// An angle of 0 draws the text without rotation.
			DrawText(graphic, sText, font, brush, rect, stringFormat, 0F);

			// The brush and format are created on every Draw call, so they are released here after
			// each drawing.
			brush.Dispose();
			stringFormat.Dispose();
		}
		/// <summary>
		/// get properies from xml property category
		/// </summary>
		protected override void GetPropertiesFromXMLPropertyCategory(XmlElement xTextElement, CommonLabelProperties commonLabelProperties)
		{
			// Each flag is set only after its value has parsed, so the checks after the loop can
			// tell a missing or invalid item from a present one.
			bool bTextFound = false;
			bool bYPositionFound = false;
			bool bHeightFound = false;
			bool bFontFound = false;
			bool bTextColorFound = false;
			bool bVisibleFound = false;

			string sXSelectItem = "Item";
			XmlNodeList nodeList = xTextElement.SelectNodes(sXSelectItem);
			foreach(XmlNode node in nodeList)
			{
				// Names are matched by prefix, so "text2" counts as text, and the first matching
				// branch wins. When an item appears twice, the later one overwrites the earlier
				// value.
				string sItemName = node.Attributes["name"].Value;
				if(sItemName.StartsWith("text"))
				{
					try
					{
						sText = node.InnerXml;
						bTextFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : text not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("yposition"))
				{
					try
					{
						// int.Parse throws on text such as "abc". The flag then stays false and,
						// as the check at the end shows, the element is hidden.
						iYPosition = int.Parse(node.InnerXml);
						bYPositionFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : y position not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("height"))
				{
					try
					{
						// When the height fails to parse, it falls back to the common label height
						// after the loop.
						iHeight = int.Parse(node.InnerXml);
						bHeightFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : text height not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("font"))
				{
					try
					{
						font = FontPropConverter.FontObjectFromString(node.InnerXml);
						bFontFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : line width not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("color"))
				{
					try
					{
						textColor = ColorPropConverter.ColorFromXmlText(node.InnerXml, LE_Global.DEFAULT_TEXTCOLOR);
						bTextColorFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : line color not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("visible"))
				{
					try
					{
						// Only the exact text "1" makes the element visible. Any other value, such
						// as "true", still counts as found and hides it.
						bVisible = (node.InnerXml == "1");
						bVisibleFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : text visible not valid ('{0}').", sItemName));
					}
				}
			}
			// make some assertions
			if(!bTextFound) Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
				"Warning : no text found for text element.");
			// A missing y position is only traced here. The element is hidden at the end of this
			// method.
			if(!bYPositionFound) Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
				"Warning : no position found for text element.");

			// assert default values
			if(!bHeightFound) iHeight = commonLabelProperties.TextHeight;
			// Like the height above, a missing font or colour takes the value shared by the whole
			// label.
			if(!bFontFound) font = commonLabelProperties.TextFont;
			if(!bTextColorFound) textColor = commonLabelProperties.TextColor;
			// Without a visible item the element is shown by default.
			if(!bVisibleFound) bVisible = true;

			// This must come after the visibility default: without text or a y position the
			// element is never drawn, even when a visible item said "1".
			if(!bTextFound || !bYPositionFound) bVisible = false;
		}
		#endregion

		#region member variables
		/// <summary>
		/// text
		/// </summary>
		private string sText;
		/// <summary>
		/// position
		/// </summary>
		private int iYPosition;
		/// <summary>
		/// height
		/// </summary>
		private int iHeight;
		/// <summary>
		/// font
		/// </summary>
		private Font font;
		/// <summary>
		/// text color
		/// </summary>
		private Color textColor;
		/// <summary>
		/// visible
		/// </summary>
		private bool bVisible;	
		#endregion
	}
	#endregion

	#region vertical title vertical text
	/// <summary>
	/// vertical title, vertical text
	/// </summary>
	class VTVText : LabelElement
	{
		#region constructor
		/// <summary>
		/// constructor
		/// </summary>
		public VTVText
		(
			PositionAndSizeManager positionAndSizeManager,
			XmlElement xLabelSubElement,
			CommonLabelProperties commonLabelProperties
		)
		: base(positionAndSizeManager, xLabelSubElement, commonLabelProperties) {}
		#endregion

		#region member methods
		/// <summary>
		/// draw this element
		/// </summary>
		public override void Draw(Graphics graphic)
		{
			// return if not visible
			if(!bVisible) return;

			Rectangle rect;
			// Not inverted: the box is the strip left of the title, from RefTopLeft.X to
			// RefTopTitleLeft.X. For example, 0 and 20 give a width of 20.
			if(!bDrawInverted)
			{
				// non inverted
				Point refTopLeft = positionAndSizeManager.RefTopLeft;
				rect = new Rectangle
				(
					refTopLeft.X,
					positionAndSizeManager.RefTopLeft.Y + iYPosition,
					positionAndSizeManager.RefTopTitleLeft.X - positionAndSizeManager.RefTopLeft.X,
					iHeight
				);
			}
			else
			{
				// inverted
				Point refTopTitleRight = positionAndSizeManager.RefTopTitleRight;
				// Inverted: the box moves to the strip right of the title, from RefTopTitleRight.X
				// to RefTopRight.X. Unlike VTHText, Y is still measured down from the top
				// reference.
				rect = new Rectangle
				(
					refTopTitleRight.X,
					positionAndSizeManager.RefTopLeft.Y + iYPosition,
					positionAndSizeManager.RefTopRight.X - positionAndSizeManager.RefTopTitleRight.X,
					iHeight
				);
			}

			// draw text: turned a quarter clockwise, top to bottom as vertical text runs
			// (libgdiplus draws no DirectionVertical text)
			StringFormat stringFormat = new StringFormat();
			// Both alignments are centred, so the turn makes no difference to them.
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			Brush brush = new SolidBrush(textColor);
			// The angle of 90 turns the text a quarter clockwise within the box.
			DrawText(graphic, sText, font, brush, rect, stringFormat, 90F);

			// As in VTHText, the per-call brush and format are released after drawing.
			brush.Dispose();
			stringFormat.Dispose();
		}
		/// <summary>
		/// get properies from xml property category
		/// </summary>
		protected override void GetPropertiesFromXMLPropertyCategory(XmlElement xTextElement, CommonLabelProperties commonLabelProperties)
		{
			// This parsing repeats VTHText's step for step, so a change made in one class is not
			// picked up by the other.
			bool bTextFound = false;
			bool bYPositionFound = false;
			bool bHeightFound = false;
			bool bFontFound = false;
			bool bTextColorFound = false;
			bool bVisibleFound = false;

			string sXSelectItem = "Item";
			XmlNodeList nodeList = xTextElement.SelectNodes(sXSelectItem);
			foreach(XmlNode node in nodeList)
			{
				string sItemName = node.Attributes["name"].Value;
				if(sItemName.StartsWith("text"))
				{
					try
					{
						sText = node.InnerXml;
						bTextFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : text not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("yposition"))
				{
					try
					{
						iYPosition = int.Parse(node.InnerXml);
						bYPositionFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : y position not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("height"))
				{
					try
					{
						iHeight = int.Parse(node.InnerXml);
						bHeightFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : text height not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("font"))
				{
					try
					{
						font = FontPropConverter.FontObjectFromString(node.InnerXml);
						bFontFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : line width not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("color"))
				{
					try
					{
						textColor = ColorPropConverter.ColorFromXmlText(node.InnerXml, LE_Global.DEFAULT_TEXTCOLOR);
						bTextColorFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : line color not valid ('{0}').", sItemName));
					}
				}
				else if(sItemName.StartsWith("visible"))
				{
					try
					{
						// Only the exact text "1" counts as visible. Any other present value hides
						// the element.
						bVisible = (node.InnerXml == "1");
						bVisibleFound = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
							string.Format("Warning : text visible not valid ('{0}').", sItemName));
					}
				}
			}
			// make some assertions
			if(!bTextFound) Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
				"Warning : no text found for text element.");
			if(!bYPositionFound) Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
				"Warning : no position found for text element.");

			// assert default values
			if(!bHeightFound) iHeight = commonLabelProperties.TextHeight;
			if(!bFontFound) font = commonLabelProperties.TextFont;
			if(!bTextColorFound) textColor = commonLabelProperties.TextColor;
			if(!bVisibleFound) bVisible = true;

			// Placed after the visibility default so that a missing text or y position always
			// hides the element.
			if(!bTextFound || !bYPositionFound) bVisible = false;
		}
		#endregion

		#region member variables
		/// <summary>
		/// text
		/// </summary>
		private string sText;
		/// <summary>
		/// position
		/// </summary>
		private int iYPosition;
		/// <summary>
		/// height
		/// </summary>
		private int iHeight;
		/// <summary>
		/// font
		/// </summary>
		private Font font;
		/// <summary>
		/// text color
		/// </summary>
		private Color textColor;
		/// <summary>
		/// visible
		/// </summary>
		private bool bVisible;	
		#endregion
	}
	#endregion
	#endregion
}
