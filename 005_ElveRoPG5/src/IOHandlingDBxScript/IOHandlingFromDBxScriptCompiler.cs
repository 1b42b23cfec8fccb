using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Diagnostics;
using Microsoft.CSharp;
using System.Windows.Forms;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    /// <summary>
    /// Handle IOHandling DBx from Device.xml script's compilation 
    /// </summary>
    class IOHandlingFromDBxScriptCompiler
    {
        private string[] references;	// externals assemblies references for compilation           
        string sName;                   // name of the script

        public IOHandlingFromDBxScriptCompiler()
        {
            this.sName = string.Empty;
            // Add the required referenced libs names to compile the script.
            this.references = new string[] { 
                                "System.dll",
                                "System.Xml.dll",
                                "System.Data.dll",
                                "System.Windows.Forms.dll",
                                "LanverexLib52.dll",
                                "SDevConf52.exe"
            };

            // Set the paths of the application's own assemblies (the application folder).
            references[4] = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, references[4]);
            references[5] = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, references[5]);

        }
        /// <summary>
        /// Compile the script 
        /// </summary>
        /// <param name="sCode">the code to compile</param>
        /// <returns>
        /// the script assembly if success, 
        /// null the compilation faild
        /// </returns>
        public Assembly Compile(string sCode)
        {
			// Specific compiler params
            CompilerParameters parameters = new CompilerParameters();
            // The assembly is kept in memory only; nothing is written to disk.
            parameters.GenerateInMemory = true;
			// Warnings are reported at level 4 but never fail the build.
			parameters.TreatWarningsAsErrors = false;
			parameters.WarningLevel = 4;
            parameters.ReferencedAssemblies.AddRange(references);

            CompilerResults results = null;
			// An exception from the provider itself is logged and mapped to null, the same result
			// as a compile error.
			try
		    {
			    CodeDomProvider codeProvider;
 			    codeProvider = new CSharpCodeProvider();
                results = codeProvider.CompileAssemblyFromSource(parameters, sCode);
            }
            catch 
            {
                Trace.WriteLineIf(IOFromDBx_Global.IOFromDBx_Switch.TraceError, 
                        String.Format("Error : '{0}' compilation error", this.Name));
                return null;
            }
			// Compilation error
			if (results != null)
			{
				// Errors also holds the warnings, which do not fail the script.
				if (results.Errors.HasErrors)
				{
					foreach (CompilerError err in results.Errors)
					{
                    Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError,
                            String.Format("Compilation error in '{0}': Line {1}, Col {2}: Error {3} - {4}",
                            this.Name, err.Line, err.Column, err.ErrorNumber, err.ErrorText));
                    }
				}
				else
				{	// script compiled fine
					// The only path that returns an assembly.
					return results.CompiledAssembly;
				}
			}

			return null;
        }

        public string Name
        {
            set { this.sName = value; }
            get { return this.sName; }
        }
    }
}
