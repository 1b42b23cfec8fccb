using System.Collections.Generic;
using System.IO;
using ElveRo.BravoDor;
using Xunit;

public class BravoDorTests
{
	static CFtpCli Client(string password = FtpServer.Password)
	{
		return new CFtpCli { User = FtpServer.User, Password = password, NotificationType = Notification.CALLBACK };
	}

	[Fact]
	public void CopiesListsAndManagesFilesOnTheController()
	{
		using (FtpServer srv = new FtpServer())
		{
			CFtpCli cli = Client();
			List<string> events = new List<string>();
			cli.FtpConnected += (c, tag) => events.Add("connected " + c);
			cli.FtpResult += (s, data, tag) => events.Add("result " + s);
			cli.FtpProgress += (from, to, total, current, op, tag) => { events.Add(op.ToString()); return (int)NotificationAnswer.IDOK; };
			string src = Path.Combine(srv.Root, "..", Path.GetFileName(srv.Root) + ".txt");
			File.WriteAllText(src, "PLC program");
			string dir = srv.Url + "M1_FLASH/APP/SUB/";

			Assert.True(cli.MakePcdDirectory(dir));
			Assert.True(Directory.Exists(Path.Combine(srv.Root, "M1_FLASH", "APP", "SUB")));
			Assert.True(cli.CopyToPcd(src, dir + "prog.txt"));
			Assert.Equal("PLC program", File.ReadAllText(Path.Combine(srv.Root, "M1_FLASH", "APP", "SUB", "prog.txt")));
			Assert.Contains("prog.txt", cli.List(dir));
			Assert.True(cli.RenamePcdFile(dir + "prog.txt", "new.txt"));
			File.Delete(src);
			Assert.True(cli.CopyFromPcd(dir + "new.txt", src));
			Assert.Equal("PLC program", File.ReadAllText(src));
			File.Delete(src);
			Assert.True(cli.DeletePcdFile(dir + "new.txt"));
			Assert.True(cli.RemovePcdDirectory(dir));
			Assert.False(Directory.Exists(Path.Combine(srv.Root, "M1_FLASH", "APP", "SUB")));
			Assert.Contains("STOR", events);
			Assert.Contains("RETR", events);
			Assert.Equal(new[] { "connected True", "connected False", "result True" }, events.GetRange(0, 3));
		}
	}

	[Fact]
	public void CancelFromProgressStopsTheTransfer()
	{
		using (FtpServer srv = new FtpServer())
		{
			File.WriteAllText(Path.Combine(srv.Root, "M1_FLASH", "big.bin"), new string('x', 100000));
			CFtpCli cli = Client();
			cli.FtpProgress += (from, to, total, current, op, tag) => (int)(current > 0 ? NotificationAnswer.IDCANCEL : NotificationAnswer.IDOK);
			string dst = Path.Combine(srv.Root, "copy.bin");
			Assert.False(cli.CopyFromPcd(srv.Url + "M1_FLASH/big.bin", dst));
			Assert.True(new FileInfo(dst).Length < 100000);
		}
	}

	[Fact]
	public void ErrorsAreReportedAsFailures()
	{
		using (FtpServer srv = new FtpServer())
		{
			CFtpCli bad = Client("wrong");
			bool? result = null;
			bad.FtpResult += (s, data, tag) => result = s;
			Assert.Equal("", bad.List(srv.Url + "M1_FLASH/"));
			Assert.False(result.Value);
			Assert.NotEqual("", bad.LastError);

			CFtpCli cli = Client();
			Assert.False(cli.CopyFromPcd(srv.Url + "M1_FLASH/missing.txt", Path.Combine(srv.Root, "m.txt")));
			Assert.NotEqual("", cli.LastError);
		}
	}

	[Fact]
	public void UploadRefusedByTheServerIsAFailure()
	{
		using (FtpServer srv = new FtpServer(full: true))
		{
			string src = Path.Combine(srv.Root, "a.txt");
			File.WriteAllText(src, "data");
			Assert.False(Client().CopyToPcd(src, srv.Url + "M1_FLASH/a.txt"));
		}
	}
}
