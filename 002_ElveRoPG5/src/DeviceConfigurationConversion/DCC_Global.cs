using System.Diagnostics;

namespace ElveRo.PG5.DeviceConfigurationConversion
{
	/// <summary>
	/// Globals of the device configuration conversion.
	/// </summary>
	public static class DCC_Global
	{
		/// <summary>
		/// Trace switch of the .5hw / XML conversions.
		/// </summary>
		public static TraceSwitch ConfConvSwitch = new TraceSwitch("ConfConvSwitch", "Device configuration conversion trace switch");
	}
}
