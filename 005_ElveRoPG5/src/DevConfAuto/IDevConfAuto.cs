using System;
using ElveRo.PG5.DeviceConfigurator;
using System.Xml;
using ElveRo.PG5.PropertyHandling;
using System.Collections.Generic;
using ElveRo.PG5.Messages;
using System.Windows.Forms;
using ElveRo.PG5.UpDownloadManagement;
using ElveRo.PG5.SymbolDefinitionBuilder;
using System.Drawing.Printing;
using System.Runtime.Remoting;

namespace ElveRo.PG5.DevConfAuto
{
	/// <summary>
	/// Automation entry points for driving device configuration without the GUI; every method works
	/// on the DevDocument it is given.
	/// </summary>
	public interface IDevConfAuto
    {
		// Returns an array containing the names of teh different types of devices Sdevconf can create
		string[] GetDeviceList();

		// Create an empty devicce document, based on the auto-generated file used to initialise a newly created
		// device whose type can be one among GetDeviceList()
		ElveRo.PG5.DeviceConfigurator.DevDocument CreateDevice(string sDeviceTypeName);

		// Open a device file stored as .pcd document
		ElveRo.PG5.DeviceConfigurator.DevDocument Open(string sDeviceFilePath);

		// Open a .ini type file, queries if the PCD type is supported by this version of PG5. If not bPCDTypeNotSupported
		// is set to true.
		ElveRo.PG5.DeviceConfigurator.DevDocument OpenFromDeviceIni(string sDeviceIniFilePath, out bool bPCDTypeNotSupported);

		// Save the current document into a new file, the file name is provided by sDeviceFileName.
		// Note: The user of this method is responsible to keep the DevDocument associated with this sDeviceFileName
		bool Save(ElveRo.PG5.DeviceConfigurator.DevDocument deviceDocument, string sDeviceFileName);

		// Save the current document into a new file, the file name is provided by sDeviceFileName.
		// Note: * The user of this method is responsible to keep the DevDocument associated with this sDeviceFileName
		//       * If bGeneratesIni == true an equivalent Ini file is created likewise if bGeneratesSourceFiles == true
		//         sourcefiles are created. by default these parameters are set to true
		bool Save(ElveRo.PG5.DeviceConfigurator.DevDocument deviceDocument, string sDeviceFileName, bool bGeneratesIni, bool bGeneratesSourceFiles);

		// Save the sProject as the default file to easily open a new project
		bool SaveAsDefault(ElveRo.PG5.DeviceConfigurator.DevDocument deviceDocument);

		// Return the XmlElement parsed defined the device configuration
		XmlElement GetXmlDeviceElement(ElveRo.PG5.DeviceConfigurator.DevDocument deviceDocument);

		// Return a string defining the device type i.e. PCD1, PCD3, PCD2
		string GetDeviceType(ElveRo.PG5.DeviceConfigurator.DevDocument deviceDocument);

		// Return the list of compatible object for the slot defined by sCompleteSlotPath
		// sCompletePath is built using for slot category: name(index), for slots: name.
		// ":" as separator between SlotCategory and Slot e.g. "Interface1(0):IO3"
		// For slot categories not in the main rack, separator between Expansion and Slot
		// is ":". e.g. "Interface1(0):Expansion1(0):IO2" (IO2 is in the Expansion1)
		string[] GetObjectListForSlot(DevDocument deviceDocument, string sCompleteSlotPath);

		// Return the list of slot associated to its object
		// slot: SBus(0):IO4. object: PCA2.100R
		Dictionary<String, String> GetSlotOccupationList(DevDocument deviceDocument);

		// Return True if the Object can be place in the slot defined by its complete path
		bool IsObjectAllowedInSlot(DevDocument deviceDocument, string sObjectName, string sCompleteSlotPath);

		// Put/Remove object in Slot, return false if not possible. deviceDocument is modified if return true
		bool PutObjectInSlot(DevDocument deviceDocument, string sObjectName, string sCompleteSlotPath);
		/// <summary>
		/// Returns false when the slot cannot be emptied; the document changes only on true.
		/// </summary>
		bool RemoveObjectFromSlot(DevDocument deviceDocument, string sCompleteSlotPath);

		// Enable/Disable the SBus. If bEnabled == true, slotindex is not used.
		bool SetSBusSettings(DevDocument deviceDocument, Boolean bEnabled, int iStation);

