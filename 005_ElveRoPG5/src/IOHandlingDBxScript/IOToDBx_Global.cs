using System;
using System.Diagnostics;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    /// <summary>
    /// The global class which defines some const data for the script generation 
    /// as well as the instance for the global switch. 
    /// The script is generated at build time in the project and not on runtime
    /// of the application unlike other dynamically generated scripts.
    /// </summary>
    public sealed class IOToDBx_Global
    {
        #region Const Script definition

#region Script heading definitions

        /// <summary>
        /// standard script using link information .
        /// </summary>
        public const string sSCRIPT_REFERENCES = "using System;\r\nusing System.Xml;\r\nusing System.Collections.Generic;\r\nusing ElveRo.PG5;\r\nusing ElveRo.PG5.XMLTools;\r\nusing ElveRo.PG5.Messages;\r\nusing ElveRo.PG5.SymbolDefinitionBuilder;\r\nusing ElveRo.PG5.DBBuilder;\r\n";

        /// <summary>
        /// Script namespace start
        /// </summary>
        public const string sSCRIPT_NAMESPACE = "namespace Script\r\n{\r\n";

        /// <summary>
        /// Script class header start
        /// </summary>
        public const string sSCRIPT_CLASSHEADER = "public class IOHandlingScript\r\n{\r\n";
#endregion

#region Script main method definition 

        /// <summary>
        /// Start of the scripting method for the DBx generation.
        /// </summary>
        public const string sSCRIPT_GENERATION =
            "public static bool GenerateDBx(XmlElement xDeviceRoot, XmlElement xSlot, ushort usSlotNumber, " +
            "DBConfVersion configuratorVersion, DBSourceBuilder slotConfiguration, List<DBSourceBuilder> inputTransferDefinitionList, " +
            "List<DBSourceBuilder> outputTransferDefinitionList, DBSourceBuilder slotDescription, List<SymbolDefinition> symbolDefinitionList)" +
            "\r\n{\r\n" +
            "DevTool.xDeviceRoot = xDeviceRoot;\r\n";

        /// <summary>
        /// The return value of the DBx script.
        /// </summary>
        public const string sSCRIPT_GENERATION_RET = "\r\nreturn true;\r\n}\r\n";

        /// <summary>
        /// Type name of the script class to be used in the compilation and reflection.
        /// </summary>
        public const string sTYPE_SCRIPT = "Script.IOHandlingScript";

        /// <summary>
        /// Method name of the script class to use for code execution.
        /// </summary>
        public const string sMETHOD_GENERATION = "GenerateDBx";
#endregion

#endregion Const scripts section

        #region switch

        /// <summary>
        /// Trace switch for the module.
        /// </summary>
        public static TraceSwitch IOToDBx_Switch =
            new TraceSwitch("IOToDBx_Switch", "DBx to IO handling script handler trace switch");

#endregion
    }
}
