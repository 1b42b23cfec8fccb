// DBxReader.cs : class to read DBx binary configuration file.

using System;
using System.IO;
using System.Text;

using ElveRo.PG5.DBxBinaryReaders;
using ElveRo.PG5.SymbolDefinitionBuilder;

namespace ElveRo.PG5.ConfigurationConversion
{
    /// <summary>
    /// Class to read binary DBx configuration file
    /// </summary>
    public class DBxReader
    {
        /// <summary>
        /// Transfer function numbers. Values up to 0x7F are parsed as output transfers with a
        /// register or flag source. Values above 0x7F are parsed as input transfers with a register
        /// or flag destination.
        /// </summary>
        private const byte byTRANSFER_8FLAGTOPIBYTESWAP                    = 0x00;
        private const byte byTRANSFER_16FLAGTOPIWORDSWAP                   = 0x01;
        private const byte byTRANSFER_BYTEOFREGISTEREXPANDED               = 0x02;
        private const byte byTRANSFER_WORDOFREGISTEREXPANDED               = 0x03;
        private const byte byTRANSFER_BYTEOFREGISTERCONCATENATED           = 0x04;
        private const byte byTRANSFER_WORDOFREGISTERCONCATENATED           = 0x05;
        private const byte byTRANSFER_DOUBLEBYTEOFREGISTEREXPANDED         = 0x06;
        private const byte byTRANSFER_WORDOFREGISTEREXPANDEDSWAPPED        = 0x07;
        private const byte byTRANSFER_WORDOFREGISTERCONCATENATEDSWAPPED    = 0x08;
        private const byte byTRANSFER_DOUBLEBYTEOFREGISTEREXPANDEDSWAPPED  = 0x09;
        private const byte byTRANSFER_8FLAGTOPIBYTE                        = 0x0A;
        private const byte byTRANSFER_16FLAGTOPIWORD                       = 0x0B;
        private const byte byTRANSFER_BYTEOFREGISTERSIGNEDEXPANDED         = 0x0C;
        private const byte byTRANSFER_WORDOFREGISTERSIGNEDEXPANDED         = 0x0D;
        private const byte byTRANSFER_WORDOFREGISTERSWAPPEDSIGNEDEXPANDED  = 0x0E;
        private const byte byTRANSFER_REGISTERTODWORD                      = 0x0F;
        private const byte byTRANSFER_MAX_MEDIA_TO_IMAGE                   = 0x7F;
        private const byte byTRANSFER_BYTETO8FLAGSWAPBYTE                  = 0x80;
        private const byte byTRANSFER_WORDTO16FLAGSWAPBYTE                 = 0x81;
        private const byte byTRANSFER_BYTETOREGISTEREXPANDED               = 0x82;
        private const byte byTRANSFER_WORDTOREGISTEREXPANDED               = 0x83;
        private const byte byTRANSFER_BYTETOREGISTERCONCATENATED           = 0x84;
        private const byte byTRANSFER_WORDTOREGISTERCONCATENATED           = 0x85;
        private const byte byTRANSFER_DOUBLEBYTETOREGISTEREXPANDED         = 0x86;
        private const byte byTRANSFER_WORDTOREGISTEREXPANDEDSWAPPED        = 0x87;
        private const byte byTRANSFER_WORDTOREGISTERCONCATENATEDSWAPPED    = 0x88;
        private const byte byTRANSFER_DOUBLEBYTETOREGISTEREXPANDEDSWAPPED  = 0x89;
        private const byte byTRANSFER_BYTETO8FLAG                          = 0x8A;
        private const byte byTRANSFER_WORDTO16FLAG                         = 0x8B ;
        private const byte byTRANSFER_BYTETOREGISTERSIGNEDEXPANDED         = 0x8C ;
        private const byte byTRANSFER_WORDTOREGISTERSIGNEDEXPANDED         = 0x8D;
        private const byte byTRANSFER_WORDTOREGISTERSWAPPEDSIGNEDEXPANDED  = 0x8E;
        private const byte byTRANSFER_DWORDTOREGISTER                      = 0x8F;
        private const byte byTRANSFER_DWORDTOREGISTERSWAPPED               = 0x90;


        /// <summary>
        /// Set by GetHeader from part type 0.
        /// </summary>
        private string sHeaderName;
        /// <summary>
        /// Both versions are read together from part type 1 by GetConfiguratorVersion.
        /// </summary>
        private ushort usDBXStructureVersion;
        private ushort usConfigurationUtilityVersion;
        /// <summary>
        /// Transfer counts read from part type 8 by GetInputOutputAreaDef. The merge uses the list
        /// counts instead of these.
        /// </summary>
        private ushort usNumberOfInputTransfer;
        private ushort usNumberOfOutputTransfer;