		// Serial PGU
		// SlotCategory: CPU, Interface1...4, IOSlot1... 10, Expansion1...4
		// Slot: 	CPU(0), Interface1(0), Interface1(1), IO1, etc.
		// PortNumber:  For PCD1:  port 1
		//              For PCD2 CPU4/Master and PCD3: port 1 is the MiniB and port 2 is the Aux. port,
		//              else port 1
		// It returns false if the given slot doesn't exist, or in the case the slot already used for another
		// function (Ethernet, ...)
		// it enables the command defined by sMode (serial, netserial. e.g. commands e, ne) but also disables
		// commands netethernet (nt), cop (ncop), bop (nbop)
		bool SetSerialPGU(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, bool bEnabled);
		/// <summary>
		/// Overload without a port number, for slots that have a single port.
		/// </summary>
		bool SetSerialPGU(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled);

		// Modem PGU
		// SlotCategory: CPU, Interface1...4, IOSlot1... 10, Expansion1...4
		// Slot: 	CPU(0), Interface1(0), Interface1(1), IO1, etc.
		// PortNumber:  For PCD1:  port 1
		//              For PCD2 CPU4/Master and PCD3: port 1 is the MiniB and port 2 is the Aux. port,
		//              else port 1
		// It returns false if the given slot doesn't exist, or in the case the slot already used for another
		// function (Ethernet, ...)
		// it enables the command defined by sMode (serial, netserial. e.g. commands e, ne) but also disables
		// commands netethernet (nt), cop (ncop), bop (nbop)
		bool SetModemPGU(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, bool bEnabled, string sModemName);
		/// <summary>
		/// Overload without a port number; sModemName should be one of the names from
		/// GetAvailableModem.
		/// </summary>
		bool SetModemPGU(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled, string sModemName);

		// Return the list of the available modems
		string[] GetAvailableModem();

		// Serial Gateway
		// The parameter are passed as a reference but revalant for the port identified by the port and slot number
		// SlotCategory: CPU, Interface1...4, IOSlot1... 10, Expansion1...4
		// Slot: 	CPU(0), Interface1(0), Interface1(1), IO1, etc.
		// PortNumber:  For PCD1:  port 1
		//              For PCD2 CPU4/Master and PCD3: port 1 is the MiniB and port 2 is the Aux. port,
		//              else port 1
		// It returns false if the given slot doesn't exist, or in the case the slot already used for another
		// function (Ethernet, ...)
		// it enables the command defined by sMode (serialgateway) but also disables the
		// commands netethernetgateway (gtt), bopgateway(gbop),copgateway(gcop)
        bool SetSerialGateway(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, bool bEnabled);
        /// <summary>
        /// Overload without a port number, for single-port slots.
        /// </summary>
        bool SetSerialGateway(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled);
        
