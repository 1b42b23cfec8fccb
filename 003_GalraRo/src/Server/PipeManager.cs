using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Server
{
	/// <summary>
	/// Listens on a named pipe for the arguments that a further started instance sends and
	/// raises ReceivedMessage, on the listening thread, for each message.
	/// </summary>
	public class PipeManager
	{
		public static string PipeName = "GalraRo_" + Environment.UserName;
		public event PipeManagerAction ReceivedMessage;
		private Thread listener;
		private volatile bool bStop = false;

		public void Initialize()
		{
			listener = new Thread(new ThreadStart(Listen));
			listener.IsBackground = true;
			listener.Start();
		}

		public void Stop()
		{
			bStop = true;
			// A connection of our own wakes the listener waiting for a client.
			try
			{
				using (NamedPipeClientStream cln = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
					cln.Connect(500);
			}
			catch (Exception) { }
		}

		private void Listen()
		{
			NamedPipeServerStream srv = null;
			while (!bStop)
			{
				try
				{
					if (srv == null)
						srv = NewServer();
					srv.WaitForConnection();
					if (bStop) break;
					// The next instance listens before this one is closed, so a client that
					// connects meanwhile is not lost.
					NamedPipeServerStream next = NewServer();
					string sMsg = new StreamReader(srv).ReadToEnd();
					srv.Dispose();
					srv = next;
					if (sMsg != "" && ReceivedMessage != null)
						ReceivedMessage(sMsg);
				}
				catch (Exception exc)
				{
					Console.WriteLine("THREAD-ERROR-S: " + exc.Message);
					if (srv != null) srv.Dispose();
					srv = null;
					Thread.Sleep(100);
				}
			}
			if (srv != null) srv.Dispose();
		}

		private static NamedPipeServerStream NewServer()
		{
			return new NamedPipeServerStream(PipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
		}
	}
}
