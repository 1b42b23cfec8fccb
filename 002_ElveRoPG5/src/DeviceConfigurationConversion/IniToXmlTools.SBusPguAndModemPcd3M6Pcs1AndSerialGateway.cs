/*
 * Carries the serial S-Bus, modem and S-Bus gateway settings from the INI configuration
 * (iniConfig) onto the device XML model for several controller families. Each Set method reads its
 * parameters and chooses a connector or slot from a numeric port code. It may place a comms module
 * object in that slot through objectManager, then writes string properties and serial timing
 * through DevTool. Most write results are combined with &=, so a single failed write makes the
 * method return false while the later writes still run. Unknown port codes are traced and give
 * false, and in the PCD3 method the serial branch reads the modem choice so that both can share
 * one module.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Diagnostics;
using System.Resources;

using ElveRo.PG5.DeviceConfigurationConversion;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
	// Ini to XML conversion tools
	public static partial class IniToXmlTools
	{
		/// <summary>
		/// Configures the modem first and then the serial S-Bus port for a PCD3.M controller.
		/// Returns true straight away when neither is in use, and false if any write fails, a port
		/// code is unknown, or both are on the same port.
		/// </summary>
		public static bool SetSBUSPGUAndModem_PCD3M6xx0()
		{
			SerialSBusParameters serialSBusParameters;
			ModemParameters modemParameters;

			serialSBusParameters = GetSerialSBUSParameters();
			modemParameters = GetModemParameters();
			// Nothing is touched in the XML model when both flags are off, so an unused
			// configuration counts as success.
			if (!serialSBusParameters.bSerialUsed && !modemParameters.bModemUsed)
				return true;

			// is serial gateway used
			bool bGateway = (iniConfig.GetValue("SbusGateway", "GatewayUsed") == "1");
			// The gateway master port is read even when no gateway is used, but it is only looked
			// at together with bGateway in the serial branch, where it decides between a one-port
			// and a two-port module.
			int iGatewayPort = GetGatewayMasterPort();

			// Starts true so that each later &= can only clear it. A false result never stops the
			// writes that follow.
			bool bResult = true;
			if (modemParameters.bModemUsed)
			{
				// Port codes: 0 is the onboard RS-232 and 1 is slot0 with one module. Three-digit
				// codes 1S0 and 1S1 mean slot S, first or second port. For example, 120 is slot2
				// first port and 121 is slot2 second port.
				switch (modemParameters.iModemPort)
				{
					case 0: // no option board
						// rs232 on USB cable defined by PG5 in case of PCD3, so everything is set
						bResult &= SetModem("onboardcomms", "rs232", modemParameters);
						bResult &= SetSerialTiming("onboardcomms", "rs232", modemParameters.timing);
						break;
					case 1: // onboardslots, slot0 --> PCD3.Mxx20
						// Places the module object in slot0 before the modem and timing properties
						// are written for that slot.
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f121");
						bResult &= SetModem("onboardslots", "slot0", modemParameters);
						bResult &= SetSerialTiming("onboardslots", "slot0", modemParameters.timing);
						break;
					case 100: // onboardslots, slot0, first port --> PCD3.Mxx30,PCD3.Mx568
						// A first-port modem gets the two-port module type used for first-port
						// modems. Both port numbers of the slot are written, 100 on serialsbus and
						// 101 on serialsbus2.
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
						// The last argument is the slot index and matches the slot name: 0 for
						// slot0, up to 3 for slot3.
						UpdateLabelText("onboardslots", "slot0", 0);
						bResult &= SetModem("onboardslots", "slot0", modemParameters);
						bResult &= SetSerialTiming("onboardslots", "slot0", modemParameters.timing);
						break;
					case 101: // onboardslots, slot0, second port --> PCD3.Mxx30
						// A second-port modem gets a different module type and uses SetModem2 and
						// SetSerialTiming2, which take the same slot arguments as SetModem and
						// SetSerialTiming.
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f121");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
						UpdateLabelText("onboardslots", "slot0", 0);
						bResult &= SetModem2("onboardslots", "slot0", modemParameters);
						bResult &= SetSerialTiming2("onboardslots", "slot0", modemParameters.timing);
						break;
					// Same pattern as slot0, using codes 110 and 111 and label index 1.
					case 110: // onboardslots, slot1, first port --> PCD3.Mxx30,PCD3.Mx568
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
						UpdateLabelText("onboardslots", "slot1", 1);
						bResult &= SetModem("onboardslots", "slot1", modemParameters);
						bResult &= SetSerialTiming("onboardslots", "slot1", modemParameters.timing);
						break;
					case 111: // onboardslots, slot1, second port --> PCD3.Mxx30
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f121");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
						UpdateLabelText("onboardslots", "slot1", 1);
						bResult &= SetModem2("onboardslots", "slot1", modemParameters);
						bResult &= SetSerialTiming2("onboardslots", "slot1", modemParameters.timing);
						break;
					// Same pattern as slot0, using codes 120 and 121 and label index 2.
					case 120: // onboardslots, slot2, first port --> PCD3.Mxx30,PCD3.Mx568
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
						UpdateLabelText("onboardslots", "slot2", 2);
						bResult &= SetModem("onboardslots", "slot2", modemParameters);
						bResult &= SetSerialTiming("onboardslots", "slot2", modemParameters.timing);
						break;
					case 121: // onboardslots, slot2, second port --> PCD3.Mxx30
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f121");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
						UpdateLabelText("onboardslots", "slot2", 2);
						bResult &= SetModem2("onboardslots", "slot2", modemParameters);
						bResult &= SetSerialTiming2("onboardslots", "slot2", modemParameters.timing);
						break;
					// Same pattern as slot0, using codes 130 and 131 and label index 3.
					case 130: // onboardslots, slot3, first port --> PCD3.Mxx30,PCD3.Mx568
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
						UpdateLabelText("onboardslots", "slot3", 3);
						bResult &= SetModem("onboardslots", "slot3", modemParameters);
						bResult &= SetSerialTiming("onboardslots", "slot3", modemParameters.timing);
						break;
					case 131: // onboardslots, slot3, second port --> PCD3.Mxx30
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f121");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
						UpdateLabelText("onboardslots", "slot3", 3);
						bResult &= SetModem2("onboardslots", "slot3", modemParameters);
						bResult &= SetSerialTiming2("onboardslots", "slot3", modemParameters.timing);
						break;
					// An unknown modem code is only traced and recorded as false. Execution still
					// goes on to the serial branch below.
					default:
						Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
						bResult = false;
						break;
				}
			}
	
			if (serialSBusParameters.bSerialUsed)
			{
				// A modem and S-Bus on the same port code cannot both be set. The method returns
				// false here, and any modem writes already made stay in the model.
				if (modemParameters.bModemUsed && modemParameters.iModemPort == serialSBusParameters.iPort)
				{
					// Whether this line is written depends on the TraceInfo switch. The return
					// below happens either way.
					Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Modem defined on same S-Bus port (port : '{0}').", serialSBusParameters.iPort.ToString()));
					return false;
				}

				// Serial codes follow the modem codes, plus code 2 for the onboard RS-485
				// connector. A serial code of 1 uses a one-port module (pcd3f110), unlike the
				// modem's slot0 module.
				switch (serialSBusParameters.iPort)
				{
					case 0: // no option board
						// Onboard connectors need no module placement. Only the enable flag and
						// timing are written.
						bResult &= DevTool.SetStringProperty("onboardcomms", "rs232", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardcomms", "rs232", serialSBusParameters.timing);
						break;
					case 1: // onboardslots, slot0, PCD3.Mxx20
						objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardslots", "slot0", serialSBusParameters.timing);
						break;
					case 2: // no option board, second connector
						bResult &= DevTool.SetStringProperty("onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardcomms", "rs485", serialSBusParameters.timing);
						break;
					case 100: // onboardslots, slot0, first port --> PCD3.Mxx30,PCD3.Mx568
						// If the modem sits on the other port of slot0 (101), the modem branch has
						// already placed a two-port module and written both port numbers. This
						// block is then skipped so that module is not replaced. Example: modem 101
						// and serial 100 leave pcd3f210f121 in slot0 and only enable S-Bus below.
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 101)
						{
							// When the gateway master uses the sibling port 101, a two-port module
							// is placed and port2 is written too. Otherwise a one-port module gets
							// only port 100.
							if (bGateway && (iGatewayPort == 101))
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f110");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
							}
							else
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
							}
							UpdateLabelText("onboardslots", "slot0", 0);
						}
						// Runs whether or not the module was placed here, so S-Bus is enabled on
						// the first channel in both cases.
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardslots", "slot0", serialSBusParameters.timing);
						break;
					case 101: // onboardslots, slot0, second port --> PCD3.Mxx30
						// The mirror of code 100: the module is kept when the modem owns port 100.
						// Either module type placed here has two ports, so port and port2 are
						// always written in this block.
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 100)
						{
							// The gateway on sibling port 100 selects pcd3f210f110. Otherwise
							// pcd3f221f110 is used.
							if (bGateway && (iGatewayPort == 100))
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f110");
							else
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
							UpdateLabelText("onboardslots", "slot0", 0);
						}
						// The second port uses the serialsbus2 group with the enabledserialsbus2
						// name and SetSerialTiming2, not the first-channel names.
						bResult &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "enabledserialsbus2", "1");
						bResult &= SetSerialTiming2("onboardslots", "slot0", serialSBusParameters.timing);
						break;
					// Same rules as code 100, moved to slot1 with sibling code 111 and label index
					// 1.
					case 110: // onboardslots, slot1, first port --> PCD3.Mxx30,PCD3.Mx568
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 111)
						{
							if (bGateway && (iGatewayPort == 111))
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f110");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
							}
							else
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
							}
							UpdateLabelText("onboardslots", "slot1", 1);
						}
						bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardslots", "slot1", serialSBusParameters.timing);
						break;
					// Same rules as code 101 for slot1: the sibling is 110, and ports 110 and 111
					// are written.
					case 111: // onboardslots, slot1, second port --> PCD3.Mxx30
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 110)
						{
							if (bGateway && (iGatewayPort == 110))
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f110");
							else
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
							UpdateLabelText("onboardslots", "slot1", 1);
						}
						bResult &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "enabledserialsbus2", "1");
						bResult &= SetSerialTiming2("onboardslots", "slot1", serialSBusParameters.timing);
						break;
					// Same rules as code 100 for slot2, with sibling code 121 and label index 2.
					case 120: // onboardslots, slot2, first port --> PCD3.Mxx30,PCD3.Mx568
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 121)
						{
							if (bGateway && (iGatewayPort == 121))
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f110");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
							}
							else
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
							}
							UpdateLabelText("onboardslots", "slot2", 2);
						}
						bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardslots", "slot2", serialSBusParameters.timing);
						break;
					// Same rules as code 101 for slot2: the sibling is 120, and ports 120 and 121
					// are written.
					case 121: // onboardslots, slot2, second port --> PCD3.Mxx30
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 120)
						{
							if (bGateway && (iGatewayPort == 120))
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f110");
							else
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
							UpdateLabelText("onboardslots", "slot2", 2);
						}
						bResult &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "enabledserialsbus2", "1");
						bResult &= SetSerialTiming2("onboardslots", "slot2", serialSBusParameters.timing);
						break;
					// Same rules as code 100 for slot3, with sibling code 131 and label index 3.
					case 130: // onboardslots, slot3, first port --> PCD3.Mxx30,PCD3.Mx568
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 131)
						{
							if (bGateway && (iGatewayPort == 131))
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f110");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
							}
							else
							{
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210");
								bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
							}
							UpdateLabelText("onboardslots", "slot3", 3);
						}
						bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardslots", "slot3", serialSBusParameters.timing);
						break;
					// Same rules as code 101 for slot3: the sibling is 130, and ports 130 and 131
					// are written.
					case 131: // onboardslots, slot3, second port --> PCD3.Mxx30
						if (!modemParameters.bModemUsed || modemParameters.iModemPort != 130)
						{
							if (bGateway && (iGatewayPort == 130))
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f110");
							else
								objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
							bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
							UpdateLabelText("onboardslots", "slot3", 3);
						}
						bResult &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "enabledserialsbus2", "1");
						bResult &= SetSerialTiming2("onboardslots", "slot3", serialSBusParameters.timing);
						break;
					// An unknown serial code is traced and gives false. Any modem writes made
					// earlier stay.
					default:
						Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", serialSBusParameters.iPort.ToString()));
						bResult = false;
						break;
				}
			}
			// True only if every ANDed write succeeded and no unknown code was met.
			return bResult;
		}

		/// <summary>
		/// Configures serial S-Bus or the modem for a PCS1.C controller. Returns true when neither
		/// is used, and otherwise the combined result of the writes.
		/// </summary>
		public static bool SetSBUSPGUAndModem_PCS1Cxxx()
		{
			SerialSBusParameters serialSBusParameters;
			ModemParameters modemParameters;

			serialSBusParameters = GetSerialSBUSParameters();
			modemParameters = GetModemParameters();
			if (!serialSBusParameters.bSerialUsed && !modemParameters.bModemUsed)
				return true;

			bool bResult = true;
			// The dispatch is keyed on the serial port code alone. The modem is handled only
			// inside case 0, so a modem setting has an effect only when the serial code read is 0.
			switch (serialSBusParameters.iPort)
			{
				case 0: // no option board
					// On code 0 the modem and S-Bus share the rs232pgu connector. When a modem is
					// used it gets that connector, and the S-Bus enable flag is not written.
					if (modemParameters.bModemUsed)
					{
						// Port code 0 is the only modem port handled on this controller.
						if (modemParameters.iModemPort == 0)
						{
							bResult &= SetModem("onboardcomms", "rs232pgu", modemParameters);
							bResult &= SetSerialTiming("onboardcomms", "rs232pgu", modemParameters.timing);
						}
						else
						{
							// Any other modem code is traced and gives false, and nothing is
							// written for the connector.
							Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
							bResult = false;
						}
					}
					else
					{
						bResult &= DevTool.SetStringProperty("onboardcomms", "rs232pgu", "serialsbus", "enabledserialsbus", "1");
						bResult &= SetSerialTiming("onboardcomms", "rs232pgu", serialSBusParameters.timing);
					}
					break;
				// Code 1 places the module object in socketA before S-Bus is enabled there.
				case 1: // no option board -->PCD7.D510
					objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
					bResult &= DevTool.SetStringProperty("onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1");
					bResult &= SetSerialTiming("onboardcomms", "socketA", serialSBusParameters.timing);
					break;
				// Codes 2 and 3 map to the onboard rs232 and rs485 connectors, with no module
				// placement.
				case 2: // no option board, second connector
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232", "serialsbus", "enabledserialsbus", "1");
					bResult &= SetSerialTiming("onboardcomms", "rs232", serialSBusParameters.timing);
					break;
				case 3: // no option board, third connector
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1");
					bResult &= SetSerialTiming("onboardcomms", "rs485", serialSBusParameters.timing);
					break;
				// Codes outside 0 to 3 are traced and give false.
				default:
					Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", serialSBusParameters.iPort.ToString()));
					bResult = false;
					break;
			}
			return bResult;
		}

		/// <summary>
		/// Collects the gateway settings from the SbusGateway section into a new
		/// SerialGatewayParameters. The port comes from GetGatewayMasterPort, and every other value
		/// is kept as the raw INI string without checks or conversion.
		/// </summary>
		public static SerialGatewayParameters GetSBusGatewayInfos()
		{
			SerialGatewayParameters serialGatewayParameters;
			serialGatewayParameters = new SerialGatewayParameters();
			serialGatewayParameters.iPort = GetGatewayMasterPort();
			serialGatewayParameters.timing.sBaudRate = iniConfig.GetValue("SbusGateway", "BaudRate");
			serialGatewayParameters.timing.sMode = iniConfig.GetValue("SbusGateway", "Mode");
			serialGatewayParameters.timing.sTsDelay = iniConfig.GetValue("SbusGateway", "TsDelay");
			serialGatewayParameters.timing.sTnDelay = iniConfig.GetValue("SbusGateway", "TnDelay");
			serialGatewayParameters.timing.sTimeout = iniConfig.GetValue("SbusGateway", "Timeout");
			serialGatewayParameters.sBreakLength = iniConfig.GetValue("SbusGateway", "BreakLength");
			serialGatewayParameters.sFromStn = iniConfig.GetValue("SbusGateway", "FromStn");
			serialGatewayParameters.sToStn = iniConfig.GetValue("SbusGateway", "ToStn");
			return serialGatewayParameters;
		}

		/// <summary>
		/// Enables the gateway on the gatewayserialsbus group and writes the first and last station
		/// numbers from sFromStn and sToStn. Returns false if any of the three writes fails, though
		/// all three are tried.
		/// </summary>
		public static bool SetSerialGateway(string sSlotCat, string sSlot, SerialGatewayParameters serialGatewayParameters)
		{
			bool bResult = DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus", "enabledgatewayserialsbus", "1");
			bResult &= DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus", "firststnserialsbus", serialGatewayParameters.sFromStn);
			bResult &= DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus", "laststnserialsbus", serialGatewayParameters.sToStn);
			return bResult;
		}

		/// <summary>
		/// The same three property names as SetSerialGateway, but written under the
		/// gatewayserialsbus2 group.
		/// </summary>
		public static bool SetSerialGateway2(string sSlotCat, string sSlot, SerialGatewayParameters serialGatewayParameters)
		{
			bool bResult = DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus2", "enabledgatewayserialsbus", "1");
			bResult &= DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus2", "firststnserialsbus", serialGatewayParameters.sFromStn);
			bResult &= DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus2", "laststnserialsbus", serialGatewayParameters.sToStn);
			return bResult;
		}

		/// <summary>
		/// Also writes to gatewayserialsbus2, but with property names ending in 2
		/// (enabledgatewayserialsbus2, firststnserialsbus2, laststnserialsbus2).
		/// </summary>
		public static bool SetSerialGateway22(string sSlotCat, string sSlot, SerialGatewayParameters serialGatewayParameters)
		{
			bool bResult = DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus2", "enabledgatewayserialsbus2", "1");
			bResult &= DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus2", "firststnserialsbus2", serialGatewayParameters.sFromStn);
			bResult &= DevTool.SetStringProperty(sSlotCat, sSlot, "gatewayserialsbus2", "laststnserialsbus2", serialGatewayParameters.sToStn);
			return bResult;
		}

		/// <summary>
		/// Sets up the S-Bus gateway for a PCD1.M110. Any GatewayUsed value other than exactly "1",
		/// including a missing one, counts as no gateway and returns true. Port code 0 maps to
		/// rs232 and 1 to rs485.
		/// </summary>
		public static bool SetSBusGateway_PCD1M110()
		{
			if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
				return true;

			SerialGatewayParameters serialGatewayParameters = GetSBusGatewayInfos();
			bool bResult = true;
			switch (serialGatewayParameters.iPort)
			{

				case 0: // no option board
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
					// The break length goes into the timingserialsbus group of the same connector,
					// next to the timing written by SetSerialTiming.
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232", "timingserialsbus", "breaklength", serialGatewayParameters.sBreakLength);
					bResult &= SetSerialTiming("onboardcomms", "rs232", serialGatewayParameters.timing);
					break;
				case 1: // no option board, second connector
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs485", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs485", "timingserialsbus", "breaklength", serialGatewayParameters.sBreakLength);
					bResult &= SetSerialTiming("onboardcomms", "rs485", serialGatewayParameters.timing);
					break;
				// Codes other than 0 and 1 are traced and give false, with nothing written.
				default:
					Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus gateway port number '{0}'", serialGatewayParameters.iPort.ToString()));
					bResult = false;
					break;
			}
			return bResult;
		}

		/// <summary>
		/// Same flow as the PCD1.M110 method. Code 1 instead places a module object in socketA and
		/// configures the gateway there.
		/// </summary>
		public static bool SetSBusGateway_PCD1M1xx()
		{
			if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
				return true;

			SerialGatewayParameters serialGatewayParameters = GetSBusGatewayInfos();
			bool bResult = true;
			switch (serialGatewayParameters.iPort)
			{
				case 0: // no option board
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232", "timingserialsbus", "breaklength", serialGatewayParameters.sBreakLength);
					bResult &= SetSerialTiming("onboardcomms", "rs232", serialGatewayParameters.timing);
					break;
				case 1: // onboardcomms, socketA, PCD7.D510
					// The module is placed before the gateway properties for socketA are written.
					objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
					bResult &= DevTool.SetStringProperty("onboardcomms", "socketA", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
					bResult &= DevTool.SetStringProperty("onboardcomms", "socketA", "timingserialsbus", "breaklength", serialGatewayParameters.sBreakLength);
					bResult &= SetSerialTiming("onboardcomms", "socketA", serialGatewayParameters.timing);
					break;
				default:
					Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus gateway port number '{0}'", serialGatewayParameters.iPort.ToString()));
					bResult = false;
					break;
			}
			return bResult;
		}

		/// <summary>
		/// Same flow for a PCD2.M110. Code 0 addresses the combined rs232rs485 connector, and code
		/// 1 places a module in socketA.
		/// </summary>
		public static bool SetSBusGateway_PCD2M110()
		{
			if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
				return true;

			SerialGatewayParameters serialGatewayParameters = GetSBusGatewayInfos();
			bool bResult = true;
			switch (serialGatewayParameters.iPort)
			{
				// Enables the gateway on the onboard connector, then writes the break length and
				// the timing for it.
				case 0: // no option board
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
					bResult &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "timingserialsbus", "breaklength", serialGatewayParameters.sBreakLength);
					bResult &= SetSerialTiming("onboardcomms", "rs232rs485", serialGatewayParameters.timing);
					break;
				case 1: // onboardcomms, socekt_A, PCD7.D510
					objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
					bResult &= DevTool.SetStringProperty("onboardcomms", "socketA", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
					bResult &= DevTool.SetStringProperty("onboardcomms", "socketA", "timingserialsbus", "breaklength", serialGatewayParameters.sBreakLength);
					bResult &= SetSerialTiming("onboardcomms", "socketA", serialGatewayParameters.timing);
					break;
				// An unknown code is traced and gives false. This message uses the same wording as
				// the serial S-Bus one.
				default:
					Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", serialGatewayParameters.iPort.ToString()));
					bResult = false;
					break;
			}
			return bResult;
		}
	}
}