        /// <summary>
        /// Transfer definitions are kept in file order. MergeConfiguration hands them out one after
        /// another to the modules, so their order must line up with the modules and with each
        /// module's order entries that are not 0xFF.
        /// </summary>
        private System.Collections.Generic.List<InputTransferDefinition> inputTransferDefinitionList;
        private System.Collections.Generic.List<OutputTransferDefinition> outputTransferDefinitionList;
        /// <summary>
        /// Raw slot records from part type 2, looked up by slot number during the merge.
        /// </summary>
        private System.Collections.Generic.List<DBxSlotConfiguration> dbxSlotConfigurationList;
        /// <summary>
        /// Module records from part type 12, one per module in file order; they decide what the
        /// merge builds.
        /// </summary>
        private System.Collections.Generic.List<DBxModuleDescription> dbxModuleDescriptionList;
        /// <summary>
        /// Result of OpenAndRead. It stays null until a module description is merged, so a missing
        /// file, or a file without part 12, yields null.
        /// </summary>
        private System.Collections.Generic.List<ModuleConfiguration> moduleConfigurationList;

        /// <summary>
        /// Last value read from part type 11. InitList does not reset it, so a file without part 11
        /// keeps the value from the previous call, or the enum default if none was ever read.
        /// </summary>
        private PeripheralAddressDefinitionType peripheralAddressDef;

        /// <summary>
        /// Standard trace switch
        /// </summary>
        public System.Diagnostics.TraceSwitch DBxReaderSwitch = new System.Diagnostics.TraceSwitch("DBxReaderSwitch", "DBx reader trace switch");

        #region Constructor & components call

        /// <summary>
        /// Standard constructor to use the file reader
        /// </summary>
        public DBxReader()
        {
            // moduleConfigurationList is not created here; it starts null and is built only in
            // MergeConfiguration.
            inputTransferDefinitionList= new System.Collections.Generic.List<InputTransferDefinition>();
            outputTransferDefinitionList = new System.Collections.Generic.List<OutputTransferDefinition>();
            dbxSlotConfigurationList = new System.Collections.Generic.List<DBxSlotConfiguration>();
            dbxModuleDescriptionList = new System.Collections.Generic.List<DBxModuleDescription>();
        }

        #endregion Constructor & components call

        #region File management

        #region Public methods & properties of the file reader

        /// <summary>
        /// Open and read the DBx file
        /// </summary>
        /// <param name="sFilePath">DBx file path</param>
        /// <returns>The list of configuration modules</returns>
        public System.Collections.Generic.List<ModuleConfiguration> OpenAndRead(string sFilePath)
        {
            // The order matters: InitList empties what an earlier call collected, OpenBinFile
            // fills the raw lists, and MergeConfiguration combines them. A later call builds a new
            // result list and does not change one already returned.
            InitList();
            OpenBinFile(sFilePath);
            MergeConfiguration();

            return moduleConfigurationList;
        }

        /// <summary>
        /// The the peripheral address definition (only if all input PD's have the same address definition)
        /// </summary>
        public PeripheralAddressDefinitionType PeripheralAddressDefType
        {
            // Reflects only the last part 11 read; see peripheralAddressDef for the reset
            // behaviour.
            get { return peripheralAddressDef; }
        }

        #endregion Public methods & properties of the file reader

        #region Open & read binary configuration file

        private void InitList()
        {
            inputTransferDefinitionList.Clear();
            outputTransferDefinitionList.Clear();
            dbxSlotConfigurationList.Clear();
            dbxModuleDescriptionList.Clear();
            // Nulling the field instead of clearing it leaves a list returned by an earlier call
            // untouched.
            moduleConfigurationList = null;
        }
        
        /// <summary>
        /// A missing file is only traced, and every list stays empty. Otherwise the file is read as
        /// a run of parts. Each part starts with a 16-bit length that counts its own two bytes, and
        /// its body is handed to GetPartType. Reading stops when no further length can be read,
        /// when reading a body throws, or when GetPartType returns false. Parts read before that
        /// point are kept.
        /// </summary>
        private void OpenBinFile(string sFilePath)
        {
            if(!System.IO.File.Exists(sFilePath))
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to open bin file '" + sFilePath + "'.");
                return;
            }

