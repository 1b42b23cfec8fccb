/*
 * Compiles C# source text into an assembly held in memory, using the CodeDOM C# provider with the
 * reference list built in the constructor. Compile returns the loaded assembly on success. It
 * returns null when the provider throws or the source has errors, after writing each problem to
 * the trace switch. Name only labels those trace messages, so set it before calling Compile to
 * tell scripts apart.
 */
using System.Diagnostics;
using System;
using System.Xml;
using System.Reflection;
using Microsoft.CSharp;

namespace ElveRo.PG5.IOHandlingDBxScript
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows.Forms;
    using Microsoft.CSharp;
    using System.Runtime.Remoting;
    using System.Security;

    class IOHandlingToDBxScriptCompiler
    {
        private string[] references;
        private string sName;

        public IOHandlingToDBxScriptCompiler()
        {
            sName = String.Empty;

            references = new string[] { "System.dll", "System.Xml.dll", "System.Data.dll", "System.Windows.Forms.dll", "LanverexLib52.dll" };
            // The fifth entry is rewritten as a full path under the application's base directory,
            // where the compiler will look for it.
            references[4] = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, references[4]);
        }

        public Assembly Compile(string sCode)
        {
            CSharpCodeProvider CSCodePr;
            CompilerParameters parameters = new CompilerParameters();

            // set compilation param
            parameters.GenerateInMemory = true;
            // Warnings up to level 4 are reported in the results but do not fail the compile.
            parameters.TreatWarningsAsErrors = false;
            parameters.WarningLevel = 4;

            // import assemblies into complation project
            parameters.ReferencedAssemblies.AddRange(references);

            // code compilation
            CompilerResults results;

            try
            {
                CSCodePr = new CSharpCodeProvider();
                results = CSCodePr.CompileAssemblyFromSource(parameters, sCode);
            }
            catch
            {
                // Only exceptions thrown by the provider land here; ordinary compile errors come
                // back in results instead.
                Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError, String.Format("Error : '{0}' compilation error", this.Name));

                return null;
            }
            
            if (results != null)
            {
                // if compilation succeds (Errors also holds the warnings)
                if (!results.Errors.HasErrors)
                {
                    // Reached even when the results hold warnings, since HasErrors counts only
                    // errors.
                    return results.CompiledAssembly;
                }
                else
                {

                    // else construct a critical error message
                    foreach (CompilerError err in results.Errors)
                    {
                        Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceError, String.Format("Compilation error in '{0}': Line {1}, Col {2}: Error {3} - {4}", this.Name, err.Line, err.Column, err.ErrorNumber, err.ErrorText));
                    }
                }
            }
            return null;
        }

        #region Properties
        public string Name
        {
            get
            {
                return sName;
            }
            set
            {
                this.sName = value;
            }
        }
        #endregion
    }
}
