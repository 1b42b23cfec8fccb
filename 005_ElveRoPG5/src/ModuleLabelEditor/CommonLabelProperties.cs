/*
 * Reads a label definition's property XML into read-only values for type, layout, printing and
 * drawing defaults. The constructor runs four parse steps, and each one fills its own set of
 * fields. Each value is looked up by an XPath under PropertyList/Category. When a node is missing
 * or its text cannot be parsed, the exception is caught, a trace message is written, and a fixed
 * or LE_Global default is stored instead. Construction therefore never fails because of bad or
 * incomplete XML.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Xml;

using ElveRo.PG5.CustomDataType;
using ElveRo.PG5.XmlPropertyGrid;

namespace ElveRo.PG5.ModuleLabelEditor
{
	// Class to parse all labels properties from input XML node
	internal class CommonLabelProperties
	{
		#region "PrivateVars"
		/// <summary>
		/// Layout and print values, filled from the specifications, sizeandposition and print
		/// categories.
		/// </summary>
		Label_Type		labelType;
		Size			size;
		Size			xySpace;
		int				iTitleWidth;
		bool			bPrintEnabled;
		
		/// <summary>
		/// Drawing defaults from the common category.
		/// </summary>
		Font			font;
		float			fLineWidth;
		Color			textColor;
		int				iTextHeight;
		Color			lineColor;
		bool			bLineVisible;
		
		// Constructor
		public CommonLabelProperties(XmlElement xLabel)
		{
			// No parse step reads a field set by another, so the order of these calls does not
			// change the result.
			ParseType(xLabel);
			ParseSizeAndPosition(xLabel);
			ParsePrint(xLabel);
			ParseCommon(xLabel);
		}

		// Public properties
		public Label_Type LabelType
		{
			get { return labelType; }
		}
		
		public Size LabelSize
		{
			get { return size; }
		}

		public Size XYSpace
		{
			get { return xySpace; }
		}

		public int TitleWidth
		{
			get { return iTitleWidth; }
		}

		public bool PrintEnabled
		{
			get { return bPrintEnabled; }
		}

		public Font TextFont
		{
			get { return font; }
		}

		public float LineWidth
		{
			get { return fLineWidth; }
		}

		public Color TextColor
		{
			get { return textColor; }
		}
		
		public int TextHeight
		{
			get { return iTextHeight; }
		}
		
		public Color LineColor
		{
			get { return lineColor; }
		}
		
		public bool LineVisible
		{
			get { return bLineVisible; }
		}
		#endregion

		#region "PrivateMethods"

		// Method to parse label type
		private void ParseType(XmlElement xLabel)
		{
			// The default is pcd3label, so both a missing node and unrecognised text give
			// pcd3label.
			labelType = Label_Type.pcd3label;
			string	strXPath = "PropertyList/Category[@name='specifications']/Item[@name='type']";
			XmlNode	xTempNode = xLabel.SelectSingleNode(strXPath);
			
			// Only inner XML exactly equal to the enum name "pcd2label" switches the type, and the
			// comparison is case-sensitive.
			if(xTempNode == null)
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : label type not found");
			else if(xTempNode.InnerXml == Label_Type.pcd2label.ToString())
				labelType = Label_Type.pcd2label;
		}

		// Method to parse size and position properties
		private void ParseSizeAndPosition(XmlElement xLabel)
		{
			string strXPath = "PropertyList/Category[@name='sizeandposition']/Item[@name='size']";
			
			UintPair	tempPair = new UintPair();
			
			uint[]	tempValues;
			
			try
			{
				// A missing node makes SelectSingleNode return null, so reading InnerXml throws.
				// That exception, a parse failure, or a result with fewer than two values all fall
				// through to the 98 by 263 default.
				tempValues = tempPair.GetValuesFromString(xLabel.SelectSingleNode(strXPath).InnerXml);
				// The uint values are cast to int unchecked, so a value above int.MaxValue would
				// wrap to a negative size.
				size = new Size((int)tempValues[0], (int)tempValues[1]);
			}
			catch(Exception ee)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Warning : label size not valid ('{0}').", ee.Message));
				size = new Size(98,263);
			}

			strXPath = "PropertyList/Category[@name='sizeandposition']/Item[@name='xyspace']";
			try
			{
				tempValues = tempPair.GetValuesFromString(xLabel.SelectSingleNode(strXPath).InnerXml);
				xySpace = new Size((int)tempValues[0], (int)tempValues[1]);
			}
			catch(Exception ee)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Warning : label size not valid ('{0}').", ee.Message));
				xySpace = new Size(30,50);
			}
			
			strXPath = "PropertyList/Category[@name='sizeandposition']/Item[@name='titlewidth']";
			try
			{
				// Non-numeric text, a missing node or an out-of-range number all fall back to 16.
				iTitleWidth = int.Parse(xLabel.SelectSingleNode(strXPath).InnerXml);
			}
			catch(Exception ee)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, string.Format("Info : title width not found ('{0}').", ee.Message));
				iTitleWidth = 16;
			}
		}

		// Method to parse print properties
		private void ParsePrint(XmlElement xLabel)
		{
			string	strXPath = "PropertyList/Category[@name='print']/Item[@name='printenabled']";
			try
			{
				// Only the text "1" enables printing, so "true" or "0" give false. Only a missing
				// node reaches the catch and yields true.
				bPrintEnabled = xLabel.SelectSingleNode(strXPath).InnerXml == "1";
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no print enabled property found.");
				bPrintEnabled =  true;
			}
		}
		
		// Method to parse common properties
		private void ParseCommon(XmlElement xLabel)
		{	
			string	strXPath = "PropertyList/Category[@name='common']";
			
			XmlNode	xTempNode = xLabel.SelectSingleNode(strXPath);
			
			// If the whole common category is absent, all six drawing values get their defaults
			// here. Otherwise each item below falls back on its own.
			if(xTempNode == null)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no common properties found.");
				font = LE_Global.DEFAULT_TEXTFONT;
				fLineWidth = 1;
				textColor = LE_Global.DEFAULT_TEXTCOLOR;
				iTextHeight = 12;
				lineColor = LE_Global.DEFAULT_LINECOLOR;
				bLineVisible = true;
				return;
			}

			strXPath = "Item[@name='commonfont']";
			try
			{
				font = FontPropConverter.FontObjectFromString(xTempNode.SelectSingleNode(strXPath).InnerXml);
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no default font defines in common properties.");
				font = LE_Global.DEFAULT_TEXTFONT;
			}

			strXPath = "Item[@name='commonwidth']";
			try
			{
				// This item is read from InnerText, unlike the others. float.Parse uses the
				// current culture, so "1.5" may fail where a comma is the decimal separator, and
				// that gives width 1.
				fLineWidth = float.Parse(xTempNode.SelectSingleNode(strXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no default line width defines in common properties.");
				fLineWidth = 1;
			}
			
			strXPath = "Item[@name='commontextcolor']";
			try
			{
				// The default color is passed to the converter as well. The catch covers a missing
				// node and anything the converter throws.
				textColor = ColorPropConverter.ColorFromXmlText(xTempNode.SelectSingleNode(strXPath).InnerXml, LE_Global.DEFAULT_TEXTCOLOR);
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no default text color defines in common properties.");
				textColor = LE_Global.DEFAULT_TEXTCOLOR;
			}
			
			strXPath = "Item[@name='commontextheight']";
			try
			{
				iTextHeight = int.Parse(xTempNode.SelectSingleNode(strXPath).InnerXml);
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no default text height defines in common properties.");
				iTextHeight = 12;
			}
			
			strXPath = "Item[@name='commonlinecolor']";
			try
			{
				lineColor = ColorPropConverter.ColorFromXmlText(xTempNode.SelectSingleNode(strXPath).InnerXml, LE_Global.DEFAULT_LINECOLOR);
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no default line color defines in common properties.");
				lineColor = LE_Global.DEFAULT_LINECOLOR;
			}

			strXPath = "Item[@name='commonlinevisible']";
			try
			{
				// Same rule as printing: "1" gives true, other present text gives false, and a
				// missing node gives true.
				bLineVisible = xTempNode.SelectSingleNode(strXPath).InnerXml == "1";
			}
			catch
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : no default line color defines in common properties.");
				bLineVisible = true;
			}
		}
		#endregion
	}
}
