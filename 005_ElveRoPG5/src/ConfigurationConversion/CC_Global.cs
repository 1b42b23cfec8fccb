using System.Diagnostics;

namespace ElveRo.PG5.ConfigurationConversion
{
	/// <summary>
	/// Global class; declare constants and common fonctions
	/// </summary>
	public sealed class CC_Global
	{
		/// <summary>pg5 ini file extension</summary>
		public const string sPG5_INI_EXTENSION = ".5hw";
		/// <summary>pg5 temporary ini file extension</summary>
		public const string sPG5_INI_EXTENSIONTEMP = ".5h$";

		/// <summary>5hw File not found Message</summary>
		public const string s5HW_FILENOTFOUND = "5HW file not found!";
		/// <summary>unknow pcd type</summary>
		public const string sUNKOWNTYPE = "unknow pcd type";

		/// <summary>Trace switch used for Configuration converter</summary>
		public static TraceSwitch ConfConvSwitch = new TraceSwitch("ConfConvSwitch", "Configuration converter trace switch");
	}
}
