/*
 * Drives the DevConfAuto automation API the way an outside caller would. It creates, saves and
 * reopens device documents, fills and empties slots, and applies communication settings, checking
 * each one both in the document and in the .5hw settings file the save writes. It also validates,
 * downloads and uploads a device. xUnit builds a new instance per test, so each test gets its own
 * temporary folder, made by the constructor and removed by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElveRo.PG5.DevConfAuto;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.UpDownloadManagement;
using ElveRo.PG5.XMLTools;
using Xunit;

namespace ElveRo.Tests
{
	/// <summary>
	/// The automation API as a caller drives it: DevConfAuto on real device documents.
	/// </summary>
	public class DevConfAutoTests : IDisposable
	{
		/// <summary>
		/// The "N" GUID format gives a folder name without dashes, unique to each test instance.
		/// </summary>
		readonly string sFolder = Path.Combine(Path.GetTempPath(), "DevConfAuto" + Guid.NewGuid().ToString("N"));
		readonly IDevConfAuto auto = new DevConfAuto();

		public DevConfAutoTests()
		{
			Directory.CreateDirectory(sFolder);
		}

		public void Dispose()
		{
			// The download test points SLOAD5_CONTROLLER into this test's folder; clearing it
			// keeps later tests from using a path that is about to be deleted.
			Environment.SetEnvironmentVariable("SLOAD5_CONTROLLER", null);
			Directory.Delete(sFolder, true);
		}

		string FilePath(string sName)
		{
			return Path.Combine(sFolder, sName);
		}

		static string Property(DevDocument document, string sSlotCategory, string sSlot, string sPropertyCategory, string sProperty)
		{
			// DevTool.xDeviceRoot is static and shared, so a read made without setting it first
			// would answer for whichever document was set last.
			DevTool.xDeviceRoot = document.GetDeviceElement();
			return DevTool.GetStringProperty(sSlotCategory, sSlot, sPropertyCategory, sProperty);
		}

		[Fact]
		public void EachDeviceTypeIsCreatedSavedAndOpenedAgain()
		{
			string[] types = auto.GetDeviceList();
			// The catalogue lists 16 device types, and every one must survive a create, save and
			// open.
			Assert.Equal(16, types.Length);
			foreach (string sType in types)
			{
				DevDocument document = auto.CreateDevice(sType);
				Assert.Equal(sType, auto.GetDeviceType(document));
				string sPath = FilePath(sType + ".pcd");
				Assert.True(auto.Save(document, sPath));
				// By default Save also writes the .5hw settings file next to the .pcd file.
				Assert.True(File.Exists(Path.ChangeExtension(sPath, ".5hw")));
				Assert.Equal(sType, auto.GetXmlDeviceElement(auto.Open(sPath)).GetAttribute("name"));
			}
			// without the .5hw and source files
			Assert.True(auto.Save(auto.CreateDevice(types[0]), FilePath("bare.pcd"), false, false));
			Assert.False(File.Exists(FilePath("bare.5hw")));
			// Create and open both give null rather than throwing, for a type the catalogue lacks
			// and for a file that does not exist.
			Assert.Null(auto.CreateDevice("pcd3.controller.none"));
			Assert.Null(auto.Open(FilePath("none.pcd")));
		}

		[Fact]
		public void DeviceIsOpenedFromItsSettingsFileAndAnUnknownTypeIsNotSupported()
		{
			DevDocument document = auto.CreateDevice("pcd2.controller.pcd2m480");
			Assert.True(auto.SetSBusSettings(document, true, 42));
			Assert.True(auto.Save(document, FilePath("plant.pcd")));
			bool bNotSupported;
			// The device type and settings come from the .5hw file alone, so the S-Bus station 42
			// set above must be read back from it.
			DevDocument opened = auto.OpenFromDeviceIni(FilePath("plant.5hw"), out bNotSupported);
			Assert.False(bNotSupported);
			Assert.Equal("pcd2.controller.pcd2m480", auto.GetDeviceType(opened));
			Assert.Equal("42", Property(opened, "this", "this", "sbus", "sbusstation"));

			// A well-formed but unknown PcdType gives null and sets bNotSupported, while a type
			// that is not a number gives null with it cleared; this lets callers tell an
			// unsupported device from an unreadable file.
			File.WriteAllText(FilePath("future.5hw"), "[Pcd]\r\nPcdType=99\r\n");
			Assert.Null(auto.OpenFromDeviceIni(FilePath("future.5hw"), out bNotSupported));
			Assert.True(bNotSupported);
			File.WriteAllText(FilePath("broken.5hw"), "[Pcd]\r\nPcdType=x\r\n");
			Assert.Null(auto.OpenFromDeviceIni(FilePath("broken.5hw"), out bNotSupported));
			Assert.False(bNotSupported);
		}

		[Fact]
		public void ModuleIsPutIntoAndRemovedFromASlot()
		{
			DevDocument document = auto.CreateDevice("pcd3.controller.pcd3m5540");
			// The slot's allowed list follows the device's family: a PCD3 slot offers PCD3
			// modules, so the PCD2 module is refused both by the check and by the put.
			string[] allowed = auto.GetObjectListForSlot(document, "onboardslots.slot1");
			Assert.Contains("pcd3.iomodule.pcd3e110", allowed);
			Assert.DoesNotContain("pcd2.iomodule.pcd2e110", allowed);
			Assert.False(auto.IsObjectAllowedInSlot(document, "pcd2.iomodule.pcd2e110", "onboardslots.slot1"));
			Assert.False(auto.PutObjectInSlot(document, "pcd2.iomodule.pcd2e110", "onboardslots.slot1"));

			Assert.True(auto.PutObjectInSlot(document, "pcd3.iomodule.pcd3e110", "onboardslots.slot1"));
			// The occupation list has one entry per slot, keyed "category.slot", with an empty
			// string for an empty slot and the device itself under "this.this".
			Dictionary<string, string> occupation = auto.GetSlotOccupationList(document);
			Assert.Equal("pcd3.iomodule.pcd3e110", occupation["onboardslots.slot1"]);
			Assert.Equal("", occupation["onboardslots.slot0"]);
			Assert.Equal("pcd3.controller.pcd3m5540", occupation["this.this"]);
			string sObjectName;
			Dictionary<string, string> properties = auto.GetPropertyNameValueList(document, "onboardslots.slot1", out sObjectName);
			Assert.Equal("pcd3.iomodule.pcd3e110", sObjectName);
			// Properties are keyed "propertycategory.property", and the module in slot 1 reports
			// base address 16.
			Assert.Equal("16", properties["general.baseaddress"]);
			Assert.NotNull(auto.GetPropertyList(document, "onboardslots.slot1"));

			Assert.True(auto.RemoveObjectFromSlot(document, "onboardslots.slot1"));
			Assert.Equal("", auto.GetSlotOccupationList(document)["onboardslots.slot1"]);
			// Once the slot is emptied it has no property list, so null comes back.
			Assert.Null(auto.GetPropertyList(document, "onboardslots.slot1"));
			// the device's own slot is fixed
			Assert.False(auto.RemoveObjectFromSlot(document, "this.this"));
			// a communication module takes the port numbers of the slot it is put into
			Assert.True(auto.PutObjectInSlot(document, "pcd3.commsmodule.pcd3f110", "onboardslots.slot1"));
			// PGU port 110 on the module in slot 1 makes its second serial S-Bus port 111. The
			// settings file then lists 110 first, with the other six PGU port entries at -1.
			Assert.True(auto.SetSerialPGU(document, "onboardslots", "slot1", 110, true));
			Assert.Equal("111", Property(document, "onboardslots", "slot1", "serialsbus2", "port2"));
			Assert.True(auto.Save(document, FilePath("plant.pcd")));
			Assert.Equal("110,-1,-1,-1,-1,-1,-1", IniStructure.ReadIni(FilePath("plant.5hw")).GetValue("SbusPgu", "PguPorts"));
		}

		/// <summary>
		/// Every path here fails each slot call the same way, null for queries and false for
		/// changes, and the module in slot 1 must stay where it was.
		/// </summary>
		[Theory]
		[InlineData("onboardslots")]                     // a category without its slot
		[InlineData("onboardslots.slot1.slots")]         // an odd count of names
		[InlineData("onboardslots.slot9")]               // a slot the device does not have
		[InlineData("onboardslots.slot1.slots.slot0")]   // a slot of a module that has none
		public void SlotPathThatNamesNoSlotIsRefused(string sPath)
		{
			DevDocument document = auto.CreateDevice("pcd3.controller.pcd3m5540");
			Assert.True(auto.PutObjectInSlot(document, "pcd3.iomodule.pcd3e110", "onboardslots.slot1"));
			string sObjectName;
			Assert.Null(auto.GetObjectListForSlot(document, sPath));
			Assert.Null(auto.GetPropertyNameValueList(document, sPath, out sObjectName));
			Assert.False(auto.PutObjectInSlot(document, "pcd3.iomodule.pcd3a410", sPath));
			Assert.False(auto.RemoveObjectFromSlot(document, sPath));
			Assert.Equal("pcd3.iomodule.pcd3e110", auto.GetSlotOccupationList(document)["onboardslots.slot1"]);
		}

		[Fact]
		public void CommunicationSettingsLandInTheDeviceAndItsSettingsFile()
		{
			// each setting is the first call of a fresh API object, as a caller may make it
			DevDocument document = auto.CreateDevice("pcd3.controller.pcd3m5540");
			// Station 12 is taken and station 300 is refused; the refusal leaves 12 in place, as
			// the settings file shows.
			Assert.True(new DevConfAuto().SetSBusSettings(document, true, 12));
			Assert.False(new DevConfAuto().SetSBusSettings(document, true, 300));
			Assert.True(new DevConfAuto().SetSerialPGU(document, "onboardcomms", "rs485", 2, true));
			// Port 2 is taken and port 7 is refused, so PguPorts is saved as
			// "2,-1,-1,-1,-1,-1,-1".
			Assert.False(new DevConfAuto().SetSerialPGU(document, "onboardcomms", "rs485", 7, true));
			Assert.True(new DevConfAuto().SetSerialCommunicationTiming(document, "onboardcomms", "rs485", 2, "parity", 19200, 300, 5, 6));
			// A baud rate of 1000 is refused where 19200 is taken.
			Assert.False(new DevConfAuto().SetSerialCommunicationTiming(document, "onboardcomms", "rs485", 2, "parity", 1000, 300, 5, 6));
			string sModem = auto.GetAvailableModem()[0];
			Assert.True(new DevConfAuto().SetModemPGU(document, "onboardcomms", "rs232", 0, true, sModem));
			Assert.False(new DevConfAuto().SetModemPGU(document, "onboardcomms", "rs232", 0, true, "no such modem"));
			Assert.True(new DevConfAuto().SetSerialGateway(document, "onboardcomms", "snet", 3, true));
			// The gateway station range 10 to 20 is taken and saved as ToStn 20, while the
			// reversed range is refused.
			Assert.True(new DevConfAuto().SetSerialGatewaySettings(document, "onboardcomms", "snet", 3, 10, 20));
			Assert.False(new DevConfAuto().SetSerialGatewaySettings(document, "onboardcomms", "snet", 3, 20, 10));
			Assert.True(new DevConfAuto().SetTCPIP(document, "onboardcomms", "ethernet", true));
			Assert.True(new DevConfAuto().SetTCPIPSettings(document, "onboardcomms", "ethernet", 5, false, "10.1.2.3", "255.255.0.0", "10.1.0.1", true));
			Assert.True(new DevConfAuto().SetTCPIPGateway(document, "onboardcomms", "ethernet", true));
			Assert.True(new DevConfAuto().SetTCPIPGatewaySettings(document, "onboardcomms", "ethernet", 30, 40, 500));
			// The Profi-S-Bus gateway is refused until Profi-S-Bus is switched on for the port;
			// after that the same call succeeds.
			Assert.False(new DevConfAuto().SetProfiSBusGateway(document, "onboardcomms", "snet", true));
			Assert.True(new DevConfAuto().SetProfiSBus(document, "onboardcomms", "snet", true, true, 7, 187500, "userdef"));
			// Only a known bus profile is taken: "userdef" passes and "fast" fails.
			Assert.False(new DevConfAuto().SetProfiSBus(document, "onboardcomms", "snet", true, true, 7, 187500, "fast"));
			Assert.True(new DevConfAuto().SetProfiSBusTiming(document, "onboardcomms", "snet", 3000, 50, 490, 3000, 5000, 55, 50, 15));
			Assert.True(new DevConfAuto().SetProfiSBusGateway(document, "onboardcomms", "snet", true));
			Assert.True(new DevConfAuto().SetProfiSBusGatewaySettings(document, "onboardcomms", "snet", 50, 60, 700));
			// a profile of its own sets the timing of its baud rate
			Assert.True(new DevConfAuto().SetProfiSBus(document, "onboardcomms", "rs485", true, false, 9, 187500, "s-net"));

			Assert.Equal("parity", Property(document, "onboardcomms", "rs485", "timingserialsbus", "mode"));
			Assert.Equal("40", Property(document, "onboardcomms", "ethernet", "tcpip", "laststntcpip"));
			Assert.Equal("3000", Property(document, "onboardcomms", "snet", "parametersprofisbus", "slottime"));
			// The slot time of rs485, 400, comes from the s-net profile at 187500 baud, not from
			// the 3000 that the explicit timing call set for snet.
			Assert.Equal("400", Property(document, "onboardcomms", "rs485", "parametersprofisbus", "slottime"));
			Assert.True(auto.Save(document, FilePath("plant.pcd")));
			// The save writes the settings to the .5hw file, which is read back here by section
			// and key.
			IniStructure ini = IniStructure.ReadIni(FilePath("plant.5hw"));
			Assert.Equal("12", ini.GetValue("SbusPgu", "Station"));
			Assert.Equal("2,-1,-1,-1,-1,-1,-1", ini.GetValue("SbusPgu", "PguPorts"));
			Assert.Equal("0", ini.GetValue("SbusPgu", "Mode"));
			Assert.Equal("8", ini.GetValue("SbusPgu", "BaudRate"));
			Assert.Equal("1", ini.GetValue("SbusPgu", "ModemUsed"));
			Assert.Equal(sModem, ini.GetValue("SbusPgu", "ModemName"));
			Assert.Equal("3", ini.GetValue("SbusGateway", "MasterPort"));
			Assert.Equal("20", ini.GetValue("SbusGateway", "ToStn"));
			Assert.Equal("10.1.2.3", ini.GetValue("IPModule", "IPAddress"));
			Assert.Equal("40", ini.GetValue("TcpipGway", "ToStn"));
			Assert.Equal("500", ini.GetValue("TcpipGway", "Timeout"));
			Assert.Equal("1", ini.GetValue("ProfiSbus1", "Enabled"));
			Assert.Equal("7", ini.GetValue("ProfiSbus1", "FDLAdds"));
			Assert.Equal("60", ini.GetValue("ProfiSbusGway", "ToStn"));
		}

		[Fact]
		public void DeviceIsValidatedAndDownloadedToAndUploadedFromTheController()
		{
			DevDocument document = auto.CreateDevice("pcd2.controller.pcd2m480");
			// A fresh PCD2.M480 has no validation errors and no power errors.
			Assert.Equal(0, auto.ValidateConfiguration(document).ErrorCount);
			Assert.Equal(0, auto.CheckPowerConsumption(document).ErrorCount);
			// Eight A410 modules exceed the power budget, which shows as exactly one error.
			for (int iSlot = 0; iSlot < 8; iSlot++)
				Assert.True(auto.PutObjectInSlot(document, "pcd2.iomodule.pcd2a410", "onboardslots.slot" + iSlot));
			Assert.Equal(1, auto.CheckPowerConsumption(document).ErrorCount);
			// Slots 1 to 7 are emptied again before the save, leaving the module in slot 0.
			for (int iSlot = 1; iSlot < 8; iSlot++)
				Assert.True(auto.RemoveObjectFromSlot(document, "onboardslots.slot" + iSlot));
			Assert.True(auto.SetSBusSettings(document, true, 9));
			Assert.True(auto.Save(document, FilePath("plant.pcd")));

			int iError;
			// The download reads the controller location from SLOAD5_CONTROLLER, which Dispose
			// clears.
			Environment.SetEnvironmentVariable("SLOAD5_CONTROLLER", FilePath("controller"));
			Assert.True(auto.DownloadDeviceSettings(FilePath("plant.pcd"), UpDownloader.DownloadOptions.All, out iError));
			Assert.Equal(0, iError);
			Assert.False(auto.DownloadDeviceSettings(FilePath("none.pcd"), UpDownloader.DownloadOptions.All, out iError));
			// A missing project file fails with error code -2, while a success gives 0.
			Assert.Equal(-2, iError);

			// the controller's settings come back over another device's files
			DevDocument uploaded;
			// A second device of the same type is saved first, so the upload has files to write
			// over.
			Assert.True(auto.Save(auto.CreateDevice("pcd2.controller.pcd2m480"), FilePath("other.pcd")));
			Assert.True(auto.UploadDeviceSettings(FilePath("other.pcd"), out uploaded, out iError));
			Assert.Equal(0, iError);
			Assert.Equal("9", Property(uploaded, "this", "this", "sbus", "sbusstation"));
			// The upload rewrites other.pcd as well: reopening the file shows station 9 from the
			// controller, not the station it was saved with.
			Assert.Equal("9", Property(auto.Open(FilePath("other.pcd")), "this", "this", "sbus", "sbusstation"));
		}
	}
}
