using System;
using System.Diagnostics;
using System.Reflection;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    /// <summary>
    /// Runs the compiled IO handling from DBx script.
    /// </summary>
    class IOHandlingFromDBxScritpRunner
    {
        /// <summary>
        /// The type of the script class, null until an assembly holding it is set.
        /// </summary>
        private Type scriptType;
        private string sName = string.Empty;

        /// <summary>
        /// Set the class assembly.
        /// </summary>
        public void SetClassAssembly(Assembly assembly)
        {
            // Assembly.GetType returns null for an unknown type name.
            scriptType = assembly.GetType(IOFromDBx_Global.sTYPE_SCRIPT);
        }

        /// <summary>
        /// Run the IO handling from DBx script.
        /// </summary>
        /// <param name="arguments">Device root, slot element and module configuration.</param>
        /// <returns>The script's result, false if it could not run.</returns>
        public bool RunIOFromDBx(object[] arguments)
        {
            if (scriptType == null)
            {
                Trace.WriteLineIf(IOFromDBx_Global.IOFromDBx_Switch.TraceError,
                    string.Format("Error: run IO handling from DBx failed for '{0}' (script type is not set).", this.sName));
                return false;
            }
            try
            {
                object obj = scriptType.InvokeMember(IOFromDBx_Global.sMETHOD_GENERATION,
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, arguments);
                return obj is bool && (bool)obj;
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(IOFromDBx_Global.IOFromDBx_Switch.TraceError,
                    string.Format("Error: run IO handling from DBx failed for '{0}' ({1}).", this.sName, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Returns/sets the name of the script.
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }
    }
}
