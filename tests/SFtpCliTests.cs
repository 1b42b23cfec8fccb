/*
 * Tests drive the SFtpCli program against a local FtpServer whose Root folder is the directory
 * tree the FTP client sees, so every transfer, folder change or saved setting can be checked with
 * plain File and Directory calls. Most tests first write a settings file that points at the
 * server's port. They then either run the program's entry point with a switch, or build Form1 or
 * SelectPcdFile themselves. All of them read and change one shared ProgramParams, which the
 * windows read too, so settings must be loaded before a window is built.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElveRo.PG5;
using ElveRo.SFtpCli;
using ElveRo.SFtpCli.Params;
using Xunit;

public class SFtpCliTests
{
	/// <summary>
	/// Form1, Prop_ftp and SelectPcdFile see the values the tests set here, as the later assertions
	/// on Settings show, so a test's changes are still present in the next test.
	/// </summary>
	static readonly ProgramParams Settings = ProgramParams.GetInstance();

	// Each test begins with no switch set.
	public SFtpCliTests()
	{
		// xUnit builds a new class instance for each test, so this reset runs before every test;
		// an Expert or Explore flag left on by an earlier test would otherwise change how Form1
		// opens.
		Settings.Expert = Settings.Explore = false;
		Settings.SpmVersion = 0;
	}

	// Runs the program from its start.
	static int Start(params string[] args)
	{
		// The entry point is static, so the target is null, and args is wrapped as its single
		// parameter; the cast needs Main to return an int exit code.
		return (int)typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args });
	}

	static string SettingsFile(FtpServer srv, string body)
	{
		string f = Path.Combine(srv.Root, "settings.saiaftp");
		File.WriteAllText(f, "[FtpSettings]\nUser=" + FtpServer.User + "\nPassword=" + Divers.Encode(FtpServer.Password)
			+ "\nIPAddress=127.0.0.1:" + srv.Port + "\n" + body);
		return f;
	}

	[Fact]
	public void Spm1DownloadCopiesThePcFileToThePcdAndCloses()
	{
		using (FtpServer srv = new FtpServer())
		{
			string pc = Path.Combine(srv.Root, "prog.txt");
			File.WriteAllText(pc, "PLC program");
			// AutoStart and Silent let the run finish and return without any user input; File0 is
			// an absolute PC path, and the copy is expected under Root/M1_FLASH.
			string f = SettingsFile(srv, "[Command]\nAction=Download\nAutoStart=1\nSilent=1\n[DownloadFiles]\nCount=1\nFile0=" + pc + "\nPCDDirName=M1_FLASH\n");
			Assert.Equal(0, Start("/spm1", f));
			Assert.Equal("PLC program", File.ReadAllText(Path.Combine(srv.Root, "M1_FLASH", "prog.txt")));
		}
	}

	[Fact]
	public void Spm2UploadCopiesThePcdFileToThePcAndCloses()
	{
		using (FtpServer srv = new FtpServer())
		{
			// M1_FLASH is not created here, so the FtpServer constructor must already provide it.
			File.WriteAllText(Path.Combine(srv.Root, "M1_FLASH", "data.csv"), "on the PLC");
			Directory.CreateDirectory(Path.Combine(srv.Root, "pc"));
			string f = SettingsFile(srv, "[Command]\nAction=Upload\nAutoStart=1\nSilent=1\nDestDir=" + Path.Combine(srv.Root, "pc")
				+ "\n[UploadFiles]\nPCDDirName=M1_FLASH\nPCDFileName=data.csv\n");
			// The dash form in upper case is used here, and the slash form in lower case in the
			// download test, so both spellings of a switch are accepted.
			Assert.Equal(0, Start("-SPM2", f));
			Assert.Equal("on the PLC", File.ReadAllText(Path.Combine(srv.Root, "pc", "data.csv")));
		}
	}

	[Fact]
	public void ExploreListsMakesRenamesAndDeletes()
	{
		using (FtpServer srv = new FtpServer())
		{
			File.WriteAllText(Path.Combine(srv.Root, "M1_FLASH", "a.txt"), "x");
			Settings.Explore = true;
			Settings.Load(SettingsFile(srv, ""));
			string flash = Path.Combine(srv.Root, "M1_FLASH");
			// Load must come first, because FtpBaseUrl is built from the address it reads.
			using (SelectPcdFile wnd = new SelectPcdFile(Settings.FtpBaseUrl + "M1_FLASH", SelectWhat.FILES_ONLY))
			{
				Assert.NotNull(wnd.Find("a.txt"));
				Assert.True(wnd.MakeDirectory("LOGS"));
				Assert.True(Directory.Exists(Path.Combine(flash, "LOGS")));
				// The last Label on the window is taken as its status line, which holds the
				// message from the most recent failed action.
				Label status = wnd.Controls.OfType<Label>().Last();
				// Making the same folder a second time fails and sets the status text rather than
				// throwing.
				Assert.False(wnd.MakeDirectory("LOGS"));
				Assert.Equal("The folder LOGS was not made.", status.Text);
				Assert.False(wnd.Rename("a.txt", ""));
				Assert.Equal("Type the new name first.", status.Text);
				Assert.True(wnd.Rename("a.txt", "b.txt"));
				Assert.NotNull(wnd.Find("b.txt"));
				Assert.True(wnd.Delete("b.txt"));
				Assert.True(wnd.Delete("LOGS"));
				// An empty folder shows that Delete removed both the renamed file and the empty
				// LOGS directory.
				Assert.Empty(Directory.GetFileSystemEntries(flash));
			}
		}
	}

	[Fact]
	public void ExpertEditsEverySettingAndReadsItAgainAtTheNextStart()
	{
		using (FtpServer srv = new FtpServer())
		{
			// With no settings file given, Form1 reads this path.
			Program.DefaultSettingsFile = SettingsFile(srv, "[Command]\nAction=Upload\n");
			Settings.Expert = true;
			using (Form1 form = new Form1())
			{
				Prop_ftp view = (Prop_ftp)form.Controls.OfType<PropertyGrid>().Single().SelectedObject;
				PropertyDescriptorCollection props = TypeDescriptor.GetConverter(view).GetProperties(view);
				// Assert.Equal compares sequences in order, so this also fixes the order in which
				// the connection rows appear.
				Assert.Equal(new[] { "User", "Password", "RememberPassword", "IPAddress" },
					props.Cast<PropertyDescriptor>().Where(p => p.Category == "FTP Connection").Select(p => p.Name));
				// Setting a full path is split into directory and file name, as the checks after
				// the restart show.
				view.PcdFileName = "M1_FLASH/APP/prog.txt";
				view.PcDirName = srv.Root;
				Settings.Save(Program.DefaultSettingsFile);
			}
			// Clearing these values means the next Form1 can only get them back by reading the
			// saved file.
			Settings.PcdDirname = Settings.PcdFilename = Settings.PcDirname = null;
			using (Form1 form = new Form1())
			{
				Assert.Equal("M1_FLASH/APP", Settings.PcdDirname);
				Assert.Equal("prog.txt", Settings.PcdFilename);
				Assert.Equal(srv.Root, Settings.PcDirname);
			}
		}
	}

	// What a row's "..." button does: the PCD browser opens, the test picks an entry and OK, and the choice lands in the setting.
	static void Browse(PropertyGrid grid, string label, string pick)
	{
		// The test climbs from the selected row to the grid root, then searches the rows under
		// every category; Single throws if the label is missing or appears twice.
		GridItem item = grid.SelectedGridItem.Parent.Parent.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(g => g.Label == label);
		grid.SelectedGridItem = item;
		// EditValue opens the browser modally and blocks this thread, so a second thread must
		// answer it; it polls every 100 ms, up to 10 s in all.
		Thread picker = new Thread(() =>
		{
			SelectPcdFile wnd = null;
			for (int i = 0; i < 100 && (wnd = Application.OpenForms.OfType<SelectPcdFile>().FirstOrDefault()) == null; i++) Thread.Sleep(100);
			// Invoke runs the clicks on the window's own thread; when pick is not found, Cancel is
			// clicked so the dialog still closes and the test cannot hang.
			wnd?.Invoke(new MethodInvoker(() =>
			{
				ListViewItem entry = wnd.Find(pick);
				if (entry != null) entry.Selected = true;
				((Button)(entry != null ? wnd.AcceptButton : wnd.CancelButton)).PerformClick();
			}));
		});
		picker.Start();
		UITypeEditor editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
		item.PropertyDescriptor.SetValue(grid.SelectedObject, editor.EditValue((ITypeDescriptorContext)item, (IServiceProvider)item, item.Value));
		// Join makes sure the picker has finished before the caller checks Settings.
		picker.Join();
	}

	[Fact]
	public void ExpertBrowseButtonsPickThePcdFileAndDirectory()
	{
		using (FtpServer srv = new FtpServer())
		{
			Directory.CreateDirectory(Path.Combine(srv.Root, "M1_FLASH", "APP"));
			File.WriteAllText(Path.Combine(srv.Root, "M1_FLASH", "prog.txt"), "x");
			Program.DefaultSettingsFile = SettingsFile(srv, "[Command]\nAction=Upload\n[UploadFiles]\nPCDDirName=M1_FLASH/OLD\n");
			Settings.Expert = true;
			using (Form1 form = new Form1())
			{
				PropertyGrid grid = form.Controls.OfType<PropertyGrid>().Single();
				// The picked folder is expected to become M1_FLASH/APP, replacing the M1_FLASH/OLD
				// value from the file.
				Browse(grid, "PcdDirName", "APP");
				Assert.Equal("M1_FLASH/APP", Settings.PcdDirname);
				// The directory is reset first so that picking the file leaves it as M1_FLASH and
				// sets only the file name.
				Settings.PcdDirname = "M1_FLASH";
				Browse(grid, "PcdFileName", "prog.txt");
				Assert.Equal(new[] { "M1_FLASH", "prog.txt" }, new[] { Settings.PcdDirname, Settings.PcdFilename });
			}
		}
	}

	[Fact]
	public void NoSwitchIsAnInvalidCommandLine()
	{
		// The count is taken first so the closer can tell when a new window, the error box, has
		// opened.
		int before = Application.OpenForms.Count;
		bool bClosed = false;
		Thread closer = new Thread(() =>
		{
			for (int i = 0; i < 100 && Application.OpenForms.Count <= before; i++) Thread.Sleep(100);
			if (Application.OpenForms.Count > before)
			{
				Form box = Application.OpenForms[Application.OpenForms.Count - 1];
				box.Invoke(new MethodInvoker(box.Close));
				bClosed = true;
			}
		});
		closer.Start();
		// An argument with no switch is expected to show a window and return exit code 1.
		Assert.Equal(1, Start("settings.saiaftp"));
		closer.Join();
		// bClosed proves that a window really appeared, not just that the closer timed out.
		Assert.True(bClosed);
	}

	[Fact]
	public void SettingsRoundTripThroughTheSettingsFile()
	{
		// GetTempFileName creates the file, so it is deleted at once and Save has to create it.
		string f = Path.GetTempFileName();
		File.Delete(f);
		Settings.Action = "Upload";
		Settings.User = "admin";
		Settings.Password = "pass word";
		Settings.SavePassword = true;
		Settings.IpAddress = "127.0.0.1:2121";
		Settings.PcDirname = "/tmp";
		Settings.PcdDirname = "M1_FLASH";
		Settings.PcdFilename = "a.txt";
		Settings.Save(f);
		Settings.Password = Settings.User = Settings.IpAddress = Settings.PcdFilename = null;
		Settings.Load(f);
		Assert.Equal(new[] { "admin", "pass word", "127.0.0.1:2121", "/tmp", "M1_FLASH", "a.txt" },
			new[] { Settings.User, Settings.Password, Settings.IpAddress, Settings.PcDirname, Settings.PcdDirname, Settings.PcdFilename });
		// When SavePassword is off, the saved file gives back an empty password.
		Settings.SavePassword = false;
		Settings.Save(f);
		Settings.Load(f);
		Assert.Equal("", Settings.Password);
		Assert.False(Settings.SavePassword);
		Settings.Password = "pass word";
		Settings.Save(f);
		// Even with a password in memory, the encoded form is not written while SavePassword is
		// off.
		Assert.DoesNotContain(Divers.Encode("pass word"), File.ReadAllText(f));
		File.Delete(f);
	}

	[Fact]
	public void PcdPathRules()
	{
		// PcdJoin does not double the slash, and an empty directory gives just the name.
		Assert.Equal("M1_FLASH/APP/a.txt", Divers.PcdJoin("M1_FLASH/APP/", "a.txt"));
		Assert.Equal("a.txt", Divers.PcdJoin("", "a.txt"));
		Assert.Equal("M1_FLASH/APP", Divers.GetDirectoryName("M1_FLASH/APP/a.txt"));
		Assert.Equal("", Divers.GetDirectoryName("a.txt"));
		Assert.Equal("a.txt", Divers.GetFileName("M1_FLASH/a.txt"));
		Assert.Equal("", Divers.GetFileName("M1_FLASH/"));
		// Backslashes become slashes, repeated slashes after the host collapse to one, and the
		// trailing slash is kept.
		Assert.Equal("ftp://h:21/M1_FLASH/APP/", Divers.NormalisePcdPathName(@"ftp://h:21//M1_FLASH\APP//"));
		bool isComponent;
		Assert.Equal("ftp://h/M1_FLASH/", Divers.GetPcdParentDirectory("ftp://h/M1_FLASH/APP/", out isComponent));
		Assert.True(isComponent);
		// At the server root there is no parent, so the result is empty and isComponent is false.
		Assert.Equal("", Divers.GetPcdParentDirectory("ftp://h:21/", out isComponent));
		Assert.False(isComponent);
	}

	[Fact]
	public void DownloadViewKeepsThePcdFileNameWhenItsDirectoryChanges()
	{
		Settings.PcdFilename = "prog.txt";
		// Changing the directory through the download view must leave the file name untouched.
		new Prop_ftp_Dnld(Settings).PcdDirName = "M1_FLASH/APP";
		Assert.Equal("prog.txt", Settings.PcdFilename);
	}

	[Fact]
	public void IniFileWritesAFreshObjectWithItsComment()
	{
		string f = Path.GetTempFileName();
		// A new IniFile that was never read can still take a file comment and be written.
		IniFile ini = new IniFile();
		Assert.True(ini.SetFileComment("# settings"));
		ini.SetEntryValue("FtpSettings", "User", "root");
		Assert.True(ini.Write(f));
		IniFile read = new IniFile();
		Assert.True(read.Read(f));
		File.Delete(f);
		// The comment is read back with a trailing newline added.
		Assert.Equal("# settings\n", read.GetFileComment());
		Assert.Equal("root", read.GetEntryValue("FtpSettings", "User"));
	}
}
