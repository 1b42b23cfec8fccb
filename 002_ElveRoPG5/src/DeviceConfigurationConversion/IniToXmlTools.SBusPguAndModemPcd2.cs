/*
 * Translates serial S-Bus and modem settings into device properties for several PCD2 CPU variants.
 * Each method reads a serial-parameter object and a modem-parameter object, then chooses
 * communication modules for onboard sockets and slots. It places those modules through
 * objectManager and writes properties through DevTool. Every method returns true at once when
 * neither serial nor modem is used. The last method configures the modem and the serial port in
 * two separate passes; the other three choose a single layout from the serial port number alone.
 */
using System;
using System.Diagnostics;


using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
    public static partial class IniToXmlTools
    {
        /// <summary>
        /// Handles only serial port 0 (PGU RS232) and port 1 (socketA); any other port number is
        /// traced and reported as false.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD2M110()
        {
            // Initialize the Service parameters object.
            SerialSBusParameters serialSBusParameters = GetSerialSBUSParameters();
            // Both parameter objects are read first because the switch below uses only the serial
            // iPort, even when only the modem is in use. With bSerialUsed false, bModemUsed true,
            // iPort 1 and iModemPort 1, the modem is still set up on socketA. With iPort 0, the
            // modem values are not used and serial S-Bus is enabled on rs232rs485.
            ModemParameters modemParameters = GetModemParameters();

            // With nothing to configure, no property is written and the call counts as a success.
            if ((serialSBusParameters.bSerialUsed==false) && (modemParameters.bModemUsed==false))
            {
                return true;
            }

            // The &= operator on bool does not short-circuit, so every later write still runs
            // after an earlier one fails. The method returns false if any single write returned
            // false.
            bool bRet = true;

            switch (serialSBusParameters.iPort)
            {
                case 0: // Service is on PGU RS232.
                    {
                        // Neither the modem settings nor the socket objects are touched in this
                        // branch.
                        bRet &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "serialsbus", "enabledserialsbus", "1");
                        // The port type is a string property, so the flag is turned into "rs485"
                        // or "rs232".
                        bRet &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "general", "porttype", serialSBusParameters.bPGUIsRS485?"rs485":"rs232");
                        bRet &= SetSerialTiming("onboardcomms", "rs232rs485", serialSBusParameters.timing);
                    }
                    break;

                case 1: // Service is on PGU RJ11.
                    // With a modem, socketA holds the modem instead of a plain serial module, and
                    // serial S-Bus is not enabled on socketA in this branch.
                    if (modemParameters.bModemUsed)
                    {
                        // Modem on RJ11, swap RJ11/RJ45 switch.
                        if (modemParameters.iModemPort == 1)
                        {
                            // Light or Full modem.
                            if (modemParameters.sModemName.StartsWith("T8"))
                            {
                                // For names beginning "T8", socketA gets the interface object and
                                // the modem module itself goes into slot4. "T814" matches "T81"
                                // and becomes pcd2t814. Any other "T8" name, such as "T851" or
                                // "T80", becomes pcd2t851.
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd2.commsmodule.modeminterface");

                                if (modemParameters.sModemName.StartsWith("T81"))
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot4"), "pcd2.commsmodule.pcd2t814");
                                    // Both module choices write the same base address for slot4.
                                    bRet &= DevTool.SetStringProperty("onboardslots", "slot4", "general", "baseaddress", "64");
                                }
                                else
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot4"), "pcd2.commsmodule.pcd2t851");
                                    bRet &= DevTool.SetStringProperty("onboardslots", "slot4", "general", "baseaddress", "64");
                                }
                            }
                            else
                            {
                                // Other modem names put a module straight into socketA and leave
                                // slot4 as it is.
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f120");
                            }

                            // Both sub-branches then apply the modem settings to socketA, using
                            // the modem's timing rather than the serial S-Bus timing.
                            bRet &= SetModem("onboardcomms", "socketA", modemParameters);
                            bRet &= SetSerialTiming("onboardcomms", "socketA", modemParameters.timing);
                        }
                        else
                        {
                            // A modem on any port other than 1 does not fit this layout. Nothing
                            // is placed, the message is traced only when the TraceInfo switch is
                            // on, and the result is false.
                            Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                            bRet = false;
                        }
                    }
                    else
                    {
                        // Without a modem, socketA gets a plain serial module with the first S-Bus
                        // channel enabled.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketA", serialSBusParameters.timing);
                    }
                    break;
                default:
                    // Port numbers other than 0 and 1 write nothing and make the result false.
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", serialSBusParameters.iPort.ToString()));
                    bRet = false;
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// Handles ports 0 and 1 in the same way as the previous method, and adds ports 2 and 3,
        /// which both use socketB.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD2M1x0()
        {
            // Initialize the Service parameters object.
            SerialSBusParameters serialSBusParameters = GetSerialSBUSParameters();
            ModemParameters modemParameters = GetModemParameters();

            if ((serialSBusParameters.bSerialUsed==false) && (modemParameters.bModemUsed==false))
            {
                return true;
            }

            bool bRet = true;

            switch (serialSBusParameters.iPort)
            {
                case 0: // Service is on PGU RS232.
                    {
                        bRet &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "serialsbus", "enabledserialsbus", "1");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "general", "porttype", serialSBusParameters.bPGUIsRS485?"rs485":"rs232");
                        bRet &= SetSerialTiming("onboardcomms", "rs232rs485", serialSBusParameters.timing);
                    }
                    break;
                case 1: // Service is on PGU RJ11.
                    if (modemParameters.bModemUsed)
                    {
                        // Modem on RJ11, swap RJ11/RJ45 switch.
                        if (modemParameters.iModemPort == 1)
                        {
                            // Light or Full modem.
                            if (modemParameters.sModemName.StartsWith("T8"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd2.commsmodule.modeminterface");

                                if (modemParameters.sModemName.StartsWith("T81"))
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot4"), "pcd2.commsmodule.pcd2t814");
                                    bRet &= DevTool.SetStringProperty("onboardslots", "slot4", "general", "baseaddress", "64");
                                }
                                else
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot4"), "pcd2.commsmodule.pcd2t851");
                                    bRet &= DevTool.SetStringProperty("onboardslots", "slot4", "general", "baseaddress", "64");
                                }
                            }
                            else
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f120");
                            }

                            bRet &= SetModem("onboardcomms", "socketA", modemParameters);
                            bRet &= SetSerialTiming("onboardcomms", "socketA", modemParameters.timing);
                        }
                        else
                        {
                            Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                            bRet = false;
                        }
                    }
                    else
                    {
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketA", serialSBusParameters.timing);
                    }
                    break;

                // Port 2 with a modem needs the modem on port 2. socketB then gets pcd2f522, and
                // the modem module goes into slot0.
                case 2: // Service is on slot B.
                    if (modemParameters.bModemUsed)
                    {
                        if (modemParameters.iModemPort == 2)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB"), "pcd2.commsmodule.pcd2f522");

                            // Only "T81" and "T85" prefixes place a slot0 module here. A name such
                            // as "T80" or "F120" leaves slot0 untouched, but socketB is still
                            // configured for the modem.
                            if (modemParameters.sModemName.StartsWith("T81"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2t814");
                                bRet &= DevTool.SetStringProperty("onboardslots", "slot0", "general", "baseaddress", "0");
                            }
                            else if (modemParameters.sModemName.StartsWith("T85"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2t851");
                                bRet &= DevTool.SetStringProperty("onboardslots", "slot0", "general", "baseaddress", "0");
                            }

                            // Full RS232 is switched on for socketB in every modem case on this
                            // port.
                            bRet &= DevTool.SetStringProperty("onboardcomms", "socketB", "hwconfiguration", "fullrs232", "1");

                            bRet &= SetModem("onboardcomms", "socketB", modemParameters);
                            bRet &= SetSerialTiming("onboardcomms", "socketB", modemParameters.timing);
                        }
                        else
                        {
                            Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                            // Returning here has the same outcome as setting bRet false, because
                            // nothing follows the switch except the return.
                            return false;
                        }
                    }
                    else
                    {
                        // Without a modem, socketB gets pcd2f520 with the first S-Bus channel.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB"), "pcd2.commsmodule.pcd2f520");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketB", serialSBusParameters.timing);
                    }
                    break;

                // Port 3 uses the second channel of socketB: the serialsbus2 group and
                // SetSerialTiming2. The modem parameters are not read in this case.
                case 3: // Service is on slot B.
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB"), "pcd2.commsmodule.pcd2f520");

                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB", "serialsbus2", "enabledserialsbus2", "1");

                    bRet &= SetSerialTiming2("onboardcomms", "socketB", serialSBusParameters.timing);
                    break;

                default:
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", serialSBusParameters.iPort.ToString()));
                    bRet = false;
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// Adds ports 4 and 5 on socketB2 to the layout above. Ports 2 and 3 use socketB1, and a T8
        /// modem on socketA goes into slot1 instead of slot4.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD2M170()
        {
            // Initialize the Service parameters object.
            SerialSBusParameters serialSBusParameters = GetSerialSBUSParameters();
            ModemParameters modemParameters = GetModemParameters();

            if ((serialSBusParameters.bSerialUsed==false) && (modemParameters.bModemUsed==false))
            {
                return true;
            }

            bool bRet = true;

            switch (serialSBusParameters.iPort)
            {
                case 0: // Service is on PGU RS232.
                    {
                        // Plain assignment here yields the same value as &=, because bRet is still
                        // true at this point.
                        bRet = DevTool.SetStringProperty("onboardcomms", "rs232rs485", "serialsbus", "enabledserialsbus", "1");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "rs232rs485", "general", "porttype", serialSBusParameters.bPGUIsRS485?"rs485":"rs232");
                        bRet &= SetSerialTiming("onboardcomms", "rs232rs485", serialSBusParameters.timing);
                    }
                    break;
                case 1: // Service is on PGU RJ11.
                    if (modemParameters.bModemUsed)
                    {
                        // Modem on RJ11, swap RJ11/RJ45 switch.
                        if (modemParameters.iModemPort == 1)
                        {
                            if (modemParameters.sModemName.StartsWith("T8"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd2.commsmodule.modeminterface");

                                if (modemParameters.sModemName.StartsWith("T81"))
                                {
                                    // slot1 is paired with base address 16 in every method of this
                                    // file.
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2t814");
                                    bRet &= DevTool.SetStringProperty("onboardslots", "slot1", "general", "baseaddress", "16");

                                }
                                else
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2t851");
                                    bRet &= DevTool.SetStringProperty("onboardslots", "slot1", "general", "baseaddress", "16");

                                }
                            }
                            else
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f120");
                            }
                            bRet &= SetModem("onboardcomms", "socketA", modemParameters);
                            bRet &= SetSerialTiming("onboardcomms", "socketA", modemParameters.timing);
                        }
                        else
                        {
                            Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                            bRet = false;
                        }
                    }
                    else
                    {
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketA", serialSBusParameters.timing);
                    }
                    break;

                // Follows the same rules as the port 2 case of the previous method, applied to
                // socketB1.
                case 2: // Service is on slot B1.
                    if (modemParameters.bModemUsed)
                    {
                        if (modemParameters.iModemPort == 2)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f522");

                            if (modemParameters.sModemName.StartsWith("T81"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2t814");
                                bRet &= DevTool.SetStringProperty("onboardslots", "slot0", "general", "baseaddress", "0");
                            }
                            else if (modemParameters.sModemName.StartsWith("T85"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2t851");
                                bRet &= DevTool.SetStringProperty("onboardslots", "slot0", "general", "baseaddress", "0");
                            }

                            bRet &= DevTool.SetStringProperty("onboardcomms", "socketB1", "hwconfiguration", "fullrs232", "1");

                            bRet &= SetModem("onboardcomms", "socketB1", modemParameters);
                            bRet &= SetSerialTiming("onboardcomms", "socketB1", modemParameters.timing);
                        }
                        else
                        {
                            // A modem on any port other than 2 is rejected for this serial port
                            // and nothing is placed.
                            Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                            bRet = false;
                        }
                    }
                    else
                    {
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB1", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketB1", serialSBusParameters.timing);
                    }
                    break;

                case 3: // Service is on slot B1.
                    // Port 3 places pcd2f522 on socketB1 and enables only the second channel, with
                    // the serial timing passed to SetSerialTiming2.
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f522");

                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB1", "serialsbus2", "enabledserialsbus2", "1");

                    bRet &= SetSerialTiming2("onboardcomms", "socketB1", serialSBusParameters.timing);
                    break;

                // Ports 4 and 5 both place pcd2f522 on socketB2 and assign channel numbers 4 and
                // 5. The two cases differ only in which channel is enabled and which timing helper
                // is called.
                case 4: // Service is on slot B2.
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f522");

                    // The values written, 4 and 5, are the same serial iPort numbers that select
                    // these two cases.
                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");

                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");
                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "enabledserialsbus", "1");

                    bRet &= SetSerialTiming("onboardcomms", "socketB2", serialSBusParameters.timing);
                    break;

                case 5: // Service is on slot B2.
                    // The modem parameters are not read for ports 4 and 5, so a modem is never
                    // placed with these ports.
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f522");

                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");

                    bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "enabledserialsbus2", "1");
                    bRet &= SetSerialTiming2("onboardcomms", "socketB2", serialSBusParameters.timing);
                    break;

                default:
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", serialSBusParameters.iPort.ToString()));
                    bRet = false;
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// Works in two independent passes. First the modem is placed according to iModemPort, then
        /// the serial port according to iPort. Either pass is skipped when its flag is false.
        /// Unlike the other methods, the modem position does not depend on the serial port.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD2M480()
        {
            // Initialize the Service parameters object.
            SerialSBusParameters serialSBusParameters = GetSerialSBUSParameters();
            ModemParameters modemParameters = GetModemParameters();

            if ((serialSBusParameters.bSerialUsed==false) && (modemParameters.bModemUsed==false))
            {
                return true;
            }

            bool bRet = true;

            // Only modem ports 1, 2 and 4 are accepted. Ports 0, 3, 5, 6 and any other number fall
            // to the default case.
            if (modemParameters.bModemUsed)
            {
                switch (modemParameters.iModemPort)
                {
                    // Same socketA rules as the other methods, with two differences: the T8 module
                    // goes into slot1 at base 16, and a non-T8 modem gets pcd7f121.
                    case 1: // Service is on PGU RJ11.
                        // Modem on RJ11, swap RJ11/RJ45 switch.

                        if (modemParameters.sModemName.StartsWith("T8"))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd2.commsmodule.modeminterface");

                            if (modemParameters.sModemName.StartsWith("T81"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2t814");
                                bRet &= DevTool.SetStringProperty("onboardslots", "slot1", "general", "baseaddress", "16");

                            }
                            else
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd2.commsmodule.pcd2t851");
                                bRet &= DevTool.SetStringProperty("onboardslots", "slot1", "general", "baseaddress", "16");

                            }
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f121");
                        }

                        bRet &= SetModem("onboardcomms", "socketA", modemParameters);
                        bRet &= SetSerialTiming("onboardcomms", "socketA", modemParameters.timing);
                        break;

                    // A modem on port 2 takes socketB1 with pcd2f522 and a slot0 module. Names
                    // other than "T81" or "T85" leave slot0 empty.
                    case 2: // Service is on slot B1.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f522");

                        if (modemParameters.sModemName.StartsWith("T81"))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2t814");
                            bRet &= DevTool.SetStringProperty("onboardslots", "slot0", "general", "baseaddress", "0");
                        }
                        else if (modemParameters.sModemName.StartsWith("T85"))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd2.commsmodule.pcd2t851");
                            bRet &= DevTool.SetStringProperty("onboardslots", "slot0", "general", "baseaddress", "0");
                        }

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB1", "hwconfiguration", "fullrs232", "1");

                        bRet &= SetModem("onboardcomms", "socketB1", modemParameters);
                        bRet &= SetSerialTiming("onboardcomms", "socketB1", modemParameters.timing);

                        break;

                    // A modem on port 4 takes socketB2. Its T81 or T85 module goes into slot6,
                    // with base address 96.
                    case 4: // Service is on slot B2.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f522");

                        if (modemParameters.sModemName.StartsWith("T81"))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot6"), "pcd2.commsmodule.pcd2t814");
                            bRet &= DevTool.SetStringProperty("onboardslots", "slot6", "general", "baseaddress", "96");
                        }
                        else if (modemParameters.sModemName.StartsWith("T85"))
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot6"), "pcd2.commsmodule.pcd2t851");
                            bRet &= DevTool.SetStringProperty("onboardslots", "slot6", "general", "baseaddress", "96");
                        }

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "hwconfiguration", "fullrs232", "1");

                        bRet &= SetModem("onboardcomms", "socketB2", modemParameters);
                        bRet &= SetSerialTiming("onboardcomms", "socketB2", modemParameters.timing);
                        break;

                    default:
                        // An invalid modem port makes the result false, but the serial pass below
                        // still runs.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                        bRet = false;
                        break;
                }
            }

            // The serial pass runs after the modem pass, so it can see which sockets the modem
            // already occupies.
            if (serialSBusParameters.bSerialUsed)
            {
                if (modemParameters.bModemUsed)
                {
                    // The modem and serial S-Bus cannot share a port number. For example, modem 2
                    // with serial 2 returns false at once, while modem 2 with serial 3 is allowed.
                    // The early return does not undo the modem writes already made.
                    if (modemParameters.iModemPort==serialSBusParameters.iPort)
                    {
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Modem defined on same S-Bus port (port : '{0}').", serialSBusParameters.iPort.ToString()));
                        return false;
                    }
                }

                switch (serialSBusParameters.iPort)
                {
                    // Port 0 here is the "rs232" node rather than "rs232rs485", and no port type
                    // is written.
                    case 0:
                        {
                            bRet &= DevTool.SetStringProperty("onboardcomms", "rs232", "serialsbus", "enabledserialsbus", "1");
                            bRet &= SetSerialTiming("onboardcomms", "rs232", serialSBusParameters.timing);
                        }
                        break;
                    // Because of the check above, a modem is never on port 1 when this case runs,
                    // so replacing the socketA module cannot remove a modem placed there.
                    case 1:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketA", serialSBusParameters.timing);
                        break;

                    case 2:
                        // The same check guarantees that socketB1 holds no port-2 modem when this
                        // case replaces its module with pcd2f520.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB1", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "socketB1", serialSBusParameters.timing);
                        break;

                    case 3:
                        // The modem's module on port 2 also serves this port, so it stays.
                        if (!modemParameters.bModemUsed || modemParameters.iModemPort != 2)
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f520");
                        // Port 3 enables the second channel of socketB1, whether that socket holds
                        // pcd2f520 or the modem's pcd2f522.
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB1", "serialsbus2", "enabledserialsbus2", "1");
                        bRet &= SetSerialTiming2("onboardcomms", "socketB1", serialSBusParameters.timing);
                        break;

                    case 4:
                        // Port 4 can only run without a port-4 modem, so placing pcd2f520 on
                        // socketB2 does not replace a modem module.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f520");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "enabledserialsbus", "1");

                        bRet &= SetSerialTiming("onboardcomms", "socketB2", serialSBusParameters.timing);
                        break;

                    case 5:
                        // The modem's module on port 4 also serves this port, so it stays.
                        if (!modemParameters.bModemUsed || modemParameters.iModemPort != 4)
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f520");

                        // The channel numbers are written in both the port 4 and port 5 cases, so
                        // socketB2 ends with port 4 and port2 5 either way.
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus", "port", "4");
                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "port2", "5");

                        bRet &= DevTool.SetStringProperty("onboardcomms", "socketB2", "serialsbus2", "enabledserialsbus2", "1");
                        // SetSerialTiming2 fills in the second channel, the one enabled by the
                        // line above.
                        bRet &= SetSerialTiming2("onboardcomms", "socketB2", serialSBusParameters.timing);
                        break;

                    // Port 6 exists only in this method. It enables S-Bus on the "rs485" node and
                    // places no module.
                    case 6:
                        bRet &= DevTool.SetStringProperty("onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1");
                        bRet &= SetSerialTiming("onboardcomms", "rs485", serialSBusParameters.timing);
                        break;

                    default:
                        // Serial port numbers outside 0 to 6 write nothing in this pass and make
                        // the result false.
                        Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", serialSBusParameters.iPort.ToString()));
                        bRet = false;
                        break;
                }
            }
            // Combines both passes: true only when every modem write and every serial write
            // succeeded and no port number was rejected.
            return bRet;
        }
    }
}
