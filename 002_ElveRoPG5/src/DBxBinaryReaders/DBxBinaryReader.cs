using System;
using System.IO;

namespace ElveRo.PG5.DBxBinaryReaders
{
	/// <summary>
	/// Reads the binary DBx blocks uploaded from the PCD. The controller stores its multi-byte
	/// values with the most significant byte first, so the 16 and 32 bit reads here take the bytes
	/// in that order; everything else reads as BinaryReader does.
	/// </summary>
	public class DBxBinaryReader : BinaryReader
	{
		public DBxBinaryReader(Stream input) : base(input)
		{
		}

		public override ushort ReadUInt16()
		{
			byte[] abyValue = ReadExactly(2);
			return (ushort)((abyValue[0] << 8) | abyValue[1]);
		}

		public override short ReadInt16()
		{
			return (short)ReadUInt16();
		}

		public override uint ReadUInt32()
		{
			byte[] abyValue = ReadExactly(4);
			return ((uint)abyValue[0] << 24) | ((uint)abyValue[1] << 16) | ((uint)abyValue[2] << 8) | abyValue[3];
		}

		public override int ReadInt32()
		{
			return (int)ReadUInt32();
		}

		/// <summary>
		/// Reads iCount bytes, or throws EndOfStreamException when the stream holds fewer.
		/// </summary>
		private byte[] ReadExactly(int iCount)
		{
			byte[] abyValue = ReadBytes(iCount);
			if (abyValue.Length < iCount)
				throw new EndOfStreamException();
			return abyValue;
		}
	}
}
