using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.CommunicationWithSPM;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.XmlTemplateManager;
using Xunit;

/// <summary>
/// SDevConf52.exe's /create command and the hand-over of a command line to a running instance,
/// each through processes of the program itself; in the WinForms collection, as its tests may
/// write the default device file beside the program.
/// </summary>
[Collection("WinForms")]
public class CreateAndIpcTests : IDisposable
{
    static readonly string sProgram = new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath;
    static readonly string sExe = Path.Combine(Path.GetDirectoryName(sProgram), "SDevConf52Test.exe");

    /// <summary>
    /// The program runs under a name of its own, so that instances started outside the test
    /// are not taken for running instances.
    /// </summary>
    static CreateAndIpcTests()
    {
        File.Copy(sProgram, sExe, true);
        File.Copy(sProgram + ".config", sExe + ".config", true);
    }
    readonly string sFolder = Path.Combine(Path.GetTempPath(), "CreateIpc" + Guid.NewGuid().ToString("N"));

    public CreateAndIpcTests()
    {
        Directory.CreateDirectory(sFolder);
    }

    public void Dispose()
    {
        Directory.Delete(sFolder, true);
    }

    /// <summary>
    /// Starts the program with the test's folder as its temporary folder, where Mono puts the
    /// IPC channel, so that no instance outside the test answers.
    /// </summary>
    Process Start(params string[] args)
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", string.Join(" ", new[] { sExe }.Concat(args).Select(a => "\"" + a + "\"")));
        info.UseShellExecute = false;
        info.RedirectStandardOutput = info.RedirectStandardError = true;
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        info.EnvironmentVariables["TMPDIR"] = sFolder;
        Process process = Process.Start(info);
        process.OutputDataReceived += delegate { };
        process.ErrorDataReceived += delegate { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    int Run(params string[] args)
    {
        using (Process process = Start(args))
        {
            bool bExited = process.WaitForExit(60000);
            if (!bExited)
                process.Kill();
            Assert.True(bExited);
            return (sbyte)process.ExitCode;
        }
    }

    string PathOf(string sName)
    {
        return Path.Combine(sFolder, sName);
    }

    static string DeviceOf(string sFilePath)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(sFilePath);
        return xmlDoc.SelectSingleNode("/LanverexObjectData/Object/@name").Value;
    }

    static void WriteDevice(string sDevice, string sFilePath, bool bIni)
    {
        LanverexObjectManager objectManager = new LanverexObjectManager();
        objectManager.LoadIndex("en");
        DevDocument document = new DevDocument(objectManager);
        Assert.True(document.New(sDevice));
        Assert.True(document.SaveAs(sFilePath, bIni, false, false));
    }

    [Fact]
    public void CreateWithNoDeviceFileWritesDefaultDeviceIniAndSource()
    {
        Assert.Equal(0, Run(PathOf("plant.xml"), "/create"));
        Assert.Equal(DeviceOf(Path.Combine(Path.GetDirectoryName(sExe), "Default.dev")), DeviceOf(PathOf("plant.xml")));
        Assert.True(File.Exists(PathOf("plant.5hw")));
        Assert.True(File.Exists(PathOf("_ioplant.src")));
    }

    [Fact]
    public void CreateTakesExistingDeviceFileElseIniFileOfSameName()
    {
        WriteDevice("pcd2.controller.pcd2m480", PathOf("kept.xml"), false);
        Assert.Equal(0, Run(PathOf("kept.xml"), "/create"));
        Assert.Equal("pcd2.controller.pcd2m480", DeviceOf(PathOf("kept.xml")));
        Assert.True(File.Exists(PathOf("kept.5hw")) && File.Exists(PathOf("_iokept.src")));

        WriteDevice("pcd3.controller.pcd3m5540", PathOf("converted.xml"), true);
        File.Delete(PathOf("converted.xml"));
        Assert.Equal(0, Run(PathOf("converted.xml"), "/create"));
        Assert.Equal("pcd3.controller.pcd3m5540", DeviceOf(PathOf("converted.xml")));
        Assert.True(File.Exists(PathOf("_ioconverted.src")));
    }

    [Fact]
    public void SecondStartHandsItsFileToRunningInstanceWhichThenRefusesCreatesOfIt()
    {
        WriteDevice("pcd2.controller.pcd2m480", PathOf("open.xml"), false);
        using (Process instance = Start())
        {
            try
            {
                // The channel appears once the instance's window is made.
                for (int i = 0; i < 600 && !File.Exists(PathOf("IPCServerChannel")); i++)
                    Thread.Sleep(100);
                Stopwatch handOver = Stopwatch.StartNew();
                Assert.Equal(0, Run(PathOf("open.xml")));
                Assert.Equal(0, Run(PathOf("new.xml"), "pcd3.controller.pcd3m5540"));
                Assert.True(handOver.Elapsed < TimeSpan.FromSeconds(30) && !instance.HasExited);

                // Both are open in the instance now, the new one not yet written.
                Assert.Equal(-1, Run(PathOf("open.xml"), "/create"));
                Assert.Equal(-1, Run(PathOf("new.xml"), "/create"));
                Assert.False(File.Exists(PathOf("open.5hw")) || File.Exists(PathOf("new.xml")));
                Assert.Equal(0, Run(PathOf("other.xml"), "/create"));
            }
            finally
            {
                instance.Kill();
            }
        }
    }
}

