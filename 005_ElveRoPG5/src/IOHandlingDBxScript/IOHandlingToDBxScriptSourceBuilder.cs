using System;
using System.Collections.Generic;
using System.Text;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    /// <summary>
    /// Summary description for ScriptSourceBuilder.
    /// </summary>
    internal class IOHandlingToDBxScriptSourceBuilder
    {
        private string sName;

        public IOHandlingToDBxScriptSourceBuilder()
        {
            sName=string.Empty;
        }

        /// <summary>
        /// Build the source code of an IO handling class, integrating the script code.
        /// </summary>
        /// <param name="sScriptCode">Script code.</param>
        /// <returns>String containing source code of the IO handling class.</returns>
        public string GetClassSourceCode(string sScriptCode)
        {
            // A null or empty script gives an empty string rather than a class with an empty
            // method, so callers must treat empty as no source.
            if(string.IsNullOrEmpty(sScriptCode))
            {
                return string.Empty;
            }

            StringBuilder builder=new StringBuilder();

            // Every generated line ends in CRLF. The script text becomes the body of GenerateDBx,
            // so it can use these namespaces and the parameter names below.
            builder.Append("using System;\r\n");
			builder.Append("using System.Xml;\r\n");
			builder.Append("using System.Collections.Generic;\r\n");
			builder.Append("using ElveRo.PG5;\r\n");
			builder.Append("using ElveRo.PG5.XMLTools;\r\n");
			builder.Append("using ElveRo.PG5.Messages;\r\n");
			builder.Append("using ElveRo.PG5.SymbolDefinitionBuilder;\r\n");
			builder.Append("using ElveRo.PG5.DBBuilder;\r\n");

            builder.Append("namespace Script\r\n{\r\n");

            builder.Append("public class IOHandlingScript\r\n" + "{\r\n");

			builder.Append("public static bool GenerateDBx(XmlElement xDeviceRoot, XmlElement xSlot, ushort usSlotNumber, DBConfVersion configuratorVersion, DBSourceBuilder slotConfiguration, List<DBSourceBuilder> inputTransferDefinitionList, List<DBSourceBuilder> outputTransferDefinitionList, DBSourceBuilder slotDescription, List<SymbolDefinition> symbolDefinitionList)\r\n" + "{\r\n");
			
            // Set before the script text so the script already sees the device root.
            builder.Append("DevTool.xDeviceRoot = xDeviceRoot;\r\n");

            builder.Append(sScriptCode);

            // The leading line break keeps the closing return on its own line, even when the
            // script ends in a line comment without a newline. A script that never returns on its
            // own yields true.
            builder.Append("\r\n" + "return true;\r\n" + "}\r\n");

            // End of class
            builder.Append("\r\n}\r\n}");

            return builder.ToString();
        }
        public string Name
        {
            get
            {
                return this.sName;
            }
            set
            { 
                this.sName=value;
            }
        }
    }
}
