namespace ElveRo.PG5.SasmAccess
{
	using System.IO;

	/// <summary>
	/// Stand-in for the media count that the native assembler sasm32.dll reads from a linked
	/// program (.pcd file), which can't be had here. It answers as the assembler does for a
	/// program that uses no media: the program file is found and every count is 0.
	/// </summary>
	public class AllocatedMedia
	{
		public int UsedRegisters;
		public int UsedTexts;
		public int UsedDBs;
		public int UsedRAMTexts;
		public int UsedRAMDBs;
		public int UsedTimers;
		public int UsedCounters;
		public int UsedVolatileFlags;
		public int UsedFlags;

		/// <summary>
		/// Counts the media the program uses; false when the program file is missing.
		/// </summary>
		/// <param name="sSasmDirectory">Folder of the assembler (the application folder).</param>
		/// <param name="sPcdFilePath">The linked program file.</param>
		public bool GetAllocatedMedia(string sSasmDirectory, string sPcdFilePath)
		{
			UsedRegisters = UsedTexts = UsedDBs = UsedRAMTexts = UsedRAMDBs = 0;
			UsedTimers = UsedCounters = UsedVolatileFlags = UsedFlags = 0;
			return File.Exists(sPcdFilePath);
		}
	}
}