            System.IO.FileStream fstmDBxFile = new System.IO.FileStream(sFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            DBxBinaryReader binaryReader = new DBxBinaryReader(fstmDBxFile);

            ushort usFileLength;
            System.IO.MemoryStream fileMemorySteam;

            while(true)
            {
                try
                {
                    // An EndOfStreamException here is the normal end of the part sequence. Only
                    // this exception type is caught, so any other error propagates out of
                    // OpenAndRead.
                    usFileLength = binaryReader.ReadUInt16();
                }
                catch(System.IO.EndOfStreamException)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Verbose : end of stream reached.");
                    break;
                }

                try
                {
                    // Because the length includes its own two bytes, usFileLength - 2 is the rest
                    // of the part. For example, a length of 6 gives a 4-byte body: the part type
                    // plus one ushort.
                    fileMemorySteam = new System.IO.MemoryStream(binaryReader.ReadBytes((int)(usFileLength-2)), false);
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read stream part (" + ex.Message + ").");
                    fileMemorySteam = null;
                    break;
                }

                // A false result stops reading the whole file; lists filled by earlier parts
                // remain for the merge.
                if(!GetPartType(fileMemorySteam))
                {
                    break;
                }
            }

            binaryReader.Close();
            fstmDBxFile.Close();
        }

