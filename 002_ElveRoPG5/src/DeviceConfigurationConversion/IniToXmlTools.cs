/*
 * Translates values read from an INI configuration into properties and slot objects of a device
 * description, one group of settings per method. The two public static fields are shared state:
 * iniConfig must be assigned before any method that reads the INI, and objectManager before any
 * method that places a module in a slot. The Get methods read raw strings from the sections "Pcd",
 * "SbusPgu" and "SbusModem" into the nested structs. The Set methods write them through DevTool,
 * often after choosing fixed values per device family. Most Set methods chain their writes with
 * the non-short-circuit &=, so every write is still attempted after one fails, and the method
 * returns false if any write reported failure.
 */
namespace ElveRo.PG5.DeviceConfigurationConversion
{
    using System;
    using System.Diagnostics;

    using ElveRo.PG5.IniHandler;
    using ElveRo.PG5.XmlTemplateManager;
    using ElveRo.PG5.XMLTools;

    public static partial class IniToXmlTools
    {
        #region Public datas

        /// <summary>
        /// Source of every INI lookup in this class; all Get methods and the INI-reading Set
        /// methods read it without a null check, so it has to be set first.
        /// </summary>
        public static ElveRo.PG5.IniHandler.IniStructure iniConfig;
        /// <summary>
        /// Used only to place module templates into slot nodes, in SetCommsModule_PCD2M480 and
        /// SetSBUSPGUAndModem_PCD1M1xx.
        /// </summary>
        public static LanverexObjectManager objectManager;

        #endregion


        /// <summary>
        /// Timing values for one serial S-Bus link, held as the raw INI strings; SetSerialTiming
        /// converts only sMode and sBaudRate and writes the rest unchanged.
        /// </summary>
        public struct SBusTiming
        {
            public string sMode;
            public string sBaudRate;
            public string sTimeout;
            public string sTsDelay;
            public string sTnDelay;
        }

        /// <summary>
        /// S-Bus/PGU settings gathered by GetSerialSBUSParameters; the two flags are true only when
        /// the INI value is exactly "1", and iPort comes from GetSBUSPGUPort.
        /// </summary>
        public struct SerialSBusParameters
        {
            public bool bSerialUsed;
            public int iPort;
            public bool bPGUIsRS485;
            public SBusTiming timing;
        }
        /// <summary>
        /// Modem settings gathered by GetModemParameters; the name, init and reset strings come
        /// from section "SbusPgu" while timing comes from section "SbusModem".
        /// </summary>
        public struct ModemParameters
        {
            public bool bModemUsed;
            public int iModemPort;
            public string sModemName;
            public string sModemInit;
            public string sModemReset;
            public SBusTiming timing;
        }

        /// <summary>
        /// The eight-zero string is treated as "no password": protection is disabled and an empty
        /// password is stored. Any other value, including an empty one, enables protection with
        /// that value. The timeout is copied unchanged in both branches.
        /// </summary>
        public static bool SetPassword()
        {
            bool bRes;
            string sPassword = iniConfig.GetValue("Pcd", "Password");
            string sPasswordTimeout = iniConfig.GetValue("Pcd", "PasswordTimeout");

            if (sPassword != "00000000")
            {
                bRes = DevTool.SetBoolProperty("this", "this", "password", "passwordenabled", true);
                bRes &= DevTool.SetStringProperty("this","this","password","password",sPassword);
                bRes &= DevTool.SetStringProperty("this", "this", "password", "passwordtimeout", sPasswordTimeout);
            }
            else
            {
                bRes = DevTool.SetBoolProperty("this", "this", "password", "passwordenabled", false);
                bRes &= DevTool.SetStringProperty("this", "this", "password", "password", string.Empty);
                 bRes &= DevTool.SetStringProperty("this", "this", "password", "passwordtimeout", sPasswordTimeout);
            }

            return bRes;
        }


