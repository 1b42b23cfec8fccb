using System.Diagnostics;

namespace ElveRo.PG5.ObjectScript
{
	/// <summary>
	/// Global class; definitions for the object script handling.
	/// </summary>
	public sealed class OS_Global
	{
		/// <summary>Trace switch used for object script handling</summary>
		public static TraceSwitch OS_Switch = new TraceSwitch("OS_Switch", "Object script handler trace switch");
	}
}