/// <summary>
/// SPM's questions as registered messages to the communication window of the running program,
/// with the Windows-messaging stand-in.
/// </summary>
[Collection("WinForms")]
public class SpmMessageTests
{
    /// <summary>
    /// Delivers a message to the window through Mono's own message dispatch, as SendMessage does.
    /// </summary>
    static int Send(Form window, uint iMsg, IntPtr wParam, IntPtr lParam)
    {
        Assembly winForms = typeof(Form).Assembly;
        Type msgType = winForms.GetType("System.Windows.Forms.Msg");
        MethodInfo send = winForms.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
        return ((IntPtr)send.Invoke(null, new object[] { window.Handle, Enum.ToObject(msgType, iMsg), wParam, lParam })).ToInt32();
    }

    [Fact]
    public void SpmAsksWhetherFilesAreOpenOrChangedAndSavesThem()
    {
        string sFolder = Path.Combine(Path.GetTempPath(), "Spm" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(sFolder);
        string sFile = Path.Combine(sFolder, "plant.xml");
        LanverexObjectManager objectManager = new LanverexObjectManager();
        objectManager.LoadIndex("en");
        DevDocument created = new DevDocument(objectManager);
        Assert.True(created.New("pcd2.controller.pcd2m480"));
        Assert.True(created.SaveGeneratedDeviceAs(sFile, false));

        uint isFileEdited = Win32Class.RegisterWindowMessage("PG4MsgIsFileEdited");
        uint anyChangedFiles = Win32Class.RegisterWindowMessage("PG5:AnyChangedFiles");
        uint saveIfModified = Win32Class.RegisterWindowMessage("PG4MsgSaveIfModified");
        ushort openAtom = Win32Class.GlobalAddAtom(sFile), otherAtom = Win32Class.GlobalAddAtom(Path.Combine(sFolder, "other.xml"));
        int[] answers = null;
        bool bSavedClean = false;
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            // Under Mono a timer starts only on a thread that has a window queue already.
            using (Control queue = new Control())
                queue.CreateControl();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                MainForm mainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Lanverex52:SDevConfWnd");
                if ((mainForm == null || window == null || !mainForm.Enabled) && ++ticks < 300)
                    return;
                timer.Stop();
                try
                {
                    // Opened as the program opens its command line's file, without asking for a
                    // running instance outside the test.
                    mainForm.OpenFile(sFile);
                    DevDocument document = ((ViewForm)mainForm.MdiChildren[0]).Document;
                    int iOpen = Send(window, isFileEdited, IntPtr.Zero, (IntPtr)openAtom);
                    int iOther = Send(window, isFileEdited, IntPtr.Zero, (IntPtr)otherAtom);
                    int iUnchanged = Send(window, anyChangedFiles, IntPtr.Zero, IntPtr.Zero);
                    document.IsModified = true;
                    int iModified = Send(window, isFileEdited, IntPtr.Zero, (IntPtr)openAtom);
                    int iChanged = Send(window, anyChangedFiles, IntPtr.Zero, IntPtr.Zero);
                    int iSaved = Send(window, saveIfModified, window.Handle, IntPtr.Zero);
                    answers = new[] { iOpen, iOther, iUnchanged, iModified, iChanged, iSaved };
                    bSavedClean = !document.IsModified && File.Exists(Path.ChangeExtension(sFile, ".5hw"));
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                Application.OpenForms.OfType<MainForm>().FirstOrDefault()?.Close();
            };
            timer.Start();
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        Win32Class.GlobalDeleteAtom(openAtom);
        Win32Class.GlobalDeleteAtom(otherAtom);
        Directory.Delete(sFolder, true);
        if (error != null)
            throw error;
        Assert.Equal(new[] { (int)WindowMessageResult.YES, (int)WindowMessageResult.NO, (int)WindowMessageResult.NO,
            (int)WindowMessageResult.MODIFIED, (int)WindowMessageResult.YES, (int)WindowMessageResult.OK }, answers);
        Assert.True(bSavedClean);
    }
}
