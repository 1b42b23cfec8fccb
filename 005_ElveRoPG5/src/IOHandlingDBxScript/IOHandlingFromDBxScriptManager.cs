using System;
using System.Xml;
using System.Diagnostics;

using ElveRo.PG5.ConfigurationConversion;

namespace ElveRo.PG5.IOHandlingDBxScript
{
	/// <summary>
	/// Retrieves the code into the database and runs it in order to update i/o configuration if needed.
	/// </summary>
	public class IOHandlingFromDBxScriptManager
	{
		/// <summary>
		/// Both flags start false, so Run reports success until a script has been set.
		/// </summary>
		private		bool							bScriptDefined;
		private		bool							bReadyToRun;
		private		IOHandlingFromDBxScritpRunner	runner;
		private		string							sObjectName;

		/// <summary>
		/// Default class constructor.
		/// </summary>
		public IOHandlingFromDBxScriptManager()
		{
			runner = new IOHandlingFromDBxScritpRunner();
			// ObjectName only appears in trace messages. Set it before SetIOHandlingFromDBxScript
			// so failures name the object.
			sObjectName = String.Empty;
		}

		/// <summary>
		/// Set the i/o update script define in database.
		/// </summary>
		/// <param name="sScriptSource">Scripe source (entire content of CDATA element).</param>
		public void SetIOHandlingFromDBxScript(string sScriptSource)
		{
			// A null or empty source clears the ready state, so Run skips the script.
			bScriptDefined = !String.IsNullOrEmpty(sScriptSource);

			if( !bScriptDefined  )
			{
				bReadyToRun = false;
				Trace.WriteLineIf(IOToDBx_Global.IOToDBx_Switch.TraceInfo, string.Format("Info: no script define for {0}.", sObjectName));
				return;
			}

			IOHandlingFromDBxScriptSourceBuilder	builder;
			IOHandlingFromDBxScriptCompiler			compiler;
			string									sClassSourceCode;

			builder = new IOHandlingFromDBxScriptSourceBuilder();
			compiler = new IOHandlingFromDBxScriptCompiler();
			sClassSourceCode = builder.GetClassSourceCode(sScriptSource);

			try
			{
				System.Reflection.Assembly		assembly;

				assembly = compiler.Compile( sClassSourceCode );
				if( assembly!=null )
				{
					runner.SetClassAssembly( assembly );
					bReadyToRun = true;
				}
			}
			catch(Exception e)
			{
				Trace.WriteLineIf(IOFromDBx_Global.IOFromDBx_Switch.TraceError, string.Format("Error: assembly setup fail for '{0}' ({1}).", sObjectName, e.Message));
				bReadyToRun = false;
			}
		}

		/// <summary>
		/// Runs i/o update script with XML element as argument.
		/// Must be runned after the i/o DBx Reader.
		/// </summary>
		/// <param name="xDeviceRoot">Device XML root element.</param>
		/// <param name="xSlot">XML element that define the slot element in XML result file.</param>
		/// <param name="moduleConfiguration">Module i/o configuration description.</param>
		public bool Run(XmlElement xDeviceRoot, XmlElement xSlot, ModuleConfiguration moduleConfiguration)
		{
			// Returning true lets the caller go on for modules without a script.
			if( !bScriptDefined )
				// no problem because no script defined
				return true;
			// A script that does not compile fails the update.
			if( !bReadyToRun )
				return false;

			// The order is device root, slot, module configuration, and the script receives them
			// in that order.
			object[]	scriptArgsArray = new object[] {xDeviceRoot, xSlot, moduleConfiguration};

			return runner.RunIOFromDBx(scriptArgsArray);
		}

		/// <summary>
		/// Returns if the class is correctly instantiated.
		/// </summary>
		public bool ReadyToRun	{ get { return bReadyToRun; } }

		/// <summary>
		/// Returns the i/o update script name.
		/// </summary>
		public string ObjectName			{ get { return sObjectName; } 	set { sObjectName = value; } }
	}
}
