using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.IOHandlingDBxScript;
using ElveRo.PG5.UpDownloadManagement;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.Stubs.Sload5;
using Xunit;

/// <summary>
/// Device > Download and Device > Upload through the Sload5 stand-in, and the save that writes
/// the CPU source file, each from the program's start (SDevConf52.exe's entry point); the
/// controller is a fresh folder named by SLOAD5_CONTROLLER.
/// </summary>
[Collection("WinForms")]
public class UpDownloadTests : IDisposable
{
    const string sDEVICE = "pcd2.controller.pcd2m480";
    readonly string sFolder = Path.Combine(Path.GetTempPath(), "UpDownload" + Guid.NewGuid().ToString("N"));
    readonly string sController;
    readonly LanverexObjectManager objectManager = new LanverexObjectManager();

    public UpDownloadTests()
    {
        sController = Path.Combine(sFolder, "controller");
        Directory.CreateDirectory(sFolder);
        Environment.SetEnvironmentVariable("SLOAD5_CONTROLLER", sController);
        objectManager.LoadIndex("en");
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("SLOAD5_CONTROLLER", null);
        Directory.Delete(sFolder, true);
    }

    /// <summary>
    /// A device with an E110 in slot 0, an A410 in slot 1 and S-Bus station 7, written as the
    /// program writes it (bSaveAll: with its .5hw and CPU source file).
    /// </summary>
    string MakeDevice(string sName, bool bSaveAll)
    {
        DevDocument document = new DevDocument(objectManager);
        Assert.True(document.New(sDEVICE));
        XmlNode xSlots = DevDocument.GetSlotCategoryNode(document.GetDeviceElement(), "onboardslots");
        document.SetSlotContents(DevDocument.GetSlotNode(xSlots, "onboardslots.slot0"), objectManager.GetObjectData("pcd2.iomodule.pcd2e110"), null, null, null);
        document.SetSlotContents(DevDocument.GetSlotNode(xSlots, "onboardslots.slot1"), objectManager.GetObjectData("pcd2.iomodule.pcd2a410"), null, null, null);
        DevTool.xDeviceRoot = document.GetDeviceElement();
        DevTool.SetStringProperty("this", "this", "sbus", "sbusstation", "7");
        string sPath = Path.Combine(sFolder, sName);
        Assert.True(bSaveAll ? document.SaveAs(sPath) : document.SaveGeneratedDeviceAs(sPath, false));
        return sPath;
    }

    /// <summary>
    /// Runs the program (DevConfStartTests.RunProgram) and hands it to onTick once its document
    /// window is open, until onTick returns true; nothing is left to ask when it closes.
    /// </summary>
    static void RunProgram(string[] args, Func<MainForm, bool> onTick)
    {
        DevConfStartTests.RunProgram(args, mainForm =>
        {
            if (mainForm == null || !mainForm.Visible || mainForm.MdiChildren.Length == 0 || !onTick(mainForm))
                return false;
            foreach (ViewForm view in mainForm.MdiChildren)
                view.Document.IsModified = false;
            return true;
        });
    }

    /// <summary>
    /// Clicks a button of the main window's tool bar once the timer's tick has returned.
    /// </summary>
    static void ClickTool(MainForm mainForm, string sText)
    {
        ToolStripItem button = mainForm.Controls.OfType<ToolStrip>().SelectMany(bar => bar.Items.OfType<ToolStripButton>())
            .First(b => b.Text.Replace("&", "") == sText);
        mainForm.BeginInvoke(new MethodInvoker(button.PerformClick));
    }

    /// <summary>
    /// Clicks a dialog's button (with the check boxes given checked) and records how it closed.
    /// </summary>
    static void ClickButton(Form dialog, string sButton, Action<DialogResult> closed, params string[] asChecked)
    {
        foreach (string sCheckBox in asChecked)
            ((CheckBox)dialog.Controls.Find(sCheckBox, true)[0]).Checked = true;
        dialog.FormClosed += (s, e) => closed(dialog.DialogResult);
        dialog.BeginInvoke(new MethodInvoker(((Button)dialog.Controls.Find(sButton, true)[0]).PerformClick));
    }