        /// <summary>
        /// Both values are copied as read, with no check that they are numeric or in range.
        /// </summary>
        public static bool SetSBus()
        {
            string sSbusInUse = iniConfig.GetValue("SbusPgu", "SbusUsed");
            bool bRes = DevTool.SetStringProperty("this", "this", "sbus", "sbusenabled", sSbusInUse);

            string sSbusNumber = iniConfig.GetValue("SbusPgu", "Station");
            bRes &= DevTool.SetStringProperty("this", "this", "sbus", "sbusstation", sSbusNumber);

            return bRes;
        }


        /// <summary>
        /// Copies four "Pcd" memory keys one-to-one into the "memory" group; SetMemory_PCS is the
        /// same apart from EpromSize.
        /// </summary>
        public static bool SetMemory_PCD1M1xx_PCD2M1xx()
        {
            string CodeTextMemSize = iniConfig.GetValue("Pcd", "CodeTextMemSize");
            bool bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextmemory", CodeTextMemSize);

            string ExtenMemSize = iniConfig.GetValue("Pcd", "ExtenMemSize");
            bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemory", ExtenMemSize);

            string EpromSize = iniConfig.GetValue("Pcd", "EpromSize");
            bRes &= DevTool.SetStringProperty("this", "this", "memory", "epromsize", EpromSize);

            string ExtensionInit = iniConfig.GetValue("Pcd", "ExtensionInit");
            bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensioninit", ExtensionInit);

            return bRes;
        }


