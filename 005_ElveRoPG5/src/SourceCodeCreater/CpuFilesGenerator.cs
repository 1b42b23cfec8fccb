using System; 
using System.Collections.Generic;
using ElveRo.PG5.DynamicMediaAllocation;
using ElveRo.PG5.SymbolDefinitionBuilder;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.XMLTools;

namespace ElveRo.PG5.SourceCodeCreater
{
	/// <summary>
	/// Class which reads a Xml CPU description file
	/// and creates the associated SDef and SInc files.
	/// </summary>
	public class CpuFilesGenerator
	{
		/// <summary>
		/// The file writer for writing both SDef and SInc files.
		/// </summary>
		private System.IO.StreamWriter fileWriter;

		/// <summary>
		/// Produces the ASM code that implements the IO data block.
		/// </summary>
		private IOHandlingDBxBuilder ioHandlingDBxBuilder;

		/// <summary>
		/// Class constructor.
		/// </summary>
		public CpuFilesGenerator()
		{
			ioHandlingDBxBuilder = new IOHandlingDBxBuilder();
		}

		/// <summary>
		/// Generates the SInc and SDef files.
		/// </summary>
		/// <param name="sXmlDataFilePath">The path of the Xml data file.</param>
		/// <param name="objectManager">Class that handles the XML device file.</param>
		public void GenerateFiles(string sXmlDataFilePath, LanverexObjectManager objectManager)
		{
			// get the Xml root device element
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(sXmlDataFilePath);
			string sDeviceSettingsFileName = fileInfo.Name;
			string sDeviceSettingsFileDir = fileInfo.DirectoryName;
			// The generated name prefixes "_io" to the settings file name and swaps its extension,
			// so "cpu.scf" gives "_iocpu.src" and the temporary "_iocpu.sr$" beside it.
			string sSourceFilePath = (sDeviceSettingsFileDir + "//") + LanverexLib.ChangeFileExtension("_io" + sDeviceSettingsFileName, ".src");
			// Output goes to a temporary file first so that UpdateFile can replace the real file
			// only when the content differs, leaving its timestamp untouched otherwise.
			string sIncludeFilePathTemp = (sDeviceSettingsFileDir + "//") + LanverexLib.ChangeFileExtension("_io" + sDeviceSettingsFileName, ".sr$");
			System.Xml.XmlElement xDevice = ElveRo.PG5.XMLTools.DevTool.GetDeviceElement(sXmlDataFilePath);
			// Without a device element nothing is written and no temporary file is created, so an
			// existing source file is left as it was.
			if (xDevice == null)
			{
				System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceError, string.Format("Error : Xml device element not found in '{0}' file.", sXmlDataFilePath));
				return;
			}
			// The builder must run before any Write call, because both the DBx text and the symbol
			// list read here come from this step.
			ioHandlingDBxBuilder.GeneratesData(xDevice, objectManager);
			// Encoding.Default writes in the machine's ANSI code page, not UTF-8, so the output
			// bytes depend on the system locale.
			fileWriter = new System.IO.StreamWriter(sIncludeFilePathTemp, false, System.Text.Encoding.Default);
			// write starting comments
			WriteStartingComments();
			// write the IO handling DB
			WriteIOHandlingDBx(ioHandlingDBxBuilder);
			// write symbols from IO definition
			WriteSystemSybolsFromIODefinition();
			// close the file
			fileWriter.Close();
			// The temporary file is compared, copied if different, and then deleted, so only the
			// ".src" file remains afterwards.
			UpdateFile(sSourceFilePath, sIncludeFilePathTemp);
		}

