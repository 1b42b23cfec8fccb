/*
 * Translates device settings read through DevTool into keys of one shared INI structure, section
 * by section. It covers PCD type and options, password, memory layout, serial S-Bus and modem, the
 * S-Bus, Profi-S-Bus and TCP/IP gateways, IP modules and the three Profi-S-Bus sections. Each
 * public Set method reads the properties it needs and maps display strings to numeric codes with
 * the private lookup helpers. It then passes the values to a low-level writer that calls
 * iniConfig.ModifyValue once for every key of one section. The static iniConfig field must hold a
 * structure before any method runs, because every writer uses it. Results are combined with the
 * non-short-circuit &=, so later keys are still attempted after a write returns false, and the
 * bool is true only when every write returned true.
 */
using System;
using System.Xml;

using ElveRo.PG5.XMLTools;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
	#region XmlToIniTools


	/// <summary>
	/// Holds no state other than iniConfig. The outcome of each call depends only on the properties
	/// DevTool returns at that moment and on the values already in that structure.
	/// </summary>
	public static class XmlToIniTools
	{


		/// <summary>
		/// Target structure written by every Set method, so assign it before calling any of them. A
		/// few methods also read current values from it (PcdType and the IP keys) to decide whether
		/// a rebuild flag must be set.
		/// </summary>
		public static IniHandler.IniStructure iniConfig;








		#region Methods



		#region PCD
		#region Password


		/// <summary>
		/// Writes Pcd Password and PasswordTimeout. When passwordenabled is anything other than "1"
		/// (missing, "0", empty), the defaults below are written, so an old password in the INI is
		/// overwritten rather than kept.
		/// </summary>
		public static bool SetPCDPassword()
		{
			// Default pair written whenever the password is not enabled.
			string sPassword = "00000000";
			string sPasswordTimeout = "1";

			string sEnabled = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "password", "passwordenabled");

			// Only the exact string "1" enables the password, and the two reads below happen only
			// in that case.
			if(sEnabled == "1")
			{
				sPassword = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "password", "password");
				sPasswordTimeout = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "password", "passwordtimeout");
			}

			bool ret;

			ret = iniConfig.ModifyValue("Pcd", "Password", sPassword, true);
			ret &= iniConfig.ModifyValue("Pcd", "PasswordTimeout", sPasswordTimeout, true);

			return ret;
		}


		#endregion

		#region Pcd Parameters

		/// <summary>
		/// Writes the Pcd section from caller-supplied strings. The five flag arguments are
		/// concatenated after 27 zeros, so with one-character flags Options is 32 characters long.
		/// </summary>
		public static bool SetPCDParameters(	string sPCDType, string sCommsModule1, string sCommsModule2, string sCommsModule3,
												string sEnabledBusTermination, string sFullRS232, string sRunHaltEnable, string sXOB1Enable, string ResetOutputEnable											
												)
		{

			bool ret = true;

			// This comparison must stay before PcdType is overwritten. Placed after the write
			// below, it would always see equal values and BuildAllRequired would never be set.
			if(sPCDType != iniConfig.GetKeyValueString("Pcd", "PcdType"))
			{
				// The flag is only ever set to 1 here, never cleared, so once a type change is
				// seen it stays set in the INI.
				ret &= iniConfig.ModifyValue("MediaAssignment", "BuildAllRequired", "1", true);			// Mark all for  build (after a the Comms Module type, to be changed, has been changed)
			}

			ret &= iniConfig.ModifyValue("Pcd", "PcdType", sPCDType, true);
			
			// NumberOfCpus is forced to 1 whatever the type.
			ret &= iniConfig.ModifyValue("Pcd", "NumberOfCpus", "1", true);

			ret &= iniConfig.ModifyValue("Pcd", "CommsModule1", sCommsModule1, true);
			ret &= iniConfig.ModifyValue("Pcd", "CommsModule2", sCommsModule2, true);
			ret &= iniConfig.ModifyValue("Pcd", "CommsModule3", sCommsModule3, true);


			// Example: flags "1","0","1","0","0" give 27 zeros followed by 10100.
			ret = ret & iniConfig.ModifyValue("Pcd", "Options", string.Format("000000000000000000000000000{0}{1}{2}{3}{4}", 
			sEnabledBusTermination, sFullRS232, sRunHaltEnable, sXOB1Enable, ResetOutputEnable)
			, true);			// first value

			return ret;
		}

		/// <summary>
		/// Maps a comms module identifier to a slot content code returned as a string. The two
		/// pcd2f52x modules give "4", pcd7f650 gives "7" and pcd7f750 gives "5". Any other value,
		/// including null or empty, falls to the default "1".
		/// </summary>
		public static string GetSlotContent(string sCommModule)
		{

			switch(sCommModule)
			{
				case "pcd2.commsmodule.pcd2f520" :
				case "pcd2.commsmodule.pcd2f522" : return 4.ToString();
				case "pcd7.commsmodule.pcd7f650" : return 7.ToString();
				case "pcd7.commsmodule.pcd7f750" : return 5.ToString();
				default : return 1.ToString();
			}
		}
		
		#endregion

		#region Pcd Memory

		/// <summary>
		/// Reads codetextmemory and extensionmemory and takes the first Code and Text segment sizes
		/// from a fixed table keyed by the code/text size string. Example: "128" gives CodeSizes
		/// "24,0,0,0,0,0,0" and TextSizes "32,0,0,0,0,0,0". The extension memory value is used both
		/// as ExtenMemSize and as the first ExtenSizes entry.
		/// </summary>
		public static bool SetMemory_PCD1_PCD2()
		{
			string sCodeTextMemSize =  ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "codetextmemory");
			string sExtenMemSize = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensionmemory");
			
			string sCodeSizes;
			string sTextSizes;

			switch(sCodeTextMemSize)
			{
				case "17" : 
				{
					sCodeSizes = "3";
					sTextSizes = "5";
					break;
				}
				case "32" : 
				{
					sCodeSizes = "6";
					sTextSizes = "8";
					break;
				}
				case "64" : 
				{
					sCodeSizes = "12";
					sTextSizes = "16";
					break;
				}
				case "128" : 
				{
					sCodeSizes = "24";
					sTextSizes = "32";
					break;
				}
				case "112" : 
				{
					sCodeSizes = "21";
					sTextSizes = "28";
					break;
				}
				case "448" : 
				{
					sCodeSizes = "84";
					sTextSizes = "112";
					break;
				}
				case "512" : 
				{
					sCodeSizes = "96";
					sTextSizes = "128";
					break;
				}
				// Any size not in the table, including an empty string, gets the same sizes as
				// "17".
				default: 
				{
					sCodeSizes = "3";
					sTextSizes = "5";
					break;
				}
			}


			// By argument position, EpromType is fixed to "0", EpromSize comes from epromsize, and
			// the last argument is DataMemBackupSize.
			return SetPCDMemoryParameters(sCodeTextMemSize,
				sExtenMemSize,
				sCodeSizes, 
				sTextSizes, 
				sExtenMemSize,										// same used in [Preferences] if extensionmemorybackup = 0
				ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensioninit"),
				"0",
				ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "epromsize"),
				"0");										// Must be zero
		}

		/// <summary>
		/// Chooses one of four fixed layouts. No size from the XML is passed through, only the two
		/// selector properties are read. ExtenMemSize is always 0, and CodeTextMemSize is 512 on
		/// every path except the 256 case.
		/// </summary>
		public static bool SetMemory_PCD3M3230_PCD3M3330_PCD3M2xx0()
		{
			// PCD3M5540TF052 has a memory setting that does not appear in the xml
			if(ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "codetextextensionmemory") == "256")
			{
				return SetPCDMemoryParameters("256", "0", "40", "32", "64", "0", "0", "0", "128");
			}
			else

			{
				// Only "0" and "64" are matched; any other backup value, including an empty one,
				// takes the final branch.
				string ext = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensionmemorybackup");
				if(ext == "0")
				{
					return SetPCDMemoryParameters("512", "0", "80", "64" , "128", "0", "0", "0", "0");
				}
				else if(ext == "64")
				{
					return SetPCDMemoryParameters("512", "0", "72", "32", "64", "0", "0", "0", "128");
				}
				else			// 128
				{
					return SetPCDMemoryParameters("512", "0", "28", "16", "128", "0", "0", "0", "256");
				}
			}
		}
		/// <summary>
		/// Keyed first by codetextextensionmemory. "256" and "512" are matched explicitly, and
		/// every other value is handled by the 1024 table below, which is keyed by
		/// extensionmemorybackup.
		/// </summary>
		public static bool SetMemory_PCD3M5xx0_PCD3M6xx0_PCD2M5xx0()
		{

			string sCodeTextMemSize =  ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "codetextextensionmemory");
					

			if(sCodeTextMemSize == "256")
			{
				return SetPCDMemoryParameters("256", "0", "40", "32", "64", "0", "0", "0", "128");
			}
			else if(sCodeTextMemSize == "512")
			{
				// With 512 the backup choice only changes DataMemBackupSize: "0" writes 0 and any
				// other value writes 512.
				string ext = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensionmemorybackup");
				
				if(ext == "0")
				{
					return SetPCDMemoryParameters("512", "0", "80", "64", "128", "0", "0", "0", "0");
				}
				else
				{
					return SetPCDMemoryParameters("512", "0", "80", "64", "128", "0", "0", "0", "512");
				}

			}
			else			// 1024
			{
				// Each listed backup size gives a different code, text and extension split.
				// Example: "128" writes CodeSizes 144, TextSizes 64, ExtenSizes 128 and
				// DataMemBackupSize 256.
				switch(ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensionmemorybackup"))
				{
					case "0" :		return SetPCDMemoryParameters("1024", "0", "160", "128", "256", "0", "0", "0", "0");
					case "64" :		return SetPCDMemoryParameters("1024", "0", "176", "128", "64", "0", "0", "0", "128");
					case "128" :	return SetPCDMemoryParameters("1024", "0", "144", "64", "128", "0", "0", "0", "256");
					case "192" :	return SetPCDMemoryParameters("1024", "0", "104", "32", "192", "0", "0", "0", "384");
					case "256" :	return SetPCDMemoryParameters("1024", "0", "58", "24", "256", "0", "0", "0", "512");
				}
				// Reached only when the backup value matches none of the five cases. No memory key
				// is written and true is returned, so the Pcd memory keys keep whatever they held
				// before.
				return true;
			}
		}

		/// <summary>
		/// A code/text size of "240" selects 45 and 60, and every other value selects 189 and 252.
		/// Extension size and extensioninit come from the XML, while EpromSize and
		/// DataMemBackupSize are written as 0.
		/// </summary>
		public static bool SetMemory_PCS()
		{


			string sCodeTextMemSize =  ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "codetextmemory");
			string sExtenMemSize = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensionmemory");
			
			string sCodeSizes;
			string sTextSizes;
			
			if(sCodeTextMemSize == "240")
			{
				sCodeSizes = "45";
				sTextSizes = "60";
			}
			else
			{
				sCodeSizes = "189";
				sTextSizes = "252";
			}
			return SetPCDMemoryParameters(	sCodeTextMemSize, sExtenMemSize,
				sCodeSizes, sTextSizes, sExtenMemSize,				// same used in [Preferences] if extensionmemorybackup = 0
				ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "memory", "extensioninit"),
				"0", "0", "0");					// Must be zero
		}
		/// <summary>
		/// Low-level writer for the Pcd memory keys, called by every SetMemory variant. Each of the
		/// three list values gets the given number as its first element followed by six zeros. For
		/// example, sCodeSizes "80" becomes "80,0,0,0,0,0,0".
		/// </summary>
		public static bool SetPCDMemoryParameters(string sCodeTextMemSize, string sExtenMemSize, string sCodeSizes, string sTextSizes, string sExtenSizes, string sExtensionInit,
			string sEpromType, string sEpromSize, string sDataMemBackupSize
			)
		{
			// Most code will only build correctly if ManualMemAlloc is set to 0
			// It is always set to 0 in the PCD XML V1 files
			bool ret = iniConfig.ModifyValue("Pcd", "ManualMemAlloc", "0", true);


			ret &= iniConfig.ModifyValue("Pcd", "CodeTextMemSize",  sCodeTextMemSize, true);
			ret &= iniConfig.ModifyValue("Pcd", "ExtenMemSize", sExtenMemSize, true);		
			ret &= iniConfig.ModifyValue("Pcd", "CodeSizes", string.Format("{0},0,0,0,0,0,0", sCodeSizes), true);
			ret &= iniConfig.ModifyValue("Pcd", "TextSizes", string.Format("{0},0,0,0,0,0,0", sTextSizes), true);
			ret &= iniConfig.ModifyValue("Pcd", "ExtenSizes", string.Format("{0},0,0,0,0,0,0", sExtenSizes), true);

			ret &= iniConfig.ModifyValue("Pcd", "ExtensionInit", sExtensionInit, true);
			ret &= iniConfig.ModifyValue("Pcd", "EpromType", sEpromType, true);
			ret &= iniConfig.ModifyValue("Pcd", "EpromSize", sEpromSize, true);
			ret &= iniConfig.ModifyValue("Pcd", "DataMemBackupSize", sDataMemBackupSize, true);

			

			return ret;
		}
		#endregion

		#region Sbus

		/// <summary>
		/// Copies sbusenabled and sbusstation into SbusPgu SbusUsed and Station with no code
		/// lookup, so the XML strings are written as they are.
		/// </summary>
		public static bool SetSBus()
		{
			bool ret = iniConfig.ModifyValue("SbusPgu", "SbusUsed", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "sbus", "sbusenabled"), true);
			ret &= iniConfig.ModifyValue("SbusPgu", "Station", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "sbus", "sbusstation"), true);

			return ret;
		}

		#endregion


		#region SbusPGU Parameters

		/// <summary>
		/// Serial S-Bus and modem for PCD1/PCD2. The slot scan runs only when the onboardcomms
		/// checks report serial port 1, serial port 2 or the modem enabled. Each slot is tested for
		/// serialsbus, then serialsbus2, then modem, and the first match is the only one used,
		/// because every branch breaks. If a flag is set but no slot matches, nothing is written
		/// and true is returned.
		/// </summary>
		public static bool SetSBusPGUAndModem_PCD1_PCD2()
		{
			bool ret = true;

			bool bEnabled = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus", "enabledserialsbus")
				|| DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus2", "enabledserialsbus2");
			bool bEnabledModem = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "modem", "enabledmodem");

			if(bEnabled || bEnabledModem)
			{
				XmlNodeList slotList;
				string sIsRS485;		

				slotList = DevTool.GetSlotList("onboardcomms");
			
				foreach(XmlNode xNode in slotList)
				{
					if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus") == "1")			// serial1
					{
						// PguIsRS485 is 1 only when the slot uses port 0 and its porttype is
						// exactly "rs485"; any other combination writes 0.
						sIsRS485 = "0";
						if(DevTool.GetPropertyValueStringFromSlot(xNode, "port") == "0" && DevTool.GetPropertyValueStringFromSlot(xNode, "porttype") == "rs485")
							sIsRS485 = "1";
						ret &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),					// 0 / 1
							sIsRS485,					// only used for port 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						// Serial S-Bus and modem are exclusive here. Choosing serial writes the
						// modem as unused, with port -1, the 9600 baud code "7" and mode "2".
						ret &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");

						break;
					}
					else if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus2") == "1")			// serial2
					{
						ret &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),					// 1 Only
							"0",
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"));

						ret &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
						

						break;
					}
					else if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledmodem") == "1")			// modem
					{
						// Modem slot: serial S-Bus is written as unused (SerialUsed 0) but still
						// receives this slot's port, baud, mode and timing values.
						ret &= SetSerialSbus(	"0",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),
							"0",
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						string sModemName = DevTool.GetPropertyValueStringFromSlot(xNode, "modemname");
						string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNode, "modeminit");
						string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNode, "modemreset");

						
						// The modem reuses the slot's serial port, baud, mode and timing
						// properties; only the name, init and reset strings are specific to the
						// modem.
						ret &= SetModem(	"1", sModemName, sModemInit, sModemReset,
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),									// 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						break;
					}

				}
			}
			else
			{
				// No serial or modem flag is set, so both are written as unused with port -1.
				ret = DisableSerialAndModem();
			}

			return ret;
		}
			
		/// <summary>
		/// Unlike the PCD1/PCD2 version, serial S-Bus and the modem can both be enabled. When the
		/// modem is also enabled, the serial branches do not break, so the loop goes on to later
		/// slots to find the modem. A slot with serial enabled can also supply the modem, as the
		/// modem's module on socketB1 or socketB2 serves the S-Bus on its second port.
		/// </summary>
		public static bool SetSBusPGUAndModem_PCD2M480()
		{
			bool ret = true;

            bool bEnabled = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus", "enabledserialsbus")
				|| DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus2", "enabledserialsbus2");
			bool bEnabledModem = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "modem", "enabledmodem");

			if(bEnabled || bEnabledModem)
			{
				XmlNodeList slotList;
				string sIsRS485;		

				slotList = DevTool.GetSlotList("onboardcomms");


			
				foreach(XmlNode xNode in slotList)
				{
					// Each branch also tests the matching overall flag, so a slot property is
					// acted on only when that flag is set.
					if(bEnabled == true && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus") == "1")			// serial1
					{
						sIsRS485 = "0";
						if(DevTool.GetPropertyValueStringFromSlot(xNode, "port") == "0" && DevTool.GetPropertyValueStringFromSlot(xNode, "porttype") == "rs485")
							sIsRS485 = "1";
						ret &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),					// 0 / 1
							sIsRS485,					// only used for port 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						// The loop stops here only when no modem is enabled. Otherwise it
						// continues, and because the modem test below is a separate if, this same
						// slot is also checked for a modem.
						if(bEnabledModem == false)
						{
							ret &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
							break;
						}
					}
					else if(bEnabled == true && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus2") == "1")			// serial2
					{
						ret &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),					// 1 Only
							"0",
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"));

						if(bEnabledModem == false)
						{
							ret &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
							break;
						}
					}
					// This is not an else-if, so one slot can satisfy a serial branch and this
					// branch in the same iteration. When serial is also enabled, no branch breaks.
					// The scan then visits every slot, each later matching slot rewrites the same
					// keys, and the last match wins.
					if(bEnabledModem == true && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledmodem") == "1")			// modem
					{
						string sModemName = DevTool.GetPropertyValueStringFromSlot(xNode, "modemname");
						string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNode, "modeminit");
						string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNode, "modemreset");

						
						ret &= SetModem(	"1", sModemName, sModemInit, sModemReset,
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),									// 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						// Modem only: serial is written as unused with this slot's port data, and
						// the scan stops.
						if(bEnabled == false)
						{
							ret &= SetSerialSbus(	"0",
								DevTool.GetPropertyValueStringFromSlot(xNode, "port"),
								"0",
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));
							break;
						}
					}
				}
			}
			else
			{
				ret &= DisableSerialAndModem();
			}

			return ret;
		}

		/// <summary>
		/// Only the first serial port flag is checked, and the modem test is an else-if, so a slot
		/// with serial S-Bus enabled is never also read as the modem slot. Serial and modem may
		/// both be enabled; the loop breaks early only when one of them is disabled.
		/// </summary>
		public static bool SetSBusPGUAndModem_PCD3M2xx0()
		{
			bool ret = true;

			bool bEnabled = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus", "enabledserialsbus");
			bool bEnabledModem = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "modem", "enabledmodem");

			if(bEnabled || bEnabledModem)
			{
				XmlNodeList slotList;
				string sIsRS485;		

				slotList = DevTool.GetSlotList("onboardcomms");


			
				foreach(XmlNode xNode in slotList)
				{
					if(bEnabled == true && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus") == "1")			// serial1
					{
						sIsRS485 = "0";
						if(DevTool.GetPropertyValueStringFromSlot(xNode, "port") == "0" && DevTool.GetPropertyValueStringFromSlot(xNode, "porttype") == "rs485")
							sIsRS485 = "1";
						ret &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),					// 0 / 1
							sIsRS485,					// only used for port 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						if(bEnabledModem == false)
						{
							ret &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
							break;
						}
					}
					else if(bEnabledModem == true && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledmodem") == "1")			// modem
					{
						string sModemName = DevTool.GetPropertyValueStringFromSlot(xNode, "modemname");
						string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNode, "modeminit");
						string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNode, "modemreset");

						
						ret &= SetModem(	"1", sModemName, sModemInit, sModemReset,
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),									// 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						if(bEnabled == false)
						{
							ret &= SetSerialSbus(	"0",
								DevTool.GetPropertyValueStringFromSlot(xNode, "port"),
								"0",
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));
							break;
						}
					}
				}
			}
			else
			{
				ret &= DisableSerialAndModem();
			}

			return ret;
		}

		/// <summary>
		/// Uses the PCD1/PCD2 first-match rule without a second serial port. PguIsRS485 is always
		/// written as 0 here, whatever the port type.
		/// </summary>
		public static bool SetSBusPGUAndModem_PCS()
		{
			bool ret = true;

            bool bEnabled = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus", "enabledserialsbus");
            bool bEnabledModem = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "modem", "enabledmodem");

			if(bEnabled || bEnabledModem)
			{
				XmlNodeList slotList;

				slotList = DevTool.GetSlotList("onboardcomms");
			
				foreach(XmlNode xNode in slotList)
				{
					if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus") == "1")			// serial1
					{
						ret &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),					// 0 / 1
							"0",
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						ret &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");

						break;
					}
					else if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledmodem") == "1")			// modem
					{
						// Modem slot: serial is written as unused but takes this slot's port and
						// line values.
						ret &= SetSerialSbus(	"0",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),
							"0",
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						string sModemName = DevTool.GetPropertyValueStringFromSlot(xNode, "modemname");
						string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNode, "modeminit");
						string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNode, "modemreset");

						
						ret &= SetModem(	"1", sModemName, sModemInit, sModemReset,
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),									// 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

						break;
					}
				}
			}
			else
			{
				ret &= DisableSerialAndModem();
			}
			return ret;
		}

		/// <summary>
		/// Looks at two slot lists. onboardcomms is scanned when its serial or modem flag is set,
		/// and onboardslots only when neither of those is set. Comms settings therefore take
		/// precedence, and the two lists are never combined. Serial and modem can both be enabled,
		/// and each branch breaks only when the other function is disabled everywhere.
		/// </summary>
		public static bool SetSBusPGUAndModem_PCD3Mxxx0_PCD2M5xx0()
		{
			// Six flags, for serial and modem on onboardcomms and on both ports of onboardslots.
			// Together they pick the list to scan and decide when a branch may stop early.
			bool bCommsEnabledSbus = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "serialsbus", "enabledserialsbus");
			bool bSlotsEnabledSbus = DevTool.GetBoolPropertiesEx("onboardslots", string.Empty, "serialsbus", "enabledserialsbus");
			bool bSlotsEnabledSbus2 = DevTool.GetBoolPropertiesEx("onboardslots", string.Empty, "serialsbus2", "enabledserialsbus2");

			bool bCommsEnabledModem = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "modem", "enabledmodem");
			bool bSlotsEnabledModem = DevTool.GetBoolPropertiesEx("onboardslots", string.Empty, "modem", "enabledmodem");
			bool bSlotsEnabledModem2 = DevTool.GetBoolPropertiesEx("onboardslots", string.Empty, "modem2", "enabledmodem2");


			bool ret_Poke = true;


			if(bCommsEnabledSbus || bCommsEnabledModem)
			{
				XmlNodeList slotListComms;
				slotListComms = DevTool.GetSlotList("onboardcomms");			

			
				foreach(XmlNode xNodeComms in slotListComms)
				{
					if(bCommsEnabledSbus && DevTool.GetPropertyValueStringFromSlot(xNodeComms, "enabledserialsbus") == "1")			// serial1
					{
						string sIsRS485 = "0";
						if(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "port") == "0" && DevTool.GetPropertyValueStringFromSlot(xNodeComms, "porttype") == "rs485")
							sIsRS485 = "1";
						ret_Poke &= SetSerialSbus(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "port"),					// 0 / 1
							sIsRS485,					// only used for port 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "timeoutserialsbus"));

						// The modem check here includes the onboardslots modem flags, but only
						// comms slots are scanned in this branch. An enabled slot modem therefore
						// keeps the loop running without its settings being written.
						if(!(bCommsEnabledModem || bSlotsEnabledModem || bSlotsEnabledModem2))
						{
							ret_Poke &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
							break;
						}
					}
					else if(bCommsEnabledModem && DevTool.GetPropertyValueStringFromSlot(xNodeComms, "enabledmodem") == "1")			// modem
					{
						string sModemName = DevTool.GetPropertyValueStringFromSlot(xNodeComms, "modemname");
						string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNodeComms, "modeminit");
						string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNodeComms, "modemreset");

						
						ret_Poke &= SetModem(	"1", sModemName, sModemInit, sModemReset,
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "port"),									// 0
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNodeComms, "timeoutserialsbus"));


						// Serial is written as unused only when no serial flag is set on comms or
						// on slots.
						if(!(bCommsEnabledSbus || bSlotsEnabledSbus || bSlotsEnabledSbus2))
						{
							ret_Poke &= SetSerialSbus(	"0",
								DevTool.GetPropertyValueStringFromSlot(xNodeComms, "port"),
								"0",
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "baudrateserialsbus")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNodeComms, "mode")),
								DevTool.GetPropertyValueStringFromSlot(xNodeComms, "tsdelay"),
								DevTool.GetPropertyValueStringFromSlot(xNodeComms, "tndelay"),
								DevTool.GetPropertyValueStringFromSlot(xNodeComms, "timeoutserialsbus"));
							break;
						}
					}
				}
			}
			else if(bSlotsEnabledSbus || bSlotsEnabledSbus2 || bSlotsEnabledModem || bSlotsEnabledModem2)
			{
				// Reached only when neither comms flag is set. Each slot is tested for serial
				// first and then for a modem in the same iteration.
				XmlNodeList slotList;
				slotList = DevTool.GetSlotList("onboardslots");

				
				foreach(XmlNode xNode in slotList)
				{
					// The modem tests below are a separate if, so one slot can supply both serial
					// S-Bus and the modem.
					if(bSlotsEnabledSbus || bSlotsEnabledSbus2)
					{
						if(bSlotsEnabledSbus && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus") == "1")			// serial1
						{
							string sIsRS485 = "0";
							if(DevTool.GetPropertyValueStringFromSlot(xNode, "port") == "0" && DevTool.GetPropertyValueStringFromSlot(xNode, "porttype") == "rs485")
								sIsRS485 = "1";
							ret_Poke &= SetSerialSbus(	"1",
								DevTool.GetPropertyValueStringFromSlot(xNode, "port"),					// 0 / 1
								sIsRS485,					// only used for port 0
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

							if(!(bSlotsEnabledModem || bSlotsEnabledModem2))
							{
								ret_Poke &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
								break;
							}
						}
						else if(bSlotsEnabledSbus2 && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledserialsbus2") == "1")			// serial2
						{
							// Unlike the other serial2 branches in this file, RS485 here is
							// derived from port2 and porttype2.
							string sIsRS485 = "0";
							if(DevTool.GetPropertyValueStringFromSlot(xNode, "port2") == "0" && DevTool.GetPropertyValueStringFromSlot(xNode, "porttype2") == "rs485")
								sIsRS485 = "1";
	
							ret_Poke &= SetSerialSbus(	"1",
								DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),
								sIsRS485,					// only used for port 0
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"));

							if(!(bSlotsEnabledModem|| bSlotsEnabledModem2))
							{
								ret_Poke &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");
								break;
							}
						}
					}
					// The modem may come from either port of a slot; modem2 reads every property
					// with the 2 suffix, including port2 and the modem strings.
					if(bSlotsEnabledModem || bSlotsEnabledModem2)
					{
						if(bSlotsEnabledModem && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledmodem") == "1")			// modem
						{
							string sModemName = DevTool.GetPropertyValueStringFromSlot(xNode, "modemname");
							string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNode, "modeminit");
							string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNode, "modemreset");
						
							ret_Poke &= SetModem(	"1", sModemName, sModemInit, sModemReset,
								DevTool.GetPropertyValueStringFromSlot(xNode, "port"),									// 0
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));

							if(!(bSlotsEnabledSbus || bSlotsEnabledSbus2))
							{
								ret_Poke &= SetSerialSbus(	"0",
									DevTool.GetPropertyValueStringFromSlot(xNode, "port"),					// 0 Only
									"0",
									GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
									GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
									DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
									DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
									DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"));
								break;
							}
						}
						else if(bSlotsEnabledModem2 && DevTool.GetPropertyValueStringFromSlot(xNode, "enabledmodem2") == "1")			// modem2
						{
							string sModemName = DevTool.GetPropertyValueStringFromSlot(xNode, "modemname2");
							string sModemInit = DevTool.GetPropertyValueStringFromSlot(xNode, "modeminit2");
							string sModemReset = DevTool.GetPropertyValueStringFromSlot(xNode, "modemreset2");
						
							ret_Poke &= SetModem(	"1", sModemName, sModemInit, sModemReset,
								DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),
								GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
								GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
								DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"));

							if(!(bSlotsEnabledSbus || bSlotsEnabledSbus2))
							{
								ret_Poke &= SetSerialSbus(	"0",
									DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),
									"0",
									GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
									GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
									DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
									DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
									DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"));
								break;
							}
						}
					}
				}
			}
			else			// Nothing enabled
			{
				ret_Poke &= DisableSerialAndModem();
			}

			return ret_Poke;
		}

		/// <summary>
		/// Writes serial S-Bus and modem as unused, both with port -1, baud code "7", mode "2" and
		/// zero timings. The Set methods call it when none of their serial or modem flags is set.
		/// </summary>
		public static bool DisableSerialAndModem()
		{
			bool ret_Poke = SetSerialSbus("0", "-1", "0", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");		// Set Serial port to "Non - Existant"
			ret_Poke &= SetModem("0", string.Empty, string.Empty, string.Empty, "-1", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0");

			return ret_Poke;
		}



		/// <summary>
		/// Writes the serial S-Bus keys of SbusPgu. PguPorts is a seven-entry list with the given
		/// port first and -1 in the other six. For example, port "1" gives "1,-1,-1,-1,-1,-1,-1",
		/// and the disabled port "-1" gives seven -1 entries.
		/// </summary>
		public static bool SetSerialSbus(string sSerialUsed, string sPGUPort, string sPGUIsRS485, string sBaudRate, string sMode, string sTsDelay, string sTnDelay, string sTimeout)
		{
			bool ret = iniConfig.ModifyValue("SbusPgu", "SerialUsed", sSerialUsed, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "PguPorts", string.Format("{0},-1,-1,-1,-1,-1,-1", sPGUPort), true);
			ret &= iniConfig.ModifyValue("SbusPgu", "PguIsRS485", sPGUIsRS485, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "BaudRate", sBaudRate, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "Mode", sMode, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "TsDelay", sTsDelay, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "TnDelay", sTnDelay, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "Timeout", sTimeout, true);

			return ret;
		}

		/// <summary>
		/// The used flag and the name, init and reset strings go to SbusPgu, while the port list
		/// and line settings go to the separate SbusModem section. ModemPorts uses the same
		/// seven-entry format as PguPorts.
		/// </summary>
		public static bool SetModem(string sModemUsed, string sModemName, string sModemInit, string sModemReset, string sModemPort, string sBaudRate, string sMode, string sTsDelay, string sTnDelay, string sTimeout)
		{
			bool ret = iniConfig.ModifyValue("SbusPgu", "ModemUsed", sModemUsed, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "ModemName", sModemName, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "ModemInit", sModemInit, true);
			ret &= iniConfig.ModifyValue("SbusPgu", "ModemReset", sModemReset, true);
			ret &= iniConfig.ModifyValue("SbusModem", "ModemPorts", string.Format("{0},-1,-1,-1,-1,-1,-1", sModemPort), true);
			ret &= iniConfig.ModifyValue("SbusModem", "BaudRate", sBaudRate, true);
			ret &= iniConfig.ModifyValue("SbusModem", "Mode", sMode, true);
			ret &= iniConfig.ModifyValue("SbusModem", "TsDelay", sTsDelay, true);
			ret &= iniConfig.ModifyValue("SbusModem", "TnDelay", sTnDelay, true);
			ret &= iniConfig.ModifyValue("SbusModem", "Timeout", sTimeout, true);

			return ret;
		}
		#endregion

		#region SbusGateway Parameters

		/// <summary>
		/// Configures SbusGateway from the first slot with gateway port 1 or 2 enabled. Each match
		/// returns at once, so later slots are never read. Comms slots take BreakLength from
		/// GetBreakLength, while onboardslots modules always write "4". If a flag is set but no
		/// slot property matches, nothing is written and true is returned.
		/// </summary>
		public static bool SetSBusGateway(string sPCDType)
		{
			// Comms and slot flags for both gateway ports are read first; any comms flag makes the
			// comms list win over the slots.
			bool bEnabled = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "gatewayserialsbus", "enabledgatewayserialsbus");
			bool bEnabled2 = DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "gatewayserialsbus2", "enabledgatewayserialsbus2");

			bool bEnabledSlot = DevTool.GetBoolPropertiesEx("onboardslots", string.Empty, "gatewayserialsbus", "enabledgatewayserialsbus");
			bool bEnabled2Slot = DevTool.GetBoolPropertiesEx("onboardslots", string.Empty, "gatewayserialsbus2", "enabledgatewayserialsbus2");


			if(bEnabled || bEnabled2)
			{
				XmlNodeList onBoardSlots;
				onBoardSlots = DevTool.GetSlotList("onboardcomms");			

				// Poke all enabled Comms
				foreach(XmlNode xNode in onBoardSlots)
				{
					if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewayserialsbus") == "1")			// serial1
					{
						return SetSBUSGatewayParameters(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"),
							GetBreakLength(sPCDType, xNode, false),
							DevTool.GetPropertyValueStringFromSlot(xNode, "firststnserialsbus"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "laststnserialsbus"));
					}
					else if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewayserialsbus2") == "1")			// serial2
					{
						return SetSBUSGatewayParameters(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"),
							GetBreakLength(sPCDType, xNode, true),
							DevTool.GetPropertyValueStringFromSlot(xNode, "firststnserialsbus2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "laststnserialsbus2"));
					}
				}
			}
			else if(bEnabledSlot || bEnabled2Slot)
			{

				XmlNodeList onBoardSlots;
				onBoardSlots = DevTool.GetSlotList("onboardslots");			

				// Poke all enabled slots
				foreach(XmlNode xNode in onBoardSlots)
				{
					if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewayserialsbus") == "1")			// serial1
					{
						return SetSBUSGatewayParameters(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port"),
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus"),
							"4",
							DevTool.GetPropertyValueStringFromSlot(xNode, "firststnserialsbus"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "laststnserialsbus"));
					}
					else if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewayserialsbus2") == "1")			// serial2
					{
						return SetSBUSGatewayParameters(	"1",
							DevTool.GetPropertyValueStringFromSlot(xNode, "port2"),
							GetBaudRateCodeSBus(DevTool.GetPropertyValueStringFromSlot(xNode, "baudrateserialsbus2")),
							GetSBusMode(DevTool.GetPropertyValueStringFromSlot(xNode, "mode2")),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tsdelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "tndelay2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutserialsbus2"),
							"4",
							DevTool.GetPropertyValueStringFromSlot(xNode, "firststnserialsbus2"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "laststnserialsbus2"));
					}
				}
			}
			else
			{
				// Nothing enabled: the gateway is off, with station range 0 to 253, baud code "7",
				// mode "2" and BreakLength "4".
				return SetSBUSGatewayParameters("0", "0", GetBaudRateCodeSBus("9600"), "2", "0", "0", "0", "4", "0", "253");
			}

			return true;
		}



		/// <summary>
		/// Writes every SbusGateway key; PortOnCpu is always written as 0 and is not a parameter.
		/// </summary>
		public static bool SetSBUSGatewayParameters(string sGatewayUsed, string sMasterPort, string sBaudRate, string sMode, string sTsDelay, string sTnDelay, string sTimeout, string sBreakLength, string sFromStation, string sToStation)
		{
			bool ret;
			ret = iniConfig.ModifyValue("SbusGateway", "GatewayUsed", sGatewayUsed, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "MasterPort", sMasterPort, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "PortOnCpu", "0", true);
			ret &= iniConfig.ModifyValue("SbusGateway", "BaudRate", sBaudRate, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "Mode", sMode, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "TsDelay", sTsDelay, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "TnDelay", sTnDelay, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "Timeout", sTimeout, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "BreakLength", sBreakLength, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "FromStn", sFromStation, true);
			ret &= iniConfig.ModifyValue("SbusGateway", "ToStn", sToStation, true);

			return ret;
		}






		/// <summary>
		/// Only the listed pcd1m and pcd2m types read the break length from the slot, taking
		/// breaklength2 when bGateway2 is true and breaklength otherwise. Every other type,
		/// including an unknown or null one, gets "4". The comparison is exact and case-sensitive.
		/// </summary>
		private static string GetBreakLength(string sPCDType, XmlNode xSlotNode, bool bGateway2)
		{

			if(	sPCDType == "pcd1m110"  ||
				sPCDType == "pcd1m120"  ||
				sPCDType == "pcd1m125"  ||
				sPCDType == "pcd1m130"  ||
				sPCDType == "pcd1m135"  ||
				sPCDType == "pcd2m110"  ||
				sPCDType == "pcd2m120"  ||
				sPCDType == "pcd2m150"  ||
				sPCDType == "pcd2m170" )
			{
				if(bGateway2)
				{
					return DevTool.GetPropertyValueStringFromSlot(xSlotNode, "breaklength2");
				}
				else
				{
					return DevTool.GetPropertyValueStringFromSlot(xSlotNode, "breaklength");
				}
			}
			else
				return "4";
		}
		#endregion

		#region ProfiSbusGateway

		/// <summary>
		/// Chooses the slot in the order snet (slot 2), socketB1 (slot 0), socketB2 (slot 1).
		/// socketB2 is taken whenever the first two are not enabled, without testing its own flag.
		/// The station range and timeout come from the chosen slot.
		/// </summary>
		public static bool SetProfiSBusGateway_PCD2M480()
		{
			if(DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "gatewayprofisbus", "enabledgatewayprofisbus"))
			{
				XmlNode xNode;
				string sSlot;

				// First get a slot
				if(DevTool.GetBoolProperty("onboardcomms", "snet", "gatewayprofisbus", "enabledgatewayprofisbus"))
				{
					xNode = DevTool.GetSlotObject("onboardcomms", "snet");
					sSlot = "2";
				}
				else if(DevTool.GetBoolProperty("onboardcomms", "socketB1", "gatewayprofisbus", "enabledgatewayprofisbus"))
				{
					xNode = DevTool.GetSlotObject("onboardcomms", "socketB1");
					sSlot = "0";
				}
				else
				{
					xNode = DevTool.GetSlotObject("onboardcomms", "socketB2");
					sSlot = "1";
				}

				return SetProfiSBusGatewayParameters("1", sSlot, 
					DevTool.GetPropertyValueStringFromSlot(xNode, "firststnprofisbus"),
					DevTool.GetPropertyValueStringFromSlot(xNode, "laststnprofisbus"), 
					DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutprofisbus"));
			}
			else
			{
				return DisableProfiSBusGateway();
			}
		}



		public static bool SetProfiSBusGateway_PCD3M3xx0_PCD3M6340_PCD3M2xx0()
		{
			// Only the rs485 comms slot is read. When its gateway flag is "1" it is written as
			// slot 130; any other value disables the gateway.
			XmlNode xNode = DevTool.GetSlotObject("onboardcomms", "rs485");
			if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewayprofisbus") == "1")			
			{
				return SetProfiSBusGatewayParameters("1", "130",
					DevTool.GetPropertyValueStringFromSlot(xNode, "firststnprofisbus"),
					DevTool.GetPropertyValueStringFromSlot(xNode, "laststnprofisbus"), 
					DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutprofisbus"));
			}
			else
			{
				return DisableProfiSBusGateway();
			}
		}

		public static bool SetProfiSBusGateway_PCD3M5340()
		{

			// Reads the snet comms slot but writes slot number 130, not the 2 that the PCD3M5440
			// family below uses for snet.
			XmlNode xNode = DevTool.GetSlotObject("onboardcomms", "snet");
			if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewayprofisbus") == "1")			
			{
				return SetProfiSBusGatewayParameters("1", "130",
					DevTool.GetPropertyValueStringFromSlot(xNode, "firststnprofisbus"),
					DevTool.GetPropertyValueStringFromSlot(xNode, "laststnprofisbus"), 
					DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutprofisbus"));
			}
			else
			{
				return DisableProfiSBusGateway();
			}

		}
		public static bool SetProfiSBusGateway_PCD3M5440_PCD3M5540_PCD2M5440_PCD2M5540()
		{
			// Same pattern as the method above, with the snet slot written as slot 2.
			XmlNode xSnetSlot = DevTool.GetSlotObject("onboardcomms", "snet");
			if(DevTool.GetPropertyValueStringFromSlot(xSnetSlot, "enabledgatewayprofisbus") == "1")			
			{
				return SetProfiSBusGatewayParameters("1", "2",
					DevTool.GetPropertyValueStringFromSlot(xSnetSlot, "firststnprofisbus"),
					DevTool.GetPropertyValueStringFromSlot(xSnetSlot, "laststnprofisbus"), 
					DevTool.GetPropertyValueStringFromSlot(xSnetSlot, "timeoutprofisbus"));
			}
			else
			{
				return DisableProfiSBusGateway();
			}
		}

		/// <summary>
		/// Prefers the rs485 slot (130) over profibusdp (2). The two locals start as an empty
		/// string and null and keep those values if neither slot flag matches.
		/// </summary>
		public static bool SetProfiSBusGateway_PCD3M6440_PCD3M6540()
		{
			if(DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "gatewayprofisbus", "enabledgatewayprofisbus"))
			{
				string sSlot = string.Empty;
				XmlNode xNode = null;

				// First get a slot
				if(DevTool.GetBoolProperty("onboardcomms", "rs485", "gatewayprofisbus", "enabledgatewayprofisbus"))
				{
					xNode = DevTool.GetSlotObject("onboardcomms", "rs485");
					sSlot = "130";
				}
				else if(DevTool.GetBoolProperty("onboardcomms", "profibusdp", "gatewayprofisbus", "enabledgatewayprofisbus"))
				{
					xNode = DevTool.GetSlotObject("onboardcomms", "profibusdp");
					sSlot = "2";

				}

				return SetProfiSBusGatewayParameters("1", sSlot, 
					DevTool.GetPropertyValueStringFromSlot(xNode, "firststnprofisbus"),
					DevTool.GetPropertyValueStringFromSlot(xNode, "laststnprofisbus"), 
					DevTool.GetPropertyValueStringFromSlot(xNode, "timeoutprofisbus"));
			}
			else
			{
				return DisableProfiSBusGateway();
			}
		}

		/// <summary>
		/// Disabled gateway: slot 0, stations 0 to 253, timeout 0.
		/// </summary>
		public static bool DisableProfiSBusGateway()
		{
			return SetProfiSBusGatewayParameters("0", "0", "0", "253", "0");
		}

		/// <summary>
		/// Writes the five ProfiSbusGway keys, all in that one section.
		/// </summary>
		public static bool SetProfiSBusGatewayParameters(string sGatewayUsed, string sSlotNumber, string sFromStation, string sToStation, string sTimeOut)
		{
			bool ret;
			ret = iniConfig.ModifyValue("ProfiSbusGway", "ProfiSbusGwayUsed", sGatewayUsed, true);
			ret &= iniConfig.ModifyValue("ProfiSbusGway", "SlotNumber", sSlotNumber, true);
			ret &= iniConfig.ModifyValue("ProfiSbusGway", "FromStn", sFromStation, true);
			ret &= iniConfig.ModifyValue("ProfiSbusGway", "ToStn", sToStation, true);
			ret &= iniConfig.ModifyValue("ProfiSbusGway", "Timeout", sTimeOut, true);
			return ret;

		}
		#endregion

		#region TcpIpGateway

		/// <summary>
		/// Uses the first onboardcomms slot whose enabledgatewaytcpip is "1" and returns at once. A
		/// port of "8" maps to 1 and any other port to 0, and that value is written as SlotNumber,
		/// while the Cpu key is always 0. If the overall flag is set but no slot matches, nothing
		/// is written and true is returned.
		/// </summary>
		public static bool SetTCPIPGateway()
		{
			if(DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "gatewaytcpip", "enabledgatewaytcpip"))
			{
				XmlNodeList onBoardSlots;

				onBoardSlots = DevTool.GetSlotList("onboardcomms");			// only expect one

				foreach(XmlNode xNode in onBoardSlots)
				{
					if(DevTool.GetPropertyValueStringFromSlot(xNode, "enabledgatewaytcpip") == "1")
					{
						string sCpu = "0";
						if(DevTool.GetPropertyValueStringFromSlot(xNode, "port") == "8")
							sCpu = "1";

						return SetTCPIPGatewayParameters("1", sCpu,
							DevTool.GetPropertyValueStringFromSlot(xNode, "firststntcpip"),
							DevTool.GetPropertyValueStringFromSlot(xNode, "laststntcpip"), 
							DevTool.GetPropertyValueStringFromSlot(xNode, "timeouttcpip"));
					}
				}
				return true;
			}
			else
			{
				return DisableTCPIPGateway();
			}

		}

		/// <summary>
		/// Disabled TCP/IP gateway: slot 0, station range 0 to 253, timeout 0.
		/// </summary>
		public static bool DisableTCPIPGateway()
		{
			return SetTCPIPGatewayParameters("0", "0", "0", "253", "0");
		}

		public static bool SetTCPIPGatewayParameters(string sTCPIPGatewayUsed, string sSlotNumber, string sFromStation, string sToStation, string sTimeout)
		{
			bool ret;
			ret = iniConfig.ModifyValue("TcpipGway", "TcpipGwayUsed", sTCPIPGatewayUsed, true);
			ret &= iniConfig.ModifyValue("TcpipGway", "Cpu", "0", true);
			ret &= iniConfig.ModifyValue("TcpipGway", "SlotNumber", sSlotNumber, true);
			ret &= iniConfig.ModifyValue("TcpipGway", "FromStn", sFromStation, true);
			ret &= iniConfig.ModifyValue("TcpipGway", "ToStn", sToStation, true);
			ret &= iniConfig.ModifyValue("TcpipGway", "Timeout", sTimeout, true);

			return ret;
		}
		#endregion

		#region Sub Functions




		#region IP Parameters

		/// <summary>
		/// Writes one IP module section, named by sIPModuleCategory, from a single slot. Port "8"
		/// maps to 1 and is written as IPSlot, and pgutcpip becomes IPPguPort. A slot without
		/// enabledtcpip "1" gets the not-used defaults instead.
		/// </summary>
		public static bool SetIPData(XmlNode xIPSlotNode, string sIPModuleCategory)
		{
			
			if(DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "enabledtcpip") == "1")
			{
				string sCpuOnPcd = "0";
				if(DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "port") == "8")
				{
					sCpuOnPcd = "1";
				}
				return SetIPParameters(sIPModuleCategory, "1",
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "pgutcpip"),		
					sCpuOnPcd,
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "ipnode"),
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "enableddhcp"),
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "ipaddress"),
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "subnetmask"),
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "defaultrouter"),
					DevTool.GetPropertyValueStringFromSlot(xIPSlotNode, "networkgroups"));			
			}
			else
			{
				return SetIPNotUsed(sIPModuleCategory);
			}
		}

		public static bool SetIPNotUsed(string sIPModuleCategory)
		{
			return SetIPParameters(sIPModuleCategory, "0", "0", "0", "0", "0", "0.0.0.0", "255.255.255.0", "0.0.0.0", "1;1");
		}

		/// <summary>
		/// Writes the IP keys of one section and sets IPModule IPModified to 1 when a tracked value
		/// changes. Each current value is read before its own ModifyValue call, which is why the
		/// GetValue checks sit between the writes; reading afterwards would compare the new value
		/// with itself. IPPguPort, IPDHCP and IPSlot are written but not tracked.
		/// </summary>
		public static bool SetIPParameters(string sIPModuleCategory, string sIPUsed, string sPGUPort, string sSlot, string sNode, string sDHCP, string sAddress, string sSubnet, string sGateway, string sNetworkGroupFlags)
		{
			bool modified = false;
			if(iniConfig.GetValue(sIPModuleCategory, "IPModuleUsed") != sIPUsed)
				modified = true;

			bool ret;
			ret = iniConfig.ModifyValue(sIPModuleCategory, "IPModuleUsed", sIPUsed, true);
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPPguPort", sPGUPort, true);
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPDHCP", sDHCP, true);
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPSlot", sSlot, true);			// After October 2007 this will be the Cpu 
			// Once an earlier difference is found, the remaining GetValue reads are skipped
			// because the outcome is already known.
			if(!modified)
				modified = iniConfig.GetValue(sIPModuleCategory, "IPNode")  != sNode;
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPNode", sNode, true);

			if(!modified)
				modified = iniConfig.GetValue(sIPModuleCategory, "IPAddress")  != sAddress;
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPAddress", sAddress, true);

			if(!modified)
				modified = iniConfig.GetValue(sIPModuleCategory, "IPSubnetMask")  != sSubnet;
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPSubnetMask", sSubnet, true);

			if(!modified)
				modified = iniConfig.GetValue(sIPModuleCategory, "IPGateway")  != sGateway;
			ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPGateway", sGateway, true);

			string[] sGroups;
			// Splits on ';' into at most two parts. "1;1" gives "1" and "1", "1;0;1" gives "1" and
			// "0;1", and "3" gives a single part.
			sGroups = sNetworkGroupFlags.Split(new char[] { char.Parse(";") }, 2);			// Just in case the last field is missing

			// Both flags are written only when two parts exist; without a separator, IPClientFlags
			// and IPServerFlags keep their old values.
			if(sGroups.Length == 2 && sGroups[0] != null && sGroups[1] != null)
			{
				if(!modified)
					modified = iniConfig.GetValue(sIPModuleCategory, "IPClientFlags")  != sGroups[0];
				ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPClientFlags", sGroups[0], true);

				if(!modified)
					modified = iniConfig.GetValue(sIPModuleCategory, "IPServerFlags")  != sGroups[1];
				ret &= iniConfig.ModifyValue(sIPModuleCategory, "IPServerFlags", sGroups[1], true);
			}

			// IPModified is only ever set to 1 here, never back to 0.
			if(modified)
			{
				ret &= iniConfig.ModifyValue("IPModule", "IPModified", "1", true);			// If we have changed something we need to force the ip data
																							// and file system to be rebuilt
			}

			return ret;
		}
		#endregion

		#region Profibus


		/// <summary>
		/// Writes the three ProfiSbus sections for PCD2M480, one per comms slot. snet goes to
		/// ProfiSbus1 with slot 2, socketB1 to ProfiSbus2 with slot 0, and socketB2 to ProfiSbus3
		/// with slot 1. A slot whose enabledprofisbus is not "1" gets the disabled set. UseSnet is
		/// 0 in every call.
		/// </summary>
		public static bool SetProfibus_PCD2M480()
		{

			bool ret = true;

			if(DevTool.GetStringProperty("onboardcomms", "snet", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "snet");
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"2",		// Slot 2 is the SNET
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
						DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				// Disabled set, in the argument order of SetProfiSbusParameters: Enabled 0,
				// PguPort 0, Slave 1, SlotNumber 2, FDLAdds 0, BaudRate code 5, Profile 1,
				// SlotTime 3000, MaxTsdr 980, MinTsdr 150, QuietTime 0, SetupTime 240, GAP 50, HSA
				// 126, Retries 1. Across the disabled calls in this file only SlotNumber varies.
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			if(DevTool.GetStringProperty("onboardcomms", "socketB1", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "socketB1");
				ret &= SetProfiSbusParameters("ProfiSbus2", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"0",
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			if(DevTool.GetStringProperty("onboardcomms", "socketB2", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "socketB2");
				ret &= SetProfiSbusParameters("ProfiSbus3", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"1",
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));

			}
			else
			{
				// The disabled set for ProfiSbus3 uses slot 0 instead of 2.
				ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}
			return ret;
		}
		/// <summary>
		/// Only the rs485 slot is read, as ProfiSbus1 with slot 130; ProfiSbus2 and ProfiSbus3 are
		/// always written disabled.
		/// </summary>
		public static bool SetProfibus_PCD3M2xx0_PCD3M3xx0()
		{


			bool ret = true;

			if(DevTool.GetStringProperty("onboardcomms", "rs485", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "rs485");
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"130",		// Slot 130 is the RS485
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"), 
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"), 
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			return ret;
		}


		// Same logic but only has 1 slot available
		public static bool SetProfibus_PCD3M2xx0_PCD3M3xx0_PCDM6340()
		{
			// Writes the same keys and values as SetProfibus_PCD3M2xx0_PCD3M3xx0.
			bool ret = true;

			if(DevTool.GetStringProperty("onboardcomms", "rs485", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "rs485");
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"130",		// Slot 130 is the RS485
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			return ret;
		}
		/// <summary>
		/// rs485 feeds ProfiSbus1 (slot 130) and profibusdp feeds ProfiSbus2 (slot 2); ProfiSbus3
		/// is always disabled.
		/// </summary>
		public static bool SetProfibus_PCD3M6440_PCD3M6540()
		{
			bool ret = true;

			if(DevTool.GetStringProperty("onboardcomms", "rs485", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "rs485");
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"130",		// These parameters are also fixed for these CPUs
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			if(DevTool.GetStringProperty("onboardcomms", "profibusdp", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "profibusdp");
				ret &= SetProfiSbusParameters("ProfiSbus2", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"2",		// These parameters are also fixed for these CPUs
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			return ret;
		}

		/// <summary>
		/// snet feeds ProfiSbus1 but with slot number 130, as in SetProfiSBusGateway_PCD3M5340; the
		/// other two sections are disabled.
		/// </summary>
		public static bool SetProfibus_PCD3M5340()
		{
			bool ret = true;

			if(DevTool.GetStringProperty("onboardcomms", "snet", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "snet");
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"130",
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

					ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			return ret;
		}

		/// <summary>
		/// snet feeds ProfiSbus1 with slot 2; the other two sections are disabled.
		/// </summary>
		public static bool SetProfibus_PCD3M5440_PCD3M5540_PCD2M5440_PCD2M5540()
		{
			bool ret = true;

			if(DevTool.GetStringProperty("onboardcomms", "snet", "profisbus", "enabledprofisbus") == "1")
			{
				XmlNode slot = DevTool.GetSlotObject("onboardcomms", "snet");
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "1", DevTool.GetPropertyValueStringFromSlot(slot, "pguprofisbus"), DevTool.GetPropertyValueStringFromSlot(slot, "slaveprofisbus"),
					"2",		// Slot 2 is the SNET
					DevTool.GetPropertyValueStringFromSlot(slot, "address"), GetBaudRateCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "baudrateprofisbus")),
					GetProfileCodeProfiSBus(DevTool.GetPropertyValueStringFromSlot(slot, "busprofile")), DevTool.GetPropertyValueStringFromSlot(slot, "slottime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "maxtsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "mintsdr"), DevTool.GetPropertyValueStringFromSlot(slot, "quiettime"),
					DevTool.GetPropertyValueStringFromSlot(slot, "setuptime"), DevTool.GetPropertyValueStringFromSlot(slot, "gap"), DevTool.GetPropertyValueStringFromSlot(slot, "hsa"),
					DevTool.GetPropertyValueStringFromSlot(slot, "retries"));
			}
			else
			{
				ret &= SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "2", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			}

			ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			return ret;
		}
		/// <summary>
		/// Writes all three sections disabled, and ProfiSbus1 gets slot 0 here instead of the 2 the
		/// model methods use.
		/// </summary>
		public static bool DisableProfiSBus()
		{
			bool ret = SetProfiSbusParameters("ProfiSbus1", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			ret &= SetProfiSbusParameters("ProfiSbus2", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			ret &= SetProfiSbusParameters("ProfiSbus3", "0", "0", "0", "1", "0", "0", "5", "1", "3000", "980", "150", "0", "240", "50", "126", "1");
			return ret;
		}

		/// <summary>
		/// Writes the sixteen keys of one ProfiSbus section in argument order. Callers pass baud
		/// and profile already converted by the lookup helpers or as literal codes.
		/// </summary>
		public static bool SetProfiSbusParameters(string sCategory, string sUseSnet, string sEnabled, string sPGUPort, string sSlave, string sSlotNumber, string sFDLAdds, string sBaudRate, string sProfile, string sSlotTime, string sMaxTsdr, string sMinTsdr, string sQuietTime, string sSetupTime, string sGAP, string sHSA, string sRetries)
		{
			bool ret;
			ret = iniConfig.ModifyValue(sCategory, "UseSnet", sUseSnet, true);
			ret &= iniConfig.ModifyValue(sCategory, "Enabled", sEnabled, true);
			ret &= iniConfig.ModifyValue(sCategory, "PguPort", sPGUPort, true);
			ret &= iniConfig.ModifyValue(sCategory, "Slave", sSlave, true);
			ret &= iniConfig.ModifyValue(sCategory, "SlotNumber", sSlotNumber, true);
			ret &= iniConfig.ModifyValue(sCategory, "FDLAdds", sFDLAdds, true);
			ret &= iniConfig.ModifyValue(sCategory, "BaudRate", sBaudRate, true);
			ret &= iniConfig.ModifyValue(sCategory, "Profile", sProfile, true);
			ret &= iniConfig.ModifyValue(sCategory, "SlotTime", sSlotTime, true);
			ret &= iniConfig.ModifyValue(sCategory, "MaxTsdr", sMaxTsdr, true);
			ret &= iniConfig.ModifyValue(sCategory, "MinTsdr", sMinTsdr, true);
			ret &= iniConfig.ModifyValue(sCategory, "QuietTime", sQuietTime, true);
			ret &= iniConfig.ModifyValue(sCategory, "SetupTime", sSetupTime, true);
			ret &= iniConfig.ModifyValue(sCategory, "GAP", sGAP, true);
			ret &= iniConfig.ModifyValue(sCategory, "HSA", sHSA, true);
			ret &= iniConfig.ModifyValue(sCategory, "Retries", sRetries, true);

			return ret;
		}

		#endregion
		#region String Code Look Up

		/// <summary>
		/// Maps a baud rate string to the S-Bus code. Codes run from 0 to 12, with 76800 mapped to
		/// 10 and 57600 to 11. Any unlisted rate, null or empty gives "7", the same as 9600.
		/// </summary>
		private static string GetBaudRateCodeSBus(string sBaudRate)
		{
			switch(sBaudRate)
			{	
				case "110":			return "0";
				case "150":			return "1";
				case "300":			return "2";
				case "600":			return "3";
				case "1200":		return "4";
				case "2400":		return "5";
				case "4800":		return "6";
				case "9600":		return "7";
				case "19200":		return "8";
				case "38400":		return "9";
				case "76800":		return "10";
				case "57600":		return "11";
				case "115200":		return "12";
				default:			return "7";
			}
		}

		/// <summary>
		/// Maps the mode name: data gives 2, parity 0 and break 1. Anything else, including a
		/// different capitalisation, gives "2" like data.
		/// </summary>
		public static string GetSBusMode(string sMode)
		{
			switch(sMode)
			{	
				case "data":		return "2";
				case "parity":		return "0";
				case "break":		return "1";
				default:			return "2";
			}
		}

		/// <summary>
		/// Profi-S-Bus baud codes run from 0 to 8 for 9600 up to 12000000; an unlisted rate gives
		/// "5", the code of 1500000.
		/// </summary>
		private static string GetBaudRateCodeProfiSBus(string sBaudRate)
		{
			switch(sBaudRate)
			{	
				case "9600":		return "0";
				case "19200":		return "1";
				case "93750":		return "2";
				case "187500":		return "3";
				case "500000":		return "4";
				case "1500000":		return "5";
				case "3000000":		return "6";
				case "6000000":		return "7";
				case "12000000":	return "8";
				default:			return "5";
			}
		}

		/// <summary>
		/// Profile codes are userdef 0, s-net 1 and DP 2. Matching is case-sensitive, so "dp" gets
		/// the default 0, like userdef.
		/// </summary>
		private static string GetProfileCodeProfiSBus(string sProfile)
		{
			switch(sProfile)
			{	
				case "userdef":		return "0";
				case "s-net":		return "1";
				case "DP":			return "2";
				default:			return "0";
			}
		}

		#endregion
		#endregion





		#endregion
		#endregion

	}
	#endregion
}
