// Stand-in for the outside named-pipe library (AppModule.InterProcessComm, AppModule.NamedPipes)
// that the BACnet Configurator's start calls, over System.IO.Pipes.
using System;
using System.IO.Pipes;
using System.Text;

namespace AppModule.InterProcessComm
{
	/// <summary>A connection to another process that messages are written to.</summary>
	public interface IInterProcessConnection : IDisposable
	{
		void Connect();
		void Write(string message);
		void Close();
	}
}

namespace AppModule.NamedPipes
{
	/// <summary>
	/// Client end of a named pipe on a server ("." for this machine).
	/// </summary>
	public class ClientPipeConnection : AppModule.InterProcessComm.IInterProcessConnection
	{
		private NamedPipeClientStream pipe;

		public ClientPipeConnection(string name, string server)
		{
			pipe = new NamedPipeClientStream(server, name, PipeDirection.Out);
		}

		public void Connect()
		{
			pipe.Connect(5000);
		}

		public void Write(string message)
		{
			byte[] buf = Encoding.UTF8.GetBytes(message);
			pipe.Write(buf, 0, buf.Length);
			pipe.Flush();
		}

		public void Close()
		{
			pipe.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
