using System.Diagnostics;

namespace ElveRo.PG5.SasmAccess
{
	/// <summary>
	/// Global sasm32.dll access object.
	/// </summary>
	public static class SA_Global
	{
		/// <summary>
		/// Trace switch for all sasm32.dll access class.
		/// </summary>
		public static TraceSwitch SasmAccessSwitch = new TraceSwitch("SasmAccessSwitch", "PG5 Sasm32.dll access trace switch");

		/// <summary>
		/// Extension for PCD file.
		/// </summary>
		public const string sPCDFILEEXTENSION = ".pcd";

	}
}