		/// <summary>
		/// Generates the source file.
		/// </summary>
		/// <param name="xDevice">The device element ('D' type).</param>
		/// <param name="sSourceFilePath">The new source file path.</param>
		/// <param name="sSourceFilePathTemp">The temporary source file path.</param>
		/// <param name="ioHandlingDBxBuilder">Produces the ASM code that implements the IO data block.</param>
		private void GenerateSourceFile(System.Xml.XmlElement xDevice, string sSourceFilePath, string sSourceFilePathTemp, IOHandlingDBxBuilder ioHandlingDBxBuilder)
		{
			// The temporary file is overwritten if it already exists, since append is false.
			fileWriter = new System.IO.StreamWriter(sSourceFilePathTemp, false, System.Text.Encoding.Default);
			// write starting comments
			WriteStartingComments();
			// write the IO handling DB
			WriteIOHandlingDBx(ioHandlingDBxBuilder);
			// close the file
			fileWriter.Close();
			// The same compare-then-replace step as in GenerateFiles, so unchanged output leaves
			// the existing file untouched.
			UpdateFile(sSourceFilePath, sSourceFilePathTemp);
		}

		/// <summary>
		/// Writes the dynamic media allocation section in the SDef file.
		/// </summary>
		/// <param name="xDevice">The device element ('D' type).</param>
		private void WriteDynamicMediaAllocation(System.Xml.XmlElement xDevice)
		{
			fileWriter.WriteLine();
			// set dynamic media allocation settings
			ElveRo.PG5.XMLTools.DevTool.xDeviceRoot = xDevice;
			string sDynamicSpaceEncoded = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "mediaallocation", "dynamicspace");
			MediasAllocation mediasAllocation = MediasAllocation.Parse(sDynamicSpaceEncoded);
			// write the volatile flags
			if (mediasAllocation.HasVolatileFlags.Value)
			{
				fileWriter.WriteLine(string.Format("__LAST_VOLATILE_FLAG__ EQU {0}\t\t;Flags between 0 and {0} are volatile", mediasAllocation.LastVolatileFlag.Value.ToString()));
				fileWriter.WriteLine("PUBL __LAST_VOLATILE_FLAG__");
				// The first nonvolatile flag is one past the last volatile one; a LastVolatileFlag
				// of 999 gives 1000.
				fileWriter.WriteLine(string.Format("__FIRST_NON_VOLATILE_FLAG__ EQU {0}\t;Flags between {0} and 8191 are nonvolatile", (mediasAllocation.LastVolatileFlag.Value + 1).ToString()));
			}
			else
			{
				// With no volatile flags, -1 marks an empty volatile range and the nonvolatile
				// range starts at flag 0.
				fileWriter.WriteLine("__LAST_VOLATILE_FLAG__ EQU -1\t\t;There are no volatile flags");
				fileWriter.WriteLine("PUBL __LAST_VOLATILE_FLAG__");
				fileWriter.WriteLine("__FIRST_NON_VOLATILE_FLAG__ EQU 0\t\t;Flags between 0 and 8191 are nonvolatile");
			}
			fileWriter.WriteLine("PUBL __FIRST_NON_VOLATILE_FLAG__");
			// write defined dynamics into group
			fileWriter.WriteLine("\r\n$group __DYNAMICS__");
			WriteDynamicAutoParameter("C", "COUNTER", mediasAllocation.Counters.Values);
			WriteDynamicAutoParameter("T", "TIMER", mediasAllocation.Timers.Values);
			WriteDynamicAutoParameter("R", "REGISTER", mediasAllocation.Registers.Values);
			WriteDynamicAutoParameter("F", "FLAG", mediasAllocation.Flags.Values);
			WriteDynamicAutoParameter("TEXT", "TEXT", mediasAllocation.Texts.Values);
			WriteDynamicAutoParameter("DB", "DB", mediasAllocation.DataBlocks.Values);
			// RAM texts and data blocks reuse the TEXT and DB media types, with the RAM qualifier
			// and distinct symbol names.
			WriteDynamicAutoParameter("TEXT", "RAM_TEXT", mediasAllocation.RAMTexts.Values, true);
			WriteDynamicAutoParameter("DB", "RAM_DB", mediasAllocation.RAMDataBlocks.Values, true);
			fileWriter.WriteLine("$endgroup ;__DYNAMICS__");
		}

		/// <summary>
		/// Writes a dynamic media allocation in the SDef file.
		/// </summary>
		/// <param name="sMediaType">The type of media.</param>
		/// <param name="sMediaName">The name of media.</param>
		/// <param name="mediaRange">The range of media.</param>
		private void WriteDynamicAutoParameter(string sMediaType, string sMediaName, Range mediaRange)
		{
			WriteDynamicAutoParameter(sMediaType, sMediaName, mediaRange, false);
		}

		/// <summary>
		/// Writes a dynamic media allocation in the SDef file.
		/// </summary>
		/// <param name="sMediaType">The type of media.</param>
		/// <param name="sMediaName">The name of media.</param>
		/// <param name="mediaRange">The range of media.</param>
		/// <param name="bRAM">Use the 'RAM' suffix</param>
		private void WriteDynamicAutoParameter(string sMediaType, string sMediaName, Range mediaRange, bool bRAM)
		{
			// The size in brackets is an inclusive count: a range of 100 to 199 gives "[100]".
			if (bRAM)
				fileWriter.WriteLine(string.Format("$AUTO RAM {0} {1}[{2}]", sMediaType, mediaRange.FirstValue.ToString(), (mediaRange.LastValue - mediaRange.FirstValue + 1).ToString()));
			else
				fileWriter.WriteLine(string.Format("$AUTO {0} {1}[{2}]", sMediaType, mediaRange.FirstValue.ToString(), (mediaRange.LastValue - mediaRange.FirstValue + 1).ToString()));
			fileWriter.WriteLine(string.Format("__FIRST_{0}__ EQU {1}", sMediaName, mediaRange.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("__LAST_{0}__ EQU {1}", sMediaName, mediaRange.LastValue.ToString()));
			// Both range bounds are exported so other modules can refer to them.
			fileWriter.WriteLine(string.Format("PUBL __FIRST_{0}__, __LAST_{0}__", sMediaName));
		}

		/// <summary>
		/// Writes the DBx string containing the IO handling assembler code.
		/// </summary>
		/// <param name="ioHandlingDBxBuilder">Generates the IO handling DBx code.</param>
		private void WriteIOHandlingDBx(IOHandlingDBxBuilder ioHandlingDBxBuilder)
		{
			string sDBx = ioHandlingDBxBuilder.DBxString;
			// An empty DBx writes nothing, not even the blank separator line.
			if (string.IsNullOrEmpty(sDBx))
			{
				System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceInfo, "Info : no IO handling DBx created.");
				return;
			}
			fileWriter.WriteLine();
			// write the DB to the file ...
			fileWriter.Write(sDBx);
		}

		/// <summary>
		/// Generates the include file.
		/// </summary>
		/// <param name="objectManager">Class that handles the XML device file.</param>
		/// <param name="xDevice">The device element ('D' type).</param>
		/// <param name="sCPUName">The CPU name.</param>
		/// <param name="sIncludeFilePath">The new include file path.</param>
		/// <param name="sIncludeFilePathTemp">The temporary include file path.</param>
		private void GenerateIncludeFile(LanverexObjectManager objectManager, System.Xml.XmlElement xDevice, string sCPUName, string sIncludeFilePath, string sIncludeFilePathTemp)
		{
			fileWriter = new System.IO.StreamWriter(sIncludeFilePathTemp, false, System.Text.Encoding.Default);
			// write starting comments
			WriteStartingComments();
			// write the PCD types
			WritePCDTypes(objectManager);
			// write symbols from hardware settings
			WriteSystemSymbolsFromHardwareSettings(objectManager, sCPUName);
			// write symbols from IO definition
			WriteSystemSybolsFromIODefinition();
			// close the file
			fileWriter.Close();
			UpdateFile(sIncludeFilePath, sIncludeFilePathTemp);
		}

		/// <summary>
		/// Writes the timer settings.
		/// </summary>
		/// <param name="mediasAllocation">Media allocation settings.</param>
		private void WriteTimerSettings(MediasAllocation mediasAllocation)
		{
			fileWriter.WriteLine(string.Format("__TIME_BASE__\tEQU {0}\t;Timer timebase in ms", mediasAllocation.TimerTimebase.Value.ToString()));
			fileWriter.WriteLine(string.Format("__LAST_TIMER__\tEQU {0}\t;Last timer number", mediasAllocation.LastTimer.Value.ToString()));
		}

		/// <summary>
		/// Writes a list of PCD controller types.
		/// </summary>
		/// <param name="objectManager">Class that handles the XML device file.</param>
		private void WritePCDTypes(LanverexObjectManager objectManager)
		{
			fileWriter.WriteLine("\r\n;PCD Types, values for S.CPU.PcdType");
			string sPCDTypeConstant, sPCDTypeComment;
			int iPCDTypeCount = objectManager.controllerTypeList.GetPCDTypeCount();
			// Numbering starts at 1, so PCD type number 0 never gets a constant; a number with no
			// constant is skipped.
			for (int i = 1; i < iPCDTypeCount; i++)
			{
				if (objectManager.controllerTypeList.GetPCDTypeConstantAndCommentFromNumber(i, out sPCDTypeConstant, out sPCDTypeComment))
				{
					if (!string.IsNullOrEmpty(sPCDTypeConstant))
					{
						// Each constant is wrapped in double underscores, the form that PcdType
						// later refers to.
						fileWriter.Write(string.Format("__" + sPCDTypeConstant + "__ EQU {0}", i.ToString()));
						if (!string.IsNullOrEmpty(sPCDTypeComment))
							fileWriter.WriteLine(string.Format("\t\t;{0}", sPCDTypeComment));
						else
							fileWriter.WriteLine();
					}
				}
			}
		}

		/// <summary>
		/// Writes system symbols from the 'Hardware Settings'.
		/// </summary>
		/// <param name="objectManager">Class that handles the XML device file.</param>
		/// <param name="sCPUName">The CPU name.</param>
		private void WriteSystemSymbolsFromHardwareSettings(LanverexObjectManager objectManager, string sCPUName)
		{
			fileWriter.WriteLine("\r\n;System symbols");
			fileWriter.WriteLine(";from Hardware Settings");
			string sbusstation = DevTool.GetStringProperty("this", "this", "sbus", "sbusstation");
			// write the S.PRJ.* symbols
			fileWriter.WriteLine(string.Format("S.PRJ.{0}.SbusStation EQU {1}\t\t;S-Bus station number", GetCPUSymbolName(sCPUName), sbusstation));
			// write the S.CPU.* symbols
			fileWriter.WriteLine("$GROUP S.CPU");
			string sPCDTypeConstant = objectManager.controllerTypeList.GetPCDTypeConstantFromXml(DevTool.GetDeviceName());
			// Returning here leaves the S.CPU group open without its $ENDGROUP line.
			if (string.IsNullOrEmpty(sPCDTypeConstant))
			{
				System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceError, "Error : PcdType constant not set.");
				return;
			}
			fileWriter.WriteLine(string.Format("PcdType EQU __{0}__\t\t;PCD types, see __PCDx_Mxxx-- symbols", sPCDTypeConstant));
			string sNTSystem = ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "system", "ntsystem");
			// When the property is absent, PCD3 types and PCD2_M480 count as new systems and all
			// others as old.
			if (string.IsNullOrEmpty(sNTSystem))
			{
				if (sPCDTypeConstant.StartsWith("PCD3") || sPCDTypeConstant == "PCD2_M480")
					sNTSystem = "1";
				else
					sNTSystem = "0";
			}
			fileWriter.WriteLine(string.Format("NT_System EQU {0}\t\t\t\t;1 for new PCD types, 0 for old", sNTSystem));
			fileWriter.WriteLine("Cpu EQU 0\t\t\t\t\t;CPU number");
			string sPCD3System = "0";
			if (sPCDTypeConstant.StartsWith("PCD3"))
				sPCD3System = string.Format("__{0}__", sPCDTypeConstant);
			fileWriter.WriteLine(string.Format("PCD3_System EQU {0}\t\t\t\t;PCD3 type, or 0 if not PCD3", sPCD3System));
			string sPCD2M5System = "0";
			if (sPCDTypeConstant.StartsWith("PCD2_M5"))
				sPCD2M5System = string.Format("__{0}__", sPCDTypeConstant);
			fileWriter.WriteLine(string.Format("PCD2M5_System EQU {0}\t\t\t\t;PCD2_M5 type, or 0 if not PCD2_M5", sPCD2M5System));
			// These two symbols are written only for device names beginning with "pcd3m".
			if(DevTool.GetDeviceName().StartsWith("pcd3m"))
			{
				fileWriter.WriteLine(string.Format("FullHandshakeOnPort0 EQU {0}\t\t;Full RS-232 handshaking on Port 0", DevTool.GetIntProperty("onboardcomms", "rs232", "serialsbus", "fullhandshake").ToString()));
				fileWriter.WriteLine(string.Format("Xob1Enable EQU {0}\t\t\t\t;XOB 1 enabled", DevTool.GetIntProperty("this", "this", "options", "xob1enable").ToString()));
			}
			if(DevTool.GetBoolProperty("this", "this", "sbus", "sbusenabled"))
			{
				fileWriter.WriteLine(string.Format("SbusStation EQU {0}\t\t\t\t;S-Bus station number", sbusstation));
				int iPort;
				uint uiBaudRate;
				string sMode;
				// On failure the out values are still written, whatever GetSBusInfo left in them.
				if (!DevTool.GetSBusInfo(out iPort, out uiBaudRate, out sMode))
					System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceWarning, "Warning : S-Bus info not found.");
				fileWriter.WriteLine(string.Format("SbusPguPort EQU {0}\t\t\t;Serial PGU port number, -1=none", iPort.ToString()));
				fileWriter.WriteLine(string.Format("SbusBaudRate EQU {0}\t\t\t;Serial port baud rate", uiBaudRate.ToString()));
				fileWriter.WriteLine(string.Format("SbusMode EQU {0}\t\t\t\t;Serial port mode, 0=Break, 1=Parity, 2=Data", DevTool.GetSBusMode(sMode)));
				DevTool.GetModemInfo(out iPort, out uiBaudRate, out sMode);
				fileWriter.WriteLine(string.Format("SbusModemPort EQU {0}\t\t\t;Modem port number, -1=none", iPort.ToString()));
				fileWriter.WriteLine(string.Format("SbusModemBaudRate EQU {0}\t\t;Modem baud rate", uiBaudRate.ToString()));
				fileWriter.WriteLine(string.Format("SbusModemMode EQU {0}\t\t\t;0=Break, 1=Parity, 2=Data", DevTool.GetSBusMode(sMode)));
			}
			if (DevTool.GetBoolPropertiesEx("onboardcomms", string.Empty, "tcpip", "enabledtcpip"))
			{
				uint IPNode, IPChannel, IPNode2, IPChannel2;
				bool bIPModule2;
				DevTool.GetIPInfo(out IPNode, out IPChannel, out bIPModule2, out IPNode2, out IPChannel2);
				fileWriter.WriteLine(string.Format("IPNode EQU {0}\t\t\t\t\t;IP node number", IPNode.ToString()));
				fileWriter.WriteLine(string.Format("IPChannel EQU {0}\t\t\t\t;IP channel number", IPChannel.ToString()));
				// The second IP node and channel are written only when a second IP module is
				// present.
				if (bIPModule2)
				{
					fileWriter.WriteLine(string.Format("IPNode2 EQU {0}\t\t\t\t;IP node number, IP module 2", IPNode2.ToString()));
					fileWriter.WriteLine(string.Format("IPChannel2 EQU {0}\t\t\t\t;IP channel number, IP module 2", IPChannel2.ToString()));
				}
			}
			fileWriter.WriteLine("$ENDGROUP\t;S.CPU");
		}

		/// <summary>
		/// Writes system symbols from the 'Software Setting' generated media allocation.
		/// </summary>
		/// <param name="mediasAllocation">Media allocation settings</param>
		private void WriteSystemSymbolsFromMediaAllocation(MediasAllocation mediasAllocation)
		{
			fileWriter.WriteLine(";from Software Settings");
			// write the time settings
			fileWriter.WriteLine(string.Format("LastTimer EQU T {0}\t\t\t\t\t;Last timer number", mediasAllocation.LastTimer.Value.ToString()));
			fileWriter.WriteLine(string.Format("TimerTimebase EQU {0}\t\t\t\t;Timer timebase in ms", mediasAllocation.TimerTimebase.Value.ToString()));
			// write the volatile flags
			bool bHasVolatileFlags = mediasAllocation.HasVolatileFlags.Value;
			fileWriter.WriteLine(string.Format("HasVolatileFlags EQU {0}\t\t\t\t;1=has volatile Flags", bHasVolatileFlags ? "1" : "0"));
			if (bHasVolatileFlags)
			{
				fileWriter.WriteLine(string.Format("LastVolatileFlag EQU F {0}\t\t\t;Flags between 0 and {0} are volatile", mediasAllocation.LastVolatileFlag.Value.ToString()));
				fileWriter.WriteLine(string.Format("FirstNonvolatileFlag EQU F {0}\t\t;Flags between {0} and 8191 are volatile", (mediasAllocation.LastVolatileFlag.Value + 1).ToString()));
			}
			else
			{
				fileWriter.WriteLine("LastVolatileFlag EQU -1\t\t\t\t;There are no volatile Flags");
				fileWriter.WriteLine("FirstNonvolatileFlag EQU F 0\t\t;Flags between 0 and 8191 are nonvolatile");
			}
      fileWriter.WriteLine(string.Format("FirstDynCounter EQU C {0}\t\t\t;First dynamic Counter address", mediasAllocation.Counters.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynCounter EQU C {0}\t\t\t;Last dynamic Counter address", mediasAllocation.Counters.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynTimer EQU T {0}\t\t\t\t;First dynamic Timer address", mediasAllocation.Timers.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynTimer EQU T {0}\t\t\t\t;Last dynamic Timer address", mediasAllocation.Timers.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynRegister EQU R {0}\t\t\t;First dynamic Register address", mediasAllocation.Registers.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynRegister EQU R {0}\t\t\t;Last dynamic Register address", mediasAllocation.Registers.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynFlag EQU F {0}\t\t\t\t;First dynamic Flag address", mediasAllocation.Flags.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynFlag EQU F {0}\t\t\t\t;Last dynamic Flag address", mediasAllocation.Flags.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynText EQU TEXT {0}\t\t\t;First dynamic Text address", mediasAllocation.Texts.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynText EQU TEXT {0}\t\t\t;Last dynamic Text address", mediasAllocation.Texts.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynDB EQU DB {0}\t\t\t\t;First dynamic DB address", mediasAllocation.DataBlocks.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynDB EQU DB {0}\t\t\t\t;Last dynamic DB address", mediasAllocation.DataBlocks.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynRamText EQU RAM TEXT {0}\t;First dynamic RAM Text address", mediasAllocation.RAMTexts.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynRamText EQU RAM TEXT {0}\t;Last dynamic RAM Text address", mediasAllocation.RAMTexts.Values.LastValue.ToString()));
			fileWriter.WriteLine(string.Format("FirstDynRamDB EQU RAM DB {0}\t\t;First dynamic RAM DB address", mediasAllocation.RAMDataBlocks.Values.FirstValue.ToString()));
			fileWriter.WriteLine(string.Format("LastDynRamDB EQU RAM DB {0}\t\t;Last dynamic RAM DB address", mediasAllocation.RAMDataBlocks.Values.LastValue.ToString()));
		}

		/// <summary>
		/// Writes system symbols from the 'IO Definition' IO type list.
		/// </summary>
		private void WriteSystemSybolsFromIODefinition()
		{
			List<SymbolDefinition> _symbolList = ioHandlingDBxBuilder.SymbolList;
			if (_symbolList == null || _symbolList.Count == 0)
			{
				System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceInfo, "Info : IO symbol list not defined or empty.");
				return;
			}
			// write all defined symbols in group S.IO
			fileWriter.WriteLine();
			fileWriter.WriteLine(";System symbols from IO definition");
			fileWriter.WriteLine("$GROUP S.IO");
			foreach (SymbolDefinition _symbol in _symbolList)
			{
				if (_symbol.Public)
					fileWriter.WriteLine("PUBL " + _symbol.Name);
				fileWriter.WriteLine(_symbol.GetSymbolDeclaration());
			}
			fileWriter.WriteLine("$ENDGROUP\t;S.IO");
		}

		/// <summary>
		/// Writes the standard starting comments.
		/// </summary>
		private void WriteStartingComments()
		{
			fileWriter.WriteLine("; Generated by the Device Configurator");
		}

		/// <summary>
		/// Updates the new include file.
		/// </summary>
		/// <param name="sExistingFile">The existing file to update.</param>
		/// <param name="sNewFile">The new file.</param>
		private void UpdateFile(string sExistingFile, string sNewFile)
		{
			// check files diffs and updates the original if file have differences
			if (!LanverexLib.FileCompare(sExistingFile, sNewFile))
			{
				try
				{
					// Overwrite is allowed, so an existing file is replaced; a failed copy is
					// traced, the temp file is kept and the error is passed to the caller.
					System.IO.File.Copy(sNewFile, sExistingFile, true);
				}
				catch (Exception eUnableToCopy)
				{
					System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceError, string.Format("Error : unable to copy the file '{0}' into '{1}' ('{2}').", sNewFile, sExistingFile, eUnableToCopy.Message));
					throw;
				}
			}

			// delete the temporary file
			try
			{
				// The temporary file is deleted when it matched the existing file or was copied.
				System.IO.File.Delete(sNewFile);
			}
			catch (Exception eUnabelToDelete)
			{
				System.Diagnostics.Trace.WriteLineIf(SCC_Global.SourceCodeCreaterSwitch.TraceError, string.Format("Error : unable to delete the temp file '{0}' ('{1}').", sNewFile, eUnabelToDelete.Message));
			}
		}

		/// <summary>
		/// Convert a CPU name into a symbol compatible string.
		/// </summary>
		/// <param name="sCPUName">The CPU name.</param>
		/// <returns>A CPU Name which can be used as a symbol.</returns>
		private string GetCPUSymbolName(string sCPUName)
		{
			char[] chCPUName = sCPUName.ToCharArray();
			// Every character in this set becomes an underscore, so "my cpu-1" gives "My_cpu_1".
			string sForbiddens = " $%'-@~`´~!()^#&+,=[].";
			for (int i = 0; i < chCPUName.Length; i++)
				if (sForbiddens.IndexOf(chCPUName[i]) >= 0)
					chCPUName[i] = '_';
			// An empty CPU name throws here, because index 0 does not exist.
			chCPUName[0] = Char.ToUpper(chCPUName[0]);
			return new string(chCPUName);
		}

	}
}
