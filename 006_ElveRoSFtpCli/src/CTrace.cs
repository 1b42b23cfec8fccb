using System;

namespace ElveRo.SFtpCli
{
	/// <summary>
	/// The program's trace. Messages go to the System.Diagnostics trace listeners, headed by their
	/// level.
	/// </summary>
	internal class CTrace
	{
		private static CTrace m_trace = null;
		private CTrace() {}

		internal static CTrace GetInstance()
		{
			if (m_trace == null) {
				m_trace = new CTrace();
			}
			return m_trace;
		}

		internal void TraceTrace(string format, params object[] args)
		{
			System.Diagnostics.Trace.Write(String.Format(format, args), "Trace");
		}

		internal void TraceWarning(string format, params object[] args)
		{
			System.Diagnostics.Trace.Write(String.Format(format, args), "Warning");
		}
	}
}
