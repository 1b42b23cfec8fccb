using System; 
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.DeviceConfigurationConversion;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.DynamicMediaAllocation;
using ElveRo.PG5.DeviceConfigurator;

namespace ElveRo.PG5.ConfigurationConversion
{
	/// <summary>
	/// Converts a SPM5 hardware settings (.5HW) to a Lanverex Xml file (.scf).
	/// </summary>
	public class SPM5hwToLanverexXml
	{
		/// <summary>
		/// Contains the configuration settings.
		/// </summary>
		private IniStructure iniConfig;

		/// <summary>
		/// Class that handles the XML CPU file.
		/// </summary>
		private LanverexObjectManager objectManager;

		/// <summary>
		/// PCD type of the scf.
		/// </summary>
		private string sPCDType;

		/// <summary>
		/// Creates a new SPM5hwToLanverexXml instance.
		/// </summary>
		/// <param name="objectManager">Class that handles the XML CPU file.</param>
		public SPM5hwToLanverexXml(LanverexObjectManager objectManager)
		{
			iniConfig = null;
			this.objectManager = objectManager;
		}

		/// <summary>
		/// Load IniFile and set all devices values.
		/// </summary>
		/// <param name="sDeviceSettingsFilePath">The device settings file path.</param>
		/// <param name="bPCDTypeNotSupported">True if the PCD type is not supported.</param>
		/// <returns>The Xml document, or null on failure.</returns>
		public DevDocument GetXmlDocumentFromSettingsFile(string sDeviceSettingsFilePath, out bool bPCDTypeNotSupported)
		{
			bPCDTypeNotSupported = false;
			// This second instance is never used; the conversion runs on this instance, whose
			// iniConfig GetPCDType fills.
			SPM5hwToLanverexXml iniHandler = new SPM5hwToLanverexXml(objectManager);
			string sPCDType = GetPCDType(sDeviceSettingsFilePath);
			if (string.IsNullOrEmpty(sPCDType))
			{
				// An empty type means the controller list has no entry for the number, so it is
				// reported as unsupported.
				bPCDTypeNotSupported = true;			
				return null;
			}
			// GetPCDType returns error texts in place of a type, so they must be matched here by
			// exact string along with the list's entry for -1.
			if (sPCDType == "unknow pcd type" || sPCDType == "5HW file not found!" || sPCDType == objectManager.controllerTypeList.GetXmlPCDTypeFromNumber(-1, false))
			{
				System.Diagnostics.Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning, string.Format("Info : unable to retrieve the PCD type ('{0}').", sPCDType));
				return null;
			}
			DevDocument xmlDoc = new DevDocument(objectManager);
			if (xmlDoc.New(sPCDType) != true)
			{
				System.Diagnostics.Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceWarning, string.Format("Warning : unable to create Xml document for the PCD type '{0}'.", sPCDType));
				return null;
			}
			// get device element and load the device configuration into
			if (this.SetDeviceConfiguration(xmlDoc.GetDeviceElement()) != true)
				return null;
			return xmlDoc;
		}

		/// <summary>
		/// Returns the PCD type of the device settings file.
		/// </summary>
		/// <param name="sIniDataFilePath">The device settings file path.</param>
		/// <returns>The PCD type or an error text if unable to retrieve it.</returns>
		public string GetPCDType(string sIniDataFilePath)
		{
			// The parsed file is kept in the field for later use by SetDeviceConfiguration.
			iniConfig = IniStructure.ReadIni(sIniDataFilePath);
			if (iniConfig == null)
			{
				System.Diagnostics.Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Unable to open the device file '{0}'.", sIniDataFilePath));
				return "5HW file not found!";
			}
			int iPCDType;
			try
			{
				iPCDType = Int32.Parse(iniConfig.GetValue("Pcd", "PcdType"));
			}
			catch
			{
				System.Diagnostics.Trace.WriteLineIf(CC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Unable to retrieve PCD type '{0}'", iniConfig.GetValue("Pcd", "PcdType")));
				return "unknow pcd type";
			}
			string sPCDType = objectManager.controllerTypeList.GetXmlPCDTypeFromNumber(iPCDType, true);

			if (sPCDType.StartsWith("pcd1.controller.pcd1"))
			{
				// PCD1 models are told apart by memory size, IP module and modem, since the
				// numeric type alone does not tell them apart.
				if (iniConfig.GetValue("Pcd", "CodeTextMemSize") == "448" || iniConfig.GetValue("Pcd", "CodeTextMemSize") == "512")
				{
					if (iniConfig.GetValue("IPModule", "IPModuleUsed") == "1")
						return "pcd1.controller.pcd1m135";
					return "pcd1.controller.pcd1m125";
				}
				if (iniConfig.GetValue("IPModule", "IPModuleUsed") == "1")
					return "pcd1.controller.pcd1m130";
				else if (iniConfig.GetValue("SbusPgu", "ModemUsed") == "1")
					return "pcd1.controller.pcd1m120";
				return "pcd1.controller.pcd1m110";
			}
			else if (sPCDType.StartsWith("pcd2.controller.pcd2m1") && sPCDType != "pcd2.controller.pcd2m170")
			{
				if (iniConfig.GetValue("IPModule", "IPModuleUsed") == "1")
					return "pcd2.controller.pcd2m150";
				// IniToXmlTools reads its settings from a static field, so it must be set before
				// the port lookups below.
				IniToXmlTools.iniConfig = iniConfig;
				// Serial S-Bus or gateway master on a port above 1, or a modem, selects pcd2m120;
				// otherwise pcd2m150.
				if (iniConfig.GetValue("SbusPgu", "SerialUsed") == "1" && IniToXmlTools.GetSBUSPGUPort() > 1 || (iniConfig.GetValue("SbusGateway", "GatewayUsed") == "1" && IniToXmlTools.GetGatewayMasterPort() > 1 || iniConfig.GetValue("SbusPgu", "ModemUsed") == "1"))
					return "pcd2.controller.pcd2m120";
				return "pcd2.controller.pcd2m150";
			}
			return sPCDType;
		}

		/// <summary>
		/// Gets Ini values to set Xml Device Configuration.
		/// </summary>
		/// <param name="xDeviceRoot">Device root element.</param>
		/// <returns>True if success, false otherwise.</returns>
		public bool SetDeviceConfiguration(System.Xml.XmlElement xDeviceRoot)
		{
			return objectManager.ScriptIniToXmlConversion(iniConfig, xDeviceRoot);
		}

	}
}
