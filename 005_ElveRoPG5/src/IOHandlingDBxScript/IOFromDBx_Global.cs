/*
 * Holds the pieces of C# source text for a generated script that builds I/O handling from DBx
 * data, plus the names used to find its entry method and a trace switch. Joined in order, the
 * pieces form: using lines, namespace, class header, method header, method body, then the return.
 */
using System.Diagnostics;

namespace ElveRo.PG5.IOHandlingDBxScript
{
	/// <summary> 
	///		Global class; definitions and functions
	/// </summary>
	public sealed class IOFromDBx_Global
	{
		/// <summary>Constants</summary>
		public const string sSCRIPT_REFERENCES = "using System;\r\n" +
										"using System.Xml;\r\n" +
										"using System.Collections.Generic;\r\n" +
										"using ElveRo.PG5.XMLTools;\r\n" +
										"using ElveRo.PG5.DBxBinaryReaders;\r\n" +
										"using ElveRo.PG5.ConfigurationConversion;\r\n";
		public const string sSCRIPT_NAMESPACE = "namespace Script\r\n{\r\n";
		public const string sSCRIPT_CLASSHEADER = "public class IOHandlingScript\r\n{\r\n";
		/// <summary>
		/// Opens the generated method, sets DevTool.xDeviceRoot and starts bResult as true, so the
		/// body appended after it can update bResult.
		/// </summary>
		public const string sSCRIPT_GENERATION = "public static bool GenerateIOHandlingFromDBx(XmlElement xDeviceRoot, XmlElement xSlot, ModuleConfiguration moduleConfiguration)\r\n{\r\n"
								+ "DevTool.xDeviceRoot = xDeviceRoot;\r\n"
								+ "bool bResult = true;\r\n";
		/// <summary>
		/// Closes only the method brace; the class and namespace braces stay open.
		/// </summary>
		public const string sSCRIPT_GENERATION_RET = "\r\nreturn bResult;\r\n}\r\n";

		/// <summary>
		/// Must match sSCRIPT_NAMESPACE and sSCRIPT_CLASSHEADER, just as sMETHOD_GENERATION must
		/// match the method name in sSCRIPT_GENERATION.
		/// </summary>
		public const string sTYPE_SCRIPT = "Script.IOHandlingScript";
		public const string sMETHOD_GENERATION = "GenerateIOHandlingFromDBx";

		/// <summary>Trace switch used for I/O Handling from DBx script handling</summary>
		public static TraceSwitch IOFromDBx_Switch = new TraceSwitch("IOFromDBx_Switch", "IO handling from DBx script handler trace switch");
	}
}