        // This function is only used by the script analyzer function
		bool SetSerialCommunicationTiming(DevDocument devDocument, string sSlotCategory, string sSlot, string sMode, int iBaudRate, int iTimeout, int iTsDelay, int iTnDelay);
		/// <summary>
		/// Port-specific form of the overload above, for slots with two ports.
		/// </summary>
		bool SetSerialCommunicationTiming(DevDocument devDocument, string sSlotCategory,string sSlot, int iPortNumber, string sMode, int iBaudRate, int iTimeout, int iTsDelay, int iTnDelay);
		/// <summary>
		/// iFirstStation and iLastStation bound the range of stations the serial gateway forwards
		/// to.
		/// </summary>
		bool SetSerialGatewaySettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, int iFirstStation, int iLastStation);
		/// <summary>
		/// Overload without a port number, for single-port slots.
		/// </summary>
		bool SetSerialGatewaySettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iFirstStation, int iLastStation);

		// TCPIP
		// SlotCategory: CPU, Interface1...4, IOSlot1... 10, Expansion1...4
		// Slot: 	CPU(0), Interface1(0), Interface1(1), IO1, etc.
		// It returns false if the given slot doesn't exist, or in the case the slot already used for another
		// function (PGU)
		// it enables the command defined by sMode (s) but also disables the commands
		// netserial (ne) and serial (e)
		bool SetTCPIP(DevDocument devDocument,string sSlotCategory,string sSlot,bool bEnabled);

		// Set the TCPIP Address/subnet
		bool SetTCPIPSettings(DevDocument devDocument,string sSlotCategory,string sSlot,int iIPNode,bool bEnabledDHCP,string sIPAddress,string sSubnetMask,string sDefaultRouter,bool bPGU);

		// TCPIP Gateway
		// With this command, when called just after a Plugin creation or an already existing project opening, your are sure
		// the TCPIP command is already processed (All of our peripheral have their addition command which is processes
		// just after reading new plugin). The event for command processsed,
		// peripheral addition, wizard notification will arrive sooner than giving this command.
		// Arguments :
		//        	-> devDocument : Device document
		//			-> sSlotCategory : Slot category in rack
		//			-> Slot : Slot in rack
		//			
		bool SetTCPIPGateway(DevDocument devDocument,string sSlotCategory,string sSlot,bool bEnabled);


		// Set the TCPIP Gateway settings
		// With this command, when called just after a Plugin creation or an already existing project opening, your are sure
		// the TCPIP command is already processed (All of our peripheral have their addition command which is processes
		// just after reading new plugin). The event for command processsed,
		// peripheral addition, wizard notification will arrive sooner than giving this command.
		// Arguments :
		//        	-> devDocument : Device document
		//			-> sSlotCategory : Slot category in rack
		//			-> Slot : Slot in rack
		//			-> iFirstStation : First gateway station
		//		    -> iLastStation  : Last gateway station
		//			-> iTimeout      : Timeout
		bool SetTCPIPGatewaySettings(DevDocument devDocument,string sSlotCategory,string sSlot, int iFirstStation, int iLastStation,int iTimeout);

		// ProfiSBus
		// SlotCategory: CPU, Interface1...4, IOSlot1... 10, Expansion1...4
		// Slot: 	CPU(0), Interface1(0), Interface1(1), IO1, etc.
		// It returns false if the given slot doesn't exist, or in the case the slot already used for another
		// function (PGU)
		// it enables the command defined by sMode (s) but also disables the commands
		// netserial (ne) and serial (e)
		bool SetProfiSBus(DevDocument deviceDocument,string sSlotCategory,string sSlot, bool bEnabled, bool bPGU,uint iAddress, int iBaudRate, string sBusProfile);

		// Set Timings
		// SetProfiSBusTiming(devdocument, "CPU","CPU(0)",3000, 50, 490,3000, 5000000, 550, 50,15);
		bool SetProfiSBusTiming(DevDocument deviceDocument,string sSlotCategory,string sSlot,uint iSlotTime,uint iMinTSDR,uint iMaxTSDR,uint iQuietTime,uint iSetupTime,uint iGap,uint iHSA, uint iRetries);

		// ProfiSBus Gateway
		// With this command, when called just after a Plugin creation or an already existing project opening, your are sure
		// the ProfiSBus command is already processed (All of our peripheral have their addition command which is processes
		// just after reading new plugin). The event for command processsed,
		// peripheral addition, wizard notification will arrive sooner than giving this command.
		// Arguments :
		//        	-> devDocument : Device document
		//			-> sSlotCategory : Slot category in rack
		//			-> Slot : Slot in rack
		//			
		bool SetProfiSBusGateway(DevDocument devDocument,string sSlotCategory,string sSlot,bool bEnabled);

		// With this command, when called just after a Plugin creation or an already existing project opening, your are sure
		// the ProfiSBus command is already processed (All of our peripheral have their addition command which is processes
		// just after reading new plugin). The event for command processsed,
		// peripheral addition, wizard notification will arrive sooner than giving this command.
		// Arguments :
		//        	-> devDocument : Device document
		//			-> sSlotCategory : Slot category in rack
		//			-> Slot : Slot in rack
		//			-> iFirstStation : First gateway station
		//		    -> iLastStation  : Last gateway station
		//			-> iTimeout      : Timeout
		bool SetProfiSBusGatewaySettings(DevDocument devDocument,string sSlotCategory,string sSlot, int iFirstStation, int iLastStation,int iTimeout);

		// Return the slot name and its associated property names and values for the slot.
		// sObjectName is the object name occupying the slot.
		Dictionary<string,string> GetPropertyNameValueList(DevDocument deviceDocument, string sCompleteSlotPath, out string sObjectName);

		// Return the list of properties for a slot. For a backplane, the complete path name must have format backplane:expansion1:slot
		PropertyList GetPropertyList(DevDocument deviceDocument, string sCompleteSlotPath);

		// Return the list of messages from checking the power consumption
		MessageList CheckPowerConsumption(DevDocument deviceDocument);

		// Validate the current configuration of the PCD
		MessageList ValidateConfiguration(DevDocument deviceDocument);

		// Initiate downloading operation, this method returns the result and the error number
		bool DownloadDeviceSettings(string sDeviceFilePath, UpDownloader.DownloadOptions downloadOptions, out int iErrorNumber);

		// Initiate uploading operation, this method returns the result and the error number
		// If uploading is successful sDeviceFilePath returns the itemplate file defined the uploaded configuration
		// This file will be opened to rebuilt the DevDocument
		bool UploadDeviceSettings(string sDeviceFilePath, out DevDocument deviceDocument, out int iErrorNumber);



    }
}
