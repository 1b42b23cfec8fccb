using System;
using System.Diagnostics;
using System.Xml;

using ElveRo.PG5.IniHandler;
using ElveRo.PG5.XMLTools;	
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
    /// <summary>
    /// Summary description for IniToXmlTools.
    /// </summary>

    public static partial class IniToXmlTools
    {
        #region IP Parameters

        /// <summary>
        /// Ini string values for one TCP/IP module. Fields stay as raw ini text and are never
        /// parsed here. Only sIPSlot is read directly in this file; the rest pass on to
        /// SetIPProperties.
        /// </summary>
        public struct TCPIPParameters
        {
            public string sIPPGUPort;
            public string sDHCP;
            public string sIPSlot;
            public string sIPNode;
            public string sIPAddress;
            public string sIPSubnetMask;
            public string sIPGateway;
            public string sIPClientFlags;
            public string sIPServerFlags;
        }

        /*
        [PCD1.M130] & [PCD2.M150]
        SocketB1       @ 12 = IP address 
        SocketB2       @ 13 = IP address extension 
                                  1 : Logging CNF and EVN files
                                  2 : Logging EVN file (No CNF file) 
                                    
        [PCD2.M170]
        SocketB2       @ 12 = IP address 
        SocketB3       @ 13 = IP address extension 
                                  1 : Logging CNF and EVN files
                                  2 : Logging EVN file (No CNF file) 

        [PCD2.M480]
        SocketB1       @ 12 = IP address 
        SocketB2       @ 13 = IP address extension 
                                  1 : Logging CNF and EVN files
                                  2 : Logging EVN file (No CNF file) 


        [PCD2.M5540]                    // No AUI, RMII, MII or Manual configurations
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 


        [PCD2.M5560]
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 


        [PCD2.M5560_M]
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 


        [PCD3.M5560]
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 


        [PCD3.M5560_M]
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 


        [PCD3.M5560_C]
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 


        [PCD3.M5560_MC]
        Ethernet       @ 12 = IP address 
        Ethernet       @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 

        [PGU]
        SocketP,Bridge @ 12 = IP address 
        SocketP,Bridge @ 13 = IP address extension 
                                 1 : Logging CNF and EVN files
                                 2 : Logging EVN file (No CNF file) 
    *	*/

        public static bool SetIP_PCD1M13x_PCD2M150()
        {
            //
            // Check if parameters are used...
            //
            if (iniConfig.GetValue("IPModule", "IPModuleUsed") != "1")
            {
                // An unused IP module is not an error, so the step reports success and leaves the
                // device tree untouched.
                return true;
            }

            //
            // Get IP config parameters...
            //
            TCPIPParameters parameters = GetTCPIPParameters();

            //
            // Set values...
            //
            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB"), "pcd7.commsmodule.pcd7f650");
            // The comms module is placed in socketB before its properties are written, because
            // SetIPProperties addresses that slot by name.
            return SetIPProperties("socketB", parameters);
        }

        /// <summary>
        /// Same steps as the PCD1/PCD2.M150 variant, except the IP module goes into socketB2 rather
        /// than socketB.
        /// </summary>
        public static bool SetIP_PCD2M170()
        {
            //
            // Check if parameters are used...
            //
            if (iniConfig.GetValue("IPModule", "IPModuleUsed") != "1")
            {
                return true;
            }

            //
            // Get IP parameters...
            //
            TCPIPParameters parameters = GetTCPIPParameters();

            //
            // Set values...
            //
            objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd7.commsmodule.pcd7f650");
            return SetIPProperties("socketB2", parameters);
        }

        public static bool SetIP_PCD2M480()
        {
            //
            // Check if parameters are used...
            //
            if (iniConfig.GetValue("IPModule", "IPModuleUsed") != "1")
            {
                return true;
            }

            //
            // Get IP parameters...
            //
            TCPIPParameters parameters = GetTCPIPParameters();

            //
            // Set values...
            //
            bool bOk = true;

            //
            // Additional tests (20/03/08) ...
            // [pcd2.M4480] of type AS_M850 :
            // (a) When IP address u8 = 1  and SocketB2 equipped with PCD7.F650  -> The last one is taken into account (i.e. SocketB2).
            // (b) When IP address u8 = 1, SocketB1 equipped with PCD7.F650 and SocketB2 equipped with PCD7.F600 -> The last one is taken into account (i.e. SocketB1).
            // (c) When IP address u8 = 1, SocketB1 equipped with PCD7.F600 and SocketB2 equipped with PCD7.F650  -> The last one is taken into account (i.e. SocketB2).
            // (d) When IP address u8 = 1  and SocketB2 is not equipped. and SocketB1 is equipped with PCD7.F650   -> Then we say on this slot (i.e. SocketB1) to setup this IP address.
            //
            string sSlotNode;
            // Slot "1" means socketB2. Any other value, including empty or missing, falls back to
            // socketB1.
            if (parameters.sIPSlot == "1")
            {
                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd7.commsmodule.pcd7f650");
                // sSlotNode must always name the slot that just received the module, so the
                // properties land on that same node.
                sSlotNode = "socketB2";
            }
            else
            {
                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd7.commsmodule.pcd7f650");
                sSlotNode = "socketB1";
            }

            // Results are combined with &= so that one failing property does not stop the rest
            // from being written. The method still reports false at the end.
            bOk &= SetIPProperties(sSlotNode, parameters);

            //
            // Check if second TCPIP is used and get second IP parameters...
            //
            if (iniConfig.GetValue("IPModule2", "IPModuleUsed") == "1")
            {
                // The second module follows the same slot rule as the first. When both modules
                // pick the same slot, the second one writes last over the same node.
                TCPIPParameters parameters2 = GetTCPIPParameters2();
                //
                // Set values... See above.
                //
                if (parameters2.sIPSlot == "1")
                {
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd7.commsmodule.pcd7f650");
                    sSlotNode = "socketB2";
                }
                else
                {
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd7.commsmodule.pcd7f650");
                    sSlotNode = "socketB1";
                }
                bOk &= SetIPProperties(sSlotNode, parameters2);
            }

            // True only when every write for both modules succeeded. A skipped second module does
            // not change the result.
            return bOk;
        }

        /// <summary>
        /// These models have a single fixed "ethernet" slot, so no module is placed and the slot
        /// number is not read.
        /// </summary>
        public static bool SetIP_PCD3Mxxxx_PCD2M5xxx()
        {
            //
            // Check if parameters are used...
            //
            if (iniConfig.GetValue("IPModule", "IPModuleUsed") != "1")
            {
                // Returns true when IPModuleUsed is anything other than "1", including a missing
                // key.
                return true;
            }

            //
            // Get IP parameters...
            //
            TCPIPParameters parameters = GetTCPIPParameters();

            //
            // Set values...
            //
            return SetIPProperties("ethernet", parameters);
        }

        #endregion

        #region TCPIP Gateway

        /// <summary>
        /// Turns the gateway on and writes the station range and the timeout. Every write runs even
        /// after a failure, and the method returns false if any write failed.
        /// </summary>
        private static bool SetIPGatewayProperties(string sSlot, string sFromStation, string sToStation, string sTimeout)
        {
            //
            // Set IP gateway properties...
            //
            bool bOk = DevTool.SetStringProperty("onboardcomms", sSlot, "gatewaytcpip", "enabledgatewaytcpip", "1");
            // The first station goes under the "gatewaytcpip" group, while the last station and
            // the timeout go under "tcpip". A rename must keep this split.
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "gatewaytcpip", "firststntcpip", sFromStation);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "laststntcpip", sToStation);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "tcpip", "timeouttcpip", sTimeout);
            return bOk;
        }

        /// <summary>
        /// Slot "1" maps to socketB2 and every other value maps to socketB1, matching
        /// SetIP_PCD2M480 so the gateway lands on the same socket as the IP address.
        /// </summary>
        public static bool SetTCPIPGateway_PCD2M480()
        {
            //
            // Check if parameters are used...
            //
            if (iniConfig.GetValue("TcpipGway", "TcpipGwayUsed") != "1")
            {
                // A disabled gateway section counts as success, so the conversion carries on.
                return true;
            }

            //
            // Get Parameters...
            //
            string sSlotNumber = iniConfig.GetValue("TcpipGway", "SlotNumber");
            // The values are passed through as raw strings with no range check, so empty or
            // malformed input is written unchanged.
            string sFromStation = iniConfig.GetValue("TcpipGway", "FromStn");
            string sToStation = iniConfig.GetValue("TcpipGway", "ToStn");
            string sTimeout = iniConfig.GetValue("TcpipGway", "Timeout");

            //
            // Set values...
            //
            // (20/03/08) :
            // [PCD2.M4480] of type AS_M850 -> Then we say on this slot (i.e. SocketB1) to setup This IP gateway.
            //
            if (sSlotNumber == "1")
                return SetIPGatewayProperties("socketB2", sFromStation, sToStation, sTimeout);
            else
                return SetIPGatewayProperties("socketB1", sFromStation, sToStation, sTimeout);
        }

        /// <summary>
        /// These models have only the "ethernet" slot. SlotNumber is read but has no effect on
        /// where the values are written.
        /// </summary>
        public static bool SetTCPIPGateway_PCD2M5xx0_PCD3Mxxx0()
        {
            //
            // Check if parameters are used...
            //
            if (iniConfig.GetValue("TcpipGway", "TcpipGwayUsed") != "1")
            {
                return true;
            }

            //
            // Get Parameters...
            //
            string sSlotNumber = iniConfig.GetValue("TcpipGway", "SlotNumber");
            string sFromStation = iniConfig.GetValue("TcpipGway", "FromStn");
            string sToStation = iniConfig.GetValue("TcpipGway", "ToStn");
            string sTimeout = iniConfig.GetValue("TcpipGway", "Timeout");

            //
            // Set values...
            //
            return SetIPGatewayProperties("ethernet", sFromStation, sToStation, sTimeout);
        }

        #endregion

        #region Profi S-Bus

        /// <summary>
        /// Raw ini values for one Profi-S-Bus section. sSlotNumber is never filled by
        /// GetProfiSBusProperties, so it stays null.
        /// </summary>
        public struct ProfiSBusProperties
        {
            public string sPGUPort;
            public string sSlave;
            public string sSlotNumber;
            public string sFDLAddress;
            public string sBaudRate;
            public string sProfile;
        }

        /// <summary>
        /// Bus timing values are copied as strings with no unit conversion or range check.
        /// </summary>
        public struct ProfiSBusParametersProperties
        {
            public string sSlotTime;
            public string sMaxTsdr;
            public string sMinTsdr;
            public string sQuietTime;
            public string sSetupTime;
            public string sGAP;
            public string sHSA;
            public string sRetries;
        }

        /// <summary>
        /// Reads every field from the given section, so sections "ProfiSbus1" to "ProfiSbus3" share
        /// this reader.
        /// </summary>
        public static ProfiSBusProperties GetProfiSBusProperties(string sCategory)
        {
            // Starts from a default struct, so sSlotNumber stays null because it is not assigned
            // below.
            ProfiSBusProperties profiSBusProp = new ProfiSBusProperties();

            profiSBusProp.sPGUPort = iniConfig.GetValue(sCategory, "PguPort");
            profiSBusProp.sSlave = iniConfig.GetValue(sCategory, "Slave");
            profiSBusProp.sFDLAddress = iniConfig.GetValue(sCategory, "FDLAdds");
            profiSBusProp.sBaudRate = iniConfig.GetValue(sCategory, "BaudRate");
            profiSBusProp.sProfile = iniConfig.GetValue(sCategory, "Profile");

            return profiSBusProp;
        }

        /// <summary>
        /// Each value is written unchanged by SetProfiSBusParametersProperties.
        /// </summary>
        public static ProfiSBusParametersProperties GetProfiSBusParametersProperties(string sCategory)
        {
            ProfiSBusParametersProperties profiSBusParaProp = new ProfiSBusParametersProperties();

            profiSBusParaProp.sSlotTime = iniConfig.GetValue(sCategory, "SlotTime");
            profiSBusParaProp.sMaxTsdr = iniConfig.GetValue(sCategory, "MaxTsdr");
            profiSBusParaProp.sMinTsdr = iniConfig.GetValue(sCategory, "MinTsdr");
            profiSBusParaProp.sQuietTime = iniConfig.GetValue(sCategory, "QuietTime");
            profiSBusParaProp.sSetupTime = iniConfig.GetValue(sCategory, "SetupTime");
            profiSBusParaProp.sGAP = iniConfig.GetValue(sCategory, "GAP");
            profiSBusParaProp.sHSA = iniConfig.GetValue(sCategory, "HSA");
            profiSBusParaProp.sRetries = iniConfig.GetValue(sCategory, "Retries");

            return profiSBusParaProp;
        }

        /// <summary>
        /// Profile codes 0, 1 and 2 map to template names. Any other code, including empty or null,
        /// falls back to "userdef", the same as code 0.
        /// </summary>
        public static string GetProfileFromProfileID(string sProfileID)
        {
            switch (sProfileID)
            {
                // The case of "DP" differs from the other two names and is kept as the device
                // template expects it.
                case "0":
                    return "userdef";
                case "1":
                    return "s-net";
                case "2":
                    return "DP";
                default:
                    return "userdef";
            }
        }

        /*
         * On-Boards slots definitions for Profi-S-Bus :
         *
         * [PCD1.M130] & [PCD2.M150] :
         *   slotPGUBridge -> PGU
         *
         * [PCD2.M170] :
         *   slot5 -> snet
         *   slot7 -> PGU
         *
         * [PCD2.M480] :
         * slotProfi1     -> snet
         * slotProfi2     -> SocketB1
         * slotProfi3     -> SocketB2
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M2330] :
         *   slotProfi1     -> snet
         *   slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M2340] :
         *   slotRS485      -> PGU+RS485
         *   slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M2341] :
         * slotRS485      -> PGU+RS485
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M2350] :
         * slotRS485      -> PGU+RS485
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M2351] :
         *  slotRS485      -> PGU+RS485
         *  slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M3340] :
         * slotRS485      -> PGU+RS485
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M3341] :
         * slotRS485      -> PGU+RS485
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M3350] :
         * slotRS485      -> PGU+RS485
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M3351] :
         * slotRS485      -> PGU+RS485
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5330] :
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5340] :
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5341] :
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5350] :
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5351] :
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5360] :
         * slotEth        -> Ethernet
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5360_565] :
         * slotEth        -> Ethernet
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5360_C565] :
         * slotEth        -> strata [Ethernet]
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5360_MC565] :
         * slotEth        -> strata [Ethernet]
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5360_M565] :
         * slotEth        -> Ethernet
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD3.M5370] :
         * slotEth        -> strata[Ethernet]
         * slotRS485      -> snet +S-NET
         * slotPGUBridge  -> PGU Bridge
         *
         * [PCD1.M125-C25]
         * AndroConfigSlot -> RS232
         *
         * [PCD3.M3350-C25]
         * AndroConfigSlot -> RS232
         *
         * [PCD4.M3330]
         * onboardcomms  -> PGU+RS485
         *
         *
         *	[M5560, M5560_P, M5560_M, M5560_F, M5560_G, M5560_H, M5560_BACS, M5560_CODESYS, M5560_CODESYS_P, M5560_M_CODESYS, M5560_M_CODESYS_P,
         *	M5560_M_BACS, M5560_M_FSDOC, M5560_M_FSDOC_P, M5560_F_BACS, M5560_F_FSDOC, M5560_F_FSDOC_P, M5560_G_BACS, M5560_G_FSDOC,
         *  M5560_G_FSDOC_P, M5560_H_BACS, M5560_H_FSDOC, M5560_X5, M5560_X5_BACS, M5560_X5_FSDOC, M5560_X5_FSDOC_P, M5560_X5_P ]
         *
         *  [M5570, M5570_P, M5570_M, M5570_F, M5570_G, M5570_H, M5570_BACS, M5570_CODESYS, M5570_CODESYS_P, M5570_M_CODESYS, M5570_M_CODESYS_P,
         *           M5570_M_BACS, M5570_M_FSDOC, M5570_M_FSDOC_P, M5570_F_BACS, M5570_F_FSDOC, M5570_F_FSDOC_P, M5570_G_BACS, M5570_G_FSDOC,
         *           M5570_G_FSDOC_P, M5570_H_BACS, M5570_H_FSDOC, M5570_X5, M5570_X5_BACS, M5570_X5_FSDOC, M5570_X5_FSDOC_P, M5570_X5_P,
         *           M5570_FP, M5570_FP_BACS, M5570_FP_FSDOC, M5570_FP_FSDOC_P, M5570_GP, M5570_BACS, M5570_GP_FSDOC, M5570_GP_FSDOC_P,
         *           M5570_HP, M5570_HP_BACS, M5570_HP_FSDOC, M5570_X5P, M5570_X5P_BACS, M5570_X5P_FSDOC, M5570_X5P_FSDOC_P, M5570_X5P_P ]
         *
         * slot22-> RS485 (snet)
         *
         *
         *  [M5510, M5510_P, M5510_F, M5510_G, M5510_H ]:
         * slot22-> RS485 (snet)
        */

        public static bool SetProfiSBus1_PCD2M480()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus1", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus1");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus1");

            // The channel number is fixed per model and slot rather than read from the ini. Here
            // snet uses channel 10.
            bool bOk = SetProfiSBusProperties("snet", "10", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("snet", profiSBusParaProp);

            return bOk;
        }

        public static bool SetProfiSBus1_PCD3M2xx0_PCD3M3xx0_PCD3M6xx0()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus1", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus1");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus1");

            // On these models the bus lives on the rs485 slot and uses channel 2.
            bool bOk = SetProfiSBusProperties("rs485", "2", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("rs485", profiSBusParaProp);

            return bOk;
        }

        public static bool SetProfiSBus1_PCD3M5340()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus1", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus1");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus1");

            // This model uses snet with channel 2, unlike PCD2.M480, which uses channel 10 on
            // snet.
            bool bOk = SetProfiSBusProperties("snet", "2", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("snet", profiSBusParaProp);

            return bOk;
        }

        public static bool SetProfiSBus1_PCD2M5440_PCD2M5540_PCD3M5440_PCD3M5540()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus1", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus1");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus1");

            // Same slot and channel as the PCD2.M480 first bus: snet with channel 10.
            bool bOk = SetProfiSBusProperties("snet", "10", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("snet", profiSBusParaProp);

            return bOk;
        }

        public static bool SetProfiSBus2_PCD2M480()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus2", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus2");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus2");

            // The second bus on PCD2.M480 goes to socketB1 with channel 9.
            bool bOk = SetProfiSBusProperties("socketB1", "9", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("socketB1", profiSBusParaProp);

            return bOk;
        }


        public static bool SetProfiSBus2_PCD3M6440_PCD3M6540()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus2", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus2");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus2");

            // The second bus on these models goes to the profibusdp slot with channel 10.
            bool bOk = SetProfiSBusProperties("profibusdp", "10", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("profibusdp", profiSBusParaProp);

            return bOk;
        }

        public static bool SetProfiSBus3_PCD2M480()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbus3", "Enabled") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusProperties profiSBusProp = GetProfiSBusProperties("ProfiSbus3");
            ProfiSBusParametersProperties profiSBusParaProp = GetProfiSBusParametersProperties("ProfiSbus3");

            // The third bus on PCD2.M480 goes to socketB2 with channel 8.
            bool bOk = SetProfiSBusProperties("socketB2", "8", profiSBusProp);
            bOk &= SetProfiSBusParametersProperties("socketB2", profiSBusParaProp);

            return bOk;
        }

        /// <summary>
        /// Always marks the bus enabled, because callers only get here once the section's Enabled
        /// flag is "1". Codes for the baud rate and profile are translated, while the other fields
        /// are copied as they are.
        /// </summary>
        public static bool SetProfiSBusProperties(string sSlot, string sChannel, ProfiSBusProperties profiSBusProp)
        {
            bool bOk = DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "enabledprofisbus", "1");
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "channel", sChannel);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "pguprofisbus", profiSBusProp.sPGUPort);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "slaveprofisbus", profiSBusProp.sSlave);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "address", profiSBusProp.sFDLAddress);
            // The baud rate uses the Profi-S-Bus code table, not the serial S-Bus table, so the
            // same code gives a different rate. For example, code "2" here gives 93750, while
            // GetBaudRateFromCode gives 300.
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "baudrateprofisbus", GetBaudRateProfiSBusFromCode(profiSBusProp.sBaudRate));
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "profisbus", "busprofile", GetProfileFromProfileID(profiSBusProp.sProfile));
            return bOk;
        }

        /// <summary>
        /// Writes all eight timing values under "parametersprofisbus". The key names are lowercase,
        /// while the ini keys are mixed case.
        /// </summary>
        public static bool SetProfiSBusParametersProperties(string sSlot, ProfiSBusParametersProperties profiSBusParaProp)
        {
            bool bOk = DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "slottime", profiSBusParaProp.sSlotTime);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "mintsdr", profiSBusParaProp.sMinTsdr);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "maxtsdr", profiSBusParaProp.sMaxTsdr);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "quiettime", profiSBusParaProp.sQuietTime);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "setuptime", profiSBusParaProp.sSetupTime);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "gap", profiSBusParaProp.sGAP);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "hsa", profiSBusParaProp.sHSA);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "parametersprofisbus", "retries", profiSBusParaProp.sRetries);
            return bOk;
        }

        #endregion

        #region Profi S-Bus Gateway

        /// <summary>
        /// sSlotNumber is only used for PCD2.M480, where it chooses between three slots.
        /// </summary>
        public struct ProfiSBusGateway
        {
            public string sSlotNumber;
            public string sFromStation;
            public string sToStation;
            public string sTimeout;
        }

        public static ProfiSBusGateway GetProfiSBusGatewayParameter()
        {
            ProfiSBusGateway profiSBusGateway = new ProfiSBusGateway();

            profiSBusGateway.sSlotNumber = iniConfig.GetValue("ProfiSbusGway", "SlotNumber");
            profiSBusGateway.sFromStation = iniConfig.GetValue("ProfiSbusGway", "FromStn");
            profiSBusGateway.sToStation = iniConfig.GetValue("ProfiSbusGway", "ToStn");
            profiSBusGateway.sTimeout = iniConfig.GetValue("ProfiSbusGway", "Timeout");

            return profiSBusGateway;
        }

        public static bool SetProfiSBusGatewayProperties(string sSlot, ProfiSBusGateway profiSBusGateway)
        {
            //
            // Warning :
            // The property <ProfiSbusGateway/Active> is no more used. The property <ProfiSbusGateway/EnableGatewayProfiSbus> becomes meaningful
            //               and the property <ProfiSbusGateway/FromStn> becomes the old <ProfiSbusGateway/FirstStnProfiSbus>.
            bool bOk = DevTool.SetStringProperty("onboardcomms", sSlot, "gatewayprofisbus", "enabledgatewayprofisbus", "1");
            // FromStn from the ini is stored as the first station, following the property rename
            // noted above.
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "gatewayprofisbus", "firststnprofisbus", profiSBusGateway.sFromStation);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "gatewayprofisbus", "laststnprofisbus", profiSBusGateway.sToStation);
            bOk &= DevTool.SetStringProperty("onboardcomms", sSlot, "gatewayprofisbus", "timeoutprofisbus", profiSBusGateway.sTimeout);
            return bOk;
        }

        /// <summary>
        /// Only slot numbers "2", "0" and "1" are accepted. Anything else is traced and returns
        /// false without writing, unlike the other per-model variants, which ignore the slot
        /// number.
        /// </summary>
        public static bool SetProfiSBusGateway_PCD2M480()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbusGway", "ProfiSbusGwayUsed") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusGateway profiSBusGetway = GetProfiSBusGatewayParameter();

            bool bOk = true;
            // The numbering here differs from the IP mapping: "2" means snet, "0" means socketB1
            // and "1" means socketB2.
            if (profiSBusGetway.sSlotNumber == "2")
            {
                bOk = SetProfiSBusGatewayProperties("snet", profiSBusGetway);
            }
            else if (profiSBusGetway.sSlotNumber == "0")
            {
                bOk = SetProfiSBusGatewayProperties("socketB1", profiSBusGetway);
            }
            else if (profiSBusGetway.sSlotNumber == "1")
            {
                bOk = SetProfiSBusGatewayProperties("socketB2", profiSBusGetway);
            }
            else
            {
                Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Slot number not valid '{0}' for Profi-S-Bus gateway",profiSBusGetway.sSlotNumber));
                bOk = false;
            }

            return bOk;
        }

        public static bool SetProfiSBusGateway_PCD3M2xx0_PCD3M3xx0_PCD3M6xx0()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbusGway", "ProfiSbusGwayUsed") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusGateway profiSBusGetway = GetProfiSBusGatewayParameter();

            // There is only one possible slot here, so SlotNumber is ignored.
            return SetProfiSBusGatewayProperties("rs485", profiSBusGetway);
        }

        public static bool SetProfiSBusGateway_PCD2M5xx0_PCD3M5xx0()
        {
            //
            // Check if parameters are used...
            if (iniConfig.GetValue("ProfiSbusGway", "ProfiSbusGwayUsed") != "1")
            {
                return true;
            }

            // Get sections parameters...
            ProfiSBusGateway profiSBusGetway = GetProfiSBusGatewayParameter();

            // Always snet on these models, whatever the ini slot number says.
            return SetProfiSBusGatewayProperties("snet", profiSBusGetway);
        }

        #endregion

        #region SBus

        /// <summary>
        /// The station range and break length are kept as raw strings, while only the port is
        /// numeric.
        /// </summary>
        public struct SerialGatewayParameters
        {
            public int iPort;
            public string sFromStn;
            public string sToStn;
            public string sBreakLength;
            public SBusTiming timing;
        }

        /// <summary>
        /// PguPorts is a comma-separated list, and only the first entry is used. For example, "2,5"
        /// gives 2.
        /// </summary>
        public static int GetSBUSPGUPort()
        {
            string sPort = iniConfig.GetValue("SbusPgu", "PguPorts");
            try
            {
                // With no comma, IndexOf returns -1 and Substring throws, so a single value such
                // as "2" ends in the catch and returns -1. A null value also lands there.
                return int.Parse(sPort.Substring(0, sPort.IndexOf(",")));
            }
            catch
            {
                Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", sPort));
                // -1 marks a port that could not be read, so callers must check for it before
                // using the port.
                return -1;
            }
        }

        public static int GetModemPort()
        {
            string sPort = iniConfig.GetValue("SbusModem", "ModemPorts");
            try
            {
                // Same parsing as PguPorts: only the first comma-separated entry is used, and a
                // value with no comma gives -1.
                return int.Parse(sPort.Substring(0, sPort.IndexOf(",")));
            }
            catch
            {
                Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus modem port number '{0}'", sPort));
                return -1;
            }
        }

        public static int GetGatewayMasterPort()
        {
            string sPort = iniConfig.GetValue("SbusGateway", "MasterPort");
            try
            {
                // Unlike the other port keys, MasterPort holds a single number, so there is no
                // comma split. For example, "3" gives 3.
                return int.Parse(sPort);
            }
            catch
            {
                Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus gateway port number '{0}'", sPort));
                return -1;
            }
        }

        /// <summary>
        /// Codes 0, 1 and 2 map to the S-Bus mode names. Anything else, including null, gives
        /// "data", the same as code 2.
        /// </summary>
        public static string GetMode(string sMode)
        {
            switch (sMode)
            {
                case "0":
                    return "parity";
                case "1":
                    return "break";
                case "2":
                    return "data";
            }
            return "data";
        }

        /// <summary>
        /// Serial baud-rate code table. Unknown codes and null fall back to 9600.
        /// </summary>
        public static string GetBaudRateFromCode(string sBaudRate)
        {
            switch (sBaudRate)
            {
                case "0":
                    return "110";
                case "1":
                    return "150";
                case "2":
                    return "300";
                case "3":
                    return "600";
                case "4":
                    return "1200";
                case "5":
                    return "2400";
                case "6":
                    return "4800";
                case "7":
                    return "9600";
                case "8":
                    return "19200";
                case "9":
                    return "38400";
                case "10":
                	// Code 10 has no supported rate. It is traced and changed to 9600 rather than
                	// failing the conversion.
                	Trace.WriteLineIf(DCC_Global.ConfConvSwitch.TraceInfo, "Baud Rate 76800 is not valid (code 10)");
                	return "9600";
                case "11":
                    return "57600";
                case "12":
                    return "115200";
                default:
                    return "9600";
            }
        }

        /// <summary>
        /// Profi-S-Bus code table, separate from the serial one. Unknown codes fall back to
        /// 1500000, the same as code 5.
        /// </summary>
        private static string GetBaudRateProfiSBusFromCode(string sBaudRate)
        {
            switch (sBaudRate)
            {
                case "0":
                    return "9600";
                case "1":
                    return "19200";
                case "2":
                    return "93750";
                case "3":
                    return "187500";
                case "4":
                    return "500000";
                case "5":
                    return "1500000";
                case "6":
                    return "3000000";
                case "7":
                    return "6000000";
                case "8":
                    return "12000000";
                default:
                    return "1500000";
            }
        }

        /// <summary>
        /// Does nothing when the slot has no label node.
        /// </summary>
        private static void UpdateLabelText(string sSlotCategory, string sSlot, int iSlotNumber)
        {
            XmlNode xlNode = DevTool.GetLabelNode(sSlotCategory, sSlot);
            if (xlNode == null)
                return;

            //
            // Save labels
            //
            LabelTool.xLabel = (XmlElement)xlNode;
            // The label value is the slot number times 16. For example, slot 3 gives 48.
            LabelTool.UpdateLabelText(iSlotNumber * 16);
        }

        #endregion
    }
}
