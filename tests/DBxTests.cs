using ElveRo.PG5.DBBuilder;
using ElveRo.PG5.SymbolDefinitionBuilder;
using Xunit;

namespace ElveRo.Tests
{
	public class DBxTests
	{
		[Fact]
		public void NumericElementsWriteTheirSizeAndValue()
		{
			DBSourceBuilder db = new DBSourceBuilder(12, false, "Cfg");
			db.AddByte(7, "count");
			db.AddWord(42);
			db.AddInt(-1);
			db.AddDWord(255, "mask", true);
			db.AddDWord(255);
			db.AddLInt(-2);
			Assert.Equal("; Cfg\nDB 12\n\tBYTE 7\t; count\n\tWORD 42\n\tWORD 0FFFFH\n\tDWORD 0FFH\t; mask\n"
				+ "\tDWORD 255\n\tDWORD 0FFFFFFFEH\nEDB\n", db.GetDb());
			Assert.Equal(1 + 2 + 2 + 4 + 4 + 4, db.Size);
		}

		[Fact]
		public void StringAndMediaElementsWriteTextAndAddress()
		{
			DBSourceBuilder dbx = new DBSourceBuilder(13, true);
			dbx.AddString("PCD2.E110", "module");
			dbx.AddMedia(SymbolType.Register, 100);
			dbx.AddMedia(SymbolType.Flag, 7, "first flag");
			Assert.Equal("DBX 13\n\tSTRING \"PCD2.E110\"\t; module\n\tDWORD R 100\n\tDWORD F 7\t; first flag\nEDBX\n", dbx.GetDb());
			Assert.Equal(10 + 4 + 4, dbx.Size);
		}

		[Fact]
		public void CommentElementsHoldNoDataAndEmptyOneIsBlankLine()
		{
			DBSourceBuilder db = new DBSourceBuilder(1, false, "");
			db.AddComment("Header");
			db.AddComment("");
			Assert.Equal("; \nDB 1\n; Header\n\r\nEDB\n", db.GetDb());
			Assert.Equal(0, db.Size);
			// A DBX segment is refused; a DB segment's elements are appended.
			Assert.False(db.AddRange(new DBSourceBuilder(2, true)));
			DBSourceBuilder segment = new DBSourceBuilder(3, false);
			segment.AddWord(5);
			Assert.True(db.AddRange(segment));
			Assert.Equal(2, db.Size);
		}
	}
}
