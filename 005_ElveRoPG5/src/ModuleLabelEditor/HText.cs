using System;
using System.Xml;
using System.Drawing;
using System.Diagnostics;

using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
	/// <summary>
	/// Contain descriptor of an horizontal text.
	/// </summary>
	class HText : LabelElement
	{
		#region Fields

		/// <summary>
		/// Text of the object.
		/// </summary>
		private string			sText;
		/// <summary>
		/// Vertical center position of the text on the module.
		/// </summary>
		private int				iYPosition;
		/// <summary>
		/// Text height.
		/// </summary>
		private int				iHeight;
		/// <summary>
		/// Text font.
		/// </summary>
		private Font			font;
		/// <summary>
		/// Text color.
		/// </summary>
		private Color			textColor;
		/// Define if the text should be drawn.
		private bool			bVisible;
		#endregion


		#region Constructor

		/// <summary>
		/// Create new instance and initializes its properties.
		/// </summary>
		/// <param name="positionAndSizeManager">Object to access graphic control from label editor.</param>
		/// <param name="xLabelSubElement">XML element used for selecting subelement of the LabelConfiguration XML item.</param>
		/// <param name="commonLabelProperties">Common element that can be used in various part of the label (default values).</param>
		public HText(PositionAndSizeManager positionAndSizeManager, XmlElement xLabelSubElement, CommonLabelProperties commonLabelProperties) 
			: base( positionAndSizeManager, xLabelSubElement, commonLabelProperties) 
		{
		}
		#endregion


		#region GDI+ Drawing functions

		/// <summary>
		/// Direct rendering of the text on graphic.
		/// </summary>
		/// <param name="graphic">Graphic to draw the text.</param>
		public override void Draw(System.Drawing.Graphics graphic)
		{
			// bVisible is false whenever the text or the y position was missing from the XML.
			if( !bVisible )
				return;

			Rectangle	rect;
			// The box spans from RefTopLeft.X to RefTopMiddle.X, and iYPosition offsets its top
			// edge. With RefTopLeft (10,20), RefTopMiddle.X 60, iYPosition 30 and iHeight 12, the
			// box is (10,50,50,12), and the text is centred inside it.
			Point		refLT = positionAndSizeManager.RefTopLeft;

			rect = new Rectangle(refLT.X, positionAndSizeManager.RefTopLeft.Y + iYPosition, 
				                    positionAndSizeManager.RefTopMiddle.X - positionAndSizeManager.RefTopLeft.X, iHeight);

			StringFormat	format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			// Brush and format are created per draw and disposed here; the font belongs to the
			// element and is kept.
			Brush			brush = new SolidBrush(textColor);
			DrawText(graphic, sText, font, brush, rect, format, 0F);
			brush.Dispose();
			format.Dispose();
		}
		#endregion

		/// <summary>
		/// Fill the variables specific to the category of this object.
		/// </summary>
		/// <param name="xTextElement">XML element of the object.</param>
		/// <param name="commonLabelProperties">Common element that can be used in various part of the label (default values).</param>
		override protected void GetPropertiesFromXMLPropertyCategory(XmlElement xTextElement, CommonLabelProperties commonLabelProperties)
		{
			// These flags record which items appeared, so missing ones get defaults after the
			// loop.
			bool		properyFound_Text = false, propertyFound_YPosition = false, propertyFound_Height = false, 
						propertyFound_Font = false, propertyFound_Color = false, propertyFound_Visible = false;

			const string		sXPATH_ITEM = "Item";

			XmlNodeList nodeList = xTextElement.SelectNodes(sXPATH_ITEM);
			// Every Item needs a name attribute, because a missing one throws here. Names match by
			// prefix in the order checked, so "textcolor" is read as text. A later item with the
			// same prefix overwrites an earlier one.
			foreach(XmlNode subNode in nodeList)
			{
				// Lookup for each node if know value defined. Note: here we must avoid string translation.
				string sAttName = subNode.Attributes["name"].Value;

				// text.
				if( sAttName.StartsWith("text") )
				{
					try
					{
						sText = subNode.InnerXml;
						properyFound_Text = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, 
											string.Format("Warning : text not valid ('{0}').", sAttName));
					}
					continue;
				}

				// y position.
				if( sAttName.StartsWith("yposition") )
				{
					try
					{
						// A value that does not parse leaves the flag unset, which hides the text
						// below.
						iYPosition = int.Parse(subNode.InnerXml);
						propertyFound_YPosition = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, 
							string.Format("Warning : y position not valid ('{0}').", sAttName));
					}
					continue;
				}
			
				// height.
				if( sAttName.StartsWith("height") )
				{
					try
					{
						// A value that does not parse falls back to the common TextHeight.
						iHeight = int.Parse(subNode.InnerXml);
						propertyFound_Height = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, 
										string.Format("Warning : text height not valid ('{0}').", sAttName));
					}
					continue;
				}

				// font.
				if( sAttName.StartsWith("font") )
				{
					try
					{
						font = FontPropConverter.FontObjectFromString(subNode.InnerXml);
						propertyFound_Font = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, 
							string.Format("Warning : line width not valid ('{0}').", sAttName));
					}
					continue;
				}

				// color.
				if( sAttName.StartsWith("color") )
				{
					try
					{
						textColor = ColorPropConverter.ColorFromXmlText(subNode.InnerXml, LE_Global.DEFAULT_TEXTCOLOR);
						propertyFound_Color = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, 
							string.Format("Warning : line color not valid ('{0}').", sAttName));
					}
					continue;
				}

				// visible.
				if( sAttName.StartsWith("visible") )
				{
					try
					{
						// Only the exact text "1" makes the element visible; "true" or " 1" hide
						// it.
						bVisible = (subNode.InnerXml=="1");
						propertyFound_Visible = true;
					}
					catch
					{
						Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
										string.Format("Warning : text visible not valid ('{0}').", sAttName));
					}
				}
			}

			// Verifying if all properties are found, otherwise put default values in the 
			// corresponding variables.
			if( !properyFound_Text ) Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning : no text found for text element.");
			if( !propertyFound_YPosition ) Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning : no position found for text element.");

			// commonLabelProperties supplies defaults for height, font and colour, and must not be
			// null.
			if( !propertyFound_Height ) iHeight = commonLabelProperties.TextHeight;
			if( !propertyFound_Font ) font = commonLabelProperties.TextFont;
			if( !propertyFound_Color ) textColor = commonLabelProperties.TextColor;
			if( !propertyFound_Visible ) bVisible = true;
			// This must come after the visible default so that missing text or position hides the
			// element even when visible is "1".
			if( !properyFound_Text || !propertyFound_YPosition ) bVisible = false;
		}

	}
}
