/*
 * Translates the serial S-Bus and modem settings read from the INI configuration into module
 * placements and string properties on the device's slot objects, for two controller layouts. Each
 * method reads both parameter sets, returns true at once if neither is used, then configures the
 * modem port and only afterwards the S-Bus port. The modem step must run first: several S-Bus
 * cases check which port the modem took, and skip placing a module when the modem step has already
 * placed a dual-channel module in the same slot. Both methods work through the shared iniConfig,
 * objectManager and DevTool, and fold every sub-result into one flag with &=.
 */
namespace ElveRo.PG5.DeviceConfigurationConversion
{
    using ElveRo.PG5.IniHandler;
    using ElveRo.PG5.XmlTemplateManager;
    using ElveRo.PG5.XMLTools;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using static ElveRo.PG5.DeviceConfigurationConversion.DCC_Global;

    public static partial class IniToXmlTools
    {
        /// <summary>
        /// Handles the layout with onboard comms (rs232rs485, socketA1, socketA2, snet) and four
        /// expansion slots. Expansion ports are three-digit codes: the tens digit picks slot0 to
        /// slot3, and the last digit picks the module's first channel (serialsbus, port) or its
        /// second (serialsbus2, port2). For example, 121 means slot2, second channel, and the
        /// module in that slot gets port "120" and port2 "121". Returns false if any setter reports
        /// failure, if the modem port is unknown, or if the modem and S-Bus share a port.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD2M5xx0()
		{
            // Both parameter sets are read up front because each switch below consults the other
            // set's port.
            SerialSBusParameters sbusConfig = GetSerialSBUSParameters();
            ModemParameters modemConfig = GetModemParameters();

			// With nothing to configure, this is a success and no slot object is touched.
			if( !sbusConfig.bSerialUsed && !modemConfig.bModemUsed )
                return true;

			// Only the exact string "1" enables the gateway; any other value leaves it off.
			bool bSBusInternalGatewayEnabled = (iniConfig.GetValue("SbusGateway", "GatewayUsed") == "1");
			// Compared in the expansion-slot S-Bus cases to decide whether the slot needs a module
			// that also exposes the second channel for the gateway.
			int iSBusGatewayPort = GetGatewayMasterPort();
			// Every setter is folded in with &=, a non-short-circuit bool AND, so each call still
			// runs after an earlier failure and the flag only records that something failed.
			bool bSuccess = true;

            if( modemConfig.bModemUsed )
            {
                // The literals 000, 001 and 002 are plain decimal in C#, so they match ports 0, 1
                // and 2.
                switch( modemConfig.iModemPort )
                {
                    // Port 0 uses the onboard rs232rs485 interface directly, so no module is
                    // placed before the modem and timing properties are written.
                    case 000:
                        bSuccess &= SetModem( "onboardcomms", "rs232rs485", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardcomms", "rs232rs485", modemConfig.timing );
                        break;
                    case 001:
                        // A modem name starting with "T8" needs two placements: a modem module in
                        // slot4, plus the modeminterface module in socketA1 that links it to that
                        // socket.
                        if( modemConfig.sModemName.StartsWith("T8") )
                        {
                            // Only the exact name "T813/T814" selects pcd2t813; every other T8
                            // name falls back to pcd2t850.
                            if( modemConfig.sModemName == "T813/T814" )
                                objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot4" ), "pcd2.commsmodule.pcd2t813" );
                            else
                                objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot4" ), "pcd2.commsmodule.pcd2t850" );

                            objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardcomms", "socketA1" ), "pcd2.commsmodule.modeminterface" );

                            bSuccess &= SetModem( "onboardcomms", "socketA1", modemConfig );
                            bSuccess &= SetSerialTiming( "onboardcomms", "socketA1", modemConfig.timing );
                        }
                        else
                        {
                            // Any non-T8 modem on port 1 gets the pcd7f121 socket module and no
                            // slot4 module.
                            objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardcomms", "socketA1" ), "pcd7.commsmodule.pcd7f121" );

                            bSuccess &= SetModem( "onboardcomms", "socketA1", modemConfig );
                            bSuccess &= SetSerialTiming( "onboardcomms", "socketA1", modemConfig.timing );
                        }
                            
                        break;
                    case 002:
                        // Unlike port 1, a T8 modem here still gets its slot4 module, but socketA2
                        // then receives pcd7f121 rather than the modeminterface module.
                        if( modemConfig.sModemName.StartsWith("T8") )
                        {
                            if( modemConfig.sModemName == "T813/T814" )
                                objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot4" ), "pcd2.commsmodule.pcd2t813" );
                            else
                                objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot4" ), "pcd2.commsmodule.pcd2t850" );
                        }

                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardcomms", "socketA2" ), "pcd7.commsmodule.pcd7f121" );

                        bSuccess &= SetModem( "onboardcomms", "socketA2", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardcomms", "socketA2", modemConfig.timing );

                        break;
                    // First channel of slot0: the two-channel pcd2f221f110 module is placed, both
                    // port numbers are written, and the modem is configured on the first channel
                    // through SetModem and SetSerialTiming.
                    case 100:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot0" ), "pcd2.commsmodule.pcd2f221f110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot0", "serialsbus", "port", "100" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot0", "serialsbus2", "port2", "101" );
                        UpdateLabelText( "onboardslots", "slot0", 0 );
                        bSuccess &= SetModem( "onboardslots", "slot0", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardslots", "slot0", modemConfig.timing );
                        break;
                    // Second channel of slot0 uses a different module, pcd2f210f121, and the
                    // second-channel setters SetModem22 and SetSerialTiming2. Both port properties
                    // are still written, so the slot's first channel stays addressable for an
                    // S-Bus port 100.
                    case 101:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot0" ), "pcd2.commsmodule.pcd2f210f121" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot0", "serialsbus", "port", "100" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot0", "serialsbus2", "port2", "101" );
                        UpdateLabelText( "onboardslots", "slot0", 0 );
                        bSuccess &= SetModem22( "onboardslots", "slot0", modemConfig );
                        bSuccess &= SetSerialTiming2( "onboardslots", "slot0", modemConfig.timing );
                        break;
                    // Cases 110 to 131 repeat the 100/101 pattern for slot1, slot2 and slot3,
                    // changing only the slot name, the port strings and the label index.
                    case 110:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot1" ), "pcd2.commsmodule.pcd2f221f110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot1", "serialsbus", "port", "110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot1", "serialsbus2", "port2", "111" );
                        UpdateLabelText( "onboardslots", "slot1", 1 );
                        bSuccess &= SetModem( "onboardslots", "slot1", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardslots", "slot1", modemConfig.timing );
                        break;
                    case 111:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot1" ), "pcd2.commsmodule.pcd2f210f121" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot1", "serialsbus", "port", "110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot1", "serialsbus2", "port2", "111" );
                        UpdateLabelText( "onboardslots", "slot1", 1 );
                        bSuccess &= SetModem22( "onboardslots", "slot1", modemConfig );
                        bSuccess &= SetSerialTiming2( "onboardslots", "slot1", modemConfig.timing );
                        break;
                    case 120:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot2" ), "pcd2.commsmodule.pcd2f221f110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot2", "serialsbus", "port", "120" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot2", "serialsbus2", "port2", "121" );
                        UpdateLabelText( "onboardslots", "slot2", 2 );
                        bSuccess &= SetModem( "onboardslots", "slot2", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardslots", "slot2", modemConfig.timing );
                        break;
                    case 121:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot2" ), "pcd2.commsmodule.pcd2f210f121" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot2", "serialsbus", "port", "120" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot2", "serialsbus2", "port2", "121" );
                        UpdateLabelText( "onboardslots", "slot2", 2 );
                        bSuccess &= SetModem22( "onboardslots", "slot2", modemConfig );
                        bSuccess &= SetSerialTiming2( "onboardslots", "slot2", modemConfig.timing );
                        break;
                    case 130:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot3" ), "pcd2.commsmodule.pcd2f221f110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot3", "serialsbus", "port", "130" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot3", "serialsbus2", "port2", "131" );
                        UpdateLabelText( "onboardslots", "slot3", 3 );
                        bSuccess &= SetModem( "onboardslots", "slot3", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardslots", "slot3", modemConfig.timing );
                        break;
                    case 131:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardslots", "slot3" ), "pcd2.commsmodule.pcd2f210f121" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot3", "serialsbus", "port", "130" );
                        bSuccess &= DevTool.SetStringProperty( "onboardslots", "slot3", "serialsbus2", "port2", "131" );
                        UpdateLabelText( "onboardslots", "slot3", 3 );
                        bSuccess &= SetModem22( "onboardslots", "slot3", modemConfig );
                        bSuccess &= SetSerialTiming2( "onboardslots", "slot3", modemConfig.timing );
                        break;
                    // An unrecognised modem port is traced and marks the whole call as failed, but
                    // processing still continues with the S-Bus port.
                    default:
                        Trace.WriteLineIf( ConfConvSwitch.TraceInfo, string.Format( "Info : Invalid Modem port number '{0}'", modemConfig.iModemPort.ToString() ) );
                        bSuccess = false;
                        break;
                    }
            }

            if( sbusConfig.bSerialUsed )
            {
				// A modem and an S-Bus link cannot share one port. This returns false immediately
				// without configuring the S-Bus side, and the modem placements already written
				// stay as they are.
				if( modemConfig.bModemUsed && modemConfig.iModemPort == sbusConfig.iPort )
				{
					Trace.WriteLineIf(ConfConvSwitch.TraceInfo, string.Format("Info : Modem defined on same S-Bus port (port : '{0}').", sbusConfig.iPort.ToString()));
					return false;
				}

				switch (sbusConfig.iPort)
				{
					// Ports 0 and 3 are fixed onboard interfaces, so only the enable flag and
					// timing are written. Ports 1 and 2 first place the pcd7f110 module in their
					// socket.
					case 0:
						bSuccess &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardcomms", "rs232rs485", sbusConfig.timing);
						break;
					case 1:
						objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA1"), "pcd7.commsmodule.pcd7f110");
						bSuccess &= DevTool.SetStringProperty("onboardcomms", "socketA1", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardcomms", "socketA1", sbusConfig.timing);
						break;
					case 2:
						objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA2"), "pcd7.commsmodule.pcd7f110");
						bSuccess &= DevTool.SetStringProperty("onboardcomms", "socketA2", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardcomms", "socketA2", sbusConfig.timing);
						break;
					case 3:
						bSuccess &= DevTool.SetStringProperty("onboardcomms", "snet", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardcomms", "snet", sbusConfig.timing);
						break;
					// First channel of slot0. If the modem took port 101, the modem step has
					// already placed pcd2f210f121 with both ports, so placement is skipped and
					// only the first channel is enabled. For example, modem on 101 and S-Bus on
					// 100: slot0 keeps pcd2f210f121, and serialsbus gets enabledserialsbus "1"
					// plus the S-Bus timing.
					case 100:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 101)
						{
							// When the gateway master sits on this slot's second channel, a
							// two-channel pcd2f210f110 module is chosen and port2 is written.
							// Otherwise the single-channel pcd2f210 gets only the first port.
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 101)
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2f210f110");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
							}
							else
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2f210");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
							}
							UpdateLabelText("onboardslots", "slot0", 0);
						}
						// Runs whether or not a module was placed above, so the enable flag and
						// timing always land on the first channel.
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardslots", "slot0", sbusConfig.timing);
						break;
					// Second channel of slot0. Placement is skipped when the modem took port 100,
					// because the modem step already placed pcd2f221f110 there.
					case 101:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 100)
						{
							// A gateway master on the sibling port 100 selects pcd2f210f110;
							// otherwise pcd2f221f110 is used. Either way both port numbers are
							// written, because this module exposes a second channel.
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 100)
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2f210f110");
							else
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2f221f110");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
							UpdateLabelText("onboardslots", "slot0", 0);
						}
						// The second channel is enabled through serialsbus2 and
						// enabledserialsbus2, and its timing goes through SetSerialTiming2 rather
						// than SetSerialTiming.
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "enabledserialsbus2", "1");
						bSuccess &= SetSerialTiming2("onboardslots", "slot0", sbusConfig.timing);
						break;
					// Same logic as 100 for slot1: the sibling modem port is 111, and a gateway
					// master on 111 selects the two-channel module.
					case 110:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 111)
						{
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 111)
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2f210f110");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
							}
							else
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2f210");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
							}
							UpdateLabelText("onboardslots", "slot1", 1);
						}
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardslots", "slot1", sbusConfig.timing);
						break;
					// Same logic as 101 for slot1, with the modem or gateway checked against
					// sibling port 110.
					case 111:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 110)
						{
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 110)
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2f210f110");
							else
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2f221f110");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
							UpdateLabelText("onboardslots", "slot1", 1);
						}
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "enabledserialsbus2", "1");
						bSuccess &= SetSerialTiming2("onboardslots", "slot1", sbusConfig.timing);
						break;
					// Slot2 first channel; checks sibling port 121 for the modem and the gateway.
					case 120:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 121)
						{
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 121)
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2f210f110");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
							}
							else
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2f210");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
							}
							UpdateLabelText("onboardslots", "slot2", 2);
						}
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardslots", "slot2", sbusConfig.timing);
						break;
					// Slot2 second channel; checks sibling port 120.
					case 121:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 120)
						{
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 120)
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2f210f110");
							else
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2f221f110");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
							UpdateLabelText("onboardslots", "slot2", 2);
						}
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "enabledserialsbus2", "1");
						bSuccess &= SetSerialTiming2("onboardslots", "slot2", sbusConfig.timing);
						break;
					// Slot3 first channel; checks sibling port 131.
					case 130:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 131)
						{
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 131)
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd2.commsmodule.pcd2f210f110");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
							}
							else
							{
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd2.commsmodule.pcd2f210");
								bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
							}
							UpdateLabelText("onboardslots", "slot3", 3);
						}
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "enabledserialsbus", "1");
						bSuccess &= SetSerialTiming("onboardslots", "slot3", sbusConfig.timing);
						break;
					// Slot3 second channel; checks sibling port 130.
					case 131:
						if (!modemConfig.bModemUsed || modemConfig.iModemPort != 130)
						{
							if (bSBusInternalGatewayEnabled && iSBusGatewayPort == 130)
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd2.commsmodule.pcd2f210f110");
							else
								objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd2.commsmodule.pcd2f221f110");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
							bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
							UpdateLabelText("onboardslots", "slot3", 3);
						}
						bSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "enabledserialsbus2", "1");
						bSuccess &= SetSerialTiming2("onboardslots", "slot3", sbusConfig.timing);
						break;
					// An unknown S-Bus port is traced here but leaves bSuccess unchanged, so the
					// result reflects only the other steps.
					default:
						Trace.WriteLineIf(ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", sbusConfig.iPort.ToString()));
                        break;
				}
            }

			// True only when no setter failed and the modem port, if used, was recognised.
			return bSuccess;
		}

        /// <summary>
        /// Handles a layout with one socket, socketA (port 1), and an onboard rs485 interface (port
        /// 2). The flow matches the first method, but there is no slot or gateway logic and fewer
        /// ports are accepted.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD3M2xxx0xx()
        {
            SerialSBusParameters sbusConfig = GetSerialSBUSParameters();
            ModemParameters modemConfig = GetModemParameters();

            // As in the first method, nothing in use means success with no changes.
            if( !sbusConfig.bSerialUsed && !modemConfig.bModemUsed )
                return true;

            bool bSBusInternalGatewayEnabled = (iniConfig.GetValue("SbusGateway", "GatewayUsed") == "1");
            int iSBusGatewayPort = GetGatewayMasterPort();
            bool bSuccess = true;

            // Only socketA can host a modem, using the pcd7f121 module. Any other port is traced
            // and sets bSuccess to false.
            if( modemConfig.bModemUsed )
            {
                switch( modemConfig.iModemPort )
                {
                    case 1:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardcomms", "socketA" ), "pcd7.commsmodule.pcd7f121" );
                        bSuccess &= SetModem( "onboardcomms", "socketA", modemConfig );
                        bSuccess &= SetSerialTiming( "onboardcomms", "socketA", modemConfig.timing );

                        break;
                    default:
                        Trace.WriteLineIf( ConfConvSwitch.TraceInfo, string.Format( "Info : Invalid Modem port number '{0}'", modemConfig.iModemPort.ToString() ) );
                        bSuccess = false;
                        break;
                }
            }

            // S-Bus handling runs only after the modem step, so the shared-port check below sees
            // the final modem port.
            if( sbusConfig.bSerialUsed )
            {
                // Since the modem can only be on port 1, this rejects exactly the case where both
                // want socketA. The method then returns false and the modem placement already
                // written stays in place.
                if( modemConfig.bModemUsed && modemConfig.iModemPort == sbusConfig.iPort )
                {
                    Trace.WriteLineIf( ConfConvSwitch.TraceInfo, string.Format( "Info : Modem defined on same S-Bus port (port : '{0}').", sbusConfig.iPort.ToString() ) );
                    return false;
                }

                // Port 1 puts the pcd7f110 module in socketA, replacing nothing, since the check
                // above ruled out a modem there. Port 2 is the onboard rs485 interface and needs
                // no module.
                switch( sbusConfig.iPort )
                {
                    case 1:
                        objectManager.SetObjectInSlotNode( DevTool.GetSlotObject( "onboardcomms", "socketA" ), "pcd7.commsmodule.pcd7f110" );
                        bSuccess &= DevTool.SetStringProperty( "onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1" );
                        bSuccess &= SetSerialTiming( "onboardcomms", "socketA", sbusConfig.timing );
                        break;
                    case 2:
                        bSuccess &= DevTool.SetStringProperty( "onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1" );
                        bSuccess &= SetSerialTiming( "onboardcomms", "rs485", sbusConfig.timing );
                        break;
                    // Unlike the first method, an unknown S-Bus port here also makes the call
                    // fail.
                    default:
                        Trace.WriteLineIf( ConfConvSwitch.TraceInfo, string.Format( "Info : Invalid S-Bus port number '{0}'", sbusConfig.iPort.ToString() ) );
                        bSuccess = false;
                        break;
                }
            }

            // The combined result of every setter called, plus the port checks.
            return bSuccess;
        }

    }
}
