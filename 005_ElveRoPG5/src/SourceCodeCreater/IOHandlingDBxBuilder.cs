using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Xml;

using ElveRo.PG5.DBBuilder;
using ElveRo.PG5.IOHandlingDBxScript;
using ElveRo.PG5.SymbolDefinitionBuilder;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;

namespace ElveRo.PG5.SourceCodeCreater
{
	/// <summary>
	/// Builds the source of the IO handling DBX (SCC_Global.iDBX_IOCONFIGURATION) of a device, the
	/// block that DBxReader reads back from the controller, and the symbols of its I/O modules.
	/// Each module of the device in an I/O slot ("slotN") runs the To-DBx script of its template,
	/// which fills, for its slot:
	/// - slotConfiguration: the slot configuration entries (WORD module ident, WORD entry length
	///   counting these 6 bytes, WORD slot number usSlotNumber, then the configuration bytes);
	/// - inputTransferDefinitionList and outputTransferDefinitionList: one block per transfer
	///   (BYTE function number, BYTE number of elements, then for an input DWORD source address
	///   and the destination media, for an output the source media and DWORD destination address);
	/// - slotDescription: the module description (BYTE expansion 0, BYTE number of slot
	///   configurations, a BYTE slot number for each, BYTE board slot, BYTE length and STRING
	///   module name, BYTE number of input transfers, a BYTE order (0xFF unused) for each, and the
	///   same for the outputs);
	/// - symbolDefinitionList: the symbols of the module.
	/// Each block is a part of the DBX: WORD part length (these 4 bytes included), WORD part type,
	/// then the part's data; this builder writes the parts and the description of each expansion.
	/// </summary>
	public class IOHandlingDBxBuilder
	{
		#region Consts
		private const ushort usPART_HEADER = 0;
		private const ushort usPART_CONFIGURATOR_VERSION = 1;
		private const ushort usPART_IO_SLOTS_CONFIGURATION = 2;
		private const ushort usPART_INPUT_OUTPUT_AREA_DEFINITION = 8;
		private const ushort usPART_IN_OUT_TRANSFER_DEFINITION_V2 = 10;
		private const ushort usPART_PERIPHERAL_PD_ADDRESS_DEFINITION_V2 = 11;
		private const ushort usPART_IO_MODULE_DESCRIPTION = 12;

		/// <summary>Structure version of the DBX (its transfer and address parts are version 2).</summary>
		private const ushort usDBX_STRUCTURE_VERSION = 2;
		private const ushort usCONFIGURATOR_VERSION = 1;
		private const string sHEADER = "IO handling";
		#endregion

		private string sDBx = string.Empty;
		private List<SymbolDefinition> symbolList = new List<SymbolDefinition>();

		/// <summary>
		/// The DBX source built by GeneratesData, empty when no module has IO handling.
		/// </summary>
		public string DBxString
		{
			get { return sDBx; }
		}

		/// <summary>
		/// The symbols the module scripts defined in GeneratesData.
		/// </summary>
		public List<SymbolDefinition> SymbolList
		{
			get { return symbolList; }
		}

		/// <summary>
		/// Runs the To-DBx script of each I/O module of the device and builds the DBX and the symbol
		/// list from what they give.
		/// </summary>
		/// <param name="xDevice">The device element.</param>
		/// <param name="objectManager">Holds the templates and their scripts.</param>
		public void GeneratesData(XmlElement xDevice, LanverexObjectManager objectManager)
		{
			sDBx = string.Empty;
			symbolList = new List<SymbolDefinition>();
			DevTool.xDeviceRoot = xDevice;

			DBConfVersion version = new DBConfVersion(usDBX_STRUCTURE_VERSION, usCONFIGURATOR_VERSION);
			DBSourceBuilder slotConfigurations = new DBSourceBuilder(0, false);
			List<DBSourceBuilder> inputTransfers = new List<DBSourceBuilder>();
			List<DBSourceBuilder> outputTransfers = new List<DBSourceBuilder>();
			List<DBSourceBuilder> descriptions = new List<DBSourceBuilder>();
			Dictionary<string, Assembly> scripts = new Dictionary<string, Assembly>();
			ushort usInputModules = 0, usOutputModules = 0, usModules = 0;

			// Same walk as the upload: the slots of a board, then those of its expansion.
			ushort usGlobalSlotNumber = 0;
			string sSlotsPath = "onboardslots";
			XmlNodeList slotNodes;
			while ((slotNodes = DevTool.GetSlotList(sSlotsPath)) != null)
			{
				XmlNode xExpansion = null;
				foreach (XmlNode xSlot in slotNodes)
				{
					int iBoardSlot;
					// A free slot holds an object without a name.
					string sObjectName = DevTool.GetObjectNameFromSlot(xSlot);
					if (!DevTool.IsIOSlot(xSlot, out iBoardSlot))
					{
						if (DevTool.GetSlotNameFromSlot(xSlot) == "expansion" && sObjectName.Length > 0)
							xExpansion = xSlot;
						continue;
					}
					ushort usSlotNumber = usGlobalSlotNumber++;
					if (sObjectName.Length == 0)
						continue;
					Assembly assembly = GetScript(scripts, sObjectName, objectManager);
					if (assembly == null)
						continue;

					DBSourceBuilder slotConfiguration = new DBSourceBuilder(0, false);
					DBSourceBuilder slotDescription = new DBSourceBuilder(0, false);
					List<DBSourceBuilder> inputs = new List<DBSourceBuilder>();
					List<DBSourceBuilder> outputs = new List<DBSourceBuilder>();
					List<SymbolDefinition> symbols = new List<SymbolDefinition>();
					IOHandlingToDBxScritpRunner runner = new IOHandlingToDBxScritpRunner();
					runner.Name = sObjectName;
					runner.SetClassAssembly(assembly);
					if (!runner.RunIOToDBx(new object[] { xDevice, (XmlElement)xSlot, usSlotNumber, version,
						slotConfiguration, inputs, outputs, slotDescription, symbols }))
					{
						Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceError, string.Format("Error : IO handling script of '{0}' in slot {1} failed.", sObjectName, iBoardSlot));
						continue;
					}
					slotConfigurations.AddRange(slotConfiguration);
					inputTransfers.AddRange(inputs);
					outputTransfers.AddRange(outputs);
					if (inputs.Count > 0) usInputModules++;
					if (outputs.Count > 0) usOutputModules++;
					descriptions.Add(slotDescription);
					symbolList.AddRange(symbols);
					usModules++;
				}
				if (xExpansion == null)
					break;
				descriptions.Add(GetExpansionDescription(DevTool.GetObjectNameFromSlot(xExpansion)));
				sSlotsPath += ".expansion.slots";
			}

