// Stand-in for the outside single-instance helper (SpecialServices) that the BACnet Configurator's
// start calls; an instance is found through the pipe of Server.PipeManager.
using System;
using System.IO.Pipes;

namespace SpecialServices
{
	/// <summary>
	/// Tells whether this is the only running instance: another instance is running when its
	/// pipe accepts a connection.
	/// </summary>
	public class SingleProgramInstance : IDisposable
	{
		private bool bSingle;

		public SingleProgramInstance()
		{
			try
			{
				using (NamedPipeClientStream cln = new NamedPipeClientStream(".", Server.PipeManager.PipeName, PipeDirection.Out))
				{
					cln.Connect(200);
					bSingle = false;
				}
			}
			catch (Exception)
			{
				bSingle = true;
			}
		}

		public bool IsSingleInstance
		{
			get { return bSingle; }
		}

		/// <summary>
		/// Would bring the window of the running instance to the front. No call reaches another
		/// process's window here: the running instance is reached through its pipe only.
		/// </summary>
		public void RaiseOtherProcess()
		{
		}

		public void Dispose()
		{
		}
	}
}
