/*
 * Turns the serial S-Bus PGU port and modem settings read from the INI configuration into
 * communication modules and properties on the onboard slots of a PCD3.M3xx0 device configuration.
 * The single method reads both parameter sets, places and configures the modem's module first,
 * then the S-Bus serial port's module, using the shared iniConfig, objectManager and DevTool
 * members of the partial class. The modem pass must run first: each serial case checks whether the
 * modem already filled the same slot and, if so, only enables its own channel on that module.
 * Defining TRACE keeps the Trace.WriteLineIf calls compiled into this file.
 */
#define TRACE

using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.XMLTools;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
    public static partial class IniToXmlTools
    {
        /// <summary>
        /// Returns true when neither the serial port nor the modem is used, and otherwise the
        /// combined result of every property and timing write. An invalid port number or a modem on
        /// the same port as the S-Bus serial port yields false. Port numbers follow one scheme: 1
        /// and 2 are the fixed onboard ports, and a value 1x0 or 1x1 means the first or second
        /// channel of the module in slot x. For example, 121 is the second channel of slot2.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD3M3xx0()
        {
            SerialSBusParameters serialParameters = GetSerialSBUSParameters();
            ModemParameters      modemParameters = GetModemParameters();

            // Nothing to convert, so no slot is touched and the conversion counts as successful.
            if (!serialParameters.bSerialUsed && !modemParameters.bModemUsed)
                return true;

            // Only the exact string "1" counts as a used gateway. Any other value leaves
            // isGatewayUsed false, and gatewayPort is then ignored.
            bool isGatewayUsed = iniConfig.GetValue("SbusGateway", "GatewayUsed") == "1";
            // The gateway master port only affects the serial pass, where it decides whether a
            // dual-channel module is needed next to the S-Bus port.
            int gatewayPort = GetGatewayMasterPort();

            // Every step below is combined with &=, which does not short-circuit. All writes still
            // run after one fails, and a single failure makes the final result false.
            bool setSBUSPGUAndModemSuccess = true;

            if (modemParameters.bModemUsed)
            {
                // Even ports (x0) get the pcd3f221f110 module and the plain
                // SetModem/SetSerialTiming helpers. Odd ports (x1) get pcd3f210f121 and the
                // 2-suffixed helpers, which go with the serialsbus2/port2 properties of the second
                // channel. Both cases in a slot write the same pair of port numbers.
                switch (modemParameters.iModemPort)
                {
                    // Port 1 only places the module in slot0 and sets modem and timing. No port
                    // numbers or label are written for this case.
                    case 1:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f121");

                        setSBUSPGUAndModemSuccess &= SetModem("onboardslots", "slot0", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot0", modemParameters.timing);
                        break;

                    // Port numbers are written to both channels before the label is updated with
                    // slot index 0. The label call does not add to the success flag.
                    case 100:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        UpdateLabelText("onboardslots", "slot0", 0);

                        setSBUSPGUAndModemSuccess &= SetModem("onboardslots", "slot0", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot0", modemParameters.timing);
                        break;

                    // Same port pair and label as case 100, but the modem sits on the second
                    // channel, so the second-channel helpers are used.
                    case 101:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f121");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        UpdateLabelText("onboardslots", "slot0", 0);

                        setSBUSPGUAndModemSuccess &= SetModem22("onboardslots", "slot0", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot0", modemParameters.timing);
                        break;

                    // Same pattern as case 100, shifted to slot1 with port numbers 110/111 and
                    // label index 1.
                    case 110:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        UpdateLabelText("onboardslots", "slot1", 1);

                        setSBUSPGUAndModemSuccess &= SetModem("onboardslots", "slot1", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot1", modemParameters.timing);
                        break;

                    // Second channel of slot1. The modem is configured through SetModem22 and
                    // SetSerialTiming2.
                    case 111:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f121");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        UpdateLabelText("onboardslots", "slot1", 1);

                        setSBUSPGUAndModemSuccess &= SetModem22("onboardslots", "slot1", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot1", modemParameters.timing);
                        break;

                    // Slot2 version of the first-channel case, with ports 120/121 and label index
                    // 2.
                    case 120:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        UpdateLabelText("onboardslots", "slot2", 2);

                        setSBUSPGUAndModemSuccess &= SetModem("onboardslots", "slot2", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot2", modemParameters.timing);
                        break;

                    // Slot2 second channel. The same port pair is written as in case 120, so
                    // either order of channels leaves both numbered.
                    case 121:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f121");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        UpdateLabelText("onboardslots", "slot2", 2);

                        setSBUSPGUAndModemSuccess &= SetModem22("onboardslots", "slot2", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot2", modemParameters.timing);
                        break;

                    // Slot3 version of the first-channel case, with ports 130/131 and label index
                    // 3.
                    case 130:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        UpdateLabelText("onboardslots", "slot3", 3);

                        setSBUSPGUAndModemSuccess &= SetModem("onboardslots", "slot3", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot3", modemParameters.timing);
                        break;

                    // Slot3 second channel, the last modem port this switch accepts.
                    case 131:
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f121");

                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        UpdateLabelText("onboardslots", "slot3", 3);

                        setSBUSPGUAndModemSuccess &= SetModem22("onboardslots", "slot3", modemParameters);
                        setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot3", modemParameters.timing);
                        break;

                    // Any other modem port is traced and forces the result to false by plain
                    // assignment. The method does not return here, so the serial port is still
                    // processed.
                    default:
                        System.Diagnostics.Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                            string.Format("Info : Invalid Modem port number '{0}'", modemParameters.iModemPort.ToString()));
                        setSBUSPGUAndModemSuccess = false;
                        break;
                }
            }

            // With no S-Bus serial port, the result is whatever the modem pass produced.
            if (!serialParameters.bSerialUsed)
                return setSBUSPGUAndModemSuccess;
            // A modem and S-Bus on the same port cannot share it. The method returns false without
            // configuring the serial port, but the modem module placed above stays in the
            // configuration. This check also means each serial case below only has to handle a
            // modem on the partner channel.
            if (modemParameters.bModemUsed && modemParameters.iModemPort == serialParameters.iPort)
            {
                System.Diagnostics.Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                    string.Format("Info : Modem defined on same S-Bus port (port : '{0}').", serialParameters.iPort.ToString()));
                return false;
            }

            // Each x0 case enables the first channel ("serialsbus") and each x1 case enables the
            // second ("serialsbus2"). The module is placed only when the modem has not already
            // taken the partner channel of the same slot.
            switch (serialParameters.iPort)
            {
                // Port 1 always gets the single-port pcd3f110 module in slot0, replacing any
                // module the modem pass put there. No port number or label is written.
                case 1:
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot0", serialParameters.timing);
                    break;

                // No slot module is placed here. The S-Bus settings go straight to the onboard
                // rs485 object, and no label is updated.
                case 2:
                    // PCD3.M3xx0 : Port 2 is always directly on onboard and not on slot1
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardcomms", "rs485", serialParameters.timing);
                    break;

                case 100:
                    // If the modem owns port 101, the modem pass already placed pcd3f210f121 in
                    // slot0 with both port numbers and the label. Re-placing the module would undo
                    // that, so only the enable and timing steps below run.
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 101)
                    {
                        // A gateway master on the partner port 101 needs a dual-channel module, so
                        // both port numbers are written. Otherwise the single-channel pcd3f210
                        // gets only port 100. For example, serial 100 with gateway 101 and no
                        // modem gives pcd3f210f110 with ports 100/101.
                        if (isGatewayUsed && gatewayPort == 101)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f110");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        }
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    // Enable and timing run on the first channel whether the module was placed
                    // here or by the modem pass.
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "enabledserialsbus", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot0", serialParameters.timing);
                    break;

                case 101:
                    // Skips placement when the modem sits on partner port 100. In that case the
                    // modem pass already installed pcd3f221f110 with both port numbers.
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 100)
                    {
                        // The module always has two channels here because the serial port is the
                        // second one. The gateway only decides which dual-channel type is used.
                        if (isGatewayUsed && gatewayPort == 100)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f210f110");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f221f110");
                        }
                        // Both port numbers are written in either branch, because the second
                        // channel needs port2 to be set.
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    // The second channel is enabled, and its timing is set through
                    // SetSerialTiming2, not SetSerialTiming.
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "enabledserialsbus2", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot0", serialParameters.timing);
                    break;

                case 110:
                    // Slot1 version of case 100. A modem on 111 means slot1 already holds
                    // pcd3f210f121 from the modem pass.
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 111)
                    {
                        // The gateway on 111 selects the dual-channel module with ports 110/111.
                        // Otherwise only port 110 is written on pcd3f210.
                        if (isGatewayUsed && gatewayPort == 111)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f110");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        }
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "enabledserialsbus", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot1", serialParameters.timing);
                    break;

                // Slot1 second channel. With the modem on 110, placement is skipped, and only
                // serialsbus2 is enabled on the existing pcd3f221f110.
                case 111:
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 110)
                    {
                        if (isGatewayUsed && gatewayPort == 110)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f210f110");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot1"), "pcd3.commsmodule.pcd3f221f110");
                        }
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "enabledserialsbus2", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot1", serialParameters.timing);
                    break;

                // Slot2 version of the first-channel case, with partner port 121.
                case 120:
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 121)
                    {
                        if (isGatewayUsed && gatewayPort == 121)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f110");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        }
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "enabledserialsbus", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot2", serialParameters.timing);
                    break;

                // Example: serial 121 with modem 120. The modem pass placed pcd3f221f110 in slot2
                // with ports 120/121 and label 2, so this case only enables serialsbus2 and its
                // timing.
                case 121:
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 120)
                    {
                        // With no modem on 120, a gateway on 120 gives pcd3f210f110, and anything
                        // else gives pcd3f221f110.
                        if (isGatewayUsed && gatewayPort == 120)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f210f110");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd3.commsmodule.pcd3f221f110");
                        }
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "enabledserialsbus2", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot2", serialParameters.timing);
                    break;

                // Slot3 version of the first-channel case, with partner port 131.
                case 130:
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 131)
                    {
                        // Example: serial 130 with gateway 131 and no modem gives pcd3f210f110 in
                        // slot3 with ports 130/131 and label index 3.
                        if (isGatewayUsed && gatewayPort == 131)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f110");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210");
                            setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        }
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "enabledserialsbus", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming("onboardslots", "slot3", serialParameters.timing);
                    break;

                // Slot3 second channel, the last S-Bus port this switch accepts.
                case 131:
                    if (!modemParameters.bModemUsed || modemParameters.iModemPort != 130)
                    {
                        if (isGatewayUsed && gatewayPort == 130)
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f210f110");
                        }
                        else
                        {
                            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot3"), "pcd3.commsmodule.pcd3f221f110");
                        }
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    setSBUSPGUAndModemSuccess &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "enabledserialsbus2", "1");
                    setSBUSPGUAndModemSuccess &= SetSerialTiming2("onboardslots", "slot3", serialParameters.timing);
                    break;

                // An unknown S-Bus port is traced and forces the result to false, even if the
                // modem pass succeeded.
                default:
                    System.Diagnostics.Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo,
                        string.Format("Info : Invalid S-Bus port number '{0}'", serialParameters.iPort.ToString()));
                    setSBUSPGUAndModemSuccess = false;
                    break;
            }
            // Combines all modem and serial steps. One false write anywhere makes the whole
            // conversion report failure.
            return setSBUSPGUAndModemSuccess;
        }
    }
}
