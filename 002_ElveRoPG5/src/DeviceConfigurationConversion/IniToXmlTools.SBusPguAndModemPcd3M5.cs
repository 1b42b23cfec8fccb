/*
 * Converts the serial S-Bus programming-port and modem settings from the ini configuration into
 * the XML device description of a PCD3.M5 controller. SetSBUSPGUAndModem_PCD3M5xx0 reads both
 * parameter sets. It first places the modem, picking a comms module for the slot and writing port
 * numbers, label and timing. It then enables S-Bus on the programming port. The modem pass must
 * run first, because the programming pass reads the modem port to decide whether the slot module
 * is already in place or still has to be chosen.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.Messages;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
	public static partial class IniToXmlTools
	{
		#region Modem Functions
		/// <summary>
		/// Returns true when neither function is used or when every XML write succeeds. Returns
		/// false for an unknown port code, for a modem and programming function on the same port,
		/// or when any setter reports failure.
		/// </summary>
		public static bool SetSBUSPGUAndModem_PCD3M5xx0 ()
		{
			// get serial and modem parameters from ini structure
			SerialSBusParameters serialParams = GetSerialSBUSParameters ();
			ModemParameters modemParams = GetModemParameters ();
			
			// exit function if neither modem nor programming function is used
			if (!serialParams.bSerialUsed && !modemParams.bModemUsed)
				return true;
			
			// check ini file if the device has a SBUS-Gateway
			bool GWUsed = (iniConfig.GetValue ("SbusGateway", "GatewayUsed") == "1");
			// The gateway master port is compared below with the sibling port of the slot being
			// configured. This decides whether a two-port module is needed for the gateway as
			// well.
			int gwMaster = GetGatewayMasterPort ();
			
			// modify XML datas (modem parameter)
			bool XMLStatus = true;
			if (modemParams.bModemUsed)
			{
				// Port codes: 0 is the onboard RS232 and 1 is a single module in slot0.
				// Three-digit codes give the slot in the tens digit and the port on a two-port
				// module in the units digit. For example, 121 is slot2, second port
				// (serialsbus2/port2), and 130 is slot3, first port.
				switch (modemParams.iModemPort)
				{
					// modem port : RS232 : CModem
					case 0: // onboard RS232
						XMLStatus &= SetModem ("onboardcomms", "rs232", modemParams);
						XMLStatus &= SetSerialTiming ("onboardcomms", "rs232", modemParams.timing);
						break;
					
					case 1: // slot0 PCD3.F121
						// The module object is put into the slot before its properties are
						// written, so the modem and timing setters run against the newly placed
						// module.
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f121");
						XMLStatus &= SetModem ("onboardslots", "slot0", modemParams);
						XMLStatus &= SetSerialTiming ("onboardslots", "slot0", modemParams.timing);
						break;
					
					case 100: // slot0 PCD3.F221 + F110
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");
						// Both ports of the two-port module are numbered, slot base and base+1,
						// whichever one carries the modem. This lets the programming pass reuse
						// the module without renumbering.
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "port", "100");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus2", "port2", "101");
						// The last argument is the slot index (0 to 3), matching the slot name.
						UpdateLabelText ("onboardslots", "slot0", 0);
						XMLStatus &= SetModem ("onboardslots", "slot0", modemParams);
						XMLStatus &= SetSerialTiming ("onboardslots", "slot0", modemParams.timing);
						break;
					
					case 101: // slot0 PCD3.F210 + F121
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f121");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "port", "100");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus2", "port2", "101");
						UpdateLabelText ("onboardslots", "slot0", 0);
						// Odd port codes put the modem on the second port. SetModem22 and
						// SetSerialTiming2 are used here instead of SetModem and SetSerialTiming,
						// which write to the first port.
						XMLStatus &= SetModem22 ("onboardslots", "slot0", modemParams);
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot0", modemParams.timing);
						break;
					
					case 110: // slot1 PCD3.F221 + F110
						// Same pattern as slot0, shifted to slot1, with port numbers 110 and 111.
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus", "port", "110");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus2", "port2", "111");
						UpdateLabelText ("onboardslots", "slot1", 1);
						XMLStatus &= SetModem ("onboardslots", "slot1", modemParams);
						XMLStatus &= SetSerialTiming ("onboardslots", "slot1", modemParams.timing);
						break;
					
					case 111: // slot1 PCD3.F210 + F121
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f121");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus", "port", "110");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus2", "port2", "111");
						UpdateLabelText ("onboardslots", "slot1", 1);
						XMLStatus &= SetModem22 ("onboardslots", "slot1", modemParams);
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot1", modemParams.timing);
						break;
					
					case 120: // slot2 PCD3.F221 + F110
						// Slot2 uses port numbers 120 and 121.
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus", "port", "120");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus2", "port2", "121");
						UpdateLabelText ("onboardslots", "slot2", 2);
						XMLStatus &= SetModem ("onboardslots", "slot2", modemParams);
						XMLStatus &= SetSerialTiming ("onboardslots", "slot2", modemParams.timing);
						break;
					
					case 121: // slot2 PCD3.F210 + F121
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f121");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus", "port", "120");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus2", "port2", "121");
						UpdateLabelText ("onboardslots", "slot2", 2);
						XMLStatus &= SetModem22 ("onboardslots", "slot2", modemParams);
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot2", modemParams.timing);
						break;
					
					case 130: // slot3 PCD3.F221 + F110
						// Slot3 uses port numbers 130 and 131.
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus", "port", "130");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus2", "port2", "131");
						UpdateLabelText ("onboardslots", "slot3", 3);
						XMLStatus &= SetModem ("onboardslots", "slot3", modemParams);
						XMLStatus &= SetSerialTiming ("onboardslots", "slot3", modemParams.timing);
						break;
					
					case 131: // slot3 PCD3.F210 + F121
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f121");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus", "port", "130");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus2", "port2", "131");
						UpdateLabelText ("onboardslots", "slot3", 3);
						XMLStatus &= SetModem22 ("onboardslots", "slot3", modemParams);
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot3", modemParams.timing);
						break;
					
					default: // exception
						// An unknown modem port is traced and forces the status to false. The
						// programming port below is still processed, but the result stays false.
						Trace.WriteLineIf (DCC_Global.ConfConvSwitch.TraceInfo, string.Format ("Info : Invalid Modem port number '{0}'", modemParams.iModemPort.ToString ()));
						XMLStatus = false;
						break;
				}
			}
			// Programming function on S-Bus port (serial parameter)
			if (serialParams.bSerialUsed)
			{
				// Check that both modem and programming function on same S-Bus port
				if (modemParams.bModemUsed && modemParams.iModemPort == serialParams.iPort)
				{
					Trace.WriteLineIf (DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Modem defined on same S-Bus port (port : '{0}').", serialParams.iPort.ToString ()));
					// Returns at once, so no programming-port settings are written. The modem
					// writes made above are not undone here.
					return false;
				}
				// The programming port accepts two codes the modem pass does not: 2 (onboard
				// RS-485) and 3 (Satel interface).
				switch (serialParams.iPort)
				{
					case 0: // onboard RS232
						XMLStatus &= DevTool.SetStringProperty ("onboardcomms", "rs232", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardcomms", "rs232", serialParams.timing);
						break;
					
					// Code 1 always installs the single-port module in slot0. A modem also on code
					// 1 has already caused the early return above.
					case 1: // slot0 PCD3.F110
						objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardslots", "slot0", serialParams.timing);
						break;
					
					case 2: // RS-485
						XMLStatus &= DevTool.SetStringProperty ("onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardcomms", "rs485", serialParams.timing);
						break;
					
					case 3: // Satel-Itf
						XMLStatus &= DevTool.SetStringProperty ("onboardcomms", "snet", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardcomms", "snet", serialParams.timing);
						break;
					
					case 100: // slot0, first S-Bus port
						// If the modem sits on the sibling port 101, the modem pass has already
						// placed a two-port module with both ports numbered and labelled. Only the
						// S-Bus enable and timing below are needed.
						if (modemParams.bModemUsed && modemParams.iModemPort == 101)
						{
							// do nothing
						}
						else 
						{
							// With a gateway mastered on the sibling port, slot0 needs the
							// two-port module and both port numbers. Otherwise a single-port
							// module with only "port" is enough.
							if (GWUsed && gwMaster == 101)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f110");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "port", "100");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus2", "port2", "101");
							}
							else 
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "port", "100");
							}
							UpdateLabelText ("onboardslots", "slot0", 0);
						}
						// These two writes run in every branch of this case, including when the
						// modem already owns the slot module.
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardslots", "slot0", serialParams.timing);
						break;
					
					case 101: // slot0, second S-Bus port
						// Mirror of case 100: the module is left alone when the modem is on the
						// first port, 100.
						if (modemParams.bModemUsed && modemParams.iModemPort == 100)
						{
							// do nothing
						}
						else 
						{
							// A gateway on port 100 selects the f210f110 combination, and no
							// gateway selects f221f110. Both are two-port modules, because the
							// programming port is the second one.
							if (GWUsed && gwMaster == 100)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f110");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");
							}
							// Both port numbers are written in either branch, since the second
							// port needs port2 = 101 to exist.
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus", "port", "100");
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus2", "port2", "101");
							UpdateLabelText ("onboardslots", "slot0", 0);
						}
						// The second port is enabled through the serialsbus2 node and timed with
						// SetSerialTiming2, not with the first-port setters.
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot0", "serialsbus2", "enabledserialsbus2", "1");
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot0", serialParams.timing);
						break;
					
					case 110: // slot1, first S-Bus port
						// Same test as case 100, written as one negated condition: the module is
						// chosen unless the modem is on sibling port 111.
						if (!modemParams.bModemUsed || modemParams.iModemPort != 111)
						{
							// Example: with GatewayUsed "1" and a gateway master of 111, slot1
							// gets pcd3f210f110 with port 110 and port2 111. With no gateway it
							// gets pcd3f210 with only port 110.
							if (GWUsed && gwMaster == 111)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f110");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus", "port", "110");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus2", "port2", "111");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus", "port", "110");
							}
							UpdateLabelText ("onboardslots", "slot1", 1);
						}
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardslots", "slot1", serialParams.timing);
						break;
					
					case 111: // slot1, second S-Bus port
						// Skips the module choice when the modem already installed the slot1
						// module on port 110.
						if (!modemParams.bModemUsed || modemParams.iModemPort != 110)
						{
							if (GWUsed && gwMaster == 110)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f110");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");
							}
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus", "port", "110");
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus2", "port2", "111");
							UpdateLabelText ("onboardslots", "slot1", 1);
						}
						// The programming function on port 111 is enabled on the second S-Bus node
						// only. The first port's enable flag is not set by this case.
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot1", "serialsbus2", "enabledserialsbus2", "1");
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot1", serialParams.timing);
						break;
					
					case 120: // slot2, first S-Bus port
						// Slot2 first port: the module is chosen unless the modem is on port 121.
						if (!modemParams.bModemUsed || modemParams.iModemPort != 121)
						{
							if (GWUsed && gwMaster == 121)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f110");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus", "port", "120");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus2", "port2", "121");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus", "port", "120");
							}
							UpdateLabelText ("onboardslots", "slot2", 2);
						}
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardslots", "slot2", serialParams.timing);
						break;
					
					case 121: // slot2, second S-Bus port
						// Slot2 second port: the module is chosen unless the modem is on port 120.
						// A gateway master of 120 selects f210f110, and otherwise f221f110 is
						// used.
						if (!modemParams.bModemUsed || modemParams.iModemPort != 120)
						{
							if (GWUsed && gwMaster == 120)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f110");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");
							}
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus", "port", "120");
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus2", "port2", "121");
							UpdateLabelText ("onboardslots", "slot2", 2);
						}
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot2", "serialsbus2", "enabledserialsbus2", "1");
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot2", serialParams.timing);
						break;
					
					case 130: // slot3, first S-Bus port
						// Slot3 first port: the same rule with ports 130 and 131.
						if (!modemParams.bModemUsed || modemParams.iModemPort != 131)
						{
							if (GWUsed && gwMaster == 131)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f110");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus", "port", "130");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus2", "port2", "131");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210");
								XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus", "port", "130");
							}
							UpdateLabelText ("onboardslots", "slot3", 3);
						}
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus", "enabledserialsbus", "1");
						XMLStatus &= SetSerialTiming ("onboardslots", "slot3", serialParams.timing);
						break;
					
					case 131: // slot3, second S-Bus port
						// Slot3 second port: the module is chosen unless the modem is on port 130.
						// Both port numbers 130 and 131 are always written when the module is
						// chosen here.
						if (!modemParams.bModemUsed || modemParams.iModemPort != 130)
						{
							if (GWUsed && gwMaster == 130)
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f110");
							}
							else
							{
								objectManager.SetObjectInSlotNode (DevTool.GetSlotObject ("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");
							}
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus", "port", "130");
							XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus2", "port2", "131");
							UpdateLabelText ("onboardslots", "slot3", 3);
						}
						XMLStatus &= DevTool.SetStringProperty ("onboardslots", "slot3", "serialsbus2", "enabledserialsbus2", "1");
						XMLStatus &= SetSerialTiming2 ("onboardslots", "slot3", serialParams.timing);
						break;
					
					default: // Exception
						// An unknown programming port code is traced and overrides any earlier
						// success with false.
						Trace.WriteLineIf (DCC_Global.ConfConvSwitch.TraceInfo, string.Format ("Info : Invalid S-Bus port number '{0}'", serialParams.iPort.ToString ()));
						XMLStatus = false;
						break;
				}
			}
			// Holds the combined result of the modem and programming passes. It is true only if no
			// step failed and no port code was rejected.
			return XMLStatus;
		}
		#endregion
	}
}
