/*
 * Writes S-Bus gateway and TCP/IP settings from the INI configuration into device XML properties
 * for PCD3 and PCS1 CPU types. Each SetSBusGateway_ method exits early unless the gateway is
 * marked used and reads the gateway parameters once through GetSBusGatewayInfos. It then switches
 * on the port number to choose a channel under onboardcomms or a slot under onboardslots, placing
 * a comms module into an empty slot before writing gateway and timing values. Write results are
 * folded into one flag with &=, so every write runs and any failure makes the result false. The IP
 * readers copy an INI section into a TCPIPParameters, which SetIPProperties writes into a
 * channel's tcpip property group.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.IniHandler;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
    public static partial class IniToXmlTools
    {
        #region Public Static Methods

        // Set S-Bus gateway parameters
        public static bool SetSBusGateway_PCD3M5340()
        {
            // Starts true so the &= chain below can only turn it false. A disabled gateway leaves
            // it true, and the method reports success without changing the XML.
            bool bReturn = true;
            SerialGatewayParameters GatewayPars;

            // Only the exact string "1" enables the gateway. Any other value, such as "0" or
            // "true", takes the early return with true.
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return bReturn;

            // Read once and shared by every branch. iPort selects the branch, and timing goes
            // separately to the timing writer, while the gateway writer gets the whole parameter
            // set.
            GatewayPars = GetSBusGatewayInfos();

            // Ports below 100 name a fixed onboardcomms channel or the slot0 port. From 100 up the
            // value is 100 + 10 × slot + port index, so 121 means slot2 second port, and 130 means
            // slot3 first port.
            switch (GatewayPars.iPort)
            {
                case 0: // First RS232 port on the CPU module
                    // The target is a fixed onboardcomms channel rather than a slot, so no module
                    // is placed and no slot contents are checked.
                    bReturn &= SetSerialGateway("onboardcomms", "rs232", GatewayPars);
                    // Timing goes to the same node and channel as the gateway settings; every
                    // branch pairs these two writers on one target.
                    bReturn &= SetSerialTiming("onboardcomms", "rs232", GatewayPars.timing);
                    break;

                case 1: // First serial port on slot0 only if installed
                    // Force module PCD3.F110 in slot0
                    objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");
                    // Unlike the 100-series cases, port 1 places the module without first checking
                    // whether slot0 already holds one. It also writes no port property or label
                    // before the gateway settings.
                    bReturn &= SetSerialGateway("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 2: // First RS485 port on the CPU module
                    // Port 2 differs from port 0 only in the target channel, rs485 instead of
                    // rs232.
                    bReturn &= SetSerialGateway("onboardcomms", "rs485", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "rs485", GatewayPars.timing);
                    break;

                case 3: // plug-in "S-Net" module via S-Bus
                    // Port 3 writes to the snet channel under onboardcomms with the same two
                    // writers.
                    bReturn &= SetSerialGateway("onboardcomms", "snet", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "snet", GatewayPars.timing);
                    break;

                case 100: // slot0: PCD3.Fxxx (first port)
                    // GetSlotContents takes one dotted path, "onboardslots.slot0", whereas the
                    // other calls take node and slot as separate arguments. A null or empty result
                    // is what triggers the forced module below.
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"),
                            "pcd3.commsmodule.pcd3f210");
                        // The port property is written only when the module was just forced in; a
                        // slot that already had contents keeps its own port value. Its result
                        // joins the &= chain like the gateway writes.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        // The third argument is the slot index, 0 here, and must match the slot
                        // named in the first two arguments.
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    // Runs whether or not the module was forced in, so a slot that already had
                    // contents still gets the gateway settings.
                    bReturn &= SetSerialGateway("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 101: // slot0 PCD3.F221+PCD3.F110 (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // A two-port module carries both ports. "port" gets the slot's first-port
                        // number 100 and "port2" the second-port number 101, so the case value
                        // itself only lands in port2.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100"); 
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    // Second-port cases call SetSerialGateway22 and SetSerialTiming2 instead of
                    // the first-port writers, with the same node and slot arguments.
                    bReturn &= SetSerialGateway22("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 110: // slot1: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"),
                            "pcd3.commsmodule.pcd3f210");
                        // Worked value for slot1's first port: 100 + 10 × 1 + 0 = 110.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        // Label index 1 matches slot1.
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot1", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot1", GatewayPars.timing);
                    break;

                case 111: // slot1: PCD3.F221+PCD3.F110  (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // For slot1 the pair is 110 in "port" and 111 in "port2", following the
                        // same base-plus-index rule as slot0.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    // Second-port writers again, this time on slot1.
                    bReturn &= SetSerialGateway22("onboardslots", "slot1", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot1", GatewayPars.timing);
                    break;

                case 120: // slot2: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"),
                            "pcd3.commsmodule.pcd3f210");
                        // Worked value for slot2's first port: 100 + 10 × 2 + 0 = 120.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot2", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot2", GatewayPars.timing);
                    break;

                case 121: // slot2 PCD3.F221+PCD3.F110 (seconed port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot2's two-port pair is 120 and 121; "port" keeps the base value even
                        // though this case is the second port.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    // Second-port writers on slot2.
                    bReturn &= SetSerialGateway22("onboardslots", "slot2", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot2", GatewayPars.timing);
                    break;

                case 130: // slot3: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"),
                            "pcd3.commsmodule.pcd3f210");
                        // Worked value for slot3's first port: 100 + 10 × 3 + 0 = 130, the highest
                        // slot this switch accepts.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot3", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot3", GatewayPars.timing);
                    break;

                case 131: // slot3: PCD3.F221+PCD3.F110 (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot3's pair is 130 and 131.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    // Second-port writers on slot3.
                    bReturn &= SetSerialGateway22("onboardslots", "slot3", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot3", GatewayPars.timing);
                    break;

                default:
                    // Any unlisted port, such as 4, 102 or 140, ends here. The trace line appears
                    // only when the TraceInfo switch is on, and nothing is written to the XML on
                    // this path.
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", GatewayPars.iPort.ToString()));
                    // Plain assignment is enough because no write has run before this point on
                    // this path.
                    bReturn = false;
                    break;
            }

            // False if any SetStringProperty or gateway or timing writer returned false.
            // UpdateLabelText and SetObjectInSlotNode results do not feed into it.
            return bReturn;
        }

        // Set S-Bus gateway parameter
        public static bool SetSBusGateway_PCD3M5xx0()
        {
            // Runs the same steps as SetSBusGateway_PCD3M5340, with the same port numbers,
            // targets, forced modules and port properties in every case.
            bool bReturn = true;
            SerialGatewayParameters GatewayPars;

            // Same enable rule: only "1" continues, and anything else returns true untouched.
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return bReturn;

            // One read of the gateway parameters serves every branch below.
            GatewayPars = GetSBusGatewayInfos();

            // Accepts 0 to 3 and the eight slot ports 100, 101, 110, 111, 120, 121, 130 and 131.
            switch (GatewayPars.iPort)
            {
                case 0: // First RS232 port on the CPU module
                    bReturn &= SetSerialGateway("onboardcomms", "rs232", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "rs232", GatewayPars.timing);
                    break;

                case 1: // First serial port on slot0 only if installed
                    // Force module PCD3.F110 in slot0
                    objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");
                    // As in the PCD3M5340 method, slot0 gets the PCD3.F110 object unconditionally
                    // before its gateway settings are written.
                    bReturn &= SetSerialGateway("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 2: // First RS485 port on the CPU module
                    bReturn &= SetSerialGateway("onboardcomms", "rs485", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "rs485", GatewayPars.timing);
                    break;

                case 3: // plug-in "S-Net" module via S-Bus
                    bReturn &= SetSerialGateway("onboardcomms", "snet", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "snet", GatewayPars.timing);
                    break;

                case 100: // slot0: PCD3.Fxxx (first port)
                    // The empty-slot check decides both the forced module and the port and label
                    // writes.
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"),
                            "pcd3.commsmodule.pcd3f210");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 101: // slot0 PCD3.F221+PCD3.F110 (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Both port properties are set for the two-port module: 100 and 101 for
                        // slot0.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    // Second-port writers on slot0.
                    bReturn &= SetSerialGateway22("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 110: // slot1: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"),
                            "pcd3.commsmodule.pcd3f210");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot1", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot1", GatewayPars.timing);
                    break;

                case 111: // slot1: PCD3.F221+PCD3.F110  (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot1's pair, 110 and 111, is written only when the slot was empty.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    bReturn &= SetSerialGateway22("onboardslots", "slot1", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot1", GatewayPars.timing);
                    break;

                case 120: // slot2: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"),
                            "pcd3.commsmodule.pcd3f210");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot2", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot2", GatewayPars.timing);
                    break;

                case 121: // slot2 PCD3.F221+PCD3.F110 (seconed port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot2's pair is 120 and 121.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    bReturn &= SetSerialGateway22("onboardslots", "slot2", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot2", GatewayPars.timing);
                    break;

                case 130: // slot3: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"),
                            "pcd3.commsmodule.pcd3f210");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot3", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot3", GatewayPars.timing);
                    break;

                case 131: // slot3: PCD3.F221+PCD3.F110 (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot3's pair is 130 and 131.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    bReturn &= SetSerialGateway22("onboardslots", "slot3", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot3", GatewayPars.timing);
                    break;

                default:
                    // Unlisted ports are traced and produce false without any XML write.
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", GatewayPars.iPort.ToString()));
                    bReturn = false;
                    break;
            }

            return bReturn;
        }


        // Set S-Bus gateway parameter
        public static bool SetSBusGateway_PCD3M6xx0()
        {
            // Accepts the same ports as the PCD3M5 methods except 3. There is no snet case, so
            // port 3 reaches the default branch and the method returns false.
            bool bReturn = true;
            SerialGatewayParameters GatewayPars;

            // Only "1" continues; any other value returns true without writes.
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return bReturn;

            // The parameters are read only after the enable check, so a disabled gateway never
            // calls GetSBusGatewayInfos.
            GatewayPars = GetSBusGatewayInfos();

            // Accepted ports are 0, 1, 2 and the eight slot ports from 100 to 131.
            switch (GatewayPars.iPort)
            {
                case 0: // First RS232 port on the CPU module
                    bReturn &= SetSerialGateway("onboardcomms", "rs232", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "rs232", GatewayPars.timing);
                    break;

                case 1: // First serial port on slot0 only if installed
                    // Force module PCD3.F110 in slot0
                    objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"), "pcd3.commsmodule.pcd3f110");
                    // As in the other PCD3 methods, slot0 gets its module before the gateway
                    // write, with no contents check.
                    bReturn &= SetSerialGateway("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 2: // First RS485 port on the CPU module
                    bReturn &= SetSerialGateway("onboardcomms", "rs485", GatewayPars);
                    bReturn &= SetSerialTiming("onboardcomms", "rs485", GatewayPars.timing);
                    break;

                case 100: // slot0: PCD3.Fxxx (first port)
                    // The check, forced module, port property and label for an empty slot0 match
                    // the PCD3M5 methods.
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"),
                            "pcd3.commsmodule.pcd3f210");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 101: // slot0 PCD3.F221+PCD3.F110 (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot0")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot0"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // The two-port module on slot0 gets 100 in "port" and 101 in "port2".
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus", "port", "100");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot0", "serialsbus2", "port2", "101");
                        UpdateLabelText("onboardslots", "slot0", 0);
                    }
                    // Second-port writers on slot0.
                    bReturn &= SetSerialGateway22("onboardslots", "slot0", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot0", GatewayPars.timing);
                    break;

                case 110: // slot1: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"),
                            "pcd3.commsmodule.pcd3f210");
                        // Slot1's first-port number, 110, is set only after a forced placement.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot1", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot1", GatewayPars.timing);
                    break;

                case 111: // slot1: PCD3.F221+PCD3.F110  (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot1")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot1"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot1's pair is 110 and 111.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus", "port", "110");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot1", "serialsbus2", "port2", "111");
                        UpdateLabelText("onboardslots", "slot1", 1);
                    }
                    bReturn &= SetSerialGateway22("onboardslots", "slot1", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot1", GatewayPars.timing);
                    break;

                case 120: // slot2: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"),
                            "pcd3.commsmodule.pcd3f210");
                        // Slot2's first-port number is 120.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot2", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot2", GatewayPars.timing);
                    break;

                case 121: // slot2 PCD3.F221+PCD3.F110 (seconed port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot2")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot2"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot2's pair is 120 and 121.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus", "port", "120");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot2", "serialsbus2", "port2", "121");
                        UpdateLabelText("onboardslots", "slot2", 2);
                    }
                    bReturn &= SetSerialGateway22("onboardslots", "slot2", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot2", GatewayPars.timing);
                    break;

                case 130: // slot3: PCD3.Fxxx (first port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"),
                            "pcd3.commsmodule.pcd3f210");
                        // Slot3's first-port number is 130.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    bReturn &= SetSerialGateway("onboardslots", "slot3", GatewayPars);
                    bReturn &= SetSerialTiming("onboardslots", "slot3", GatewayPars.timing);
                    break;

                case 131: // slot3: PCD3.F221+PCD3.F110 (second port)
                    if (String.IsNullOrEmpty(DevTool.GetSlotContents("onboardslots.slot3")))
                    {
                        // Module is not read, force plug-in
                        objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardslots", "slot3"),
                            "pcd3.commsmodule.pcd3f221f110");
                        // Slot3's pair is 130 and 131.
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus", "port", "130");
                        bReturn &= DevTool.SetStringProperty("onboardslots", "slot3", "serialsbus2", "port2", "131");
                        UpdateLabelText("onboardslots", "slot3", 3);
                    }
                    bReturn &= SetSerialGateway22("onboardslots", "slot3", GatewayPars);
                    bReturn &= SetSerialTiming2("onboardslots", "slot3", GatewayPars.timing);
                    break;

                default:
                    // This also catches port 3 here, which the PCD3M5 methods accept.
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", GatewayPars.iPort.ToString()));
                    bReturn = false;
                    break;
            }

            return bReturn;
        }

        // Set S-Bus gateway parameter for PCS1 CPU's
        public static bool SetSBusGateway_PCS1Cxxx()
        {
            // PCS1 accepts only ports 0 to 3, and none of them target onboardslots. The gateway is
            // switched on through one enabledgatewayserialsbus flag instead of SetSerialGateway,
            // so only iPort and timing are used from GatewayPars.
            bool bReturn = true;
            SerialGatewayParameters GatewayPars;

            // Same enable rule as the PCD3 methods: only "1" continues.
            if (iniConfig.GetValue("SbusGateway", "GatewayUsed") != "1")
                return bReturn;

            GatewayPars = GetSBusGatewayInfos();

            switch (GatewayPars.iPort)
            {
                case 0: // First RS232 port on the CPU module
                    // Port 0 targets the rs232pgu channel, while port 2 targets the rs232 channel.
                    bReturn &= DevTool.SetStringProperty("onboardcomms", "rs232pgu", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                    // The break sits on the same line as the timing write; the case still ends
                    // here.
                    bReturn &= SetSerialTiming("onboardcomms", "rs232pgu", GatewayPars.timing); break;

                case 1: // First serial port on socketA
                    // Force module PCD7.F110S in socketA
                    objectManager.SetObjectInSlotNode(XMLTools.DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                    // The module is placed in socketA under onboardcomms without checking the
                    // socket's contents, then the socket's gateway flag and timing are written.
                    bReturn &= DevTool.SetStringProperty("onboardcomms", "socketA", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                    bReturn &= SetSerialTiming("onboardcomms", "socketA", GatewayPars.timing); break;

                case 2: // First RS232 port on the CPU module
                    // Same flag and timing writes as port 0, but on the rs232 channel.
                    bReturn &= DevTool.SetStringProperty("onboardcomms", "rs232", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                    bReturn &= SetSerialTiming("onboardcomms", "rs232", GatewayPars.timing);
                    break;

                case 3: // First RS485 port on the CPU module
                    // Port 3 uses the rs485 channel, unlike the PCD3 methods, where rs485 is port
                    // 2.
                    bReturn &= DevTool.SetStringProperty("onboardcomms", "rs485", "gatewayserialsbus", "enabledgatewayserialsbus", "1");
                    bReturn &= SetSerialTiming("onboardcomms", "rs485", GatewayPars.timing);
                    break;

                default:
                    // Slot ports from 100 up, accepted for PCD3, end here for PCS1 and make the
                    // method return false.
                    Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, String.Format("Info : Invalid S-Bus port number '{0}'", GatewayPars.iPort.ToString()));
                    bReturn = false;
                    break;
            }

            return bReturn;
        }

        /// <summary>
        /// Copies nine keys of the IPModule section into a new TCPIPParameters as raw strings.
        /// Nothing is parsed or checked, so whatever GetValue returns reaches SetIPProperties
        /// unchanged.
        /// </summary>
        public static TCPIPParameters GetTCPIPParameters()
        {
            TCPIPParameters tcpipParameters = new TCPIPParameters();

            // Stored as sIPPGUPort; SetIPProperties writes it to the pgutcpip property.
            tcpipParameters.sIPPGUPort       = iniConfig.GetValue("IPModule", "IPPguPort");
            tcpipParameters.sDHCP            = iniConfig.GetValue("IPModule", "IPDHCP");
            tcpipParameters.sIPSlot          = iniConfig.GetValue("IPModule", "IPSlot");
            tcpipParameters.sIPNode          = iniConfig.GetValue("IPModule", "IPNode");
            tcpipParameters.sIPAddress       = iniConfig.GetValue("IPModule", "IPAddress");
            tcpipParameters.sIPSubnetMask    = iniConfig.GetValue("IPModule", "IPSubnetMask");
            // IPGateway ends up in the defaultrouter property.
            tcpipParameters.sIPGateway       = iniConfig.GetValue("IPModule", "IPGateway");
            // Client and server flags are kept apart here and joined with a semicolon only by
            // SetIPProperties.
            tcpipParameters.sIPClientFlags   = iniConfig.GetValue("IPModule", "IPClientFlags");
            tcpipParameters.sIPServerFlags   = iniConfig.GetValue("IPModule", "IPServerFlags");
            
            return tcpipParameters;
        }

        /// <summary>
        /// Same nine keys and fields as GetTCPIPParameters, read from the IPModule2 section
        /// instead.
        /// </summary>
        public static TCPIPParameters GetTCPIPParameters2()
        {
            TCPIPParameters tcpipParameters = new TCPIPParameters();

            tcpipParameters.sIPPGUPort       = iniConfig.GetValue("IPModule2", "IPPguPort");
            tcpipParameters.sDHCP            = iniConfig.GetValue("IPModule2", "IPDHCP");
            tcpipParameters.sIPSlot          = iniConfig.GetValue("IPModule2", "IPSlot");
            tcpipParameters.sIPNode          = iniConfig.GetValue("IPModule2", "IPNode");
            tcpipParameters.sIPAddress       = iniConfig.GetValue("IPModule2", "IPAddress");
            tcpipParameters.sIPSubnetMask    = iniConfig.GetValue("IPModule2", "IPSubnetMask");
            tcpipParameters.sIPGateway       = iniConfig.GetValue("IPModule2", "IPGateway");
            tcpipParameters.sIPClientFlags   = iniConfig.GetValue("IPModule2", "IPClientFlags");
            // Server flags complete the set; the field order matches GetTCPIPParameters one for
            // one.
            tcpipParameters.sIPServerFlags   = iniConfig.GetValue("IPModule2", "IPServerFlags");
            
            return tcpipParameters;
        }

        #endregion

        #region Private Static Methods

        // Setting IP values
        private static bool SetIPProperties(string sSlot, TCPIPParameters tcpipParameters)
        {
            // TCP/IP is enabled with "1" before any value is written, whatever the INI holds. Each
            // value then goes under the tcpip group of the given onboardcomms channel.
            bool bReturn = DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "enabledtcpip", "1");
            // Each later write joins the flag with &=, so all eight run even after one fails, and
            // the result is true only if every write succeeded.
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "ipnode",         tcpipParameters.sIPNode);
            // sDHCP is passed as read from IPDHCP, with no conversion.
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "enableddhcp",    tcpipParameters.sDHCP);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "ipaddress",      tcpipParameters.sIPAddress);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "subnetmask",     tcpipParameters.sIPSubnetMask);
            // The INI gateway value is written as the defaultrouter property.
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "defaultrouter",  tcpipParameters.sIPGateway);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "pgutcpip",       tcpipParameters.sIPPGUPort);
            // Both flag sets are joined by a semicolon. Client "1" and server "2" give "1;2", and
            // two null or empty values give ";", because C# string concatenation treats null as
            // empty.
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "networkgroups",  tcpipParameters.sIPClientFlags + ";" + tcpipParameters.sIPServerFlags);

            // False as soon as any one of the eight property writes failed.
            return bReturn;
        }

        /// <summary>
        /// Performs the same eight writes in the same order as the TCPIPParameters overload, taking
        /// each value as a separate string instead.
        /// </summary>
        private static bool SetIPProperties(string sSlot,
                                            string sIPNode,
                                            string sDHCP,
                                            string sIPAddress,
                                            string sIPSubnetMask,
                                            string sIPGateway,
                                            string sIPPGUPort,
                                            string sIPClientFlags,
                                            string sIPServerFlags)
        {
            // As in the other overload, enabledtcpip is forced to "1" first.
            bool bReturn = DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "enabledtcpip", "1");
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "ipnode",         sIPNode);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "enableddhcp",    sDHCP);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "ipaddress",      sIPAddress);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "subnetmask",     sIPSubnetMask);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "defaultrouter",  sIPGateway);
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "pgutcpip",       sIPPGUPort);
            // Same joining rule: client flags, a semicolon, then server flags.
            bReturn &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "networkgroups",  sIPClientFlags + ";" + sIPServerFlags);

            // Returns the combined result of all eight writes.
            return bReturn;
        }

        #endregion
    }
}