			if (usModules == 0)
			{
				Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceInfo, "Info : no module with IO handling.");
				return;
			}

			DBSourceBuilder dbx = new DBSourceBuilder(SCC_Global.iDBX_IOCONFIGURATION, true, "IO handling");
			DBSourceBuilder part = new DBSourceBuilder(0, false);
			part.AddString(sHEADER);
			AddPart(dbx, usPART_HEADER, part, "Header");

			part = new DBSourceBuilder(0, false);
			part.AddWord(version.DBxStructureVersion, "DBX structure version");
			part.AddWord(version.ConfiguratorVersion, "configurator version");
			AddPart(dbx, usPART_CONFIGURATOR_VERSION, part, "Configurator version");

			if (slotConfigurations.Size > 0)
				AddPart(dbx, usPART_IO_SLOTS_CONFIGURATION, slotConfigurations, "I/O slots configuration");

			part = new DBSourceBuilder(0, false);
			part.AddWord(usInputModules, "input modules");
			part.AddWord((ushort)inputTransfers.Count, "input transfers");
			part.AddWord(usOutputModules, "output modules");
			part.AddWord((ushort)outputTransfers.Count, "output transfers");
			AddPart(dbx, usPART_INPUT_OUTPUT_AREA_DEFINITION, part, "Input and output areas");

			foreach (DBSourceBuilder transfer in inputTransfers)
				AddPart(dbx, usPART_IN_OUT_TRANSFER_DEFINITION_V2, transfer, "Input transfer");
			foreach (DBSourceBuilder transfer in outputTransfers)
				AddPart(dbx, usPART_IN_OUT_TRANSFER_DEFINITION_V2, transfer, "Output transfer");

			// 1 for addresses that follow the module place ("auto"), 0 for user defined ones.
			part = new DBSourceBuilder(0, false);
			bool bUserDefined = DevTool.GetStringProperty("this", "this", "iohandling", "peripheraladdressdefinition") == "userdef";
			part.AddByte((byte)(bUserDefined ? 0 : 1), bUserDefined ? "user defined" : "auto");
			AddPart(dbx, usPART_PERIPHERAL_PD_ADDRESS_DEFINITION_V2, part, "Peripheral address definition");

			foreach (DBSourceBuilder description in descriptions)
				AddPart(dbx, usPART_IO_MODULE_DESCRIPTION, description, "I/O module description");

			sDBx = dbx.GetDb();
		}

		/// <summary>
		/// Compiles the To-DBx script of a template once.
		/// </summary>
		/// <returns>The script assembly, or null when the template has none or it does not compile.</returns>
		private Assembly GetScript(Dictionary<string, Assembly> scripts, string sObjectName, LanverexObjectManager objectManager)
		{
			Assembly assembly;
			if (scripts.TryGetValue(sObjectName, out assembly))
				return assembly;
			// The template's element beside its IOHandlingFromDBxScript.
			XmlNode xScript = objectManager.GetTemplateNode(sObjectName, "IOHandlingToDBxScript");
			if (xScript != null && xScript.InnerText.Trim().Length > 0)
			{
				IOHandlingToDBxScriptSourceBuilder sourceBuilder = new IOHandlingToDBxScriptSourceBuilder();
				IOHandlingToDBxScriptCompiler compiler = new IOHandlingToDBxScriptCompiler();
				compiler.Name = sObjectName;
				assembly = compiler.Compile(sourceBuilder.GetClassSourceCode(xScript.InnerText));
				if (assembly == null)
					Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceError, string.Format("Error : IO handling script of '{0}' does not compile.", sObjectName));
			}
			scripts[sObjectName] = assembly;
			return assembly;
		}

		/// <summary>
		/// The description of an expansion: only its name, as it has no I/O of its own.
		/// </summary>
		private DBSourceBuilder GetExpansionDescription(string sObjectName)
		{
			DBSourceBuilder description = new DBSourceBuilder(0, false);
			description.AddByte(1, "expansion");
			description.AddByte(0, "slot configurations");
			description.AddByte(0, "board slot");
			description.AddByte((byte)(sObjectName.Length + 1), "name length");
			description.AddString(sObjectName);
			description.AddByte(0, "input transfers");
			description.AddByte(0, "output transfers");
			return description;
		}

		/// <summary>
		/// Appends a part: its length, its type and its data.
		/// </summary>
		private static void AddPart(DBSourceBuilder dbx, ushort usPartType, DBSourceBuilder data, string sComment)
		{
			dbx.AddComment(sComment);
			dbx.AddWord((ushort)(4 + data.Size), "part length");
			dbx.AddWord(usPartType, "part type");
			dbx.AddRange(data);
		}
	}
}
