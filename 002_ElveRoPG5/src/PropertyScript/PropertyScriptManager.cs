using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using Microsoft.CSharp;

using ElveRo.PG5.Messages;

namespace ElveRo.PG5.PropertyScript
{
	/// <summary>
	/// Compiles the PropertyNotificationScript and PropertyValidationScript of a property list into
	/// the PS_Global source template and runs them.
	/// </summary>
	public class PropertyScriptManager
	{
		/// <summary>
		/// Compiled scripts by source, so a template's scripts are compiled once per run.
		/// </summary>
		private static Dictionary<string, Type> compiledScripts = new Dictionary<string, Type>();

		private Type scriptType;
		private bool bValidationScript;
		private bool bScripts;

		/// <summary>
		/// Compiles the scripts found under the property list root. Returns false when the scripts
		/// don't compile; a list without scripts gives true.
		/// </summary>
		public bool SetScript(XmlElement xPropertyListRoot)
		{
			scriptType = null;
			XmlNode xNotification = xPropertyListRoot == null ? null : xPropertyListRoot.SelectSingleNode(PS_Global.sTAG_NOTIFICATIONSCRIPT);
			XmlNode xValidation = xPropertyListRoot == null ? null : xPropertyListRoot.SelectSingleNode(PS_Global.sTAG_VALIDATIONSCRIPT);
			bValidationScript = xValidation != null;
			bScripts = xNotification != null || bValidationScript;
			if (!bScripts)
				return true;

			string sCode = PS_Global.sSCRIPT_REFERENCES + PS_Global.sSCRIPT_NAMESPACE + PS_Global.sSCRIPT_CLASSHEADER
				+ PS_Global.sSCRIPT_NOTIFICATION + (xNotification == null ? string.Empty : xNotification.InnerText) + PS_Global.sSCRIPT_NOTIFICATION_RET + "}\r\n"
				+ PS_Global.sSCRIPT_VALIDATION + (xValidation == null ? string.Empty : xValidation.InnerText) + PS_Global.sSCRIPT_VALIDATION_RET + "}\r\n"
				+ "}\r\n}\r\n";

			lock (compiledScripts)
			{
				if (!compiledScripts.TryGetValue(sCode, out scriptType))
				{
					scriptType = Compile(sCode);
					compiledScripts[sCode] = scriptType;
				}
			}
			return scriptType != null;
		}

		private static Type Compile(string sCode)
		{
			CompilerParameters options = new CompilerParameters();
			options.GenerateInMemory = true;
			options.ReferencedAssemblies.AddRange(new string[] {
				"System.dll", "System.Xml.dll", "System.Drawing.dll", "System.Windows.Forms.dll", typeof(PS_Global).Assembly.Location });
			CompilerResults results;
			try
			{
				results = new CSharpCodeProvider().CompileAssemblyFromSource(options, sCode);
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PS_Global.PS_Switch.TraceError, string.Format("Error: property script compilation failed ({0}).", ex.Message));
				return null;
			}
			if (!results.Errors.HasErrors)
				return results.CompiledAssembly.GetType(PS_Global.sTYPE_SCRIPT);

			foreach (CompilerError error in results.Errors)
				Trace.WriteLineIf(PS_Global.PS_Switch.TraceError, string.Format("Property script error: Line {0}, Col {1}: {2} - {3}",
					error.Line, error.Column, error.ErrorNumber, error.ErrorText));
			return null;
		}

		/// <summary>
		/// Runs the notification script after sModifiedPropertyName has changed (empty when the list
		/// is read). Returns false when the scripts did not compile or the script throws.
		/// </summary>
		public bool RunNotification(XmlElement xPropertyListRoot, string sModifiedPropertyName, XmlElement xDeviceRoot, string sCurrentSlotCat, string sCurrentSlot, string sCurrentSlotFullPath)
		{
			if (scriptType == null)
				return !bScripts;
			try
			{
				scriptType.InvokeMember(PS_Global.sMETHOD_NOTIFICATION, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null,
					new object[] { xPropertyListRoot, sModifiedPropertyName, xDeviceRoot, sCurrentSlotCat, sCurrentSlot, sCurrentSlotFullPath });
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PS_Global.PS_Switch.TraceError, string.Format("Error: notification script failed ({0}).", (ex.InnerException ?? ex).Message));
				return false;
			}
		}

		/// <summary>
		/// Runs the validation script; returns its messages, or null when the list has no
		/// validation script or the script fails.
		/// </summary>
		public MessageList RunValidation(XmlElement xPropertyListRoot, string sItem, string sItemLocation, string sCurrentSlotFullPath)
		{
			if (scriptType == null || !bValidationScript)
				return null;
			try
			{
				return (MessageList)scriptType.InvokeMember(PS_Global.sMETHOD_VALIDATION, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null,
					new object[] { xPropertyListRoot, sItem, sItemLocation, sCurrentSlotFullPath });
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(PS_Global.PS_Switch.TraceError, string.Format("Error: validation script failed ({0}).", (ex.InnerException ?? ex).Message));
				return null;
			}
		}
	}
}
