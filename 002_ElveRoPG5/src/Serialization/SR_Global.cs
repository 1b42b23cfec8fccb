using System.Diagnostics;

namespace ElveRo.PG5.Serialization
{
	/// <summary>
	/// Global object for property serialization.
	/// </summary>
	public sealed class SR_Global
	{
		/// <summary>
		/// Trace switch for all serialization class.
		/// </summary>
		public static TraceSwitch SerializerSwitch = new TraceSwitch("SerializerSwitch", "Serializer trace switch");

	}
}
