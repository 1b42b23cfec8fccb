using System;
using System.IO;
using System.Xml;
using System.Diagnostics;

using ElveRo.PG5.IniHandler;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XmlPropertyGrid;
using ElveRo.PG5.ModuleLabelEditor;
using ElveRo.PG5.SelectorWindow;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.CommunicationWithSPM;
using ElveRo.PG5.IOHandlingDBxScript;

namespace ElveRo.PG5.ConfigurationConversion
{
	/// <summary>
	/// Class that handle the conversion of device configuration from XML to INI format.
	/// Used by Lanverex PG5.
	/// This class is extremly usefull to convert a XML file into a INI file, because
	/// all the conversion from LanverexObjectData.xml and other XML file use off device configuration
	/// (like channel, module label, baud rate, etc., are encapsulate inside this class.
	/// </summary>
	public class LanverexXmlToSPM5hw
	{
		/// Stores the complete result of the various conversion. (XML => Lanverex script | XML => INI)
		IniStructure	iniConfig;
		/// Stores the detailled analyze result of a Lanverex 5 or 6 device.
		XmlElement		xDeviceRoot;
		/// Type of device i.e. PCD3M 3200.
		string			sPCDType;

		/// Object manager.
		private LanverexObjectManager	objectManager;

		#region Constructor

		public LanverexXmlToSPM5hw(LanverexObjectManager objectManager)
		{
			this.objectManager = objectManager;
		}

		#endregion

		#region XML to INI Mapping Functions

		/// <summary>
		/// Read in input an XML file and provide an INI nested class containing all data needed to generate the INI file.
		/// </summary>
		/// <param name="sXmlDataFilePath">XML input file path.</param>
		/// <param name="sIniDataFilePath">INI datafile path of the device.</param>
		/// <returns>True means no error occured duting the conversion.</returns>
		public bool XmlToIni(string sXmlDataFilePath, string sIniDataFilePath)
		{
			Trace.WriteLineIf( CC_Global.ConfConvSwitch.TraceVerbose, "Verbose : XML to INI conversion : =>" );

			// An unreadable INI gives an empty structure, so conversion still goes ahead and
			// writes a new file.
			iniConfig = OpenIniFile(sIniDataFilePath);
			xDeviceRoot = OpenXmlDeviceDocument(sXmlDataFilePath);
			// Null means the XML could not be loaded or has no LanverexObjectData/Object element;
			// no INI is written then.
			if( xDeviceRoot==null) 
				return false;

			// Used to read device information.
			DevTool.xDeviceRoot = xDeviceRoot;

			// Read device type.
			sPCDType = DevTool.GetDeviceName();
			if( string.IsNullOrEmpty(sPCDType) )
			{
				Trace.WriteLineIf( CC_Global.ConfConvSwitch.TraceError, string.Format("Error : Device name not found in XML file '{0}'.", sXmlDataFilePath) );
				return false;
			}

			bool	bSuccess;

			// Run all i/o conversions.
			bSuccess = objectManager.ScriptXmlToIniConversion(xDeviceRoot, iniConfig);
			// A failed conversion is still saved, and the overall result stays false.
			if( !bSuccess )
				Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceError, string.Format("Error : conversion error for '{0}'.", sXmlDataFilePath));

			// Save.
			bSuccess &= SaveUpdatedIniFile(iniConfig, sIniDataFilePath);

			Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceVerbose, "Verbose : XML to INI conversion : <=");

			return bSuccess;
		}

		private IniStructure OpenIniFile(string sIniDataFilePath)
		{
			IniStructure iniConfig = IniStructure.ReadIni(sIniDataFilePath);
			if (iniConfig == null)
			{
				Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceInfo , String.Format("Info : unable to read settings in '{0}' file then creates new file.", sIniDataFilePath) );
				iniConfig = new IniStructure();
			}
			return iniConfig;
		}

		private XmlElement OpenXmlDeviceDocument(string sXmlDataFilePath)
		{
			// Try to create the XML document.
			XmlDocument				xDoc = new XmlDocument( );
			// With no resolver, loading never fetches external DTDs or entities.
			xDoc.XmlResolver = null;
			try
			{
				xDoc.Load(sXmlDataFilePath);
			}
			catch( Exception e)
			{
				Trace.WriteLineIf( CC_Global.ConfConvSwitch.TraceError, string.Format("Error : unable to open XML document '{0}' file ('{1}').", sXmlDataFilePath, e.Message) );
				return null;
			}

			XmlElement			xDeviceRoot;
			// Try to retrieve the device specification XML element.
			try
			{
				// A missing element yields null without an exception, and XmlToIni treats that as
				// failure.
				xDeviceRoot = (XmlElement)xDoc.SelectSingleNode("LanverexObjectData/Object");
			}
			catch
			{
				Trace.WriteLineIf( CC_Global.ConfConvSwitch.TraceError, string.Format("Error : unable to get the device element in XML document '{0}'.", sXmlDataFilePath) );
				return null;
			}

			return xDeviceRoot;
		}

		private bool SaveUpdatedIniFile(IniStructure iniConfiguration, string sIniDataFilePath)
		{
			// Compute final .5h$ path
			string			sTmpIniDataFilePath;

			// The INI is written to a temporary .5h$ file beside the target and copied over only
			// when the contents differ, so an unchanged INI is left untouched.
			sTmpIniDataFilePath = LanverexLib.ChangeFileExtension(sIniDataFilePath, ".5h$");
			// Write it as temporary file
			IniStructure.WriteIni(iniConfig, sTmpIniDataFilePath);
			
			bool bConversionOk = true;
			if (LanverexLib.FileCompare(sIniDataFilePath, sTmpIniDataFilePath)==false)
			{
				//files differ, copy new ini file to datafilepath
				try
				{
					File.Copy(sTmpIniDataFilePath, sIniDataFilePath, true);
				}
				catch(Exception e)
				{
					bConversionOk = false;
					Trace.WriteLineIf( CC_Global.ConfConvSwitch.TraceError, string.Format("Error : unable to copy the file '{0}' into '{1}' ('{2}').", sTmpIniDataFilePath, sIniDataFilePath, e.Message) );
				}
			}

			// A failure to delete the temporary file makes the result false even when the copy
			// succeeded.
			try
			{
				// Delete the temporary file
				File.Delete(sTmpIniDataFilePath);
			}
			catch(Exception e)
			{
				bConversionOk = false;
				Trace.WriteLineIf( CC_Global.ConfConvSwitch.TraceError, string.Format("Error : unable to delete the temp file '{0}' ('{1}').", sTmpIniDataFilePath, e.Message) );
			}

			return bConversionOk;
		}		


		/// <summary>
		/// This function loads an INI file an returns the online channel value
		/// </summary>
		/// <param name="sIniDataFilePath">Path to the INI file</param>
		public string GetOnlineChannel(string sIniDataFilePath)
		{
			return SPM5hwInfo.GetOnlineChannel(sIniDataFilePath);
		}


		#endregion

	}
}
