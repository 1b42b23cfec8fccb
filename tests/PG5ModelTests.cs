/*
 * Tests the device model end to end. Each test loads the English template index, builds a new
 * device document of a controller type, and fills its slots. It then checks one of these:
 * conversion of .5hw text to device XML and back, power and template validation, peripheral
 * address overlap, property access, or IniStructure edge cases. DevTool and PropTool work on
 * static roots, so each test sets DevTool.xDeviceRoot or PropTool.xPropertiesRoot before calling
 * them. Every call afterwards reads and writes whichever device or property list was set last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.Messages;
using ElveRo.PG5.PropertyHandling;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;
using Xunit;

// DevTool, PropTool and the conversion tools work on static fields, as the program does: tests
// that use them must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElveRo.Tests
{
	/// <summary>
	/// The device model of LanverexLib52: templates, slots, .5hw conversion, validation, properties.
	/// </summary>
	public class PG5ModelTests
	{
		/// <summary>
		/// Asserts the index loaded, so a missing or broken template index fails here rather than
		/// as a confusing null later in the test.
		/// </summary>
		static LanverexObjectManager Templates()
		{
			LanverexObjectManager objectManager = new LanverexObjectManager();
			Assert.True(objectManager.LoadIndex("en"));
			return objectManager;
		}

		/// <summary>
		/// Besides creating the document, points the static DevTool.xDeviceRoot at its device
		/// element. DevTool calls after this act on this device until another NewDevice or
		/// assignment repoints it.
		/// </summary>
		static DevDocument NewDevice(LanverexObjectManager objectManager, string sType)
		{
			DevDocument document = new DevDocument(objectManager);
			Assert.True(document.New(sType));
			DevTool.xDeviceRoot = document.GetDeviceElement();
			return document;
		}

		/// <summary>
		/// Slot names are qualified by their category. For example, category "onboardslots" and
		/// slot "slot1" look up "onboardslots.slot1" inside that category's node.
		/// </summary>
		static XmlNode Slot(DevDocument document, string sCategory, string sSlot)
		{
			return DevDocument.GetSlotNode(DevDocument.GetSlotCategoryNode(document.GetDeviceElement(), sCategory), sCategory + "." + sSlot);
		}

		/// <summary>
		/// Looks the module up by type name in the document's own object manager. The three
		/// trailing arguments are passed as null.
		/// </summary>
		static void Insert(DevDocument document, string sCategory, string sSlot, string sModule)
		{
			document.SetSlotContents(Slot(document, sCategory, sSlot), document.ObjectManager.GetObjectData(sModule), null, null, null);
		}

		[Fact]
		public void NewDeviceOfEachControllerHoldsItsPropertiesSlotsAndLabels()
		{
			LanverexObjectManager objectManager = Templates();
			List<string> controllers = objectManager.GetMultipleObjectsData(null, "controller").Cast<LanverexObjectData>().Select(d => d.Name).ToList();
			// The template index holds 16 objects in the "controller" category. Any change to the
			// templates shows up here first.
			Assert.Equal(16, controllers.Count);
			foreach (string sType in controllers)
			{
				DevDocument document = NewDevice(objectManager, sType);
				XmlElement xDevice = document.GetDeviceElement();
				Assert.Equal(sType, xDevice.GetAttribute("name"));
				// Reads through DevTool, which NewDevice has just pointed at this device, so the
				// default station is 0 for every controller type.
				Assert.Equal("0", DevTool.GetStringProperty("this", "this", "sbus", "sbusstation"));
				Assert.NotNull(xDevice.SelectSingleNode("SlotList/Category[@name='onboardcomms']/Slot/Object/PropertyList/Category[@name='timingserialsbus']"));
				// An empty slot still holds an Object element, only with an empty name attribute.
				Assert.Equal("", ((XmlElement)xDevice.SelectSingleNode("SlotList/Category[@name='onboardslots']/Slot[@name='slot0']/Object")).GetAttribute("name"));
				Assert.NotNull(objectManager.controllerTypeList.GetPCDTypeConstantFromXml(sType));
			}
			// A type with no template makes New return false instead of throwing.
			Assert.False(new DevDocument(objectManager).New("pcd3.controller.none"));

			// A module put into the second slot gets its base address and its label texts.
			DevDocument pcd3 = NewDevice(objectManager, "pcd3.controller.pcd3m5540");
			Insert(pcd3, "onboardslots", "slot1", "pcd3.iomodule.pcd3e110");
			XmlNode xModule = Slot(pcd3, "onboardslots", "slot1").SelectSingleNode("Object");
			// The module in slot1 is given base address 16, and the text of its htext3 label is
			// "19".
			Assert.Equal("16", xModule.SelectSingleNode("PropertyList/Category[@name='general']/Item[@name='baseaddress']").InnerText);
			Assert.Equal("19", xModule.SelectSingleNode("Label/PropertyList/Category[@name='htext3']/Item[@name='texthtext3']").InnerText);
		}

		[Fact]
		public void ModulesGoOnlyIntoSlotsThatTakeThem()
		{
			LanverexObjectManager objectManager = Templates();
			DevDocument document = NewDevice(objectManager, "pcd3.controller.pcd3m5540");
			string sDevice = document.DeviceName;
			XmlElement xDevice = document.GetDeviceElement();
			Assert.True(objectManager.IsAllowedInSlot(sDevice, "onboardslots.slot0", "pcd3.iomodule.pcd3e110", xDevice, null));
			Assert.True(objectManager.IsAllowedInSlot(sDevice, "onboardslots.slot3", "pcd3.commsmodule.pcd3f110", xDevice, null));
			// another family's module, an I/O module on a communication port, a slot or module that does not exist
			Assert.False(objectManager.IsAllowedInSlot(sDevice, "onboardslots.slot0", "pcd2.iomodule.pcd2e110", xDevice, null));
			Assert.False(objectManager.IsAllowedInSlot(sDevice, "onboardcomms.rs485", "pcd3.iomodule.pcd3e110", xDevice, null));
			Assert.False(objectManager.IsAllowedInSlot(sDevice, "onboardslots.slot9", "pcd3.iomodule.pcd3e110", xDevice, null));
			Assert.False(objectManager.IsAllowedInSlot(sDevice, "onboardslots.slot0", "pcd3.iomodule.none", xDevice, null));
			Assert.True(objectManager.IsFixedSlot(sDevice, "this.this"));
			Assert.False(objectManager.IsFixedSlot(sDevice, "onboardslots.slot0"));
			string[] allowed = objectManager.GetObjectsAllowedInSlot(sDevice, "onboardslots", "slot0");
			Assert.Contains("pcd3.iomodule.pcd3a410", allowed);
			Assert.DoesNotContain("pcd2.iomodule.pcd2a410", allowed);
			Assert.DoesNotContain("pcd7.commsmodule.pcd7f110", allowed);
		}

		// Settings of a .5hw file per controller family: the ports differ from family to family.
		public static IEnumerable<object[]> Families()
		{
			// Each row is: controller type, PGU port, gateway master port, and a memory section.
			// The memory strings open the [Pcd] section, so the password keys appended by the test
			// land in [Pcd] too.
			string sPcd12Memory = "[Pcd]\nCodeTextMemSize=64\nExtenMemSize=32\nExtensionInit=1\n";
			string sBackupMemory = "[Pcd]\nCodeTextMemSize=128\nDataMemBackupSize=0\n";
			string sLargeMemory = "[Pcd]\nCodeTextMemSize=1024\nDataMemBackupSize=128\n";
			string sPcd3SmallMemory = "[Pcd]\nCodeTextMemSize=256\n";
			yield return new object[] { "pcd1.controller.pcd1m120", 0, 1, sPcd12Memory };
			// This controller's row also carries a full [IPModule] section, which must survive the
			// round trip as well.
			yield return new object[] { "pcd1.controller.pcd1m135", 0, 1, "[IPModule]\nIPModuleUsed=1\nIPPguPort=1\nIPNode=7\nIPDHCP=0\nIPAddress=192.168.1.10\nIPSubnetMask=255.255.255.0\nIPGateway=192.168.1.1\nIPClientFlags=3\nIPServerFlags=5\n[Pcd]\nCodeTextMemSize=512\n" };
			yield return new object[] { "pcd2.controller.pcd2m120", 0, 2, sPcd12Memory };
			yield return new object[] { "pcd2.controller.pcd2m170", 0, 4, sBackupMemory };
			yield return new object[] { "pcd2.controller.pcd2m480", 1, 6, sBackupMemory };
			yield return new object[] { "pcd2.controller.pcd2m5540", 0, 3, sLargeMemory };
			yield return new object[] { "pcd3.controller.pcd3m2330", 2, 1, sPcd3SmallMemory };
			yield return new object[] { "pcd3.controller.pcd3m3330", 2, 100, sPcd3SmallMemory };
			yield return new object[] { "pcd3.controller.pcd3m5340", 0, 3, sLargeMemory };
			yield return new object[] { "pcd3.controller.pcd3m5540", 0, 2, sLargeMemory };
			yield return new object[] { "pcd3.controller.pcd3m6540", 0, 2, sLargeMemory };
			yield return new object[] { "pcs1.controller.pcs1c8", 0, 3, "[Pcd]\nCodeTextMemSize=64\n" };
		}

		/// <summary>
		/// .5hw text to device XML, back into a .5hw file, read again: the keys given come back.
		/// </summary>
		static IniStructure RoundTrip(string sType, string sIni, out IniStructure source, out XmlElement xDevice)
		{
			LanverexObjectManager objectManager = Templates();
			// A fresh folder per call keeps parallel or repeated runs apart. The finally block
			// removes it even when an assertion inside fails.
			string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(sFolder);
			try
			{
				string sSourceFile = Path.Combine(sFolder, "in.5hw");
				// The .5hw text is written with CRLF line endings before IniStructure reads it.
				File.WriteAllText(sSourceFile, sIni.Replace("\n", "\r\n"));
				source = IniStructure.ReadIni(sSourceFile);
				DevDocument document = NewDevice(objectManager, sType);
				xDevice = document.GetDeviceElement();
				Assert.True(objectManager.ScriptIniToXmlConversion(source, xDevice));

				string sTargetFile = Path.Combine(sFolder, "out.5hw");
				// The target starts as a minimal file with PcdType=0, which the XML-to-ini
				// conversion is expected to overwrite. The family test later maps that PcdType
				// number back to a type name.
				File.WriteAllText(sTargetFile, "[Pcd]\r\nPcdType=0\r\n");
				IniStructure target = IniStructure.ReadIni(sTargetFile);
				Assert.True(objectManager.ScriptXmlToIniConversion(document.GetDeviceElement(), target));
				Assert.True(IniStructure.WriteIni(target, sTargetFile));
				// Reading the written file again means the comparison covers what WriteIni
				// actually put on disk, not only the in-memory structure.
				return IniStructure.ReadIni(sTargetFile);
			}
			finally
			{
				Directory.Delete(sFolder, true);
			}
		}

		/// <summary>
		/// Walks the ini text line by line and tracks the current section from each "[...]" line.
		/// For every key=value line whose key is not in skipped, it compares the source value with
		/// the result value. Lines without '=' are ignored. A failure message reads like
		/// "SbusPgu.Station: value".
		/// </summary>
		static void AssertKept(string sIni, IniStructure source, IniStructure result, params string[] skipped)
		{
			string sSection = null;
			foreach (string sLine in sIni.Split('\n'))
			{
				if (sLine.StartsWith("["))
					sSection = sLine.Trim('[', ']');
				else if (sLine.Contains("="))
				{
					string sKey = sLine.Substring(0, sLine.IndexOf('='));
					if (Array.IndexOf(skipped, sKey) < 0)
						Assert.True(source.GetValue(sSection, sKey) == result.GetValue(sSection, sKey), sSection + "." + sKey + ": " + result.GetValue(sSection, sKey));
				}
			}
		}

		[Theory]
		[MemberData(nameof(Families))]
		public void PasswordMemorySerialSBusAndGatewaySurviveTheRoundTrip(string sType, int iPguPort, int iGatewayPort, string sMemory)
		{
			// PguPorts lists seven ports: the first entry is the test's PGU port and the other six
			// are -1. Station 42 and password 12345678 are checked in the device XML as well as in
			// the written file.
			string sIni = sMemory + "Password=12345678\nPasswordTimeout=5\n" +
				"[SbusPgu]\nSbusUsed=1\nStation=42\nSerialUsed=1\nPguPorts=" + iPguPort + ",-1,-1,-1,-1,-1,-1\nPguIsRS485=0\nBaudRate=8\nMode=2\nTsDelay=3\nTnDelay=4\nTimeout=500\nModemUsed=0\n" +
				"[SbusGateway]\nGatewayUsed=1\nMasterPort=" + iGatewayPort + "\nBaudRate=9\nMode=2\nTsDelay=5\nTnDelay=6\nTimeout=700\nFromStn=10\nToStn=20\n";
			IniStructure source;
			XmlElement xDevice;
			IniStructure result = RoundTrip(sType, sIni, out source, out xDevice);
			Assert.Equal("42", DevTool.GetStringProperty("this", "this", "sbus", "sbusstation"));
			Assert.Equal("12345678", DevTool.GetStringProperty("this", "this", "password", "password"));
			// The station range of the gateway is kept only by the families whose conversion writes it.
			bool bStationRange = !(sType.StartsWith("pcd1.") || sType.StartsWith("pcs1.") || sType.StartsWith("pcd2.controller.pcd2m1"));
			AssertKept(sIni, source, result, bStationRange ? new string[0] : new string[] { "FromStn", "ToStn" });
			// The PcdType number written by the conversion must map back to a type name that sType
			// begins with.
			Assert.StartsWith(Templates().controllerTypeList.GetXmlPCDTypeFromNumber(int.Parse(result.GetValue("Pcd", "PcdType")), false), sType);
		}

		[Theory]
		[InlineData("pcd1.controller.pcd1m120", 1, 1)]
		[InlineData("pcd2.controller.pcd2m480", 1, 1)]
		[InlineData("pcd3.controller.pcd3m5540", 1, 100)]
		[InlineData("pcs1.controller.pcs1c8", 0, 0)]
		// The S-Bus on the second port of the modem's module.
		[InlineData("pcd2.controller.pcd2m480", 3, 2, 1)]
		public void ModemSurvivesTheRoundTrip(string sType, int iPguPort, int iModemPort, int iSerialUsed = 0)
		{
			// SerialUsed defaults to 0. Only the extra pcd2m480 case turns it on, with the PGU on
			// port 3 and the modem on port 2.
			string sIni = "[SbusPgu]\nSbusUsed=1\nStation=3\nSerialUsed=" + iSerialUsed + "\nPguPorts=" + iPguPort + ",-1,-1,-1,-1,-1,-1\nModemUsed=1\nModemName=T81 modem\nModemInit=ATZ\nModemReset=ATH\n" +
				"[SbusModem]\nModemPorts=" + iModemPort + ",-1,-1,-1,-1,-1,-1\nBaudRate=9\nMode=2\nTsDelay=3\nTnDelay=4\nTimeout=500\n";
			IniStructure source;
			XmlElement xDevice;
			IniStructure result = RoundTrip(sType, sIni, out source, out xDevice);
			Assert.NotNull(xDevice.SelectSingleNode(".//Category[@name='modem']/Item[@name='modemname' and .='T81 modem']"));
			// PguPorts is skipped because the modem cases may change the port list during
			// conversion. Every other key, the modem name and init strings included, must come
			// back.
			AssertKept(sIni, source, result, "PguPorts");
		}

		[Theory]
		[InlineData("pcd2.controller.pcd2m480", 3)]
		[InlineData("pcd2.controller.pcd2m5540", 1)]
		[InlineData("pcd3.controller.pcd3m3330", 1)]
		[InlineData("pcd3.controller.pcd3m5340", 1)]
		[InlineData("pcd3.controller.pcd3m6540", 1)]
		public void TcpIpAndProfiSBusSurviveTheRoundTrip(string sType, int iProfiSBuses)
		{
			string sIni = "[IPModule]\nIPModuleUsed=1\nIPPguPort=1\nIPNode=7\nIPDHCP=0\nIPAddress=192.168.1.10\nIPSubnetMask=255.255.255.0\nIPGateway=192.168.1.1\nIPClientFlags=3\nIPServerFlags=5\n" +
				"[TcpipGway]\nTcpipGwayUsed=1\nFromStn=30\nToStn=40\nTimeout=900\n";
			// Adds one numbered [ProfiSbusN] section per bus, counting from 1. For example,
			// pcd2m480 gets ProfiSbus1 to ProfiSbus3, all with FDL address 12.
			for (int i = 1; i <= iProfiSBuses; i++)
				sIni += "[ProfiSbus" + i + "]\nEnabled=1\nPguPort=0\nSlave=1\nFDLAdds=12\nBaudRate=5\nProfile=1\nSlotTime=300\nMaxTsdr=150\nMinTsdr=11\nQuietTime=0\nSetupTime=1\nGAP=10\nHSA=126\nRetries=1\n";
			sIni += "[ProfiSbusGway]\nProfiSbusGwayUsed=1\nSlotNumber=0\nFromStn=50\nToStn=60\nTimeout=800\n";
			IniStructure source;
			XmlElement xDevice;
			IniStructure result = RoundTrip(sType, sIni, out source, out xDevice);
			// Checks the conversion into XML directly as well: the IP address and the Profi-S-Bus
			// address must appear as item values somewhere in the device.
			Assert.NotNull(xDevice.SelectSingleNode(".//Category[@name='tcpip']/Item[@name='ipaddress' and .='192.168.1.10']"));
			Assert.NotNull(xDevice.SelectSingleNode(".//Category[@name='profisbus']/Item[@name='address' and .='12']"));
			// The gateway's slot number is the one of the port each family serves it on.
			AssertKept(sIni, source, result, "SlotNumber");
		}

		[Fact]
		public void PowerBudgetAndTemplateValidationReportErrors()
		{
			LanverexObjectManager objectManager = Templates();
			DevDocument document = NewDevice(objectManager, "pcd3.controller.pcd3m5540");
			XmlElement xDevice = document.GetDeviceElement();
			Insert(document, "onboardslots", "slot0", "pcd3.iomodule.pcd3a410");
			MessageList messages = DevTool.CheckPowerConsumption(xDevice);
			// With one A410 in slot0 the budget holds: no errors, and the 5 V current used is
			// written back as the read-only property "270".
			Assert.Equal(0, messages.ErrorCount);
			Assert.Equal("270", DevTool.GetStringProperty("this", "this", "powersupply", "currentused5v"));
			// ScriptValidateDevice returns a message list, and an empty list means the template
			// rules pass.
			Assert.Equal(0, objectManager.ScriptValidateDevice(xDevice).Count);

			// Three more output modules draw 720 mA from a 600 mA supply; a station out of range.
			for (int i = 1; i < 4; i++)
				Insert(document, "onboardslots", "slot" + i, "pcd3.iomodule.pcd3a410");
			// DevTool is pointed at the device again before the station is set, so the write goes
			// to this document.
			DevTool.xDeviceRoot = xDevice;
			// 300 lies outside the station range 0 to 253 that the validation message quotes.
			DevTool.SetStringProperty("this", "this", "sbus", "sbusstation", "300");
			// Assert.Single also proves that the overload is reported once and that validation
			// adds exactly one error for the station.
			MessageData overload = Assert.Single(DevTool.CheckPowerConsumption(xDevice).Messages);
			Assert.Equal("ER_1001", overload.MessageIDString);
			Assert.Equal(MessageLevel.Error, overload.Level);
			MessageData invalid = Assert.Single(objectManager.ScriptValidateDevice(xDevice).Messages);
			Assert.Equal("ER_2001", invalid.MessageIDString);
			Assert.Contains("between 0 and 253", invalid.Description);
		}

		[Fact]
		public void OverlappingPeripheralAddressesAreReset()
		{
			LanverexObjectManager objectManager = Templates();
			DevDocument document = NewDevice(objectManager, "pcd3.controller.pcd3m5540");
			foreach (string sSlot in new string[] { "slot0", "slot1" })
			{
				Insert(document, "onboardslots", sSlot, "pcd3.commsmodule.pcd3f110");
				DevTool.xDeviceRoot = document.GetDeviceElement();
				// Both communication modules get input peripheral mapping 0 enabled, with range 16
				// starting at address 0, so their ranges overlap completely.
				DevTool.SetStringProperty("onboardslots", sSlot, "mediamapping0", "enabledmediamapping0", "1");
				DevTool.SetStringProperty("onboardslots", sSlot, "mediamapping0", "rangeinputperipheral0", "16");
				DevTool.SetStringProperty("onboardslots", sSlot, "mediamapping0", "addressinputperipheral0", "0");
			}
			// Returns true when it had to move something. The first slot keeps address 0 and the
			// second is moved to 16, right after the first range (0 + 16). A second call finds no
			// overlap and returns false.
			Assert.True(DevTool.CheckAndResetPeripheralMemoryAddressRange(255));
			Assert.Equal("0", DevTool.GetStringProperty("onboardslots", "slot0", "mediamapping0", "addressinputperipheral0"));
			Assert.Equal("16", DevTool.GetStringProperty("onboardslots", "slot1", "mediamapping0", "addressinputperipheral0"));
			Assert.False(DevTool.CheckAndResetPeripheralMemoryAddressRange(255));
		}

		[Fact]
		public void PropertiesReadThroughPropToolAndThePropertyModel()
		{
			LanverexObjectManager objectManager = Templates();
			DevDocument document = NewDevice(objectManager, "pcd2.controller.pcd2m480");
			DevTool.SetStringProperty("this", "this", "sbus", "sbusstation", "17");
			XmlNode xData = document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='this']/Slot[@name='this']/Object/PropertyList");
			// Merges the template's property definitions with the device's stored values, giving
			// one list that carries values together with defaults, ranges and flags.
			XmlElement xFull = (XmlElement)objectManager.MergePropertiesAndData(document.DeviceName, xData);

			// PropTool reads from this static root, so the following calls all look at the merged
			// list.
			PropTool.xPropertiesRoot = xFull;
			Assert.Equal(17, PropTool.GetPropertyValueInt("sbusstation"));
			Assert.Equal("0", PropTool.GetPropertyDefaultString("sbusstation"));
			// The range check includes the maximum: 253 passes and 254 fails.
			Assert.True(PropTool.IsIntValueInRange("sbusstation", 253));
			Assert.False(PropTool.IsIntValueInRange("sbusstation", 254));
			Assert.True(PropTool.GetReadOnlyProperty("currentused5v"));
			Assert.False(PropTool.GetReadOnlyProperty("sbusstation"));
			Assert.False(PropTool.GetVisibleProperty("current24vfactors"));
			Assert.Equal(new string[] { "good", "medium", "bad" }, PropTool.GetStringListValues("powersupplyspec"));

			// PropertyList.Parse builds a typed view of the same merged XML, so value, maximum and
			// category agree with what PropTool reports.
			PropertyDefInt station = (PropertyDefInt)PropertyList.Parse(xFull).Properties.Single(p => p.Name == "sbusstation");
			Assert.Equal(17, station.Value);
			Assert.Equal(253, station.Max);
			Assert.Equal("sbus", station.Category);

			// A full list edited in the grid is split back to values owned by the device document.
			PropTool.SetPropertyValueString("sbusstation", "18");
			// The split result belongs to document.XmlDoc, so it can be placed into the device
			// document without importing it first.
			XmlNode xSplit = objectManager.SplitPropertiesAndData(document.XmlDoc, document.DeviceName, xFull);
			Assert.Same(document.XmlDoc, xSplit.OwnerDocument);
			Assert.Equal("18", xSplit.SelectSingleNode("Category[@name='sbus']/Item[@name='sbusstation']").InnerText);
		}

		[Fact]
		public void IniStructureOfAMissingFileIsNull()
		{
			// A file that does not exist gives null rather than an exception or an empty
			// structure.
			Assert.Null(IniStructure.ReadIni(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".5hw")));
			IniStructure ini = new IniStructure();
			// With false, ModifyValue will not create a missing section or key and returns false.
			// With true, it creates the key and stores the value.
			Assert.False(ini.ModifyValue("Pcd", "PcdType", "9", false));
			Assert.Null(ini.GetKeyValueString("Pcd", "PcdType"));
			Assert.True(ini.ModifyValue("Pcd", "PcdType", "9", true));
			Assert.Equal("9", ini.GetKeyValueString("Pcd", "PcdType"));
		}
	}
}
