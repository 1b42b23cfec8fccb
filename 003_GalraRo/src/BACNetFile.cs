/*
 * Reads and writes the bracket-sectioned text format that describes a PCD3Config: Import fills the
 * configuration from a file, Export writes it back, and ExportPreset, GetPresetDevice and
 * GetPresetObject handle single-section preset templates. Every line passes through ParseCommand,
 * which strips comments with DeleteComments and splits the line into name, value and optional
 * flags; ParseHeader turns bracketed lines into their words. Import keeps a section state for the
 * data-link parts and hands device and object sections to ReadDevice or ReadObject. Those readers
 * consume lines up to the next header and return that header through the nextline ref, so the main
 * loop can process it without reading it again. Flag strings are decoded by SetPropFlags or
 * SetClPropFlags and rebuilt by BuildPropFlagsString, and problems that don't stop a read are
 * collected in sError.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace GalraRo
{
    /// <summary>
    /// Provides the Import, Export and Preset Methods for a .BNT File
    /// </summary>
    public class BACNetFile
    {
        /// <summary>
        /// The configuration that every import, export and preset call reads from or writes into;
        /// when it is null, each public entry point returns false or null without touching the
        /// file.
        /// </summary>
        private PCD3Config pcd3Config;
        /// <summary>
        /// Non-fatal messages from all reads are appended here and never cleared in this class, so
        /// one instance used for several imports keeps the older messages.
        /// </summary>
        public ArrayList sError = new ArrayList();

        /// <summary>
        /// Written as mayor-version and minor-version by Export; CheckVersion compares only the
        /// mayor value with the file's value.
        /// </summary>
        public static string actual_mayor_version = "3";
        public static string actual_minor_version = "0";

        // Imports and Exports File Headers

        #region IsHeader Test

        public static bool IsHeader(string sCmd)
        {
            sCmd.Trim();

            // Only the first character decides, so "[fd]" is a header and "fd = 1" is not.
            if (sCmd[0] == '[')
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region getHeader Object

        /// <summary>
        /// Splits a header line into up to three words: brackets are removed, tabs and dots become
        /// spaces, and the rest is split on spaces. For example "[4.X 9]" becomes "4 X 9" and then
        /// {"4","X","9"}, "[data_link 1]" becomes {"data_link","1"}, and "[header]" becomes
        /// {"header"}; a line that isn't a header returns null.
        /// </summary>
        public static string[] ParseHeader(string sCmd)
        {
            if (IsHeader(sCmd) == false)
            {
                return null;
            }

            sCmd = sCmd.Replace("[", "");
            sCmd = sCmd.Replace("]", "");
            sCmd = sCmd.Replace("\t", " ");
            sCmd = sCmd.Replace(".", " ");

            sCmd = sCmd.Trim();

            char[] delimiter = new char[] { ' ' };
            // The limit of three keeps any further words joined in the last element, so no header
            // yields more than three parts.
            String[] split = sCmd.Split(delimiter, 3);

            for (int i = 0; i < split.GetLength(0); i++)
            {
                split[i] = split[i].Trim();
            }

            return split;
        }

        /// <summary>
        /// Defines the Filetype of the Part inside the File
        /// </summary>
        public enum EnumHeader : int
        {
            /// <summary>
            /// Section states that Import switches on for each data line; FD, BBMD and
            /// BBMD_Addr_Count are reached only inside an IP data link, and BBMD_Addr_Count is
            /// entered from a cnt_bbmd line rather than from a header.
            /// </summary>
            none, Device, Object, DataLink, IP, FD, BBMD, PTP, Virtual, BBMD_Addr_Count, Header
        }

        #endregion

        // Process main Import

        #region Import

        public BACNetFile(PCD3Config conf)
        {
            pcd3Config = conf;
        }

        /// <summary>
        /// Returns false when there is no configuration, when the file can't be opened or read, or
        /// when processing any line throws; in that last case the changes made by earlier lines
        /// stay in the configuration. Otherwise it returns the result of CheckVersion, which is
        /// always true, or true directly when the version check is skipped.
        /// </summary>
        public bool Import(IWin32Window owner, string sPathName, bool bIgnoreVersion)
        {
            if (pcd3Config == null)
            {
                return false;
            }

            // The state starts at none, so any data line before the first header ends in the final
            // branch and is logged as not understood.
            EnumHeader eFileType = EnumHeader.none;
            // These stay empty when the file has no [header] section or no version keys, and
            // CheckVersion then shows no warning.
            string sActMayorVersion = "";
            string sActMinorVersion = "";

            try
            {
				// Export writes with the same Windows-1252 code page, so non-ASCII characters in
				// names keep their values across a round trip.
				using (StreamReader sr = new StreamReader(sPathName, Encoding.GetEncoding(1252)))
                {
                    string cmdLine = "";
                    PCD3Device actDevice = null;
                    PCD3Object actObject = null;
                    // The data link is replaced with a fresh one before reading, so IP and PTP
                    // settings from an earlier import never mix with the file's values; devices
                    // are instead merged into the existing configuration through AddDevice and
                    // GetClientDevice.
                    pcd3Config.pcd3Datalink = new PCD3Datalink();
                    // Holds the entry built from the latest addr_ line until the following mask_
                    // line completes it and adds it to the BBMD list.
                    BACnet_BBMD_ListFormat actBbmdAddress = null;
                    // Set when a device or object reader stops at a header it has already taken
                    // from the stream; the loop then processes that header from cmdLine instead of
                    // reading a new line.
                    bool noReadLine = false;

                    // The short-circuit matters: with noReadLine true, ReadLine isn't called and
                    // the header handed back by ReadDevice or ReadObject becomes the current line.
                    while (noReadLine || ((cmdLine = sr.ReadLine()) != null))
                    {
                        noReadLine = false;
                        try
                        {
                            // parse read line
                            string[] sCmd = ParseCommand(cmdLine);

                            // Blank lines and lines that hold only a comment come back as null.
                            if (sCmd == null) { continue; }

                            string[] sHead = ParseHeader(sCmd[0]);
                            if (sHead != null) // found Header
                            {
                                // Section names are compared in lower case as written. The named
                                // sections are tested before the length-based dispatch because
                                // "[data_link 1]" splits into two words and would otherwise be
                                // taken for a server object header.
                                if (sHead[0] == "header")
                                {
                                    eFileType = EnumHeader.Header;
                                    continue;
                                }

                                // test for specials Headers
                                if (sHead[0] == "data_link")
                                {
                                    eFileType = EnumHeader.DataLink;
                                    continue;
                                }

                                if (sHead[0] == "fd")
                                {
                                    eFileType = EnumHeader.FD;
                                    // The operating mode set here (1 after [fd], 2 after [bbmd])
                                    // is what ExportDataLink later uses to decide which of the two
                                    // sections it writes.
                                    pcd3Config.pcd3Datalink.ip.nOPMode = 1;
                                    continue;
                                }

                                if (sHead[0] == "bbmd")
                                {
                                    eFileType = EnumHeader.BBMD;
                                    pcd3Config.pcd3Datalink.ip.nOPMode = 2;
                                    continue;
                                }

                                #region Device-OBJECT Headers

                                else if (sHead.GetLength(0) == 2 || sHead.GetLength(0) == 3) // OBJ or DEV Header
                                {
                                    // A two-word header whose first word equals the server device
                                    // shortcut, for example "[D 1]" with shortcut "D", opens the
                                    // server device section, and the second word becomes its
                                    // instance number.
                                    if (sHead.GetLength(0) == 2 && sHead[0] == pcd3Config.DefaultServerDevice.sShortcut)
                                    {
                                        // internal Device Header
                                        string nextline = null;
                                        // ReadDevice reads all property lines of the section. A
                                        // non-numeric instance makes Int32.Parse throw, and the
                                        // catch below then ends the whole import with false.
                                        actDevice = ReadDevice(sr, ref nextline, Int32.Parse(sHead[1]), true);
                                        pcd3Config.AddDevice(actDevice);
                                        // A null nextline means ReadDevice reached the end of the
                                        // file, so there is nothing left for the main loop to read
                                        // and it stops.
                                        if (nextline != null)
                                        {
                                            noReadLine = true;
                                            cmdLine = nextline;
                                            continue;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else if (sHead.GetLength(0) == 2) // internal Object Header
                                    {
                                        // Any other two-word header is an object of the server
                                        // device, with the first word as the object type shortcut
                                        // and the second as its number; without a server device
                                        // the object is logged and its lines are then read as data
                                        // in the current state.
                                        actDevice = pcd3Config.GetServerDevice();

                                        if (actDevice == null)
                                        {
                                            sError.Add("Object has no Device: " + cmdLine);
                                            continue;
                                        }

                                        // The template supplies the property list, shortcut and
                                        // type that ReadObject starts from before applying the
                                        // file's values.
                                        PCD3Object templObj = pcd3Config.GetDefObjFromShortcut(sHead[0]);
                                        if (templObj == null)
                                        {
                                            sError.Add("can't find Objecttype [Server]: " + sHead[0]);
                                            continue;
                                        }

                                        string nextline = null;
                                        // The new object combines the template's own properties
                                        // with the device's global object property list, and the
                                        // file's key lines then overwrite values in either set.
                                        actObject = ReadObject(sr
                                            , ref nextline
                                            , templObj.PropList
                                            , actDevice.GblObjPropList
                                            , templObj.sShortcut
                                            , templObj.sType
                                            , "Object: " + sHead[1]
                                            , Int32.Parse(sHead[1]));
                                        if (actObject != null)
                                        {
                                            actObject.ShowPresentGroups();
                                            actDevice.AddObject(actObject);
                                        }

                                        if (nextline != null)
                                        {
                                            noReadLine = true;
                                            cmdLine = nextline;
                                            continue;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else if (sHead.GetLength(0) == 3) // extern Header
                                    {
                                        // A three-word header comes from "[n.shortcut id]" after
                                        // the dot becomes a space; the first number selects the
                                        // client device, and the lookup may return null if that
                                        // device doesn't exist yet.
                                        actDevice = pcd3Config.GetClientDevice(Int32.Parse(sHead[0]));
                                        // When the middle word is the client device shortcut, the
                                        // section describes the client device itself; any other
                                        // middle word is an object type of that client.
                                        if (sHead[1] == pcd3Config.DefaultClientDevice.sShortcut)
                                        {
                                            // extern Device Header
                                            string nextline = null;
                                            // The device instance comes from the first word, so
                                            // the third word of a client device header isn't used;
                                            // Export writes the same number in both places.
                                            PCD3Device extDevice = ReadDevice(sr, ref nextline, Int32.Parse(sHead[0]), false);

                                            // read from device table
                                            if (extDevice != null)
                                            {
                                                // When the client device already exists, its
                                                // property list is emptied and refilled through
                                                // CloneProp from the newly read device, so the
                                                // existing device object stays in the configuration.
                                                if (actDevice != null)
                                                {
                                                    // device already exists
                                                    actDevice.PropList.Clear();

                                                    // insert properties from template
                                                    foreach (PCD3Property prop in extDevice.PropList)
                                                    {
                                                        actDevice.PropList.Add(prop.CloneProp());
                                                    }
                                                }
                                                else // device doesn't exists
                                                {
                                                    // A client device that isn't known yet is added as
                                                    // read.
                                                    pcd3Config.AddDevice(extDevice);
                                                }
                                            }
                                            else
                                            {
                                                sError.Add("Clientdevice header was found, but I could not read the device: " + cmdLine);
                                            }

                                            if (nextline != null)
                                            {
                                                noReadLine = true;
                                                cmdLine = nextline;
                                                continue;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        else // extern Object Header
                                        {
                                            if (actDevice == null)
                                            {
                                                // An object header for a client number that has no
                                                // device yet creates a default client device with
                                                // that number, so the object always has a device to
                                                // join.
                                                actDevice = new PCD3Device();
                                                actDevice.Init(pcd3Config.DefaultClientDevice, Int32.Parse(sHead[0]), false);
                                                pcd3Config.AddDevice(actDevice);
                                            }
                                            // Client object templates are keyed as
                                            // "<type>_<suffix>", with sClientObjShortcut as the
                                            // suffix; a middle word "X" with suffix "c" looks up
                                            // "X_c".
                                            PCD3Object templObj = pcd3Config.GetDefClObjFromShortcut(sHead[1] + "_" + pcd3Config.sClientObjShortcut);
                                            if (templObj == null)
                                            {
                                                sError.Add("can't find Objecttype [Client]: " + sHead[1]);
                                                continue;
                                            }

                                            // read from object table
                                            string nextline = null;
                                            // The object number of a client object is the third
                                            // header word, while its device number is the first.
                                            actObject = ReadObject(sr
                                                , ref nextline
                                                , templObj.PropList
                                                , actDevice.GblObjPropList
                                                , templObj.sShortcut
                                                , templObj.sType
                                                , "Object: " + sHead[1]
                                                , Int32.Parse(sHead[2]));
                                            if (actObject != null)
                                            {
                                                actObject.ShowPresentGroups();
                                                actDevice.AddObject(actObject);
                                            }
                                            else
                                            {
                                                sError.Add("Clientobject header was found, but I could not read the object: " + cmdLine);
                                            }

                                            if (nextline != null)
                                            {
                                                noReadLine = true;
                                                cmdLine = nextline;
                                                continue;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sError.Add("unknown Objecttype: " + sCmd[0]);
                                        continue;
                                    }
                                }

                                #endregion

                                else
                                {
                                    // Reached only by one-word headers other than the four named
                                    // sections.
                                    sError.Add("a Header is found but i don't understand them: " + sHead[0]);
                                    continue;
                                }
                            }
                            else // Data found
                            {
                                // The key is lower-cased but the value keeps its case. A data line
                                // with no '=' has only one part, so reading sCmd[1] throws and the
                                // catch below ends the import with false.
                                string sName = sCmd[0].ToLower();
                                string sData = sCmd[1];

                                // In the header section only the two version keys are used; name,
                                // date and modification-index are read and dropped without a
                                // message.
                                if (eFileType == EnumHeader.Header)
                                {
                                    #region Header

                                    if (sName == "mayor-version")
                                    {
                                        sActMayorVersion = sData;
                                    }
                                    else if (sName == "minor-version")
                                    {
                                        sActMinorVersion = sData;
                                    }
                                    #endregion
                                }
                                else if (eFileType == EnumHeader.DataLink)
                                {
                                    #region DataLink

                                    // Inside a data link only the type line matters: it moves the
                                    // state to IP or PTP and enables that link, so the lines after
                                    // it are read as that link's settings, and keys such as
                                    // port_id that come before it are ignored.
                                    if ((sCmd.GetLength(0) == 2))
                                    {
                                        if ((sName == "type") && (sData == "ip"))
                                        {
                                            eFileType = EnumHeader.IP;
                                            pcd3Config.pcd3Datalink.ip.bEnable = true;
                                        }
                                        else if ((sName == "type") && (sData == "ptp"))
                                        {
                                            eFileType = EnumHeader.PTP;
                                            pcd3Config.pcd3Datalink.ptp.bEnable = true;
                                        }
                                    }

                                    #endregion
                                }
                                else if (eFileType == EnumHeader.IP)
                                {
                                    #region IP

                                    // Unknown keys are logged and reading continues, while a
                                    // non-numeric number makes Int32.Parse throw and aborts the
                                    // import.
                                    if (sCmd.GetLength(0) == 2)
                                    {
                                        if (sName == "net_number")
                                        {
                                            pcd3Config.pcd3Datalink.ip.nNetworkNo = Int32.Parse(sData);
                                        }
                                        else if (sName == "udp_port")
                                        {
                                            pcd3Config.pcd3Datalink.ip.nUDPPort = Int32.Parse(sData);
                                        }
                                        else if (sName == "auto_connect")
                                        {
                                            // auto_connect is kept as trimmed text and written
                                            // back unchanged by ExportDataLink.
                                            pcd3Config.pcd3Datalink.ip.strEnableAutoCon = sData.Trim();
                                        }
                                        else
                                        {
                                            sError.Add("don't understand Data in Header [IP Datalink]: " + cmdLine);
                                        }
                                    }

                                    #endregion
                                }
                                else if (eFileType == EnumHeader.FD)
                                {
                                    #region FD

                                    if (sCmd.GetLength(0) == 2)
                                    {
                                        if (sName == "addr")
                                        {
                                            // ParseAddr removes comments, splits at the first ':'
                                            // and converts a hex port to decimal text, so the
                                            // Int32.Parse below always receives a decimal string.
                                            string[] fdAddr = ParseAddr(sData);

                                            if (fdAddr == null)
                                            {
                                                sError.Add("not a valid Address [FD]: " + cmdLine);
                                                continue;
                                            }

                                            // When the address has no port, only the host is
                                            // replaced and the existing port is kept.
                                            if (fdAddr.GetLength(0) >= 2)
                                            {
                                                pcd3Config.pcd3Datalink.ip.fd.sAddr = fdAddr[0];
                                                pcd3Config.pcd3Datalink.ip.fd.nPort = Int32.Parse(fdAddr[1]);
                                            }
                                            else
                                            {
                                                pcd3Config.pcd3Datalink.ip.fd.sAddr = fdAddr[0];
                                            }
                                        }
                                        else
                                        {
                                            sError.Add("don't understand Data in Header [FD]: " + cmdLine);
                                        }
                                    }

                                    #endregion
                                }
                                else if (eFileType == EnumHeader.BBMD)
                                {
                                    #region BBMD

                                    if (sCmd.GetLength(0) == 2)
                                    {
                                        if (sName == "twohop")
                                        {
                                            // The first character decides, so "YES", "ja" and "1"
                                            // set two-hop, and any other value clears it.
                                            sData = sData.ToLower();
                                            if (sData == null)
                                            {
                                                sError.Add("twohop is not defined: " + cmdLine);
                                                continue;
                                            }

                                            if ((sData[0] == 'y') || (sData[0] == 'j') || (sData[0] == '1'))
                                            {
                                                pcd3Config.pcd3Datalink.ip.bbmd.bTwoHop = true;
                                            }
                                            else
                                            {
                                                pcd3Config.pcd3Datalink.ip.bbmd.bTwoHop = false;
                                            }
                                        }
                                        else if (sName == "cnt_bbmd")
                                        {
                                            // The value of cnt_bbmd isn't used as a count. The
                                            // line only switches the state so that the addr_ and
                                            // mask_ lines that follow are read, and the state
                                            // doesn't go back to BBMD afterwards.
                                            eFileType = EnumHeader.BBMD_Addr_Count;
                                        }
                                        else
                                        {
                                            sError.Add("don't understand Data in Header [BBMD]: " + cmdLine);
                                        }
                                    }

                                    #endregion
                                }
                                else if (eFileType == EnumHeader.BBMD_Addr_Count)
                                {
                                    #region BBMD Counter

                                    if (sCmd.GetLength(0) == 2)
                                    {
                                        if (sName.StartsWith("addr_") == true)
                                        {
                                            string[] Addr = ParseAddr(sData);
                                            if (Addr == null)
                                            {
                                                sError.Add("not a valid Address [BBMD_Addr_]: " + cmdLine);
                                                continue;
                                            }

                                            actBbmdAddress = new BACnet_BBMD_ListFormat();
                                            if (Addr.GetLength(0) >= 2)
                                            {
                                                actBbmdAddress.nPort = Int32.Parse(Addr[1]);
                                                actBbmdAddress.sAddr = Addr[0];
                                            }
                                            else
                                            {
                                                actBbmdAddress.sAddr = Addr[0];
                                            }
                                        }
                                        else if (sName.StartsWith("mask_") == true)
                                        {
                                            if (actBbmdAddress == null)
                                            {
                                                sError.Add("mask without addr [BBMD_Addr_]: " + cmdLine);
                                                continue;
                                            }

                                            actBbmdAddress.sMask = sData;
                                            // An entry is added to the list only when its mask_
                                            // line arrives, so an addr_ line without a following
                                            // mask_ line adds nothing.
                                            pcd3Config.pcd3Datalink.ip.bbmd.alAddr.Add(actBbmdAddress);
                                        }
                                    }

                                    #endregion
                                }
                                else if (eFileType == EnumHeader.PTP)
                                {
                                    #region PTP

                                    // Each recognised key sets one field; number fields go through
                                    // Int32.Parse, and a value that doesn't parse aborts the
                                    // import.
                                    if (sCmd.GetLength(0) == 2)
                                    {
                                        if (sName == "net_number")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.nNetworkNo = Int32.Parse(sData);
                                        }
                                        else if (sName == "device")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.nLanverexPort = Int32.Parse(sData);
                                        }
                                        else if (sName == "baudrate")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.nBaudRate = Int32.Parse(sData);
                                        }
                                        else if (sName == "databits")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.nDataBits = Int32.Parse(sData);
                                        }
                                        else if (sName == "stopbits")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.nStopBits = Int32.Parse(sData);
                                        }
                                        else if (sName == "parity")
                                        {
                                            // Char.Parse needs exactly one character, so "N" works
                                            // while "NO" or an empty value throws and ends the
                                            // import.
                                            pcd3Config.pcd3Datalink.ptp.port.cParity = Char.Parse(sData);
                                        }
                                        else if (sName == "handshake")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.cHandshake = Char.Parse(sData);
                                        }
                                        else if (sName == "connection")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.nConType = Int32.Parse(sData);
                                        }
                                        else if (sName == "mdm_init")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.port.sModemInit = sData;
                                        }
                                        else if (sName == "auto_connect")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.sAutoCon = sData;
                                        }
                                        else if (sName == "idle_timeout")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.nIdleTimeOut = Int32.Parse(sData);
                                        }
                                        else if (sName == "connect_timeout")
                                        {
                                            pcd3Config.pcd3Datalink.ptp.nConTimeOut = Int32.Parse(sData);
                                        }
                                        else if (sName.StartsWith("in_passwd") == true)
                                        {
                                            // Any key that starts with in_passwd is taken
                                            // (in_passwd1, in_passwd2, ...), so list order follows
                                            // file order. A comma or semicolon both split the
                                            // value, and the limit of two keeps later separators
                                            // inside the identification, for example "abc;id,x"
                                            // gives {"abc","id,x"}.
                                            char[] delimiter = new char[] { ',', ';' };
                                            string[] sValues = sData.Split(delimiter, 2);

                                            for (int i = 0; i < sValues.GetLength(0); i++)
                                            {
                                                sValues[i] = sValues[i].Replace("\t", " ");
                                                sValues[i] = sValues[i].Trim();
                                            }

                                            // A value like "pwd,ident" splits into two parts and
                                            // keeps the password and the identification; a single
                                            // value adds an empty password entry.
                                            if (sValues.GetLength(0) == 2)
                                            {
                                                BACnet_PTP_ListPwd pwd = new BACnet_PTP_ListPwd();
                                                pwd.sPassword = sValues[0];
                                                pwd.sIdentification = sValues[1];
                                                pcd3Config.pcd3Datalink.ptp.alPwd.Add(pwd);
                                            }
                                            else if (sValues.GetLength(0) == 1)
                                            {
                                                BACnet_PTP_ListPwd pwd = new BACnet_PTP_ListPwd();
                                                pcd3Config.pcd3Datalink.ptp.alPwd.Add(pwd);
                                            }
                                        }
                                        else if (sName.StartsWith("remote_net") == true)
                                        {
                                            // A value of the form "net,remote;password" splits on
                                            // either separator into at most three parts, for
                                            // example "5,123;pw" gives {"5","123","pw"}; a third
                                            // part keeps any further separators.
                                            char[] delimiter = new char[] { ',', ';' };
                                            string[] sValues = sData.Split(delimiter, 3);

                                            for (int i = 0; i < sValues.GetLength(0); i++)
                                            {
                                                sValues[i] = sValues[i].Replace("\t", " ");
                                                sValues[i] = sValues[i].Trim();
                                            }

                                            if (sValues.GetLength(0) == 3)
                                            {
                                                BACnet_PTP_ListRemote remote = new BACnet_PTP_ListRemote();

                                                remote.nBACnetNo = Int32.Parse(sValues[0]);
                                                remote.sRemoteNo = sValues[1];
                                                remote.sPassword = sValues[2];

                                                pcd3Config.pcd3Datalink.ptp.alRemote.Add(remote);
                                            }
                                            else if (sValues.GetLength(0) == 2)
                                            {
                                                // With only two parts the password field isn't
                                                // assigned and keeps whatever BACnet_PTP_ListRemote
                                                // sets by default.
                                                BACnet_PTP_ListRemote remote = new BACnet_PTP_ListRemote();

                                                remote.nBACnetNo = Int32.Parse(sValues[0]);
                                                remote.sRemoteNo = sValues[1];

                                                pcd3Config.pcd3Datalink.ptp.alRemote.Add(remote);
                                            }
                                        }
                                        else
                                        {
                                            sError.Add("don't understand Data in Header [PTP Datalink]: " + cmdLine);
                                        }
                                    }

                                    #endregion
                                }
                                else if ((eFileType == EnumHeader.Object) || (eFileType == EnumHeader.Device))
                                {
                                    // For these states the line only triggers an error when no
                                    // device or object is current; property values themselves are
                                    // applied inside ReadDevice and ReadObject, not here.
                                    if (sCmd.GetLength(0) >= 2)
                                    {
                                        if ((actObject == null) && (actDevice == null))
                                        {
                                            sError.Add("no Object or Device is defined but Properties are found: " + cmdLine);
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // Used for data in any state without its own branch, such as
                                    // lines before the first header while the state is still none.
                                    sError.Add("Data is found but i don't understand them: " + cmdLine);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception while handling one line stops the whole import. The
                            // message is logged with the offending line, a format error dialog is
                            // shown, and the method returns false, leaving everything read so far
                            // in the configuration.
                            sError.Add("Exception caught at: " + cmdLine + "Exception: " + e.Message);
                            MessageBox.Show(owner,
                                pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_BNT_FILE_FORMAT),
                                pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception that escapes the per-line handler, including a failure to open
                // the file, is reported with the file-in-use text whatever its actual cause.
                e.ToString();
                string sMessage = string.Format(
                    pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE), sPathName);
                sMessage += pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_FILE_IN_USE_NO_IMPORT);
                MessageBox.Show(owner,
                    sMessage,
                    pcd3Config.Texts.GetText(TextCtrl.TextId.ERR_IO_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            // The version is checked only after the whole file has been read without an aborting
            // error.
            if (!bIgnoreVersion)
            {
                return CheckVersion(owner, sActMayorVersion, sActMinorVersion);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// alert the user about incompatible header
        /// </summary>
        /// <param name="mayor">mayor version of file</param>
        /// <param name="minor">minor version of file</param>
        /// <returns>always true</returns>
        private bool CheckVersion(IWin32Window owner, string mayor, string minor)
        {
            // A warning appears only when the file declared a mayor-version that differs from the
            // current one. For "2" it shows the generic text plus the note for version 2; for "1"
            // it adds the notes for versions 1 and 2 in that order; any other value adds the
            // unknown-version text. Import is never refused because of the version.
            if ((mayor != "") && (mayor != actual_mayor_version))
            {
                string strMsg = "";
                strMsg += String.Format(pcd3Config.Texts[TextCtrl.TextId.BNT_DEPRECATED_KNOWN],
                    mayor, actual_mayor_version);

                switch (mayor)
                {
                    case "2":
                        strMsg += MessageVersion2to3();
                        break;

                    case "1":
                        strMsg += MessageVersion1to2();
                        strMsg += MessageVersion2to3();
                        break;

                    default:
                        strMsg += pcd3Config.Texts[TextCtrl.TextId.BNT_DEPRECATED_UNKNOWN];
                        break;
                }

                MessageBox.Show(owner, strMsg,
                    pcd3Config.Texts[TextCtrl.TextId.WARNING_HEAD]);
            }
            return true;
        }

        /// <summary>
        /// Both helpers return one localized note from pcd3Config.Texts, and CheckVersion joins
        /// them into the chain of changes from the file's version up to the current one.
        /// </summary>
        private string MessageVersion1to2()
        {
            string strMsg = pcd3Config.Texts[TextCtrl.TextId.BNT_DEPRECATED_V1];
            return strMsg;
        }

        private string MessageVersion2to3()
        {
            string strMsg = pcd3Config.Texts[TextCtrl.TextId.BNT_DEPRECATED_V2];
            return strMsg;
        }


        #region Read Device Properties

        /// <summary>
        /// Starts from the default server or client device, then applies every key line until the
        /// next header, which it stores in nextline, or until the end of the file, which leaves
        /// nextline untouched. Keys are matched exactly as written, without the lower-casing Import
        /// applies to data-link keys. An unknown key is logged and skipped.
        /// </summary>
        public PCD3Device ReadDevice(StreamReader sr, ref string nextline, int iInst, bool bServer)
        {
            PCD3Device rdDevice = new PCD3Device();
            if (bServer)
            {
                rdDevice.Init(pcd3Config.DefaultServerDevice, iInst, bServer);
            }
            else
            {
                rdDevice.Init(pcd3Config.DefaultClientDevice, iInst, bServer);
            }

            string cmdLine = null;
            while ((cmdLine = sr.ReadLine()) != null)
            {
                try
                {
                    string[] sCmd = ParseCommand(cmdLine);

                    if (sCmd == null) { continue; }

                    if (IsHeader(sCmd[0]) == true)
                    {
                        // The header has already been read from the stream, so it must be handed
                        // back; otherwise the caller would skip the section it opens.
                        nextline = (string)cmdLine.Clone();
                        return rdDevice;
                    }

                    if (sCmd.GetLength(0) >= 2)
                    {
                        // Either name key sets the device name, whether the device is a server or
                        // a client device.
                        if ((sCmd[0] == "object-name") || (sCmd[0] == "clobject-name"))
                        {
                            rdDevice.UpdateIdent(-1, sCmd[1]);
                        }
                        else
                        {
                            PCD3Property prop = rdDevice.GetProperty(sCmd[0]);
                            if (prop == null)
                            {
                                sError.Add("Property is not found in Device: " + sCmd[0]);
                                continue;
                            }

                            // The value is stored as the text from the file; a third part holds
                            // the flags, which are decoded as server or client flags depending on
                            // bServer.
                            prop.oValue = sCmd[1];

                            if (sCmd.GetLength(0) == 3)
                            {
                                if (bServer) { SetPropFlags(prop, sCmd[2]); }
                                else { SetClPropFlags(prop, sCmd[2]); }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return rdDevice;
        }

        #endregion

        #region Read Object Properties

        /// <summary>
        /// Builds an object from the given template and global lists, then applies key lines until
        /// the next header (returned through nextline) or the end of the file. An object is treated
        /// as a client object when its shortcut ends in "_" plus sClientObjShortcut: only then does
        /// clobject-name set its name, while object-name does so only for other objects. The name
        /// key that doesn't match is looked up as an ordinary property.
        /// </summary>
        public PCD3Object ReadObject(StreamReader sr
            , ref string nextline
            , ArrayList PropList
            , ArrayList GblPropList
            , string sShortcut
            , string sType
            , string sName
            , int nID)
        {
            PCD3Object rdObject = new PCD3Object();
            rdObject.Init(PropList, GblPropList, sShortcut, sType, sName, nID);

            string cmdLine = null;
            while ((cmdLine = sr.ReadLine()) != null)
            {
                try
                {
                    string[] sCmd = ParseCommand(cmdLine);

                    if (sCmd == null) { continue; }

                    if (IsHeader(sCmd[0]) == true)
                    {
                        nextline = (string)cmdLine.Clone();
                        return rdObject;
                    }

                    if (sCmd.GetLength(0) >= 2)
                    {
                        if ((!sShortcut.EndsWith("_" + pcd3Config.sClientObjShortcut)) &&
                            (sCmd[0] == "object-name"))
                        {
                            rdObject.UpdateIdent(-1, sCmd[1]);
                        }
                        else if ((sShortcut.EndsWith("_" + pcd3Config.sClientObjShortcut)) &&
                            (sCmd[0] == "clobject-name"))
                        {
                            rdObject.UpdateIdent(-1, sCmd[1]);
                        }
                        else
                        {
                            PCD3Property prop = rdObject.GetProperty(sCmd[0]);
                            if (prop == null)
                            {
                                sError.Add("Property is not found in Object: " +
                                    rdObject.sShortcut + " " +
                                    rdObject.nID + "|" + 
                                    sCmd[0]);
                                continue;
                            }

                            prop.oValue = sCmd[1];

                            if (sCmd.GetLength(0) == 3)
                            {
                                // For flags, any underscore in the shortcut selects client flag
                                // decoding, a broader test than the suffix check used for the name
                                // keys above.
                                if (sShortcut.IndexOf("_") > -1)
                                {
                                    SetClPropFlags(prop, sCmd[2]);
                                }
                                else
                                {
                                    SetPropFlags(prop, sCmd[2]);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return rdObject;
        }

        #endregion

        #region Property Flags

        /// <summary>
        /// Scans the flag text one character at a time: R adds ReadOnly, W adds ReadWrite, P adds
        /// Persistent with the value in brackets (or "0" when there is none), and S adds Scale only
        /// when a bracketed value follows. Every other character is skipped, including the
        /// characters inside the brackets. For example "RP(5)S(10)" gives ReadOnly, Persistent "5"
        /// and Scale "10".
        /// </summary>
        public void SetPropFlags(PCD3Property prop, string sData)
        {
            for (int i = 0; i < sData.Length; i++)
            {
                char cFlag = sData[i];

                if (cFlag == 'R')
                {
                    prop.AddFlag(EnumFlag.ReadOnly.ToString(), null);
                    continue;
                }
                if (cFlag == 'W')
                {
                    prop.AddFlag(EnumFlag.ReadWrite.ToString(), null);
                    continue;
                }
                if (cFlag == 'P')
                {
                    // len runs from the flag letter up to the next ')', so the substring starting
                    // after the letter covers "(" through ")"; for "P(5)" at i=0 that is index 3
                    // minus 0, giving "(5)", which is trimmed to "5". With no ')' later in the
                    // text, len is negative and the default is used.
                    int len = sData.IndexOf(")", i) - i;
                    if (((i + 1) < sData.Length) && (sData[i + 1] == '(') && (len > 0))
                    {
                        string sTemp = sData.Substring(i + 1, len);
                        prop.AddFlag(EnumFlag.Persistent.ToString(),
                            sTemp.Trim(new char[] { '(', ')' }));
                    }
                    else
                    {
                        string sDef = "0";
                        prop.AddFlag(EnumFlag.Persistent.ToString(), sDef);
                    }
                    continue;
                }
                if (cFlag == 'S')
                {
                    int len = sData.IndexOf(")", i) - i;
                    if (((i + 1) < sData.Length) && (sData[i + 1] == '(') && (len > 0))
                    {
                        string sTemp = sData.Substring(i + 1, len);
                        prop.AddFlag(EnumFlag.Scale.ToString(),
                            sTemp.Trim(new char[] { '(', ')' }));
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Client flags: R and W add ClientRead and ClientWrite; I, C and T add ClientPoll,
        /// ClientCOV and ClientThreshold, but only with a bracketed value; S adds Scale the same
        /// way. U, V and any other character add nothing. For example "RI(30)" gives ClientRead and
        /// ClientPoll "30": at i=1, ')' sits at index 5, so len is 4 and the substring is "(30)".
        /// </summary>
        public void SetClPropFlags(PCD3Property prop, string sData)
        {
            for (int i = 0; i < sData.Length; i++)
            {
                char cFlag = sData[i];

                switch (cFlag)
                {
                    case 'U':       // port number only, independent
                    case 'V':       // virtual
                        ;
                        break;

                    case 'R':       // read
                        prop.AddFlag(EnumFlag.ClientRead.ToString(), null);
                        break;

                    case 'W':       // write
                        prop.AddFlag(EnumFlag.ClientWrite.ToString(), null);
                        break;

                    case 'C':       // COV
                    case 'I':       // interval
                    case 'T':       // threshold
                        {
                            int len = sData.IndexOf(")", i) - i;
                            if (((i + 1) < sData.Length) && (sData[i + 1] == '(') && (len > 0))
                            {
                                string sTemp = sData.Substring(i + 1, len);
                                if (cFlag == 'I')
                                {
                                    prop.AddFlag(EnumFlag.ClientPoll.ToString(),
                                        sTemp.Trim(new char[] { '(', ')' }));
                                }
                                else if (cFlag == 'C')
                                {
                                    prop.AddFlag(EnumFlag.ClientCOV.ToString(),
                                        sTemp.Trim(new char[] { '(', ')' }));
                                }
                                else if (cFlag == 'T')
                                {
                                    prop.AddFlag(EnumFlag.ClientThreshold.ToString(),
                                        sTemp.Trim(new char[] { '(', ')' }));
                                }
                            }
                        }
                        break;

                    case 'S':
                        {
                            int len = sData.IndexOf(")", i) - i;
                            if (((i + 1) < sData.Length) && (sData[i + 1] == '(') && (len > 0))
                            {
                                string sTemp = sData.Substring(i + 1, len);
                                prop.AddFlag(EnumFlag.Scale.ToString(),
                                    sTemp.Trim(new char[] { '(', ')' }));
                            }
                        }
                        break;
                }
                continue;
            }
        }

        public string DeleteComments(string sLine)
        {
            // hack to convert BACmonitor files to BNT Firmware Format

            if (sLine.StartsWith("#@") == true)
            {
                string strTemp = sLine.Substring(2).Trim();
                // Only a remainder that is exactly "object_name" is renamed; text after it, such
                // as "= x", prevents the match.
                if (strTemp == "object_name")
                {
                    strTemp = "clobject_name";
                }
                return strTemp;
            }

            // delete all comments
            if (sLine == "")
            {
                return sLine;
            }
            char[] delimiter = new char[2] { '#', '\\' };
            string[] sStr = sLine.Split(delimiter, 2);
            if (sStr.Length <= 0) return "";
            sStr[0] = sStr[0].Trim();
            return sStr[0];
        }

        /// <summary>
        /// Returns the trimmed text after the first '#' or '\', for example "a = 1 # note" gives
        /// "note".
        /// </summary>
        public string ParseComments(string sLine)
        {
            if (sLine == "")
            {
                return sLine;
            }
            char[] delimiter = new char[2] { '#', '\\' };
            string[] sStr = sLine.Split(delimiter, 2);
            sStr[1] = sStr[1].Trim();
            return sStr[1];
        }


        /// <summary>
        /// split address in host and port 
        /// Param: 192.168.0.1:1234 (decimal port)
        /// Param: 192.168.0.1:0x12 (hex port)
        /// </summary>
        /// <param name="sAddr">string</param>
        /// <returns>
        /// host in [0], decimal port in [1] if present,
        /// null if the address is empty
        /// </returns>
        public string[] ParseAddr(string sAddr)
        {
            string sTemp;

            // sAddr may contain comments (old style)
            #region Old Style
            sTemp = DeleteComments(sAddr);
            // Empty or comment-only input returns null, and the callers log it as an invalid
            // address.
            if (sTemp == "")
            {
                return null;
            }

            // split foreign address
            char[] delimiter = new char[] { ':' };
            String[] Addr = sTemp.Split(delimiter, 2);

            for (int i = 0; i < Addr.GetLength(0); i++)
            {
                Addr[i] = Addr[i].Replace("\t", " ");
                Addr[i] = Addr[i].Trim();
            }

            if (Addr.GetLength(0) == 2)
            {
                // Only a port starting with "0x" is converted: ":0x1F" becomes "31", while ":99"
                // stays "99" as decimal text for the caller to parse.
                string hexAddr = Addr[1].ToLower();

                if ((hexAddr[0] == '0') && (hexAddr[1] == 'x'))
                {
                    hexAddr = hexAddr.Remove(0, 2);
                    int temp = System.Convert.ToInt32(hexAddr, 16);
                    Addr[1] = temp.ToString();
                }
            }

            return Addr;

            #endregion Old Style
        }

        #endregion

        #region Parse Commands

        /// <summary>
        /// parses a command line string and filters comments
        /// </summary>
        /// <param name="sLine">read line</param>
        /// <returns></returns>
        public string[] ParseCommand(string sLine)
        {
            // delete all comments
            string sTemp = DeleteComments(sLine);

            // A null result tells callers to skip the line without logging anything.
            if (sTemp == "")
            {
                return null;
            }

            // filter delimiters in strings
            bool bFoundStart = false;
            string filteredString = "";
            bool bInString = false;
            char cDelimiter = '\0';
            foreach (char c in sTemp)
            {
                switch (c)
                {
                    // Both quote kinds open a string, but only the same kind closes it, so "it's"
                    // inside double quotes doesn't end the string; the quote characters stay in
                    // the value.
                    case '"':
                    case '\'':
                        if (bInString == false)
                        {
                            bInString = true;
                            cDelimiter = c;
                        }
                        else
                        {
                            if (c == cDelimiter)
                            {
                                bInString = false;
                                cDelimiter = '\0';
                            }
                        }
                        filteredString = filteredString + c;
                        break;

                    case '=':
                        if (bInString || bFoundStart)
                        {
                            filteredString += "~_~INSIGNEQUAL~_~";
                            break;
                        }
                        else if (bFoundStart)
                        {
                            break;
                        }
                        else
                        {
                            bFoundStart = true;
                            filteredString = filteredString + c;
                            break;
                        }
                    default:
                        filteredString = filteredString + c;
                        break;
                }
            }

            // convert || flags separator to = sign
            filteredString = filteredString.Replace("||", "=");

            // split into setting, value and flags
            char[] delimiter = new char[] { '=' };
            // The '||' before the flags has just become a real '=', and masking made it the second
            // one, so the split with a limit of three gives {name, value, flags}. For example name
            // = "a=b" || RW gives {"name", "\"a=b\"", "RW"}. A '||' inside a quoted value is
            // turned into '=' the same way.
            String[] sStr = filteredString.Split(delimiter, 3);

            for (int i = 0; i < sStr.GetLength(0); i++)
            {
                // Markers turn back into '=' only after the split, so an '=' inside a value
                // survives. Tabs become spaces and each part is trimmed.
                sStr[i] = sStr[i].Replace("\t", " ").Replace("~_~INSIGNEQUAL~_~", "=");
                sStr[i] = sStr[i].Trim();
            }

            return sStr;
        }

        #endregion

        #endregion

        #region Export

        /// <summary>
        /// Export all definitions to *.bnt format
        /// </summary>
        /// <param name="owner">controlling Form</param>
        /// <param name="sPathName"></param>
        /// <returns></returns>
        public bool Export(IWin32Window owner, string sPathName)
        {
            // Writes a comment banner, the [header] block, then each device with its properties
            // and objects, and finally the data-link sections, in the same order and syntax that
            // Import reads.
            if (pcd3Config == null)
            {
                return false;
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(sPathName, false, Encoding.GetEncoding(1252)))
                {
                    sw.WriteLine("# Attention:                         #");
                    sw.WriteLine("# PCD3 Configurator generated file   #");
                    sw.WriteLine("# manual changing is not recommended #");
                    sw.WriteLine("");
                    sw.WriteLine("");
                    sw.WriteLine("[header]");
                    // The path is written only for information; Import ignores the name and date
                    // keys.
                    sw.WriteLine("name = " + sPathName);
                    DateTime timeNow = DateTime.Now;
                    // Local time, without zero padding: day.month.year hour:minute:second.
                    sw.WriteLine("date = " + timeNow.Day + "." + timeNow.Month + "." + timeNow.Year + " "
                               + timeNow.Hour + ":" + timeNow.Minute + ":" + timeNow.Second);
                    sw.WriteLine("mayor-version = " + actual_mayor_version);
                    sw.WriteLine("minor-version = " + actual_minor_version);
                    sw.WriteLine("modification-index = 0");
                    sw.WriteLine("");

                    foreach (PCD3Device dev in pcd3Config.DeviceList)
                    {
                        if (dev == null) { return true; }

                        sw.WriteLine("");
                        if (dev.IsServer() == true)
                        {
                            // A server device gets the two-word header "[shortcut id]" that Import
                            // matches against the server shortcut. A client device gets
                            // "[id.shortcut id]", which becomes three words after ParseHeader
                            // turns the dot into a space.
                            sw.WriteLine("[" + dev.sShortcut + " " + dev.nID + "]");
                            sw.WriteLine("object-name" + " = " + dev.sName);
                        }
                        else
                        {
                            sw.WriteLine("[" + dev.nID + "." + dev.sShortcut + " " + dev.nID + "]");
                            // The name line is written behind "#@" so that DeleteComments turns it
                            // back into a clobject-name line on import.
                            sw.WriteLine("#@clobject-name" + " = " + dev.sName);
                        }
                        ExportDeviceProperties(sw, dev);

                        foreach (PCD3Object obj in dev.ObjList)
                        {
                            sw.WriteLine("");
                            if (dev.IsServer() == true)
                            {
                                sw.WriteLine("[" + obj.ObjTypeShortCut + " " + obj.nID + "]");
                                sw.WriteLine("object-name" + " = " + obj.sName);
                            }
                            else
                            {
                                // Client object headers start with the device number, so Import
                                // can find or create the owning client device before reading the
                                // object.
                                sw.WriteLine("[" + dev.nID + "." + obj.ObjTypeShortCut + " " + obj.nID + "]");
                                sw.WriteLine("#@clobject-name" + " = " + obj.sName);
                            }
                            ExportObjectProperties(sw, obj);
                        }
                    }
                    ExportDataLink(sw, pcd3Config);
                }
            }
            catch (IOException)
            {
                string strMessage =
                    string.Format(
                        pcd3Config.Texts[TextCtrl.TextId.ERR_FILE_IN_USE], sPathName);
                strMessage +=
                    pcd3Config.Texts.GetText(
                    TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);
                MessageBox.Show(owner,
                    strMessage,
                    pcd3Config.Texts.GetText(
                        TextCtrl.TextId.ERR_IO_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes one [data_link n] section for each enabled link, numbered from 1 with IP first,
        /// so PTP gets 2 when IP is enabled and 1 otherwise. Ports are written as hex, for example
        /// port 16 as "0x10", which ParseAddr turns back into decimal on import.
        /// </summary>
        public static void ExportDataLink(StreamWriter sw, PCD3Config pcd3Config)
        {
            int nPortID = 0;

            if (pcd3Config.pcd3Datalink.ip.bEnable == true)
            {
                #region IP
                nPortID++;
                sw.WriteLine("");
                sw.WriteLine("[data_link {0}]", nPortID);
                sw.WriteLine("port_id = {0}", nPortID);
                sw.WriteLine("type = ip");
                sw.WriteLine("net_number = {0}", pcd3Config.pcd3Datalink.ip.nNetworkNo);
                sw.WriteLine("udp_port = {0}", pcd3Config.pcd3Datalink.ip.nUDPPort);
                sw.WriteLine("auto_connect = {0}", pcd3Config.pcd3Datalink.ip.strEnableAutoCon);

                // Mode 1 writes an [fd] section and mode 2 a [bbmd] section; any other mode writes
                // neither.
                if (pcd3Config.pcd3Datalink.ip.nOPMode == 1)
                {
                    #region fd
                    sw.WriteLine("");
                    sw.WriteLine("[fd]");
                    sw.WriteLine("addr = {0}:0x{1:X}", pcd3Config.pcd3Datalink.ip.fd.sAddr.Trim(), pcd3Config.pcd3Datalink.ip.fd.nPort);
                    #endregion
                }
                else if (pcd3Config.pcd3Datalink.ip.nOPMode == 2)
                {
                    #region bbmd
                    sw.WriteLine("");
                    sw.WriteLine("[bbmd]");
                    if (pcd3Config.pcd3Datalink.ip.bbmd.bTwoHop)
                    {
                        sw.WriteLine("twohop = YES");
                    }
                    else
                    {
                        sw.WriteLine("twohop = NO");
                    }

                    // Import doesn't read this count, but it needs the cnt_bbmd line to switch
                    // into address reading before the addr_ lines, so the line must stay ahead of
                    // them. Address and mask pairs are numbered from 0.
                    sw.WriteLine("cnt_bbmd = {0}", pcd3Config.pcd3Datalink.ip.bbmd.alAddr.Count);
                    int i = 0;
                    foreach (BACnet_BBMD_ListFormat bbmd in pcd3Config.pcd3Datalink.ip.bbmd.alAddr)
                    {
                        sw.WriteLine("addr_{0} = {1}:0x{2:X}", i, bbmd.sAddr.Trim(), bbmd.nPort);
                        sw.WriteLine("mask_{0} = {1}", i, bbmd.sMask.Trim());
                        i++;
                    }
                    #endregion
                }
                #endregion
            }

            if (pcd3Config.pcd3Datalink.ptp.bEnable == true)
            {
                #region PTP
                nPortID++;
                sw.WriteLine("");
                sw.WriteLine("[data_link {0}]", nPortID);
                sw.WriteLine("port_id = {0}", nPortID);
                sw.WriteLine("type = ptp");
                sw.WriteLine("net_number = {0}", pcd3Config.pcd3Datalink.ptp.nNetworkNo);
                sw.WriteLine("device = {0}", pcd3Config.pcd3Datalink.ptp.port.nLanverexPort);
                sw.WriteLine("baudrate = {0}", pcd3Config.pcd3Datalink.ptp.port.nBaudRate);
                sw.WriteLine("databits = {0}", pcd3Config.pcd3Datalink.ptp.port.nDataBits);
                sw.WriteLine("stopbits = {0}", pcd3Config.pcd3Datalink.ptp.port.nStopBits);
                sw.WriteLine("parity = {0}", pcd3Config.pcd3Datalink.ptp.port.cParity);
                sw.WriteLine("handshake = {0}", pcd3Config.pcd3Datalink.ptp.port.cHandshake);
                sw.WriteLine("connection = {0}", pcd3Config.pcd3Datalink.ptp.port.nConType);
                sw.WriteLine("mdm_init = {0}", pcd3Config.pcd3Datalink.ptp.port.sModemInit);
                sw.WriteLine("auto_connect = {0}", pcd3Config.pcd3Datalink.ptp.sAutoCon);
                sw.WriteLine("idle_timeout = {0}", pcd3Config.pcd3Datalink.ptp.nIdleTimeOut);
                sw.WriteLine("connect_timeout = {0}", pcd3Config.pcd3Datalink.ptp.nConTimeOut);

                #region Passwords
                // Passwords and remotes are numbered from 1; Import matches only the key prefix,
                // so the numbers don't matter when reading back.
                sw.WriteLine("cnt_passwds = {0}", pcd3Config.pcd3Datalink.ptp.alPwd.Count);
                int i = 0;
                foreach (BACnet_PTP_ListPwd pwd in pcd3Config.pcd3Datalink.ptp.alPwd)
                {
                    i++;
                    sw.WriteLine("in_passwd{0} = {1},{2}", i, pwd.sPassword, pwd.sIdentification);
                }
                #endregion Passwords

                #region Remotes
                sw.WriteLine("cnt_remotes = {0}", pcd3Config.pcd3Datalink.ptp.alRemote.Count);
                i = 0;
                foreach (BACnet_PTP_ListRemote remote in pcd3Config.pcd3Datalink.ptp.alRemote)
                {
                    i++;
                    // The password is appended after ';' only when it is non-empty; Import splits
                    // on ',' and ';' alike.
                    if (remote.sPassword.Length > 0)
                    {
                        sw.WriteLine("remote_net{0} = {1},{2};{3}", i, remote.nBACnetNo, remote.sRemoteNo, remote.sPassword);
                    }
                    else
                    {
                        sw.WriteLine("remote_net{0} = {1},{2}", i, remote.nBACnetNo, remote.sRemoteNo);
                    }
                }
                #endregion Remotes
                #endregion
            }
        }

        /// <summary>
        /// Builds the trailing "|| flags" part of a property line. A server property gets R or W
        /// (ReadOnly wins when both are set), then P with its value in brackets unless the value is
        /// "0", then S(value). A client property gets R, W, I(..), C(..), T(..) and S(..) in that
        /// order. For example ReadWrite with Persistent "5" gives "|| WP(5)", which SetPropFlags
        /// reads back into the same flags. With no flags the result is empty.
        /// </summary>
        public static string BuildPropFlagsString(PCD3Property prop, bool bServer)
        {
            string flags = "|| ";

            if (bServer)
            {
                if (prop.CheckFlag(EnumFlag.ReadOnly))
                {
                    flags = flags + "R";
                }
                else if (prop.CheckFlag(EnumFlag.ReadWrite))
                {
                    flags = flags + "W";
                }
                if (prop.CheckFlag(EnumFlag.Persistent))
                {
                    flags = flags + "P";
                    string ss = prop.GetFlagValue(EnumFlag.Persistent).ToString();
                    if (ss != "0")
                    {
                        flags = flags + "(";
                        flags = flags + prop.GetFlagValue(EnumFlag.Persistent).ToString();
                        flags = flags + ")";
                    }
                }
                
                if (prop.CheckFlag(EnumFlag.Scale))
                {
                    flags = flags
                        + "S("
                        + prop.GetFlagValue(EnumFlag.Scale).ToString()
                        + ")";
                }
            }
            else
            {
                if (prop.CheckFlag(EnumFlag.ClientRead))
                {
                    flags = flags + "R";
                }
                if (prop.CheckFlag(EnumFlag.ClientWrite))
                {
                    flags = flags + "W";
                }
                if (prop.CheckFlag(EnumFlag.ClientPoll))
                {
                    flags = flags + "I("
                            + prop.GetFlagValue(EnumFlag.ClientPoll).ToString()
                            + ")";
                }
                if (prop.CheckFlag(EnumFlag.ClientCOV))
                {
                    flags = flags + "C("
                            + prop.GetFlagValue(EnumFlag.ClientCOV).ToString()
                            + ")";
                }
                if (prop.CheckFlag(EnumFlag.ClientThreshold))
                {
                    flags = flags + "T("
                            + prop.GetFlagValue(EnumFlag.ClientThreshold).ToString()
                            + ")";
                }
                if (prop.CheckFlag(EnumFlag.Scale))
                {
                    flags = flags
                        + "S("
                        + prop.GetFlagValue(EnumFlag.Scale).ToString()
                        + ")";
                }
            }
            // Without any flag the bare "|| " is dropped, so the written line has only a trailing
            // space, which ParseCommand trims away.
            if (string.Compare(flags, "|| ") == 0)
            {
                flags = "";
            }
            return (flags);
        }

        /// <summary>
        /// Export the Properties of a *.BNT File
        /// </summary>
        /// <param name="sw">Output Stream</param>
        /// <param name="obj">Object whose Properties are written</param>
        private void ExportObjectProperties(StreamWriter sw, PCD3Object obj)
        {
            // Global object properties are written before the object's own ones. A property whose
            // value is "---" or that has no definition name is skipped, and the first definition
            // name is used as the key. The owning device decides whether server or client flags
            // are written.
            foreach (PCD3Property prop in obj.GblPropList)
            {
                if ((prop.oValue.ToString() != "---") &&
                    (prop.DefinitionList.Count > 0))
                {
                    sw.WriteLine(prop.DefinitionList[0] + " = " + prop.oValue + " "
                            + BuildPropFlagsString(prop, obj.Device.IsServer()));
                }
            }
            foreach (PCD3Property prop in obj.PropList)
            {
                if ((prop.oValue.ToString() != "---") &&
                    (prop.DefinitionList.Count > 0))
                {
                    sw.WriteLine(prop.DefinitionList[0] + " = " + prop.oValue + " "
                            + BuildPropFlagsString(prop, obj.Device.IsServer()));
                }
            }
        }

        /// <summary>
        /// Export the Properties of a *.BNT File
        /// </summary>
        /// <param name="sw">Output Stream</param>
        /// <param name="dev">Device whose Properties are written</param>
        private void ExportDeviceProperties(StreamWriter sw, PCD3Device dev)
        {
            // Uses the same rules as object export: "---" values and properties without a
            // definition name are left out, and the flags follow whether the device is a server.
            foreach (PCD3Property prop in dev.PropList)
            {
                if ((prop.oValue.ToString() != "---") &&
                    (prop.DefinitionList.Count > 0))
                {
                    sw.WriteLine(prop.DefinitionList[0] + " = " + prop.oValue + " "
                            + BuildPropFlagsString(prop, dev.IsServer()));
                }
            }
        }

        #endregion

        #region Preset

        /// <summary>
        /// prepare preset device values using line value from Preset definition file
        /// and offset from the device id.
        /// </summary>
        /// <param name="sr">StreamReader</param>
        /// <param name="nId">id of the device, -1 returns the template</param>
        /// <returns></returns>
        public PCD3Device GetPresetDevice(StreamReader sr, int nId, bool bServer)
        {
            // Reads only the first non-empty line. It must be a one-word header equal to the
            // server device shortcut or to "<client shortcut>_<sClientObjShortcut>"; any other
            // first line ends the search and returns null. With nId -1 the device is returned
            // unchanged as a template. Otherwise the {...} placeholders in its properties and
            // global object properties are replaced, and any failure marks the device with bError
            // and a message instead of throwing.
            if (pcd3Config == null)
            {
                return null;
            }

            PCD3Device retDevice = null;
            string strTemp;

            if (bServer)
            {
                strTemp = pcd3Config.DefaultServerDevice.sShortcut;
            }
            else
            {
                strTemp = pcd3Config.DefaultClientDevice.sShortcut
                    + "_" + pcd3Config.sClientObjShortcut;
            }

            try
            {
                string cmdLine = "";
                while ((cmdLine = sr.ReadLine()) != null)
                {
                    string[] sCmd = ParseCommand(cmdLine);
                    if (sCmd == null) { continue; }

                    string[] sHead = ParseHeader(sCmd[0]);
                    if (sHead == null)
                    {
                        break;
                    }

                    // strTemp was chosen from bServer above, so a server preset file can't load as
                    // a client device, and a client file can't load as a server device.
                    if ((sHead.GetLength(0) == 1) && (sHead[0] == strTemp))
                    {
                        string nextline = null;
                        retDevice = ReadDevice(sr, ref nextline, nId, bServer);

                        if ((nId == -1) //means return template
                            || (retDevice == null))
                        {
                            break;
                        }

                        foreach (PCD3Property prop in retDevice.PropList)
                        {
                            try
                            {
                                ReplaceVars(prop, nId);
                            }
                            catch (Exception e)
                            {
                                retDevice.bError = true;
                                retDevice.sMessage +=
                                    e.Message + "\r\n";
                            }
                        }

                        foreach (PCD3Property prop in retDevice.GblObjPropList)
                        {
                            try
                            {
                                ReplaceVars(prop, nId);
                            }
                            catch (Exception e)
                            {
                                retDevice.bError = true;
                                retDevice.sMessage +=
                                    e.Message + "\r\n";
                            }
                        }
                        break;
                    }

                    // The loop stops after the first non-empty line whether or not it matched.
                    break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return retDevice;
        }

        /// <summary>
        /// prepare preset object values using line value from Preset definition file
        /// and offset from the object id.
        /// </summary>
        /// <param name="sr">StreamReader</param>
        /// <param name="nId">id of the object, -1 returns the template</param>
        /// <returns></returns>
        public PCD3Object GetPresetObject(StreamReader sr, int nId)
        {
            // Reads a one-word header from the first non-empty line. A shortcut with exactly one
            // underscore is a client object template, looked up among the client templates and
            // combined with the default client device's global properties. Any other shortcut is
            // looked up as a server object type and combined with the server device's global
            // properties. With nId other than -1, placeholders are replaced afterwards, and
            // failures are recorded on the object instead of thrown.
            if (pcd3Config == null)
            {
                return null;
            }

            PCD3Object retObject = null;

            try
            {
                string cmdLine = "";
                while ((cmdLine = sr.ReadLine()) != null)
                {
                    string[] sCmd = ParseCommand(cmdLine);
                    if (sCmd == null) { continue; }

                    string[] sHead = ParseHeader(sCmd[0]);
                    if (sHead == null)
                    {
                        break;
                    }

                    if ((sHead.GetLength(0) == 1) && (sHead[0].IndexOf("_") > -1))
                    {
                        // Template Object
                        string[] sht = sHead[0].Split('_');
                        // "a_b_c" splits into three pieces and stops the search with a null
                        // result.
                        if ((sht == null) || (sht.Length != 2))
                        {
                            break;
                        }

                        PCD3Device templDev = pcd3Config.DefaultClientDevice;
                        PCD3Object templObj = pcd3Config.GetDefClObjFromShortcut(sHead[0]);
                        if (templObj == null)
                        {
                            sError.Add("can't find Objecttype [Server]: " + sHead[0]);
                            break;
                        }

                        string nextline = null;
                        retObject = ReadObject(sr
                            , ref nextline
                            , templObj.PropList
                            , templDev.GblObjPropList
                            , templObj.sShortcut
                            , templObj.sType
                            , "Preset-Cl"
                            , nId);
                        break;
                    }

                    PCD3Device actDevice = pcd3Config.GetServerDevice();

                    if (actDevice == null)
                    {
                        sError.Add("Object has no Device: " + cmdLine);
                        break;
                    }

                    PCD3Object tempObj = pcd3Config.GetDefObjFromShortcut(sHead[0]);
                    if (tempObj == null)
                    {
                        sError.Add("can't find Objecttype [Server]: " + sHead[0]);
                        break;
                    }

                    string nextline2 = null;
                    retObject = ReadObject(sr
                        , ref nextline2
                        , tempObj.PropList
                        , actDevice.GblObjPropList
                        , tempObj.sShortcut
                        , tempObj.sType
                        , "Preset-Obj"
                        , nId);
                    break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Substitution runs after reading, so the template values read from the file stay as
            // written when nId is -1.
            if ((nId != -1) && (retObject != null)) // -1 means return template
            {
                // replace variables in object props
                foreach (PCD3Property prop in retObject.PropList)
                {
                    try
                    {
                        ReplaceVars(prop, nId);
                    }
                    catch (Exception e)
                    {
                        retObject.bError = true;
                        retObject.sMessage +=
                            e.Message + "\r\n";
                    }
                }

                // replace variables in global object props
                foreach (PCD3Property prop in retObject.GblPropList)
                {
                    try
                    {
                        ReplaceVars(prop, nId);
                    }
                    catch (Exception e)
                    {
                        retObject.bError = true;
                        retObject.sMessage +=
                            e.Message + "\r\n";
                    }
                }
            }
            return retObject;
        }

        /// <summary>
        /// Replace Variables with integer offset.
        /// </summary>
        /// <param name="prop">Property to handle with</param>
        /// <param name="nId">ID of Object</param>
        private void ReplaceVars(PCD3Property prop, int nId)
        {
            // Handles the first "{...}" in the value: "{w}" pads the id to w digits, and "{w+o}"
            // or "{w-o}" first adds or subtracts o. For example "N{3+10}" with nId 5 gives 15 and
            // then "N015", and "{4-2}" with nId 5 gives "0003". Braces in the wrong order or with
            // nothing between them leave the value alone.
            int iStart = prop.oValue.ToString().IndexOf("{");
            int iStop = prop.oValue.ToString().IndexOf("}");
            if ((iStart > -1) && (iStop > (iStart + 1)))
            {
                string offStr = prop.oValue.ToString().Substring(iStart + 1, iStop - iStart - 1);
                int fmt = -1;
                int offset = 0;

                try
                {
                    string[] operators = offStr.Split(new char[] { '+', '-' });
                    // The text is split on both signs, so "{3+10}" gives {"3","10"}; the sign is
                    // then taken from whether '-' occurs anywhere in the text.
                    if ((operators != null) && (operators.Length == 2))
                    {
                        fmt = int.Parse(operators[0].Trim());
                        offset = int.Parse(operators[1].Trim());
                        if (offStr.IndexOf("-") > -1)
                        {
                            offset *= -1;
                        }
                    }
                    else
                    {
                        fmt = int.Parse(offStr);
                    }
                }
                catch
                {
                    // Content that doesn't parse as numbers, such as "{x}" or "{2-}", leaves the
                    // value unchanged without an error.
                    return;
                }

                int iNewVal = offset + nId;

                // Replace changes every identical "{...}" in the value, not only the first one
                // found.
                prop.oValue = prop.oValue.ToString().Replace(
                    "{" + offStr + "}",
                    (iNewVal).ToString("D" + fmt.ToString()));

                // The negative result has already been written (for example -2 with width 3 gives
                // "-002") before the exception, and callers catch it and mark the device or object
                // as faulty.
                if (iNewVal < 0)
                {
                    string strMsg = string.Format(
                        pcd3Config.Texts[
                            TextCtrl.TextId.EXC_PARSEOFFSET],
                        prop.sName, offStr, offset);
                    throw new Exception(strMsg);
                }
            }
        }

        /// <summary>
        /// export definition to Preset format
        /// </summary>
        /// <param name="owner">controlling Window (Form)</param>
        /// <param name="sPathName">path to file</param>
        /// <param name="expItem">PCD3Device or PCD3Object</param>
        /// <returns></returns>
        public bool ExportPreset(IWin32Window owner, string sPathName, object expItem)
        {
            // Writes a preset file with a single one-word section header and no [header] block,
            // the layout GetPresetDevice and GetPresetObject read. Returns false without creating
            // a file when expItem is neither a device nor an object.
            if (pcd3Config == null)
            {
                return false;
            }

            PCD3Device expDev = null;
            PCD3Object expObj = null;

            if (expItem is PCD3Device)
            {
                expDev = (expItem as PCD3Device);
            }
            else if (expItem is PCD3Object)
            {
                expObj = (expItem as PCD3Object);
            }

            if ((expDev == null) && (expObj == null))
            {
                return false;
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(sPathName, false, Encoding.GetEncoding(1252)))
                {
                    sw.WriteLine("# Attention:                         #");
                    sw.WriteLine("# PCD3 Configurator generated file   #");
                    sw.WriteLine("# manual changing is not recommended #");
                    sw.WriteLine("");
                    sw.WriteLine("");

                    if (expDev != null)
                    {
                        if (expDev.IsServer() == true)
                        {
                            sw.WriteLine("[" + expDev.sShortcut + "]");
                        }
                        else
                        {
                            // A client device header adds "_" and the client suffix, matching the
                            // name GetPresetDevice looks for when bServer is false.
                            sw.WriteLine("[" + expDev.sShortcut + "_" + pcd3Config.sClientObjShortcut + "]");
                        }

                        ExportDeviceProperties(sw, expDev);
                    }
                    else
                    {
                        // The object's own shortcut is written as the header; a client template
                        // shortcut containing one underscore is what GetPresetObject needs to
                        // choose the client path.
                        sw.WriteLine("[" + expObj.sShortcut + "]");
                        ExportObjectProperties(sw, expObj);
                    }
                }
            }
            catch (IOException)
            {
                string strMessage =
                    string.Format(
                        pcd3Config.Texts.GetText(
                        TextCtrl.TextId.ERR_FILE_IN_USE), sPathName);
                strMessage +=
                    pcd3Config.Texts.GetText(
                    TextCtrl.TextId.ERR_FILE_IN_USE_NO_EXPORT);
                MessageBox.Show(owner,
                    strMessage,
                    pcd3Config.Texts.GetText(
                        TextCtrl.TextId.ERR_IO_HEAD),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        #endregion
    }
}
