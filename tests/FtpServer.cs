/*
 * Starts a throwaway FTP server for tests: a Python pyftpdlib script serving a fresh temp folder
 * on the loopback address, logged in as User/Password. The constructor finds a free port and
 * launches python3 with port, root, user, password and an optional full flag. It returns once the
 * port accepts connections. Dispose stops the process and deletes the script and the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// A local pyftpdlib server on 127.0.0.1 (a free high port) serving a temporary folder, for the FTP tests.
// With full set, every upload is refused after its data arrives (as on a full disk).
public sealed class FtpServer : IDisposable
{
	const string Script = @"import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler, DTPHandler
from pyftpdlib.servers import FTPServer
class Full(DTPHandler):
    def handle_read_event(self): raise OSError(28, 'No space left on device')
a = DummyAuthorizer(); a.add_user(sys.argv[3], sys.argv[4], sys.argv[2], perm='elradfmw')
if len(sys.argv) > 5: FTPHandler.dtp_handler = Full
FTPHandler.authorizer = a
FTPServer(('127.0.0.1', int(sys.argv[1])), FTPHandler).serve_forever()";

	public const string User = "plc", Password = "secret";
	/// <summary>
	/// A GUID in the folder name keeps servers started by parallel tests apart.
	/// </summary>
	public readonly string Root = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
	public readonly int Port;
	readonly Process m_process;

	public FtpServer(bool full = false)
	{
		Directory.CreateDirectory(Path.Combine(Root, "M1_FLASH"));
		// Binding to port 0 makes the OS pick a free port, which is read back and released for the
		// Python process.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		Port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		// The script goes beside Root, not inside it, so it never appears in the served folder.
		string script = Path.Combine(Root, "..", Path.GetFileName(Root) + ".py");
		File.WriteAllText(script, Script);
		m_process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
			string.Format("{0} {1} {2} {3} {4}{5}", script, Port, Root, User, Password, full ? " full" : ""))
			{ UseShellExecute = false, RedirectStandardError = true });
		// Reading stderr asynchronously keeps the pipe drained, so the child never stalls on a
		// full buffer.
		m_process.ErrorDataReceived += (s, e) => { };
		m_process.BeginErrorReadLine();
		// Polls about every 100 ms for roughly ten seconds before giving up.
		for (int i = 0; i < 100; i++)
		{
			try { using (new TcpClient("127.0.0.1", Port)) return; }
			catch (SocketException) { Thread.Sleep(100); }
		}
		throw new InvalidOperationException("FTP server did not start");
	}

	public string Url { get { return "ftp://127.0.0.1:" + Port + "/"; } }

	public void Dispose()
	{
		if (!m_process.HasExited) m_process.Kill();
		m_process.WaitForExit();
		File.Delete(Path.Combine(Root, "..", Path.GetFileName(Root) + ".py"));
		Directory.Delete(Root, true);
	}
}
