using System;
using System.Diagnostics;
using System.Reflection;

using ElveRo.PG5.Messages;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    /// <summary>
    /// Runs the compiled IO handling to DBx script.
    /// </summary>
    class IOHandlingToDBxScritpRunner
    {
        #region local member variables
        /// <summary>
        /// The assembly holding the compiled script.
        /// </summary>
        private Assembly assembly;
        /// <summary>
        /// The type of the script class.
        /// </summary>
        private Type scriptType;
        /// <summary>
        /// The name of the script.
        /// </summary>
        private string sName;
        #endregion

        #region local member methods
        /// <summary>
        /// Constructor
        /// </summary>
        public IOHandlingToDBxScritpRunner()
        {
            // set default name
            this.sName = string.Empty;
        }

        /// <summary>
        /// Set the class assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public void SetClassAssembly(Assembly assembly)
        {
            // The assembly is kept even if the type lookup below fails.
            this.assembly = assembly;
            try
            {
                // Assembly.GetType returns null for an unknown type name without throwing, so
                // scriptType can be null without reaching the catch. RunIOToDBx checks for that.
                scriptType = assembly.GetType(IOToDBx_Global.sTYPE_SCRIPT);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError,
                    string.Format("Error: '{0}' getting the type of the assembly failed ({1}).",
                    this.sName, ex.Message));
                scriptType = null;
            }
        }

        /// <summary>
        /// Run the IO handling to DBx script.
        /// </summary>
        /// <param name="arguments">The parameters used by the script.</param>
        /// <returns>True if the script was executed successfully, otherwise false.</returns>
        public bool RunIOToDBx(object[] arguments)
        {
            if (scriptType != null)
            {
                try
                {
                    // GenerateDBx is public static, so there is no target object. The arguments
                    // must match its nine parameters in order, from the device root to the symbol
                    // definition list. Exceptions thrown inside the script arrive wrapped in a
                    // TargetInvocationException.
                    object obj = scriptType.InvokeMember(
                           IOToDBx_Global.sMETHOD_GENERATION,
                           BindingFlags.Static | BindingFlags.Public |
                           BindingFlags.InvokeMethod, null, null,
                           arguments);

                    // Any result that is not a bool counts as failure.
                    if (obj != null && obj is bool)
                    {
                        return (bool)obj;
                    }

                    Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError,
                        string.Format("Error: run IO handling to DBx failed for '{0}' (return value is not valid).", this.sName));
                    return false;
                }
                catch (Exception ex)
                {
                    Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError,
                        string.Format("Error: run IO handling to DBx failed for '{0}' ({1}).", this.sName, ex.Message));
                    return false;
                }
            }

            // This is reached when SetClassAssembly was never called or the type lookup failed.
            Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError,
                string.Format("Error: run IO handling to DBx failed for '{0}' (script type is not set).", this.sName));
            return false;
        }
        #endregion

        #region member properties
        /// <summary>
        /// Returns/sets the name of the script.
        /// </summary>
        public string Name
        {
            set
            {
                this.sName = value;
            }
            get
            {
                return sName;
            }
        }
        #endregion
    }
}
