using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.XmlTemplateManager;
using Xunit;

/// <summary>
/// The Device Configurator's start (Program.Main, as SDevConf52.exe runs it) with no argument,
/// with a file, with a file and a device, with too many arguments, and its window place kept
/// from one start to the next.
/// </summary>
[Collection("WinForms")]
public class DevConfStartTests
{
    /// <summary>
    /// Runs the program's entry point on its own UI thread; a timer hands the main window to
    /// onTick, and closes it, its documents taken as unchanged, once onTick returns true.
    /// </summary>
    internal static int RunProgram(string[] args, Func<MainForm, bool> onTick)
    {
        int result = -1;
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            try
            {
                // No earlier run's channel may answer this instance's search for a running one.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    ChannelServices.UnregisterChannel(channel);
                // Under Mono a timer starts only on a thread that has a window queue already; the
                // window stays for the quit message below.
                Control queue = new Control();
                queue.CreateControl();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                int ticks = 0;
                MainForm closed = null;
                timer.Tick += (s, e) =>
                {
                    // Under Mono the loop at times ran on after the main window was closed and
                    // disposed (why its quit message did not end it is not known), and
                    // Application.ExitThread posts to that disposed window, which the loop drops:
                    // a quit message goes to this thread's own window.
                    if (closed != null)
                    {
                        if (closed.IsDisposed)
                            PostQuit(queue);
                        return;
                    }
                    MainForm mainForm = OwnForms().OfType<MainForm>().FirstOrDefault();
                    bool bTimedOut = ++ticks > 300;
                    // A dialog that a failed step left open is cancelled first, so the program can close.
                    Form modal = bTimedOut ? OwnForms().LastOrDefault(f => f.Modal && f.Visible) : null;
                    if (modal != null)
                    {
                        modal.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    if (bTimedOut || onTick(mainForm))
                    {
                        if (mainForm == null)
                        {
                            timer.Stop();
                            return;
                        }
                        // Nothing is left to ask when the program closes.
                        foreach (ViewForm view in mainForm.MdiChildren)
                            view.Document.IsModified = false;
                        closed = mainForm;
                        mainForm.Close();
                    }
                };
                timer.Start();
                result = (int)typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
                timer.Dispose();
                queue.Dispose();
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (error != null)
            throw error;
        return result;
    }

    /// <summary>Posts WM_QUIT to the window, through Mono's internal XplatUI.PostMessage.</summary>
    static void PostQuit(Control window)
    {
        Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
            .Invoke(null, new object[] { window.Handle, Enum.ToObject(msg, 0x12), IntPtr.Zero, IntPtr.Zero });
    }

    /// <summary>
    /// The open windows of this thread; other tests may run windows on theirs meanwhile.
    /// </summary>
    static Form[] OwnForms()
    {
        return Application.OpenForms.Cast<Form>().Where(f => !f.IsDisposed && !f.InvokeRequired).ToArray();
    }

    static bool Ready(MainForm mainForm)
    {
        return mainForm != null && mainForm.Visible && mainForm.Enabled && mainForm.objectManager != null;
    }

    static string FirstController(LanverexObjectManager objectManager)
    {
        return ((LanverexObjectData)objectManager.GetMultipleObjectsData(null, "controller")[0]).Name;
    }

    [Fact]
    public void StartWithoutArgumentShowsMainWindowWithTemplates()
    {
        bool bMenus = false, bToolbar = false, bWindows = false;
        int iControllers = 0;
        int result = RunProgram(new string[0], mainForm =>
        {
            if (!Ready(mainForm))
                return false;
            bMenus = mainForm.MainMenuStrip != null && mainForm.MainMenuStrip.Items.Count == 5;
            bToolbar = mainForm.Controls.OfType<ToolStrip>().Any(strip => !(strip is MenuStrip) && strip.Items.Count > 0);
            bWindows = new Control[] { mainForm.selectorWindow2, mainForm.xmlPropertyGrid1, mainForm.messageWindow1 }.All(c => c.Visible && c.FindForm() == mainForm);
            iControllers = mainForm.objectManager.GetMultipleObjectsData(null, "controller").Count;
            return true;
        });
        Assert.Equal(0, result);
        Assert.True(bMenus && bToolbar && bWindows);
        Assert.True(iControllers > 0);
    }

    [Fact]
    public void StartWithFileOpensItAndWithFileAndDeviceCreatesIt()
    {
        LanverexObjectManager objectManager = new LanverexObjectManager();
        objectManager.LoadIndex("en");
        string sDevice = FirstController(objectManager);
        string sFolder = Path.Combine(Path.GetTempPath(), "DevConfStart" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(sFolder);
        string sExisting = Path.Combine(sFolder, "plant.xml");
        DevDocument document = new DevDocument(objectManager);
        Assert.True(document.New(sDevice));
        Assert.True(document.SaveGeneratedDeviceAs(sExisting, false));

        string sOpened = null;
        RunProgram(new[] { sExisting }, mainForm =>
        {
            if (!Ready(mainForm) || mainForm.MdiChildren.Length == 0)
                return false;
            sOpened = ((ViewForm)mainForm.MdiChildren[0]).Document.FilePath;
            return true;
        });
        Assert.Equal(sExisting, sOpened);

        string sNew = Path.Combine(sFolder, "new.xml"), sNewDevice = null, sNewPath = null;
        RunProgram(new[] { sNew, sDevice }, mainForm =>
        {
            if (!Ready(mainForm) || mainForm.MdiChildren.Length == 0)
                return false;
            DevDocument created = ((ViewForm)mainForm.MdiChildren[0]).Document;
            sNewDevice = created.DeviceName;
            sNewPath = created.FilePath;
            return true;
        });
        Assert.Equal(sDevice, sNewDevice);
        Assert.Equal(sNew, sNewPath);
        Directory.Delete(sFolder, true);
    }

    [Fact]
    public void StartWithThreeArgumentsShowsInvalidCommandLineMessage()
    {
        string sShown = null, sExpected = null;
        int iChildren = -1;
        RunProgram(new[] { "a", "b", "c" }, mainForm =>
        {
            Form box = OwnForms().FirstOrDefault(f => f.Modal && !(f is MainForm));
            if (box != null)
            {
                sShown = box.Text;
                sExpected = mainForm.Title;
                box.Close();
                return false;
            }
            if (!Ready(mainForm))
                return false;
            iChildren = mainForm.MdiChildren.Length;
            return true;
        });
        Assert.NotNull(sShown);
        Assert.Equal(sExpected, sShown);
        Assert.Equal(0, iChildren);
    }

    [Fact]
    public void StartWithUnreadableFileShowsErrorAndOpensNothing()
    {
        string sFile = Path.GetTempFileName();
        File.WriteAllText(sFile, "not a device");
        string sCaption = null;
        int iChildren = -1;
        RunProgram(new[] { sFile }, mainForm =>
        {
            Form box = OwnForms().FirstOrDefault(f => f.Modal && !(f is MainForm));
            if (box != null)
            {
                sCaption = box.Text == mainForm.Title ? box.Text : null;
                box.Close();
                return false;
            }
            if (!Ready(mainForm) || sCaption == null)
                return false;
            iChildren = mainForm.MdiChildren.Length;
            return true;
        });
        File.Delete(sFile);
        Assert.NotNull(sCaption);
        Assert.Equal(0, iChildren);
    }

    [Fact]
    public void ExitStoresWindowPlaceForNextStart()
    {
        Point location = new Point(40 + Environment.TickCount % 50, 30);
        Size size = new Size(700, 500 + Environment.TickCount % 40);
        RunProgram(new string[0], mainForm =>
        {
            if (!Ready(mainForm))
                return false;
            mainForm.WindowState = FormWindowState.Normal;
            mainForm.Location = location;
            mainForm.Size = size;
            return true;
        });
        Rectangle restored = Rectangle.Empty;
        RunProgram(new string[0], mainForm =>
        {
            if (!Ready(mainForm))
                return false;
            restored = mainForm.Bounds;
            return true;
        });
        Assert.Equal(new Rectangle(location, size), restored);
    }
}
