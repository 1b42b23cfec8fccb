using System.Collections.Generic;
using ElveRo.PG5.SymbolDefinitionBuilder;

namespace ElveRo.PG5.ConfigurationConversion
{
	/// <summary>
	/// Peripherial behaviour struct saved in the device files (*.bundle, *.device, etc.)
	/// </summary>
	public struct IOSlotConfiguration
    {
        /// <summary>
        /// Slot number counted across the whole rack, expansions included, not within one board.
        /// </summary>
        public ushort usGlobalSlotNumber;
        public ushort usModuleIdent;
        /// <summary>
        /// Raw configuration bytes for the slot; the struct copies only the reference, so copies of
        /// it share one stream.
        /// </summary>
        public System.IO.MemoryStream streamConfigurations;
    }

    public struct InputTransferDefinition
    {
        public bool bEnabled;
        public byte byFunctionNumber;
        public byte byNumberOfElement;
        /// <summary>
        /// Address inside the module; the data is copied from there into the media at
        /// iDestinationMediaAddress.
        /// </summary>
        public uint iSourceAddress;	// in the module
        public SymbolType DestinationMediaType;
        public uint iDestinationMediaAddress;
    }

    public struct ModuleConfiguration
    {
        public string sModuleIndentifier;
        public bool bIsExpansion;
        public ushort usBoardSlotNumber;
        /// <summary>
        /// Number of entries expected in ioSlotConfiguration.
        /// </summary>
        public ushort usNumberOfIOSlotConfigurationUsedByModule;
        public List<IOSlotConfiguration> ioSlotConfiguration;
        /// <summary>
        /// Count kept next to the list; the two must agree when the file is written and read back.
        /// </summary>
        public int iNumberOfInputTransferFunction;
        public List<InputTransferDefinition> inputTransferDefinitionList;
        /// <summary>
        /// Count kept next to the list; the two must agree when the file is written and read back.
        /// </summary>
        public int iNumberOfOutputTransferFunction;
        public List<OutputTransferDefinition> outputTransferDefinitionList;
    }

    public enum PeripheralAddressDefinitionType
    {
        auto,
        userdef,
        /// <summary>The DBx names "auto" so: addresses follow the module's place in the rack.</summary>
        ModuleBased = auto,
        /// <summary>The DBx names "userdef" so: addresses defined by the user in one global area.</summary>
        GlobalBased = userdef
    } ;

    public struct OutputTransferDefinition
    {
        public bool bEnabled;
        public byte byFunctionNumber;
        public byte byNumberOfElement;
        public SymbolType SourceMediaType;
        public uint iSourceMediaAddress;
        /// <summary>
        /// Address inside the module that receives data from the source media.
        /// </summary>
        public uint iDestinationAddress;		// in the module
    }
}
