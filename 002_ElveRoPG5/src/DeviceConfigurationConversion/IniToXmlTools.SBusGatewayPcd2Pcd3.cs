/*
 * Translates the S-Bus gateway section of a parsed INI configuration into properties of a device
 * XML model, with one public method per controller family. Each method returns true at once when
 * the INI does not mark the gateway as used. Otherwise it reads the gateway parameters through
 * GetSBusGatewayInfos and switches on the port number to choose a node and slot. For some ports it
 * first places a communications module into that slot, then writes the gateway settings and serial
 * timing for it. The methods share the static iniConfig, objectManager and DevTool members, and
 * the success of each step is folded into one boolean result.
 */
using System;
using System.Diagnostics;

using ElveRo.PG5.IniHandler;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XMLTools;
using DCC_Global = ElveRo.PG5.DeviceConfigurationConversion.DCC_Global;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
    #region class IniToXmlTools
    public static partial class IniToXmlTools
    {
        #region SBusGateway
        /// <summary>
        /// Configures the gateway for the PCD2M1x0 family: port 0 is the onboard rs232rs485 node,
        /// port 1 is socketA, and ports 2 and 3 are the first and second channel of socketB.
        /// Properties are written directly with DevTool.SetStringProperty instead of through
        /// SetSerialGateway, so this method sets just the enable flag, the break length and the
        /// timing.
        /// </summary>
        public static bool SetSBusGateway_PCD2M1x0()
        {
            // Only the exact string "1" enables the gateway; any other value returned by GetValue
            // skips all work and counts as success, so a configuration without a gateway does not
            // fail this step.
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return true;

            // Get serial gateway informations from INI object
            SerialGatewayParameters sgi = GetSBusGatewayInfos();

            // ok starts true and each call is combined with &=, which on bool still evaluates the
            // right-hand side, so every write in a case runs even after an earlier one fails, and
            // the method returns false if any of them returned false.
            bool ok = true;
            // Example: iPort 2 selects socketB and its first-channel property groups, while iPort
            // 7 matches no case and ends in the default branch.
            switch (sgi.iPort)
            {
                // Port 0 is an onboard serial node that needs no module, so the enable flag, break
                // length and timing are written straight to rs232rs485.
                case 0:
                    {
                        ok &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        // The break length is passed on as the string held in sgi.sBreakLength,
                        // without conversion.
                        ok &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "rs232rs485", sgi.timing);
                        break;
                    }

                case 1:
                    {
                        // Port 1 places the pcd7f110 module into socketA every time, without
                        // looking at what the socket holds, before that socket's properties are
                        // written.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketA", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketA", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "socketA", sgi.timing);
                        break;
                    }

                case 2:
                    {
                        // The pcd2f520 module is inserted only when GetSlotContents reports
                        // socketB as null or empty, so a module already in the socket is kept and
                        // just receives the gateway settings.
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB"), "pcd2.commsmodule.pcd2f520");
                        }
                        // The first channel uses the unsuffixed property groups gatewayserialsbus
                        // and timingserialsbus.
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "socketB", sgi.timing);
                        break;
                    }

                case 3:
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB"), "pcd2.commsmodule.pcd2f520");
                        }
                        // Port 3 is the second channel of the same socketB module, so it uses the
                        // property groups and names ending in 2 and SetSerialTiming2 instead of
                        // the first-channel ones used by port 2.
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB", "gatewayserialsbus2", "enabledgatewayserialsbus2", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB", "timingserialsbus2", "breaklength2", sgi.sBreakLength);
                        ok &= SetSerialTiming2("onboardcomms", "socketB", sgi.timing);
                        break;
                    }

                default:
                    {
                        // An unknown port is logged only when DCC_Global.ConfConvSwitch.TraceInfo
                        // is true, and nothing is written to the model.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            String.Format("Info : Invalid S-Bus gateway port number '{0}'", sgi.iPort.ToString()));
                        // Returning false lets the caller tell an unsupported port apart from a
                        // disabled gateway, which returns true.
                        ok = false;
                        break;
                    }
            }
            // True only when the gateway was disabled or every write of the chosen case succeeded.
            return ok;
        }
        
        /// <summary>
        /// PCD2M170 variant: port 0 is the onboard rs232 node, port 1 is socketA, ports 2 and 3 are
        /// the two channels of socketB1, and ports 4 and 5 are the two channels of socketB2.
        /// </summary>
        public static bool SetSBusGateway_PCD2M170()
        {
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return true;

            // Get serial gateway informations from INI object
            SerialGatewayParameters sgi = GetSBusGatewayInfos();

            bool ok = true;
            switch (sgi.iPort)
            {
                case 0:
                    {
                        // Same direct-write pattern as the PCD2M1x0 method, but aimed at the rs232
                        // node instead of rs232rs485.
                        ok &= DevTool.SetStringProperty("onboardcomms", "rs232", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "rs232", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "rs232", sgi.timing);
                        break;
                    }

                case 1:
                    {
                        // As in every family that accepts port 1, socketA receives pcd7f110
                        // without a check of its current contents.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketA", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketA", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "socketA", sgi.timing);
                        break;
                    }

                case 2:
                    {
                        // Ports 2 and 3 both test socketB1 before inserting, so either port reuses
                        // a module already in the socket rather than replacing it.
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB1")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");
                        }
                        // First channel of socketB1, written with the unsuffixed groups.
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB1", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB1", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "socketB1", sgi.timing);
                        break;
                    }

                case 3:
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB1")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");
                        }
                        // Second channel of socketB1, written with the groups ending in 2 and
                        // SetSerialTiming2.
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB1", "gatewayserialsbus2", "enabledgatewayserialsbus2", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB1", "timingserialsbus2", "breaklength2", sgi.sBreakLength);
                        ok &= SetSerialTiming2("onboardcomms", "socketB1", sgi.timing);
                        break;
                    }

                case 4:
                    {
                        // When socketB2 is empty the new module also gets its channel numbers, 4
                        // for the first channel and 5 for the second; a module already in the slot
                        // keeps the numbering it has.
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB2")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f520");
                            ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                            ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");
                        }
                        // Port 4 drives the first channel of socketB2 with the unsuffixed property
                        // groups, while port 5 below uses the groups ending in 2.
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "timingserialsbus", "breaklength", sgi.sBreakLength);
                        ok &= SetSerialTiming("onboardcomms", "socketB2", sgi.timing);
                        break;
                    }

                case 5:
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB2")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f520");
                            ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                            ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");
                        }
                        // Second channel of socketB2; the insertion block above matches the one
                        // for port 4, so the inserted module and its numbering are the same
                        // whichever channel is chosen.
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "gatewayserialsbus2", "enabledgatewayserialsbus2", "1");
                        ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "timingserialsbus2", "breaklength2", sgi.sBreakLength);
                        ok &= SetSerialTiming2("onboardcomms", "socketB2", sgi.timing);
                        break;
                    }

                default:
                    {
                        // Same trace-and-fail handling as the other families; the accepted ports
                        // here are 0 to 5.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            String.Format("Info : Invalid S-Bus port number '{0}'", sgi.iPort.ToString()));
                        ok = false;
                        break;
                    }
            }

            return ok;
        }

        /// <summary>
        /// PCD2M480 variant with ports 0 to 6, where port 6 adds the onboard rs485 node. Unlike the
        /// two methods above, it hands the whole SerialGatewayParameters to SetSerialGateway or
        /// SetSerialGateway22 instead of writing the enable flag and break length itself.
        /// </summary>
        public static bool SetSBusGateway_PCD2M480()
        {
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return true;

            // Get serial gateway informations from INI object
            SerialGatewayParameters sgi = GetSBusGatewayInfos();

            bool ok = true;
            switch (sgi.iPort)
            {
                case 0:
                    {
                        // Port 0 writes the gateway settings and timing to the onboard rs232 node;
                        // no module is involved.
                        ok &= SetSerialGateway("onboardcomms", "rs232", sgi);
                        ok &= SetSerialTiming("onboardcomms", "rs232", sgi.timing);
                        break;
                    }

                case 1:
                    {
                        // Port 1 puts pcd7f110 into socketA every time before configuring it.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                        ok &= SetSerialGateway("onboardcomms", "socketA", sgi);
                        ok &= SetSerialTiming("onboardcomms", "socketA", sgi.timing);
                        break;
                    }

                case 2:
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB1")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");
                        }
                        ok &= SetSerialGateway("onboardcomms", "socketB1", sgi);
                        ok &= SetSerialTiming("onboardcomms", "socketB1", sgi.timing);
                        break;
                    }

                case 3:
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB1")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");
                        }
                        // The second channel of socketB1 uses SetSerialGateway22 and
                        // SetSerialTiming2, pairing with the first-channel helpers used for port
                        // 2.
                        ok &= SetSerialGateway22("onboardcomms", "socketB1", sgi);
                        ok &= SetSerialTiming2("onboardcomms", "socketB1", sgi.timing);
                        break;
                    }

                case 4:
                    {
                        // socketB2 receives a module and the channel numbers 4 and 5 only when it
                        // is empty; otherwise the existing module is configured as found.
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB2")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f520");
                            DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                            DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");
                        }

                        // First channel of socketB2 through the unsuffixed helpers.
                        ok &= SetSerialGateway("onboardcomms", "socketB2", sgi);
                        ok &= SetSerialTiming("onboardcomms", "socketB2", sgi.timing);
                        break;
                    }

                case 5:
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardcomms.socketB2")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f520");
                            ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                            ok &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");
                        }
                        // Port 5 targets the second channel of the socketB2 module with the
                        // helpers ending in 2.
                        ok &= SetSerialGateway22("onboardcomms", "socketB2", sgi);
                        ok &= SetSerialTiming2("onboardcomms", "socketB2", sgi.timing);
                        break;
                    }

                case 6:
                    {
                        // Port 6 is accepted only by this family and configures the onboard rs485
                        // node directly.
                        ok &= SetSerialGateway("onboardcomms", "rs485", sgi);
                        ok &= SetSerialTiming("onboardcomms", "rs485", sgi.timing);
                        break;
                    }

                default:
                    {
                        // Any port outside 0 to 6 is traced and reported as a failure.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            String.Format("Info : Invalid S-Bus port number '{0}'", sgi.iPort.ToString()));
                        ok = false;
                        break;
                    }
            }
            return ok;
        }

        /// <summary>
        /// PCD2M5xx0 variant with two numbering ranges: 0 to 3 select onboard nodes (rs232rs485,
        /// socketA1, socketA2, snet), and 100 to 131 select a channel of a module in onboardslots.
        /// A slot port is 100 plus ten times the slot index, plus 0 for S1 or 1 for S2, so 121 is
        /// the second channel of slot2 and 130 the first channel of slot3.
        /// </summary>
        public static bool SetSBusGateway_PCD2M5xx0()
        {
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return true;

            // Get serial gateway informations from INI object
            SerialGatewayParameters sgi = GetSBusGatewayInfos();

            bool ok = true;
            switch (sgi.iPort)
            {
                // Ports 0 and 3 need no module: the settings go straight to the rs232rs485 and
                // snet nodes.
                case 0: // rs232rs485
                    {
                        ok &= SetSerialGateway("onboardcomms", "rs232rs485", sgi);
                        ok &= SetSerialTiming("onboardcomms", "rs232rs485", sgi.timing);
                        break;
                    }

                case 1: // socket A1
                    {
                        // Ports 1 and 2 place pcd7f110 into socketA1 or socketA2 every time,
                        // without checking what the socket holds.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA1"), "pcd7.commsmodule.pcd7f110");
                        ok &= SetSerialGateway("onboardcomms", "socketA1", sgi);
                        ok &= SetSerialTiming("onboardcomms", "socketA1", sgi.timing);
                        break;
                    }

                case 2: // socket A2
                    {
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA2"), "pcd7.commsmodule.pcd7f110");
                        ok &= SetSerialGateway("onboardcomms", "socketA2", sgi);
                        ok &= SetSerialTiming("onboardcomms", "socketA2", sgi.timing);
                        break;
                    }

                case 3: // S-Net
                    {
                        // S-Net is handled like a serial node, with the same gateway and timing
                        // helpers.
                        ok &= SetSerialGateway("onboardcomms", "snet", sgi);
                        ok &= SetSerialTiming("onboardcomms", "snet", sgi.timing);
                        break;
                    }

                // Each slot port follows one pattern: if the slot is empty, insert a module, write
                // its port number or numbers and refresh the label; then write the gateway and
                // timing for the chosen channel in any case.
                case 100: // slot0 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                        {
                            // An S1 port on an empty slot gets the single-channel pcd2f210 module,
                            // and its serialsbus port is set to the same number as the case, 100
                            // for slot0.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                            // The last argument is the slot index matching the slot name, 0 for
                            // slot0, and the call comes after the module and port are in place.
                            UpdateLabelText("onboardslots", "slot0", 0);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot0", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot0", sgi.timing);
                        break;
                    }

                case 101: // slot0 S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                        {
                            // An S2 port on an empty slot gets the two-channel pcd2f221f110 module
                            // instead, numbered 100 for the first channel and 101 for the second,
                            // so both channels get a port number although only the second receives
                            // gateway settings here.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                            UpdateLabelText("onboardslots", "slot0", 0);
                        }
                        // If slot0 already held a module, that module is configured as found
                        // through the second-channel helpers.
                        ok &= SetSerialGateway22("onboardslots", "slot0", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot0", sgi.timing);
                        break;
                    }

                case 110: // slot1 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                        {
                            // Same rule for slot1, with port 110 and label index 1.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                            UpdateLabelText("onboardslots", "slot1", 1);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot1", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot1", sgi.timing);
                        break;
                    }

                case 111: // slot1  S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                        {
                            // For slot1 S2 the new two-channel module is numbered 110 and 111.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                            UpdateLabelText("onboardslots", "slot1", 1);
                        }
                        // Second channel of slot1 through the helpers ending in 2.
                        ok &= SetSerialGateway22("onboardslots", "slot1", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot1", sgi.timing);
                        break;
                    }

                case 120: // slot2 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                        {
                            // slot2 uses port 120, or 120 and 121 for the two-channel module, and
                            // label index 2.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                            UpdateLabelText("onboardslots", "slot2", 2);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot2", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot2", sgi.timing);
                        break;
                    }

                case 121: // slot2  S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                            UpdateLabelText("onboardslots", "slot2", 2);
                        }
                        // Second channel of slot2, configured whether the module was just inserted
                        // or already present.
                        ok &= SetSerialGateway22("onboardslots", "slot2", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot2", sgi.timing);
                        break;
                    }


                // slot3 follows the same rule with 130, or 130 and 131, and label index 3; numbers
                // between the listed ones, such as 102 or 125, fall to the default branch.
                case 130: // slot3 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd2.commsmodule.pcd2f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                            UpdateLabelText("onboardslots", "slot3", 3);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot3", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot3", sgi.timing);
                        break;
                    }

                case 131: // slot3  S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd2.commsmodule.pcd2f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                            UpdateLabelText("onboardslots", "slot3", 3);
                        }
                        // Second channel of slot3 through SetSerialGateway22 and SetSerialTiming2.
                        ok &= SetSerialGateway22("onboardslots", "slot3", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot3", sgi.timing);
                        break;
                    }

                default:
                    {
                        // Rejects any port number not listed above, including 4 to 99 and anything
                        // above 131.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            String.Format("Info : Invalid S-Bus port number '{0}'", sgi.iPort.ToString()));
                        ok = false;
                        break;
                    }
            }
            return ok;
        }
        
        /// <summary>
        /// PCD3M2xx0xx variant accepting only ports 1 and 2; port 0, the first onboard port in the
        /// PCD2 methods, ends in the default branch and returns false.
        /// </summary>
        public static bool SetSBusGateway_PCD3M2xx0xx()
        {
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return true;

            // Get serial gateway informations from INI object
            SerialGatewayParameters sgi = GetSBusGatewayInfos();

            bool ok = true;
            switch (sgi.iPort)
            {
                case 1: // socket0
                    {
                        // Port 1 puts pcd7f110 into socketA of onboardcomms every time and then
                        // writes the gateway settings and timing to it.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                        ok &= SetSerialGateway("onboardcomms", "socketA", sgi);
                        ok &= SetSerialTiming("onboardcomms", "socketA", sgi.timing);
                        break;
                    }

                case 2: // rs485
                    {
                        // Port 2 configures the onboard rs485 node directly without a module.
                        ok &= SetSerialGateway("onboardcomms", "rs485", sgi);
                        ok &= SetSerialTiming("onboardcomms", "rs485", sgi.timing);
                        break;
                    }

                default:
                    {
                        // Every other port, 0 included, is traced when tracing is enabled and
                        // fails.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            String.Format("Info : Invalid S-Bus port number '{0}'", sgi.iPort.ToString()));
                        ok = false;
                        break;
                    }
            }
            return ok;
        }

        /// <summary>
        /// PCD3M3xx0 variant that combines ports 1 and 2 with the slot numbering 100 to 131 of the
        /// PCD2M5xx0 method, but inserts modules named pcd3 instead of pcd2.
        /// </summary>
        public static bool SetSBusGateway_PCD3M3xx0()
        {
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return true;

            // Get serial gateway informations from INI object
            SerialGatewayParameters sgi = GetSBusGatewayInfos();

            bool ok = true;
            switch (sgi.iPort)
            {
                case 1: // socket0
                    {
                        // Port 1 puts pcd3f110 into onboardslots.slot0, the same slot that ports
                        // 100 and 101 use, and does so without the emptiness test those ports
                        // apply.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");

                        ok &= SetSerialGateway("onboardslots", "slot0", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot0", sgi.timing);
                        break;
                    }

                case 2: // rs485
                    {
                        // Port 2 writes to the onboard rs485 node, not to a slot.
                        ok &= SetSerialGateway("onboardcomms", "rs485", sgi);
                        ok &= SetSerialTiming("onboardcomms", "rs485", sgi.timing);
                        break;
                    }

                // Same slot rule as PCD2M5xx0: an empty slot0 gets pcd3f210 with port 100 and a
                // label update before the gateway and timing are written.
                case 100: // slot0 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                            UpdateLabelText("onboardslots", "slot0", 0);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot0", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot0", sgi.timing);
                        break;
                    }

                case 101: // slot0 S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                        {
                            // An empty slot0 chosen for S2 gets the two-channel pcd3f221f110
                            // module with ports 100 and 101.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                            UpdateLabelText("onboardslots", "slot0", 0);
                        }
                        // Second channel of slot0 through the helpers ending in 2.
                        ok &= SetSerialGateway22("onboardslots", "slot0", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot0", sgi.timing);
                        break;
                    }

                case 110: // slot1 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                        {
                            // slot1 uses port 110 and label index 1.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                            UpdateLabelText("onboardslots", "slot1", 1);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot1", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot1", sgi.timing);
                        break;
                    }

                case 111: // slot1 S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                        {
                            // The two-channel module in slot1 is numbered 110 and 111.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                            UpdateLabelText("onboardslots", "slot1", 1);
                        }
                        ok &= SetSerialGateway22("onboardslots", "slot1", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot1", sgi.timing);
                        break;
                    }

                case 120: // slot2 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                        {
                            // slot2 uses port 120 and label index 2.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                            UpdateLabelText("onboardslots", "slot2", 2);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot2", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot2", sgi.timing);
                        break;
                    }

                case 121: // slot2 S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                        {
                            // The two-channel module in slot2 is numbered 120 and 121.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                            UpdateLabelText("onboardslots", "slot2", 2);
                        }
                        ok &= SetSerialGateway22("onboardslots", "slot2", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot2", sgi.timing);
                        break;
                    }


                case 130: // slot3 S1
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                        {
                            // slot3 uses port 130 and label index 3.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                            UpdateLabelText("onboardslots", "slot3", 3);
                        }
                        ok &= SetSerialGateway("onboardslots", "slot3", sgi);
                        ok &= SetSerialTiming("onboardslots", "slot3", sgi.timing);
                        break;
                    }

                case 131: // slot3 S2
                    {
                        if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                        {
                            // The two-channel module in slot3 is numbered 130 and 131.
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                            ok &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                            UpdateLabelText("onboardslots", "slot3", 3);
                        }
                        // Second channel of slot3, configured whether the module was just inserted
                        // or already present.
                        ok &= SetSerialGateway22("onboardslots", "slot3", sgi);
                        ok &= SetSerialTiming2("onboardslots", "slot3", sgi.timing);
                        break;
                    }

                default:
                    {
                        // Unlisted ports, 0 and the gaps between slot numbers included, are traced
                        // when enabled and fail.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            String.Format("Info : Invalid S-Bus port number '{0}'", sgi.iPort.ToString()));
                        ok = false;
                        break;
                    }
            }
            // True when the gateway was disabled or every write of the chosen case succeeded.
            return ok;
        }
        #endregion SBUsGateway
    }
    #endregion class IniToXmlTools
}
