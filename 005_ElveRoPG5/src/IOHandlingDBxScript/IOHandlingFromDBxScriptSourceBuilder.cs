/*
 * Wraps a fragment of script statements into a complete C# compilation unit: fixed using
 * directives, a Script namespace, class IOHandlingScript and a static
 * GenerateIOHandlingFromDBx(xDeviceRoot, xSlot, moduleConfiguration) method whose body is the
 * fragment.
 */
using System;
using System.Text;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    class IOHandlingFromDBxScriptSourceBuilder
    {
        private string sName;   // name of the script

        /// <summary>
        /// Constructs the DBx Script source code builder 
        /// </summary>
        public IOHandlingFromDBxScriptSourceBuilder()
        {
            this.sName = String.Empty;
        }

        public string GetClassSourceCode(string sScriptCode)
        {
            // A null or empty script yields an empty string, not a class with an empty method
            // body.
            if (string.IsNullOrEmpty(sScriptCode))
            {
                return String.Empty;
            }

            StringBuilder sbClassCode = new StringBuilder();

            sbClassCode.Append("using System;\r\nusing System.Xml;\r\nusing System.Collections.Generic;\r\nusing " +
                "ElveRo.PG5.XMLTools;\r\nusing ElveRo.PG5.DBxBinaryReaders;\r\nusing ElveRo.PG5.ConfigurationConversion;\r\n");
            
            sbClassCode.Append("namespace Script\r\n{\r\n");

            sbClassCode.Append("public class IOHandlingScript\r\n{\r\n");

            // The fragment runs after DevTool.xDeviceRoot is set and bResult starts true; it
            // signals failure by setting bResult to false or by returning early itself.
            sbClassCode.Append("public static bool GenerateIOHandlingFromDBx(XmlElement " +
                        "xDeviceRoot, XmlElement xSlot, ModuleConfiguration moduleConfiguration)\r\n{\r\n" + 
                        "DevTool.xDeviceRoot = xDeviceRoot;\r\nbool bResult = true;\r\n");

            // Inserted verbatim, so the fragment must be complete C# statements; syntax errors
            // surface only when the text is compiled.
            sbClassCode.Append(sScriptCode);

            sbClassCode.Append("\r\nreturn bResult;\r\n}\r\n");
            
            sbClassCode.Append("\r\n}\r\n}");

            return sbClassCode.ToString();
        }

        public string Name
        {
            set { this.sName = value; }
            get { return this.sName; }
        }

    }
}
