/*
 * Compiles C# source text into an in-memory assembly against a fixed reference list, and traces
 * failures under the Name given to the compiler. The constructor builds the reference list once,
 * turning its last entry into a full path. Compile hands the single source string to
 * CSharpCodeProvider and returns either the compiled assembly or null.
 */
namespace ElveRo.PG5.ObjectScript {
    using Microsoft.CSharp;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows.Forms;

    internal class ObjectScriptCompiler {
        private string[] references;
        private string sName;

        public ObjectScriptCompiler() {
            this.sName = string.Empty;
            this.references = new string[] { 
                "System.dll", "System.Xml.dll", "System.Data.dll", "System.Windows.Forms.dll", "LanverexLib52.dll"
             };
            // The project assembly is referenced by full path from the folder it was loaded from, so
            // scripts resolve it even when the compiler's working folder or the host program differs.
            this.references[4] = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ObjectScriptCompiler).Assembly.Location), this.references[4]);
        }

        /// <summary>
        /// Returns null in two cases: when the provider throws, and when the results hold any
        /// error. Each error is traced with its line, column, number and text, so callers must
        /// check for null before using the assembly.
        /// </summary>
        public System.Reflection.Assembly Compile(string sCode) {
            CSharpCodeProvider provider;
            System.CodeDom.Compiler.CompilerParameters options = new System.CodeDom.Compiler.CompilerParameters();
            // The compiled assembly is loaded straight into the running process and handed back
            // through CompiledAssembly.
            options.GenerateInMemory = true;
            options.TreatWarningsAsErrors = false;
            // Warnings are reported but, as TreatWarningsAsErrors is false, only entries in Errors
            // that are errors fail the compile.
            options.WarningLevel = 4;
            options.ReferencedAssemblies.AddRange(this.references);
            System.CodeDom.Compiler.CompilerResults results;

            try {
                provider = new CSharpCodeProvider();
                results = provider.CompileAssemblyFromSource(options, new string[]
                    { sCode }
                );
            }
            catch {
                // The exception itself is dropped here; only the script name reaches the trace.
                System.Diagnostics.Trace.WriteLineIf(OS_Global.OS_Switch.TraceError, string.Format("Error : '{0}' compilation error", this.Name));
                results = null;
            }

            if (results != null) {
                if (!results.Errors.HasErrors)
                    return results.CompiledAssembly;

                foreach (CompilerError error in results.Errors)
                    System.Diagnostics.Trace.WriteLineIf(OS_Global.OS_Switch.TraceError, string.Format("Compilation error in '{0}': Line {1}, Col {2}: Error {3} - {4}",
                        this.Name, error.Line, error.Column, error.ErrorNumber, error.ErrorText));

            }

            return null;
        }

        /// <summary>
        /// Used only in trace messages; it starts as an empty string.
        /// </summary>
        public string Name {
            get {
                return this.sName;
            }
            set {
                this.sName = value;
            }
        }
    }
}