        /// <summary>
        /// Only the exact string "0" selects the first pair; any other text, including "128" or an
        /// empty value, gives extension backup 64 and user program backup 896.
        /// </summary>
        public static bool SetMemory_PCD2M170_PCD2M480()
        {
            bool bRes;
            string DataMemBackupSize = iniConfig.GetValue("Pcd", "DataMemBackupSize");
            if (DataMemBackupSize == "0")
            {
                bRes = DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "0");
                bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "1024");
            }
            else
            {
                bRes = DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "64");
                bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "896");
            }

            return bRes;
        }


        /// <summary>
        /// Comparisons are exact string matches, so "256" selects the first branch but " 256" or
        /// "0256" falls to the 512 branch.
        /// </summary>
        public static bool SetMemory_PCD3M2xx0_PCD3M3230_PCD3M3330()
        {
            bool bRes;
            string CodeTextMemSize = iniConfig.GetValue("Pcd", "CodeTextMemSize");
            if (CodeTextMemSize == "256")
            {
                bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextextensionmemory", "256");
                bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "64");
                bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "256");
            }
            else
            {
                bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextextensionmemory", "512");
                // DataMemBackupSize is read only when code/text memory is not "256"; in the "256"
                // case the backup sizes are fixed.
                string DataMemBackupSize = iniConfig.GetValue("Pcd", "DataMemBackupSize");
                if (DataMemBackupSize == "0")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "0");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "512");
                }
                else if (DataMemBackupSize == "128")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "64");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "384");
                }
                else
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "128");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "256");
                }
            }
            return bRes;
        }


        /// <summary>
        /// Three families of results chosen by CodeTextMemSize: "256" gives fixed values, "512"
        /// gives two backup choices, and any other value (not only "1024") is treated as 1024 with
        /// five backup choices.
        /// </summary>
        public static bool SetMemory_PCD3M5xx0_PCD3M6xx0_PCD2M5xx0()
        {
            bool bRes;
            string CodeTextMemSize = iniConfig.GetValue("Pcd", "CodeTextMemSize");
            if (CodeTextMemSize == "256")
            {
                bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextextensionmemory", "256");
                bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "64");
                bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "256");
            }
            else if (CodeTextMemSize == "512")
            {
                bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextextensionmemory", "512");
                string DataMemBackupSize = iniConfig.GetValue("Pcd", "DataMemBackupSize");
                if (DataMemBackupSize == "0")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "0");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "512");
                }
                else
                {
                    // Every nonzero DataMemBackupSize maps to the same pair here, so "128" and
                    // "384" both give extension backup 256.
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "256");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "512");
                }
            }
            else
            {
                // Example trace: CodeTextMemSize "1024" with DataMemBackupSize "384" gives
                // extension 1024, extension backup 192 and user program backup 640.
                // DataMemBackupSize "512", or any unlisted value, gives 256 and 512.
                bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextextensionmemory", "1024");
                string DataMemBackupSize = iniConfig.GetValue("Pcd", "DataMemBackupSize");
                if (DataMemBackupSize == "0")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "0");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "1024");
                }
                else if (DataMemBackupSize == "128")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "64");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "896");
                }
                else if (DataMemBackupSize == "256")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "128");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "768");
                }
                else if (DataMemBackupSize == "384")
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "192");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "640");
                }
                else
                {
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemorybackup", "256");
                    bRes &= DevTool.SetStringProperty("this", "this", "memory", "userprogrammemorybackup", "512");
                }
            }
            return bRes;
        }


        /// <summary>
        /// Same as SetMemory_PCD1M1xx_PCD2M1xx except that no EpromSize is written.
        /// </summary>
        public static bool SetMemory_PCS()
        {
            bool bRes;
            string CodeTextMemSize = iniConfig.GetValue("Pcd", "CodeTextMemSize");
            bRes = DevTool.SetStringProperty("this", "this", "memory", "codetextmemory", CodeTextMemSize);

            string ExtenMemSize = iniConfig.GetValue("Pcd", "ExtenMemSize");
            bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensionmemory", ExtenMemSize);

            string ExtensionInit = iniConfig.GetValue("Pcd", "ExtensionInit");
            bRes &= DevTool.SetStringProperty("this", "this", "memory", "extensioninit", ExtensionInit);

            return bRes;
        }


        /// <summary>
        /// Fills socket B1 from CommsModule2 and socket B2 from CommsModule3 with the same code
        /// table: "4", "5" and "7" each select one module template. Any other code, including
        /// empty, only writes a trace line and leaves that socket unchanged.
        /// </summary>
        public static bool SetCommsModule_PCD2M480()
        {
            string sCommsModule2 = iniConfig.GetValue("Pcd", "CommsModule2");
            switch (sCommsModule2)
            {
                case "4":
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd2.commsmodule.pcd2f522");
                    break;
                case "5":
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd7.commsmodule.pcd7f750");
                    break;
                case "7":
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB1"), "pcd7.commsmodule.pcd7f650");
                    break;
                default:
                    Trace.WriteLineIf( DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Unknow communication module 2  '{0}'", sCommsModule2));
                    break;
            }

            string sCommsModule3 = iniConfig.GetValue("Pcd", "CommsModule3");
            switch (sCommsModule3)
            {
                case "4":
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd2.commsmodule.pcd2f522");
                    break;
                case "5":
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd7.commsmodule.pcd7f750");
                    break;
                case "7":
                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketB2"), "pcd7.commsmodule.pcd7f650");
                    break;
                default:
                    Trace.WriteLineIf( DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Unknow communication module 3  '{0}'", sCommsModule3));
                    break;
            }

            // The result is true in every case; unknown codes and the slot placements themselves
            // never change it.
            return true;
        }


        #region SBUS...
        /// <summary>
        /// Any value other than exactly "1" for SerialUsed or PguIsRS485 reads as false, so a
        /// missing key means unused and not RS485.
        /// </summary>
        public static SerialSBusParameters GetSerialSBUSParameters()
        {
            SerialSBusParameters sbusPgu = new SerialSBusParameters();
            sbusPgu.bSerialUsed = (iniConfig.GetValue("SbusPgu", "SerialUsed") == "1");
            sbusPgu.iPort = GetSBUSPGUPort();
            sbusPgu.bPGUIsRS485 = (iniConfig.GetValue("SbusPgu", "PguIsRS485") == "1");
            sbusPgu.timing.sBaudRate = iniConfig.GetValue("SbusPgu", "BaudRate");    // Get PGU baud rate 
            sbusPgu.timing.sMode = iniConfig.GetValue("SbusPgu", "Mode");            // Get PGU mode
            sbusPgu.timing.sTsDelay = iniConfig.GetValue("SbusPgu", "TsDelay");      // Get PGU TS-delay
            sbusPgu.timing.sTnDelay = iniConfig.GetValue("SbusPgu", "TnDelay");      // Get PGU TN-delay
            sbusPgu.timing.sTimeout = iniConfig.GetValue("SbusPgu", "Timeout");      // Get PGU timeout 
            return sbusPgu;
        }

        /// <summary>
        /// Reads the same keys in the same order as GetSerialSBUSParameters but returns them
        /// through out parameters; a key change has to be made in both.
        /// </summary>
        public static void GetSerialSBusParameters( out bool bSerialUsed,
                                                    out int iPort,
                                                    out bool bPGUIsRS485,
                                                    out string sBaudRate,
                                                    out string sMode,
                                                    out string sTsDelay,
                                                    out string sTnDelay,
                                                    out string sTimeout)
        {
            bSerialUsed = (iniConfig.GetValue("SbusPgu", "SerialUsed") == "1");
            iPort = GetSBUSPGUPort();
            bPGUIsRS485 = (iniConfig.GetValue("SbusPgu", "PguIsRS485") == "1");
            sBaudRate = iniConfig.GetValue("SbusPgu", "BaudRate");    // Get PGU baud rate 
            sMode = iniConfig.GetValue("SbusPgu", "Mode");            // Get PGU mode
            sTsDelay = iniConfig.GetValue("SbusPgu", "TsDelay");      // Get PGU TS-delay
            sTnDelay = iniConfig.GetValue("SbusPgu", "TnDelay");      // Get PGU TN-delay
            sTimeout = iniConfig.GetValue("SbusPgu", "Timeout");      // Get PGU timeout 
        }
        #endregion

        #region Modem...
        /// <summary>
        /// The usage flag, name, init and reset strings and port come from "SbusPgu", while timing
        /// comes from "SbusModem", so the modem timing is kept apart from the PGU timing.
        /// </summary>
        public static ModemParameters GetModemParameters()
        {
            ModemParameters modem = new ModemParameters();
            modem.bModemUsed = (iniConfig.GetValue("SbusPgu", "ModemUsed") == "1"); // Get if modem is in use
            modem.sModemName = iniConfig.GetValue("SbusPgu", "ModemName");             // Get modem name
            modem.sModemInit = iniConfig.GetValue("SbusPgu", "ModemInit");             // Get modem init string
            modem.sModemReset = iniConfig.GetValue("SbusPgu", "ModemReset");            // Get modem reset string
            modem.iModemPort = GetModemPort();                                      // Get S-Bus modem interface number
            modem.timing.sBaudRate = iniConfig.GetValue("SbusModem", "BaudRate");    // Get modem baud rate
            modem.timing.sMode = iniConfig.GetValue("SbusModem", "Mode");            // Get modem mode
            modem.timing.sTsDelay = iniConfig.GetValue("SbusModem", "TsDelay");      // Get modem TS-delay
            modem.timing.sTnDelay = iniConfig.GetValue("SbusModem", "TnDelay");      //  Get modem TN-delay
            modem.timing.sTimeout = iniConfig.GetValue("SbusModem", "Timeout");      // Get modem timeout
            return modem;
        }
        /// <summary>
        /// Out-parameter twin of GetModemParameters with identical sections and keys; both must
        /// stay in step.
        /// </summary>
        public static void GetModemParameters( out bool bModemUsed,
                                               out string sModemName,
                                               out string sModemInit,
                                               out string sModemReset,
                                               out int iModemPort,
                                               out string sBaudRate,
                                               out string sMode,
                                               out string sTsDelay,
                                               out string sTnDelay,
                                               out string sTimeout)
        {
            bModemUsed = (iniConfig.GetValue("SbusPgu", "ModemUsed") == "1");          // Get if modem is in use
            sModemName = iniConfig.GetValue("SbusPgu", "ModemName");                   // Get modem name
            sModemInit = iniConfig.GetValue("SbusPgu", "ModemInit");                   // Get modem init string
            sModemReset = iniConfig.GetValue("SbusPgu", "ModemReset");                 // Get modem reset string
            iModemPort = GetModemPort();                                           // Get S-Bus modem interface number
            sBaudRate = iniConfig.GetValue("SbusModem", "BaudRate");                 // Get modem baud rate
            sMode = iniConfig.GetValue("SbusModem", "Mode");                         // Get modem mode
            sTsDelay = iniConfig.GetValue("SbusModem", "TsDelay");                   // Get modem TS-delay
            sTnDelay = iniConfig.GetValue("SbusModem", "TnDelay");                   // Get modem TN-delay
            sTimeout = iniConfig.GetValue("SbusModem", "Timeout");                   // Get modem timeout
        }

        /// <summary>
        /// Always writes "enabledmodem" as "1", whatever bModemUsed holds; checking whether the
        /// modem is used is left to the caller. Timing is not written here; SetSerialTiming has to
        /// be called for the same slot, as SetSBUSPGUAndModem_PCD1M1xx does.
        /// </summary>
        public static bool SetModem(string sSlotCat, string sSlot, ModemParameters modemParameters)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "enabledmodem", "1");
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "modemname", modemParameters.sModemName);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "modeminit", modemParameters.sModemInit);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "modemreset", modemParameters.sModemReset);
            return bRes;
        }
        /// <summary>
        /// Same writes as the struct overload, taking the three modem strings directly.
        /// </summary>
        public static bool SetModem(string sSlotCat, string sSlot, string sModemName, string sModemInit, string sModemReset)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "enabledmodem", "1");
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "modemname", sModemName);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "modeminit", sModemInit);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem", "modemreset", sModemReset);
            return bRes;
        }

        /// <summary>
        /// Writes the same property names as SetModem but under the "modem2" group.
        /// </summary>
        public static bool SetModem2(string sSlotCat, string sSlot, ModemParameters modemParameters)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "enabledmodem", "1");
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemname", modemParameters.sModemName);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modeminit", modemParameters.sModemInit);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemreset", modemParameters.sModemReset);
            return bRes;
        }
        /// <summary>
        /// String-parameter form of SetModem2; same group and property names.
        /// </summary>
        public static bool SetModem2(string sSlotCat, string sSlot, string sModemName, string sModemInit, string sModemReset)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "enabledmodem", "1");
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemname", sModemName);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modeminit", sModemInit);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemreset", sModemReset);
            return bRes;
        }

        /// <summary>
        /// Uses the "modem2" group like SetModem2 but with property names ending in "2", so the two
        /// methods target different properties.
        /// </summary>
        public static bool SetModem22(string sSlotCat, string sSlot, ModemParameters modemParameters)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "enabledmodem2", "1");
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemname2", modemParameters.sModemName);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modeminit2", modemParameters.sModemInit);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemreset2", modemParameters.sModemReset);
            return bRes;
        }
        /// <summary>
        /// String-parameter form of SetModem22 with the same suffixed property names.
        /// </summary>
        public static bool SetModem22(string sSlotCat, string sSlot, string sModemName, string sModemInit, string sModemReset)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "enabledmodem2", "1");
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemname2", sModemName);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modeminit2", sModemInit);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "modem2", "modemreset2", sModemReset);
            return bRes;
        }
        #endregion

        #region Timing...
        /// <summary>
        /// Mode and baud rate pass through GetMode and GetBaudRateFromCode before being written;
        /// timeout, TS delay and TN delay are written exactly as read from the INI.
        /// </summary>
        public static bool SetSerialTiming(string sSlotCat, string sSlot, SBusTiming sbusTiming)
        {           
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "mode", GetMode(sbusTiming.sMode));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "baudrateserialsbus", GetBaudRateFromCode(sbusTiming.sBaudRate));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "timeoutserialsbus", sbusTiming.sTimeout);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "tsdelay", sbusTiming.sTsDelay);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "tndelay", sbusTiming.sTnDelay);
            return bRes;
        }

        /// <summary>
        /// Same conversions and writes as the struct overload, with each timing value passed on its
        /// own.
        /// </summary>
        public static bool SetSerialTiming(string sSlotCat, string sSlot, string sMode, string sBaudRate, string sTimeout, string sTsDelay, string sTnDelay)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "mode", GetMode(sMode));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "baudrateserialsbus", GetBaudRateFromCode(sBaudRate));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "timeoutserialsbus", sTimeout);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "tsdelay", sTsDelay);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus", "tndelay", sTnDelay);
            return bRes;
        }

        /// <summary>
        /// Not public, unlike SetSerialTiming, so it is reachable only from this class; it writes
        /// to the "timingserialsbus2" group with property names ending in "2".
        /// </summary>
        static bool SetSerialTiming2(string sSlotCat, string sSlot, SBusTiming sbusTiming)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "mode2", GetMode(sbusTiming.sMode));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "baudrateserialsbus2", GetBaudRateFromCode(sbusTiming.sBaudRate));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "timeoutserialsbus2", sbusTiming.sTimeout);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "tsdelay2", sbusTiming.sTsDelay);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "tndelay2", sbusTiming.sTnDelay);
            return bRes;
        }

        /// <summary>
        /// String-parameter form of SetSerialTiming2, with the same group, suffixed names and
        /// conversions.
        /// </summary>
        static bool SetSerialTiming2(string sSlotCat, string sSlot, string sMode, string sBaudRate, string sTimeout, string sTsDelay, string sTnDelay)
        {
            bool bRes = DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "mode2", GetMode(sMode));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "baudrateserialsbus2", GetBaudRateFromCode(sBaudRate));
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "timeoutserialsbus2", sTimeout);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "tsdelay2", sTsDelay);
            bRes &= DevTool.SetStringProperty(sSlotCat, sSlot, "timingserialsbus2", "tndelay2", sTnDelay);
            return bRes;
        }
        #endregion

        /// <summary>
        /// Handles only the PGU serial link; modem settings are not read here.
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD1M110()
        {
            //Get S-BUS/PGU parameters:
            SerialSBusParameters sbusPgu = GetSerialSBUSParameters();

            // An unused serial link counts as success and nothing is written.
            if (!sbusPgu.bSerialUsed)
            { 
                return true;
            }

            bool bRes;
            // Port 0 maps to the onboard RS232 interface and port 1 to the onboard RS485
            // interface. Any other number is traced and reported as failure, with nothing written.
            switch (sbusPgu.iPort)
            {
                case 0:
                    // Set onboard.comms.rs232.serialsbus
                    bRes = DevTool.SetStringProperty("onboardcomms", "rs232", "serialsbus", "enabledserialsbus", "1");
                    bRes &= SetSerialTiming("onboardcomms", "rs232", sbusPgu.timing);
                    break;
                case 1:
                    // Set onboardcomms.rs485.serialsbus
                    bRes = DevTool.SetStringProperty("onboardcomms", "rs485", "serialsbus", "enabledserialsbus", "1");
                    bRes &= SetSerialTiming("onboardcomms", "rs485", sbusPgu.timing);
                   break;
                default:
                    Trace.WriteLineIf( DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", sbusPgu.iPort.ToString()));
                    bRes = false;
                    break;
            }
            return bRes;
        }

        #region SetSBUSPGUAndModem_PCD1M1xx...
        /// <summary>
        /// Unlike the PCD1M110 variant, this also handles a modem, which can only sit on port 1
        /// (socketA).
        /// </summary>
        public static bool SetSBUSPGUAndModem_PCD1M1xx()
        {
            //Get S-BUS/PGU and modem parameters:
            SerialSBusParameters sbusPgu = GetSerialSBUSParameters();
            ModemParameters modem = GetModemParameters();

            // Returns success without writing only when both the serial link and the modem are
            // unused. If only the modem is used, the switch still runs on the PGU port.
            if (!sbusPgu.bSerialUsed && !modem.bModemUsed)
            { 
                return true;
            }

            // Starts at true because the modem path below combines its results with &= and never
            // assigns bRes first.
            bool bRes = true;
            switch (sbusPgu.iPort)
            {
                // Port 0 configures the RS232 S-Bus only; modem settings are ignored on this path
                // even when a modem is in use.
                case 0:
                    // Set onboard.comms.rs232.serialsbus
                    bRes = DevTool.SetStringProperty("onboardcomms", "rs232", "serialsbus", "enabledserialsbus", "1");
                    bRes &= SetSerialTiming("onboardcomms", "rs232", sbusPgu.timing);
                    break;
                case 1:
                    // Set onboardcomms.socketA.serialsbus
                    if (modem.bModemUsed)
                    {
                        // 'Modem' test 
                        if ( modem.iModemPort == 1)
                        {
                            // Name prefix picks the hardware. For a name starting with "T8",
                            // socketA gets the modem interface and slot2 a modem card; "T81…" (for
                            // example "T814") gives pcd2t814, while any other "T8…" name such as
                            // "T851" or "T82" gives pcd2t851. Names without "T8" put pcd7f120 in
                            // socketA and leave slot2 untouched.
                            if (modem.sModemName.StartsWith("T8"))
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd2.commsmodule.modeminterface");
                                if (modem.sModemName.StartsWith("T81"))
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2t814");
                                    // Both card choices use base address 32; this is the only
                                    // property written for slot2.
                                    bRes &= DevTool.SetStringProperty("onboardslots", "slot2", "general", "baseaddress", "32");
                                }
                                else
                                {
                                    objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardslots", "slot2"), "pcd2.commsmodule.pcd2t851");
                                    bRes &= DevTool.SetStringProperty("onboardslots", "slot2", "general", "baseaddress", "32");
                                }
                            }
                            else
                            {
                                objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f120");
                            }
                            // Modem settings and the modem timing from "SbusModem" are both
                            // written to socketA; the PGU timing in sbusPgu.timing is not used on
                            // this path.
                            bRes &= SetModem("onboardcomms", "socketA", modem);
                            bRes &= SetSerialTiming("onboardcomms", "socketA", modem.timing);
                        }
                        else
                        {
                            // The modem has to be on interface 1 to share socketA; any other modem
                            // port is traced and returns false without writing.
                            System.Diagnostics.Trace.WriteLineIf( DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid Modem port number '{0}'", modem.iModemPort.ToString()));
                            bRes = false;
                        }
                    }
                    else
                    {
                        // With no modem, socketA gets the pcd7f110 module and S-Bus over it with
                        // the PGU timing. bRes is reassigned here, so only these two writes decide
                        // the result.
                        objectManager.SetObjectInSlotNode(DevTool.GetSlotObject("onboardcomms", "socketA"), "pcd7.commsmodule.pcd7f110");
                        bRes  = DevTool.SetStringProperty("onboardcomms", "socketA", "serialsbus", "enabledserialsbus", "1");
                        bRes &= SetSerialTiming("onboardcomms", "socketA", sbusPgu.timing);
                    }
                    break;
                default:
                    // Ports other than 0 and 1 are traced and reported as failure, whether or not
                    // a modem is configured.
                    System.Diagnostics.Trace.WriteLineIf( DCC_Global.ConfConvSwitch.TraceInfo, string.Format("Info : Invalid S-Bus port number '{0}'", sbusPgu.iPort.ToString()));
                    bRes = false;
                    break;
            }
            // The result depends only on the property writes; the SetObjectInSlotNode calls never
            // feed into bRes.
            return bRes;
        }
        #endregion
    }
}