    [Fact]
    public void DownloadSendsSettingsAndCpuSourceBlockToControllerAndClosesAsOK()
    {
        string sDevice = MakeDevice("plant.pcd", true);
        DialogResult result = DialogResult.None;
        bool bClicked = false, bShown = false;
        RunProgram(new[] { sDevice }, mainForm =>
        {
            DownloadForm form = Application.OpenForms.OfType<DownloadForm>().FirstOrDefault();
            if (form != null && !bShown)
            {
                bShown = true;
                ClickButton(form, "buttonDownload", r => result = r, "checkBoxMemoryAllocation");
            }
            else if (!bClicked)
            {
                bClicked = true;
                ClickTool(mainForm, "Download...");
            }
            return bShown && form == null;
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(File.ReadAllText(Path.ChangeExtension(sDevice, ".5hw")), File.ReadAllText(Path.Combine(sController, "hardware.5hw")));
    }

    /// <summary>
    /// A download to a controller with a password: Sload5 is run with the parts chosen
    /// (memory and password, no S-Bus), asks for the password, and is cancelled there (Escape in
    /// the stand-in's own window, through xdotool); a UserAbort shows no message and leaves the
    /// form open to try again, and the controller keeps its settings.
    /// </summary>
    [Fact]
    public void DownloadRunsSload5WithChosenPartsAndTakesCancelAsUserAbort()
    {
        string sDevice = MakeDevice("plant.pcd", true), sHeld = Path.Combine(sController, "hardware.5hw");
        Directory.CreateDirectory(sController);
        File.WriteAllText(sHeld, "[Pcd]\r\nPassword=1234\r\n");
        Task<string> sload5 = null;
        bool bClicked = false;
        bool? bAgain = null;
        RunProgram(new[] { sDevice }, mainForm =>
        {
            DownloadForm form = Application.OpenForms.OfType<DownloadForm>().FirstOrDefault();
            if (form != null && sload5 == null)
            {
                sload5 = Task.Run(() => CancelSload5Password());
                ((CheckBox)form.Controls.Find("checkBoxCommunication", true)[0]).Checked = false;
                ClickButton(form, "buttonDownload", r => { }, "checkBoxMemoryAllocation", "checkBoxPassword");
            }
            else if (!bClicked)
            {
                bClicked = true;
                ClickTool(mainForm, "Download...");
            }
            else if (form != null && sload5.IsCompleted && bAgain == null)
            {
                // No message over the form; a left message box is closed with it.
                Form[] aModal = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray();
                bAgain = aModal.Length == 1 && form.Controls.Find("buttonDownload", true)[0].Enabled;
                foreach (Form modal in aModal)
                    modal.DialogResult = DialogResult.Cancel;
            }
            return sload5 != null && form == null;
        });
        Assert.Contains("plant.5hw /ONLINE=5HW /DNHW=MEM,PWRD /SILENT /PASSWORD=ASK", sload5.Result);
        Assert.True(bAgain);
        Assert.Equal("[Pcd]\r\nPassword=1234\r\n", File.ReadAllText(sHeld));
    }

    /// <summary>
    /// Waits for the Sload5 stand-in's password window (in the tool's own process), gives back
    /// the tool's command line and cancels the window.
    /// </summary>
    string CancelSload5Password()
    {
        Process.Start("timeout", "30 xdotool search --sync --name ^Sload5$ windowfocus --sync").WaitForExit();
        Func<string> sload5 = () => Directory.GetDirectories("/proc").Select(d => { try { return File.ReadAllText(d + "/cmdline").Replace('\0', ' '); } catch (Exception) { return ""; } })
            .FirstOrDefault(s => s.Contains("Sload5.exe") && s.Contains(sFolder));
        string sArgs = sload5();
        // Escape until the tool has gone: under load the first key may come before the window takes it.
        for (int i = 0; i < 60 && sload5() != null; i++)
        {
            Process.Start("xdotool", "search --name ^Sload5$ windowfocus key Escape").WaitForExit();
            Thread.Sleep(500);
        }
        return sArgs;
    }

    [Fact]
    public void UploadMakesDocumentWithControllersModulesAndSettings()
    {
        // The controller holds what a download of plant.pcd left there.
        string sSource = MakeDevice("plant.pcd", true);
        Directory.CreateDirectory(sController);
        File.Copy(Path.ChangeExtension(sSource, ".5hw"), Path.Combine(sController, "hardware.5hw"));
        File.WriteAllBytes(Path.Combine(sController, "DBX13.bin"), DBxBlock.Assemble(File.ReadAllText(Path.Combine(sFolder, "_ioplant.src")), 13));

        DialogResult result = DialogResult.None;
        bool bClicked = false, bShown = false, bRedoLeft = true;
        string[] asModules = null;
        int iStation = -1;
        RunProgram(new[] { Path.Combine(sFolder, "other.pcd"), sDEVICE }, mainForm =>
        {
            UploadForm form = Application.OpenForms.OfType<UploadForm>().FirstOrDefault();
            if (form != null && !bShown)
            {
                bShown = true;
                ClickButton(form, "buttonUpload", r => result = r);
            }
            else if (!bClicked)
            {
                bClicked = true;
                ClickTool(mainForm, "Upload...");
            }
            // The uploaded document replaces the saved one as modified.
            DevDocument document = ((ViewForm)mainForm.MdiChildren[0]).Document;
            if (!bShown || form != null || (result == DialogResult.OK && !document.IsModified))
                return false;
            DevTool.xDeviceRoot = document.GetDeviceElement();
            asModules = new[] { DevTool.GetSlotContents("onboardslots.slot0"), DevTool.GetSlotContents("onboardslots.slot1") };
            iStation = DevTool.GetIntProperty("this", "this", "sbus", "sbusstation");
            // The upload is undone and redone once; nothing is left to redo.
            ViewForm view = (ViewForm)mainForm.MdiChildren[0];
            view.Undo();
            view.Redo();
            string sAction;
            bRedoLeft = view.CanRedo(out sAction);
            return true;
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(new[] { "pcd2.iomodule.pcd2e110", "pcd2.iomodule.pcd2a410" }, asModules);
        Assert.Equal(7, iStation);
        Assert.False(bRedoLeft);
    }

    [Fact]
    public void SaveWritesCpuSourceWithModulesDbxAndSymbols()
    {
        string sDevice = MakeDevice("plant.pcd", false);
        int iStep = 0;
        RunProgram(new[] { sDevice }, mainForm =>
        {
            // As after an edit of the device; the menu item follows while idle.
            if (iStep == 0)
                ((ViewForm)mainForm.MdiChildren[0]).Document.IsModified = true;
            else if (iStep == 1)
                ClickTool(mainForm, "Save");
            return ++iStep > 3;
        });
        string sSource = File.ReadAllText(Path.Combine(sFolder, "_ioplant.src"));
        Assert.Contains("DBX 13", sSource);
        Assert.Contains("\tWORD 57616\t; module ident\n\tWORD 6\t; entry length\n\tWORD 0\t; slot\n", sSource);
        Assert.Contains("\tSTRING \"pcd2.iomodule.pcd2a410\"\n", sSource);
        Assert.Contains("PUBL Slot0_Inputs", sSource);
        Assert.Contains("Slot0_Inputs EQU I 0\t\t;PCD2.E110, 8 digital inputs", sSource);
        Assert.Contains("Slot1_Outputs EQU O 16\t\t;PCD2.A410, 8 digital outputs", sSource);
    }

    /// <summary>
    /// A controller whose program holds no DBX 13 gives its hardware settings all the same (-9,
    /// which the upload form takes as done); one that never got settings refuses (Sload5 error).
    /// </summary>
    [Fact]
    public void UploadWithoutIOHandlingBlockGivesDocumentAndWithoutControllerFails()
    {
        string sIni = Path.ChangeExtension(MakeDevice("plant.pcd", true), ".5hw");
        UpDownloadManager manager = new UpDownloadManager();
        DevDocument document;
        Assert.Equal(1, manager.UploadDeviceSettingsAndIOHandlingDBx(sIni, objectManager, out document));
        Assert.Null(document);

        Directory.CreateDirectory(sController);
        File.Copy(sIni, Path.Combine(sController, "hardware.5hw"));
        Assert.Equal(-9, manager.UploadDeviceSettingsAndIOHandlingDBx(sIni, objectManager, out document));
        Assert.Equal(sDEVICE, document.DeviceName);
    }

    /// <summary>
    /// A From-DBx script that does not compile fails the update of its slot; one with only a
    /// warning runs.
    /// </summary>
    [Fact]
    public void FromDBxScriptFailsOnCompileErrorButNotOnWarning()
    {
        DevDocument document = new DevDocument(objectManager);
        Assert.True(document.New(sDEVICE));
        ModuleConfiguration module = new ModuleConfiguration();
        IOHandlingFromDBxScriptManager manager = new IOHandlingFromDBxScriptManager();
        manager.SetIOHandlingFromDBxScript("bResult = undefinedName;");
        Assert.False(manager.Run(document.GetDeviceElement(), null, module));

        manager = new IOHandlingFromDBxScriptManager();
        manager.SetIOHandlingFromDBxScript("int iUnused = 1;\r\nbResult = moduleConfiguration.ioSlotConfiguration == null;");
        Assert.True(manager.Run(document.GetDeviceElement(), null, module));
    }
}