        /// <summary>
        /// Each body starts with a 16-bit part type that selects its parser. Every parser reads
        /// from this part's own memory stream, so it cannot run into the next part.
        /// </summary>
        private bool GetPartType(MemoryStream streamPart)
        {
            DBxBinaryReader binaryReader = new DBxBinaryReader(streamPart);

            ushort usPartType;
            try
            {
                usPartType = binaryReader.ReadUInt16();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read the structure type (" + ex.Message + ").");
                return false;
            }

            switch (usPartType)
            {
                case 0:     // PART_HEADER
                {
                    return GetHeader(binaryReader);
                }

                case 1:     // PART_CONFIGURATOR_VERSION
                {
                    return GetConfiguratorVersion(binaryReader);
                }

                case 2:     // PART_IO_SLOTS_CONFIGURATION
                {
                    return GetIOSlotsConfiguration(binaryReader);
                }

                case 8:     // PART_INPUT_OUTPUT_AREA_DEFINITION
                {
                    return GetInputOutputAreaDef(binaryReader);
                }

                case 10:    // PART_IN_OUT_TRANSFER_DEFINITION_V2
                {
                    return GetInOutTransferDefinition(binaryReader);
                }

                case 11:    // PART_PERIPHERAL_PD_ADDRESS_DEFINITION_V2
                {
                    return GetPeripheralAddressDefinition(binaryReader);
                }

                case 12:    // PART_IO_MODULE_DESCRIPTION
                {
                    return GetIOModuleDescription(binaryReader);
                }

                // An unknown type ends the whole file read, not just this part.
                default:
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unknow structure type '" + usPartType.ToString() + "'.");
                    return false;
                }
            }
        }

        private bool GetHeader(DBxBinaryReader binaryReader)
        {
            bool bIsOK = true;

            try
            {
                // The header text fills the rest of the part: the stream length minus the two type
                // bytes already read, decoded as ASCII.
                sHeaderName = Encoding.ASCII.GetString(binaryReader.ReadBytes((int)(binaryReader.BaseStream.Length-2)));
                return true;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to get header info (" + ex.Message + ").");
                bIsOK = false;
            }

            return bIsOK;
        }

        private bool GetConfiguratorVersion(DBxBinaryReader binaryReader)
        {
            try
            {
                // Part 1 holds two 16-bit values in a row: the DBx structure version first, then
                // the configurator version.
                usDBXStructureVersion = binaryReader.ReadUInt16();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to get DBx structure version (" + ex.Message + ").");
                return false;
            }
            
            try
            {
                usConfigurationUtilityVersion = binaryReader.ReadUInt16();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to get configurator version (" + ex.Message + ").");
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Part 2 is a run of slot records that lasts until the part ends. Each record holds a
        /// module ident, a record length, a slot number, and then length - 6 configuration bytes,
        /// because the length counts the three 16-bit header fields. For example, a length of 20
        /// yields a 14-byte configuration stream. Reaching the end exactly at a record start
        /// returns true; an exception later in a record returns false and keeps the records already
        /// added.
        /// </summary>
        private bool GetIOSlotsConfiguration(DBxBinaryReader binaryReader)
        {
            uint uiNumberOfSlot = 0;
            DBxSlotConfiguration slotConfiguration;
            ushort usStreamLength;
            
            while(true)
            {
                slotConfiguration = new DBxSlotConfiguration();

                try
                {
                    // EndOfStreamException on the ident is the expected end of the part; any other
                    // exception fails the part.
                    slotConfiguration.usModuleIdent = binaryReader.ReadUInt16();
                }
                catch(EndOfStreamException)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceInfo, "Info : End of stream : " + uiNumberOfSlot.ToString() + " slot(s) found.");
                    break;
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read slot configuration ('" + ex.Message + "').");
                    return false;
                }

                try
                {
                    usStreamLength = binaryReader.ReadUInt16();
                    
                    slotConfiguration.usSlotNumber = binaryReader.ReadUInt16();
                    slotConfiguration.streamConfiguration = new MemoryStream(binaryReader.ReadBytes(usStreamLength - 6));
                    
                    // A record is added only after all of its fields have been read.
                    dbxSlotConfigurationList.Add(slotConfiguration);
                    uiNumberOfSlot ++;
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read slot configuration ('" + ex.Message + "').");
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Part 8 holds four 16-bit counts: input PDs, input transfers, output PDs and output
        /// transfers. Only the two transfer counts are kept.
        /// </summary>
        private bool GetInputOutputAreaDef(DBxBinaryReader binaryReader)
        {
            try
            {
                ushort usNumberOfInputPD = binaryReader.ReadUInt16();
                usNumberOfInputTransfer = binaryReader.ReadUInt16();

                ushort usNumberOfOutputPD = binaryReader.ReadUInt16();
                usNumberOfOutputTransfer = binaryReader.ReadUInt16();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read slot configuration ('" + ex.Message + "').");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Part 10 holds one transfer definition, and its first byte is the function number. Values
        /// above 0x7F are input transfers and the rest are output transfers. For example, 0x83 goes
        /// to GetInputTransferDefinition and 0x03 to GetOutputTransferDefinition.
        /// </summary>
        private bool GetInOutTransferDefinition(DBxBinaryReader binaryReader)
        {
            byte byFunctionNumber;
            try
            {
                byFunctionNumber = binaryReader.ReadByte();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (function number) ('" + ex.Message + "').");
                return false;
            }

            if(byFunctionNumber > 0x7F)                 // input transfer definition
            {
                return GetInputTransferDefinition(binaryReader, byFunctionNumber);
            }
            else                                        // output transfer definition
            {
                return GetOutputTransferDefinition(binaryReader, byFunctionNumber);
            }
        }

        /// <summary>
        /// Layout after the function number: an element count byte, a 32-bit source address, then a
        /// 32-bit physical destination address. The function number decides whether the destination
        /// is a register or a flag, and LanverexLib converts the physical address to that register
        /// or flag number. Every value from 0x80 to 0x90 falls into one of the two groups; 0x91 and
        /// above are rejected.
        /// </summary>
        private bool GetInputTransferDefinition(DBxBinaryReader binaryReader, byte byFunctionNumber)
        {
            InputTransferDefinition inputTransferDefinition = new InputTransferDefinition();
            inputTransferDefinition.byFunctionNumber = byFunctionNumber;

            try
            {
                inputTransferDefinition.byNumberOfElement = binaryReader.ReadByte();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (number of elements) ('" + ex.Message + "').");
                return false;
            }

            try
            {
                // The source address is stored as read, without conversion.
                inputTransferDefinition.iSourceAddress = binaryReader.ReadUInt32();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (source address) ('" + ex.Message + "').");
                return false;
            }

            if(byFunctionNumber == byTRANSFER_BYTETOREGISTEREXPANDED || byFunctionNumber == byTRANSFER_WORDTOREGISTEREXPANDED     ||
               byFunctionNumber == byTRANSFER_BYTETOREGISTERCONCATENATED || byFunctionNumber == byTRANSFER_WORDTOREGISTERCONCATENATED ||
               byFunctionNumber == byTRANSFER_DOUBLEBYTETOREGISTEREXPANDED || byFunctionNumber == byTRANSFER_WORDTOREGISTEREXPANDEDSWAPPED ||
               byFunctionNumber == byTRANSFER_WORDTOREGISTERCONCATENATEDSWAPPED || byFunctionNumber == byTRANSFER_DOUBLEBYTETOREGISTEREXPANDEDSWAPPED ||
               byFunctionNumber == byTRANSFER_BYTETOREGISTERSIGNEDEXPANDED || byFunctionNumber == byTRANSFER_WORDTOREGISTERSIGNEDEXPANDED      ||
               byFunctionNumber == byTRANSFER_WORDTOREGISTERSWAPPEDSIGNEDEXPANDED || byFunctionNumber == byTRANSFER_DWORDTOREGISTER                 ||
               byFunctionNumber == byTRANSFER_DWORDTOREGISTERSWAPPED)
            {
                inputTransferDefinition.DestinationMediaType = SymbolType.Register;
                try
                {
                    uint iPhysicalAddress = binaryReader.ReadUInt32();
                    // A failed conversion returns false, and the definition is not added to the
                    // list.
                    if (!LanverexLib.TryToConvertRegisterNumberFromAddress(iPhysicalAddress, out inputTransferDefinition.iDestinationMediaAddress))
                    {
                        System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (destination address: unable to convert address to register number).");
                        return false;
                    }
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (destination address: register) ('" + ex.Message + "').");
                    return false;
                }
            }
            else if(byFunctionNumber == byTRANSFER_BYTETO8FLAGSWAPBYTE || byFunctionNumber == byTRANSFER_WORDTO16FLAGSWAPBYTE  ||
                    byFunctionNumber == byTRANSFER_BYTETO8FLAG         || byFunctionNumber == byTRANSFER_WORDTO16FLAG)
            {
                inputTransferDefinition.DestinationMediaType = SymbolType.Flag;
                try
                {
                    uint iPhysicalAddress = binaryReader.ReadUInt32();
                    if (!LanverexLib.TryToConvertFlagNumberFromAddress(iPhysicalAddress, out inputTransferDefinition.iDestinationMediaAddress))
                    {
                        System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (destination address: unable to convert address to flag number).");
                        return false;
                    }
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (destination address: flag) ('" + ex.Message + "').");
                }
            }
            else
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (function number not valid '" + byFunctionNumber.ToString() + "').");
                return false;
            }

            // Only definitions that reach this point are added, marked enabled, in file order.
            inputTransferDefinition.bEnabled = true;
            inputTransferDefinitionList.Add(inputTransferDefinition);
            return true;
        }

        /// <summary>
        /// Layout after the function number: an element count byte, a 32-bit physical source
        /// address converted to a register or flag number, then a 32-bit destination address. Every
        /// value from 0x00 to 0x0F falls into one of the two groups; 0x10 to 0x7F are rejected.
        /// </summary>
        private bool GetOutputTransferDefinition(DBxBinaryReader binaryReader, byte byFunctionNumber)
        {
            OutputTransferDefinition OutputTransferDefinition = new OutputTransferDefinition();
            OutputTransferDefinition.byFunctionNumber = byFunctionNumber;

            try
            {
                OutputTransferDefinition.byNumberOfElement = binaryReader.ReadByte();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (number of elements) ('" + ex.Message + "').");
                return false;
            }

            if(byFunctionNumber == byTRANSFER_BYTEOFREGISTEREXPANDED                || byFunctionNumber == byTRANSFER_WORDOFREGISTEREXPANDED                    ||
                byFunctionNumber == byTRANSFER_BYTEOFREGISTERCONCATENATED           || byFunctionNumber == byTRANSFER_WORDOFREGISTERCONCATENATED            ||
                byFunctionNumber == byTRANSFER_DOUBLEBYTEOFREGISTEREXPANDED         || byFunctionNumber == byTRANSFER_WORDOFREGISTEREXPANDEDSWAPPED         ||
                byFunctionNumber == byTRANSFER_WORDOFREGISTERCONCATENATEDSWAPPED    || byFunctionNumber == byTRANSFER_DOUBLEBYTEOFREGISTEREXPANDEDSWAPPED   ||
                byFunctionNumber == byTRANSFER_BYTEOFREGISTERSIGNEDEXPANDED         || byFunctionNumber == byTRANSFER_WORDOFREGISTERSIGNEDEXPANDED          ||
                byFunctionNumber == byTRANSFER_WORDOFREGISTERSWAPPEDSIGNEDEXPANDED  || byFunctionNumber == byTRANSFER_REGISTERTODWORD)
            {
                OutputTransferDefinition.SourceMediaType = SymbolType.Register;
                try
                {
                    uint iPhysicalAddress = binaryReader.ReadUInt32();
                    if (!LanverexLib.TryToConvertRegisterNumberFromAddress(iPhysicalAddress, out OutputTransferDefinition.iSourceMediaAddress))
                    {
                        System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (source address: unable to convert address to register number).");
                        return false;
                    }
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (source address: register) ('" + ex.Message + "').");
                    return false;
                }
            }
            else if(byFunctionNumber == byTRANSFER_8FLAGTOPIBYTESWAP || byFunctionNumber == byTRANSFER_16FLAGTOPIWORDSWAP    ||
                    byFunctionNumber == byTRANSFER_8FLAGTOPIBYTE     || byFunctionNumber == byTRANSFER_16FLAGTOPIWORD)
            {
                OutputTransferDefinition.SourceMediaType = SymbolType.Flag;
                try
                {
                    uint iPhysicalAddress = binaryReader.ReadUInt32();
                    if (!LanverexLib.TryToConvertFlagNumberFromAddress(iPhysicalAddress, out OutputTransferDefinition.iSourceMediaAddress))
                    {
                        System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (source address: unable to convert address to flag number).");
                        return false;
                    }
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (source address: flag) ('" + ex.Message + "').");
                }
            }
            else
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (function number not valid '" + byFunctionNumber.ToString() + "').");
                return false;
            }

            try
            {
                // The destination address is stored as read, without conversion.
                OutputTransferDefinition.iDestinationAddress = binaryReader.ReadUInt32();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read transfer definition (destination address) ('" + ex.Message + "').");
                return false;
            }

            OutputTransferDefinition.bEnabled = true;
            // Output definitions go to their own list, which the merge walks with its own index,
            // separate from the input list.
            outputTransferDefinitionList.Add(OutputTransferDefinition);
            return true;
        }

        /// <summary>
        /// Part 11 holds one type byte.
        /// </summary>
        private bool GetPeripheralAddressDefinition(DBxBinaryReader binaryReader)
        {
            byte byType;
            try
            {
                byType = binaryReader.ReadByte();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read peripheral address definition ('" + ex.Message + "').");
                return false;
            }

            // Only 0x01 selects module-based addressing; every other value, including 0x00,
            // selects global-based addressing.
            peripheralAddressDef = (byType == 0x01) ? PeripheralAddressDefinitionType.ModuleBased : PeripheralAddressDefinitionType.GlobalBased;
            return true;
        }

        /// <summary>
        /// Part 12 layout, all single bytes: expansion flag, slot count n, n global slot numbers,
        /// board slot number, ident length followed by the ident bytes, input transfer count
        /// followed by its order bytes, and output transfer count followed by its order bytes. Any
        /// read failure drops the whole description and returns false.
        /// </summary>
        private bool GetIOModuleDescription(DBxBinaryReader binaryReader)
        {
            DBxModuleDescription dbxModuleDescription = new DBxModuleDescription();

            try
            {
                byte byIsExpansion = binaryReader.ReadByte();
                // Any nonzero byte marks an expansion module.
                dbxModuleDescription.bIsExpansion = (byIsExpansion > 0x00) ? true : false;

                dbxModuleDescription.usNumberOfIOSlotConfigurations = binaryReader.ReadByte();
                for(int i = 0; i < dbxModuleDescription.usNumberOfIOSlotConfigurations; i++)
                {
                    // globalSlotNumbers stays null when the slot count is zero.
                    if(dbxModuleDescription.globalSlotNumbers == null)
                    {
                        dbxModuleDescription.globalSlotNumbers = new System.Collections.Generic.List<ushort>();
                    }
                    dbxModuleDescription.globalSlotNumbers.Add(binaryReader.ReadByte());
                }
                dbxModuleDescription.usBoardSlotNumber = binaryReader.ReadByte();

                int iIndentStringLen = binaryReader.ReadByte();
                dbxModuleDescription.sModuleIdent = Encoding.ASCII.GetString(binaryReader.ReadBytes(iIndentStringLen));
                // The last character of the ident is dropped; for example, 5 bytes give a
                // 4-character ident. A length of zero makes Substring throw, and the catch turns
                // that into a false return.
                dbxModuleDescription.sModuleIdent = dbxModuleDescription.sModuleIdent.Substring(0, dbxModuleDescription.sModuleIdent.Length - 1);

                dbxModuleDescription.usNumberOfInputTransferFunction = binaryReader.ReadByte();
                // Each order array is sized exactly to the count just read, so an array can be
                // empty but is never null.
                dbxModuleDescription.iTransferInputOrder = new int[dbxModuleDescription.usNumberOfInputTransferFunction];
                for(ushort us = 0; us < dbxModuleDescription.usNumberOfInputTransferFunction; us ++)
                {
                    dbxModuleDescription.iTransferInputOrder[us] = binaryReader.ReadByte();
                }

                dbxModuleDescription.usNumberOfOutputTransferFunction = binaryReader.ReadByte();
                dbxModuleDescription.iTransferOutputOrder = new int[dbxModuleDescription.usNumberOfOutputTransferFunction];
                for(int i = 0; i < dbxModuleDescription.usNumberOfOutputTransferFunction; i++)
                {
                    dbxModuleDescription.iTransferOutputOrder[i] = binaryReader.ReadByte();
                }
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to read slot description ('" + ex.Message + "').");
                return false;
            }

            dbxModuleDescriptionList.Add(dbxModuleDescription);
            return true;
        }

        /// <summary>
        /// Builds one ModuleConfiguration per module description, in file order. Expansion modules
        /// get only their ident, expansion flag, board slot and slot count; they get no slots and
        /// no transfers, and they consume no transfer definitions. For every other module, each
        /// global slot number is matched to a part 2 record. The module's order arrays then pull
        /// definitions from the shared lists.
        /// </summary>
        private void MergeConfiguration()
        {
            // These indexes run across all modules, so successive modules take definitions in file
            // order. Only whether an order entry is 0xFF matters, not its value. For example, with
            // three input definitions and modules whose orders are [0, 0xFF] and [1, 2], the first
            // module gets definition 0 and a placeholder, and the second gets definitions 1 and 2.
            int indexTransferInput = 0;
            int indexTransferOutput = 0;
            int iTotalNumberOfTransferInput = inputTransferDefinitionList.Count;

            ModuleConfiguration moduleConfiguration;
            DBxModuleDescription dbxIODescrition;
            foreach(Object objectDbxIODescription in dbxModuleDescriptionList)
            {
                moduleConfiguration = new ModuleConfiguration();
                dbxIODescrition = (DBxModuleDescription) objectDbxIODescription;

                moduleConfiguration.sModuleIndentifier  = dbxIODescrition.sModuleIdent;
                moduleConfiguration.bIsExpansion        = dbxIODescrition.bIsExpansion;
                moduleConfiguration.usBoardSlotNumber   = dbxIODescrition.usBoardSlotNumber;

                moduleConfiguration.usNumberOfIOSlotConfigurationUsedByModule = dbxIODescrition.usNumberOfIOSlotConfigurations;
                if(moduleConfiguration.bIsExpansion == false)
                {
                    IOSlotConfiguration ioSlotConfiguration;
                    for (int iSlot = 0; iSlot < moduleConfiguration.usNumberOfIOSlotConfigurationUsedByModule; iSlot++)
                    {
                        ioSlotConfiguration = new IOSlotConfiguration();

                        ioSlotConfiguration.usGlobalSlotNumber = dbxIODescrition.globalSlotNumbers[iSlot];
                        DBxSlotConfiguration dbxSlotConfiguration = GetDBxSlotConfigurationFromList(ioSlotConfiguration.usGlobalSlotNumber);
                        // A slot number with no part 2 record is skipped, so the slot list can be
                        // shorter than the module's slot count. The trace shows the board slot
                        // number, not the missing global slot.
                        if (dbxSlotConfiguration == null)
                        {
                            System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : unable to find the slot configuration for slot '" + moduleConfiguration.usBoardSlotNumber.ToString() + "'");
                            continue;
                        }

                        ioSlotConfiguration.usModuleIdent = dbxSlotConfiguration.usModuleIdent;
                        // The memory stream is shared by reference with the raw slot record, not
                        // copied.
                        ioSlotConfiguration.streamConfigurations = dbxSlotConfiguration.streamConfiguration;

                        // ioSlotConfiguration stays null if no slot record was found for any of
                        // the module's slots.
                        if (moduleConfiguration.ioSlotConfiguration == null)
                        {
                            moduleConfiguration.ioSlotConfiguration = new System.Collections.Generic.List<IOSlotConfiguration>();
                        }

                        moduleConfiguration.ioSlotConfiguration.Add(ioSlotConfiguration);
                    }

                    System.Collections.Generic.List<InputTransferDefinition> transferInputDefinitions = new System.Collections.Generic.List<InputTransferDefinition>();
                    for (ushort usTransferDefinition = 0; usTransferDefinition < dbxIODescrition.usNumberOfInputTransferFunction; usTransferDefinition++)
                    {
                        // A 0xFF entry produces a disabled placeholder without consuming a
                        // definition, so later modules still get the next real one.
                        if (dbxIODescrition.iTransferInputOrder[usTransferDefinition] != 0xFF)
                        {
                            if (indexTransferInput < iTotalNumberOfTransferInput)
                            {
                                transferInputDefinitions.Add(inputTransferDefinitionList[indexTransferInput++]);
                            }
                            else
                            {
                                // When the file holds fewer definitions than non-0xFF entries, the
                                // remaining positions are filled with disabled placeholders.
                                transferInputDefinitions.Add(GetUndefinedInputTransferDefinition());
                                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : input transfer function not available in list");
                            }
                        }
                        else
                        {
                            transferInputDefinitions.Add(GetUndefinedInputTransferDefinition());
                        }
                    }
                    // The list always has exactly as many entries as the order array, whether real
                    // or placeholder.
                    moduleConfiguration.inputTransferDefinitionList = transferInputDefinitions;

                    System.Collections.Generic.List<OutputTransferDefinition> transferOutputDefinitions = new System.Collections.Generic.List<OutputTransferDefinition>();
                    for (ushort usTransferDefinition = 0; usTransferDefinition < dbxIODescrition.usNumberOfOutputTransferFunction; usTransferDefinition++)
                    {
                        if (dbxIODescrition.iTransferOutputOrder[usTransferDefinition] != 0xFF)
                        {
                            if (indexTransferOutput < outputTransferDefinitionList.Count)
                            {
                                transferOutputDefinitions.Add(outputTransferDefinitionList[indexTransferOutput++]);
                            }
                            else
                            {
                                transferOutputDefinitions.Add(GetUndefinedOutputTransferDefinition());
                                System.Diagnostics.Trace.WriteLineIf(this.DBxReaderSwitch.TraceWarning, "Warning : output transfer function not available in list");
                            }
                        }
                        else
                        {
                            transferOutputDefinitions.Add(GetUndefinedOutputTransferDefinition());
                        }
                    }
                    moduleConfiguration.outputTransferDefinitionList = transferOutputDefinitions;
                }

                if (moduleConfigurationList == null)
                {
                    moduleConfigurationList = new System.Collections.Generic.List<ModuleConfiguration>();
                }

                moduleConfigurationList.Add(moduleConfiguration);
            }
        }

        /// <summary>
        /// Linear search that returns the first record with this slot number, or null when none
        /// matches. A later record with a duplicate slot number is never returned.
        /// </summary>
        private DBxSlotConfiguration GetDBxSlotConfigurationFromList(ushort usGlobalSlotNumber)
        {
            foreach (DBxSlotConfiguration slot in dbxSlotConfigurationList)
            {
                if(slot.usSlotNumber == usGlobalSlotNumber)
                {
                    return slot;
                }
            }
            return null;
        }

        /// <summary>
        /// Placeholders carry only bEnabled = false; every other field keeps its default value.
        /// </summary>
        private InputTransferDefinition GetUndefinedInputTransferDefinition()
        {
            InputTransferDefinition inputTransferDefinition = new InputTransferDefinition();
            inputTransferDefinition.bEnabled = false;
            return inputTransferDefinition;
        }

        private OutputTransferDefinition GetUndefinedOutputTransferDefinition()
        {
            OutputTransferDefinition outputTransferDefinition = new OutputTransferDefinition();
            outputTransferDefinition.bEnabled = false;
            return outputTransferDefinition;
        }

        #endregion Open & read binary configuration file

        #region Internal classes

        /// <summary>
        /// Raw part 12 record. The counts are ushort, but each is read from a single byte, so none
        /// exceeds 255.
        /// </summary>
        private class DBxModuleDescription
        {
            public bool bIsExpansion;
            public ushort usNumberOfIOSlotConfigurations;
            public System.Collections.Generic.List<ushort> globalSlotNumbers;

            public ushort usBoardSlotNumber;
            public string sModuleIdent;

            public ushort usNumberOfInputTransferFunction;
            public ushort usNumberOfOutputTransferFunction;

            public int[] iTransferInputOrder;
            public int[] iTransferOutputOrder;
        }

        /// <summary>
        /// Raw part 2 record. It is matched to modules by usSlotNumber, which
        /// GetDBxSlotConfigurationFromList compares with each module's global slot numbers.
        /// </summary>
        private class DBxSlotConfiguration
        {
            public ushort usSlotNumber;
            public ushort usModuleIdent;
            public MemoryStream streamConfiguration;
        }

        #endregion Internal classes

        #endregion File management

    }
}
