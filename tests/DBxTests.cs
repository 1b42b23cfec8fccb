/*
 * Checks DBSourceBuilder's text output and byte counts for DB and DBX segments, then runs a device
 * save end to end. A template script fills the slot configuration, the transfer list, the slot
 * description and the symbols. The saved CPU source is then assembled into DBX 13, and DBxReader
 * must rebuild the module from those bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.DBBuilder;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.SymbolDefinitionBuilder;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.Stubs.Sload5;
using Xunit;

namespace ElveRo.Tests
{
	public class DBxTests
	{
		[Fact]
		public void NumericElementsWriteTheirSizeAndValue()
		{
			// The third argument names the segment, which opens the text as a "; Cfg" comment line
			// before "DB 12".
			DBSourceBuilder db = new DBSourceBuilder(12, false, "Cfg");
			db.AddByte(7, "count");
			db.AddWord(42);
			// AddInt(-1) is written as the 16-bit pattern 0FFFFH and takes two bytes, like a WORD.
			db.AddInt(-1);
			// The true flag switches the value to hex, so 255 becomes 0FFH, while the next call
			// without it writes 255.
			db.AddDWord(255, "mask", true);
			db.AddDWord(255);
			// AddLInt(-2) takes four bytes and comes out as 0FFFFFFFEH.
			db.AddLInt(-2);
			Assert.Equal("; Cfg\nDB 12\n\tBYTE 7\t; count\n\tWORD 42\n\tWORD 0FFFFH\n\tDWORD 0FFH\t; mask\n"
				+ "\tDWORD 255\n\tDWORD 0FFFFFFFEH\nEDB\n", db.GetDb());
			// Size sums the byte widths: BYTE 1, WORD and INT 2 each, and three four-byte
			// elements, 17 in all.
			Assert.Equal(1 + 2 + 2 + 4 + 4 + 4, db.Size);
		}

		[Fact]
		public void StringAndMediaElementsWriteTextAndAddress()
		{
			// With true the builder opens a DBX, and it closes with EDBX; given no name, no
			// comment line comes before "DBX 13".
			DBSourceBuilder dbx = new DBSourceBuilder(13, true);
			dbx.AddString("PCD2.E110", "module");
			dbx.AddMedia(SymbolType.Register, 100);
			dbx.AddMedia(SymbolType.Flag, 7, "first flag");
			Assert.Equal("DBX 13\n\tSTRING \"PCD2.E110\"\t; module\n\tDWORD R 100\n\tDWORD F 7\t; first flag\nEDBX\n", dbx.GetDb());
			// The 9-character string counts 10 bytes, and each media address counts a DWORD of 4.
			Assert.Equal(10 + 4 + 4, dbx.Size);
		}

		[Fact]
		public void CommentElementsHoldNoDataAndEmptyOneIsBlankLine()
		{
			DBSourceBuilder db = new DBSourceBuilder(1, false, "");
			db.AddComment("Header");
			db.AddComment("");
			// An empty segment name still writes "; ", the empty comment becomes a bare "\r\n"
			// line, and comments add nothing to Size.
			Assert.Equal("; \nDB 1\n; Header\n\r\nEDB\n", db.GetDb());
			Assert.Equal(0, db.Size);
			// A DBX segment is refused; a DB segment's elements are appended.
			Assert.False(db.AddRange(new DBSourceBuilder(2, true)));
			DBSourceBuilder segment = new DBSourceBuilder(3, false);
			segment.AddWord(5);
			Assert.True(db.AddRange(segment));
			// Only the appended WORD counts, so Size goes from 0 to 2.
			Assert.Equal(2, db.Size);
		}

		/// <summary>
		/// A To-DBx script for an 8 input module: one slot configuration, one transfer of its 8
		/// inputs to flags from F 100, its description and a symbol.
		/// </summary>
		const string sTODBX_SCRIPT = @"
int iBoardSlot;
DevTool.IsIOSlot(xSlot, out iBoardSlot);
string sName = DevTool.GetObjectNameFromSlot(xSlot);
slotConfiguration.AddWord(0x2110, ""module ident"");
slotConfiguration.AddWord(8, ""entry length"");
slotConfiguration.AddWord(usSlotNumber, ""slot"");
slotConfiguration.AddWord(0x1234, ""configuration"");
DBSourceBuilder input = new DBSourceBuilder(0, false);
input.AddByte(0x8A, ""byte to 8 flags"");
input.AddByte(8, ""elements"");
input.AddDWord(0, ""module address"");
input.AddMedia(SymbolType.Flag, 100);
inputTransferDefinitionList.Add(input);
slotDescription.AddByte(0);
slotDescription.AddByte(1);
slotDescription.AddByte((byte)usSlotNumber);
slotDescription.AddByte((byte)iBoardSlot);
slotDescription.AddByte((byte)(sName.Length + 1));
slotDescription.AddString(sName);
slotDescription.AddByte(1);
slotDescription.AddByte(0);
slotDescription.AddByte(0);
symbolDefinitionList.Add(new SymbolDefinition(""InputFlags"", SymbolType.Flag, 100, ""inputs""));
";

		[Fact]
		public void SavedIOHandlingDBxReadsBackAsTheModulesConfiguration()
		{
			LanverexObjectManager objectManager = new LanverexObjectManager();
			Assert.True(objectManager.LoadIndex("en"));
			// The template's To-DBx script is replaced before the document exists, so the save
			// runs the test's script for this module.
			objectManager.GetTemplateNode("pcd2.iomodule.pcd2e110", "IOHandlingToDBxScript").InnerText = sTODBX_SCRIPT;
			DevDocument document = new DevDocument(objectManager);
			Assert.True(document.New("pcd2.controller.pcd2m480"));
			XmlNode xSlot = DevDocument.GetSlotNode(DevDocument.GetSlotCategoryNode(document.GetDeviceElement(), "onboardslots"), "onboardslots.slot1");
			// Onboard slot 1 here is what the reader must report as board slot 1.
			document.SetSlotContents(xSlot, objectManager.GetObjectData("pcd2.iomodule.pcd2e110"), null, null, null);
			// A fresh GUID folder keeps runs apart; it is deleted only when every assertion
			// passes.
			string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(sFolder);
			Assert.True(document.SaveAs(Path.Combine(sFolder, "cpu.pcd"), false, true, true));

			// The save writes the CPU source file with the DBX and the module's symbols.
			string sSource = File.ReadAllText(Path.Combine(sFolder, "_iocpu.src"));
			Assert.Contains("$GROUP S.IO", sSource);
			Assert.Contains("PUBL InputFlags", sSource);
			Assert.Contains("InputFlags EQU F 100\t\t;inputs", sSource);

			// The controller's DBX 13, once that source is in its program, reads back as the module.
			string sBinFile = Path.Combine(sFolder, "cpu.DBxbin");
			// Writes the bytes of DBX 13, assembled from the saved source, to the file the reader
			// opens.
			File.WriteAllBytes(sBinFile, DBxBlock.Assemble(sSource, 13));
			DBxReader reader = new DBxReader();
			List<ModuleConfiguration> modules = reader.OpenAndRead(sBinFile);
			ModuleConfiguration module = Assert.Single(modules);
			Assert.Equal("pcd2.iomodule.pcd2e110", module.sModuleIndentifier);
			Assert.False(module.bIsExpansion);
			Assert.Equal(1, module.usBoardSlotNumber);
			IOSlotConfiguration slot = Assert.Single(module.ioSlotConfiguration);
			Assert.Equal(0x2110, slot.usModuleIdent);
			// The script's configuration word 0x1234 comes back as the bytes 0x12, 0x34, high byte
			// first; the ident, length and slot words are not in this stream.
			Assert.Equal(new byte[] { 0x12, 0x34 }, slot.streamConfigurations.ToArray());
			InputTransferDefinition transfer = Assert.Single(module.inputTransferDefinitionList);
			Assert.True(transfer.bEnabled);
			// The element count 8 is the script's second input byte, and the destination comes
			// from its AddMedia(Flag, 100).
			Assert.Equal(8, transfer.byNumberOfElement);
			Assert.Equal(SymbolType.Flag, transfer.DestinationMediaType);
			Assert.Equal(100u, transfer.iDestinationMediaAddress);
			Assert.Empty(module.outputTransferDefinitionList);
			Assert.Equal(PeripheralAddressDefinitionType.ModuleBased, reader.PeripheralAddressDefType);
			Directory.Delete(sFolder, true);
		}
	}
}
