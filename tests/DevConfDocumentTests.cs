using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.XmlTemplateManager;
using Xunit;

/// <summary>
/// The document jobs of the Device Configurator's main window, run from the program's start:
/// each step of a test runs on a timer tick of the running program until it returns true.
/// </summary>
[Collection("WinForms")]
public class DevConfDocumentTests
{
    const string sPCD3 = "pcd3.controller.pcd3m5540", sE110 = "pcd3.iomodule.pcd3e110", sA410 = "pcd3.iomodule.pcd3a410";
    readonly string sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DevConfDoc" + Guid.NewGuid().ToString("N"))).FullName;

    static void Run(string[] args, params Func<MainForm, bool>[] steps)
    {
        int iStep = 0, iTicks = 0;
        DevConfStartTests.RunProgram(args, mainForm =>
        {
            if (++iTicks > 250)
                iStep = -1 - iStep;
            if (mainForm == null || mainForm.objectManager == null || (args.Length > 0 && mainForm.MdiChildren.Length == 0 && iStep == 0))
                return false;
            if (iStep >= 0 && iStep < steps.Length && steps[iStep](mainForm))
                iStep++;
            if (iStep >= 0 && iStep < steps.Length)
                return false;
            // Nothing is left to ask when the program closes.
            foreach (ViewForm view in mainForm.MdiChildren)
                view.Document.IsModified = false;
            return true;
        });
        Assert.True(iStep == steps.Length, "stopped at step " + (-1 - iStep));
    }

    string MakeDevice(string sName, params string[] asModules)
    {
        LanverexObjectManager objectManager = new LanverexObjectManager();
        objectManager.LoadIndex("en");
        DevDocument document = new DevDocument(objectManager);
        document.New(sPCD3);
        for (int i = 0; i < asModules.Length; i++)
        {
            XmlNode slot = document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='onboardslots']/Slot[" + (i + 1) + "]");
            document.SetSlotContents(slot, objectManager.GetObjectData(asModules[i]), null, null, null);
        }
        string sPath = Path.Combine(sFolder, sName);
        document.SaveGeneratedDeviceAs(sPath, false);
        return sPath;
    }

    /// <summary>The modal window shown over the main window, or null.</summary>
    static Form Modal()
    {
        return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !(f is MainForm));
    }

    /// <summary>Answers the modal window shown (a message box) with result; false while none is shown.</summary>
    static bool Answer(DialogResult result)
    {
        Form box = Modal();
        if (box == null)
            return false;
        box.DialogResult = result;
        return true;
    }

    static void Click(MainForm mainForm, string sText)
    {
        ToolStripMenuItem item = mainForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
            .SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>())
            .First(i => i.Text.Replace("&", "") == sText);
        mainForm.BeginInvoke(new MethodInvoker(item.PerformClick));
    }

    static ViewForm View(MainForm mainForm)
    {
        return (ViewForm)mainForm.ActiveMdiChild;
    }

    static CstmListView List(ViewForm view, string sCategory)
    {
        return view.Controls.OfType<CstmListView>().First(l => l.Name == sCategory);
    }

    /// <summary>Selects a slot row as a click does.</summary>
    static void Select(ViewForm view, string sCategory, int iRow)
    {
        CstmListView list = List(view, sCategory);
        list.Focus();
        list.Items[iRow].Selected = true;
        list.Items[iRow].Focused = true;
    }

    static string Module(ViewForm view, int iSlot)
    {
        XmlElement obj = (XmlElement)view.Document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='onboardslots']/Slot[" + (iSlot + 1) + "]/Object");
        return obj == null ? "" : obj.GetAttribute("name");
    }

    static void Raise(Control control, string sMethod, EventArgs e)
    {
        control.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }

    /// <summary>Drops a selector object onto a slot row as a drag from the selector window does.</summary>
    static DragDropEffects Drop(ViewForm view, string sCategory, int iRow, LanverexObjectData data)
    {
        CstmListView list = List(view, sCategory);
        Point point = list.PointToScreen(new Point(list.Items[iRow].Bounds.X + 5, list.Items[iRow].Bounds.Y + 3));
        DragEventArgs e = new DragEventArgs(new DataObject(data), 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.None);
        Raise(list, "OnDragEnter", e);
        if (e.Effect != DragDropEffects.None)
            Raise(list, "OnDragDrop", e);
        return e.Effect;
    }

    [Fact]
    public void DoubleClickPutsModuleIntoSelectedSlotAndDropIntoAnother()
    {
        string sDevice = MakeDevice("slots.xml");
        string[] asModules = null;
        Run(new[] { sDevice },
            m => { Select(View(m), "onboardslots", 0); return true; },
            m =>
            {
                m.selectorWindow2.SelectObject(sE110);
                TreeView tree = (TreeView)m.selectorWindow2.Controls[0];
                tree.Focus();
                Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(tree.SelectedNode, MouseButtons.Left, 2, 0, 0));
                Drop(View(m), "onboardslots", 2, m.objectManager.GetObjectData(sA410));
                asModules = new[] { Module(View(m), 0), Module(View(m), 1), Module(View(m), 2) };
                return true;
            });
        Assert.Equal(new[] { sE110, "", sA410 }, asModules);
    }

    /// <summary>Picks the device in the New/Change type dialog and clicks OK; false while it is not shown.</summary>
    static bool PickDevice(string sDevice)
    {
        NewDeviceForm form = Application.OpenForms.OfType<NewDeviceForm>().FirstOrDefault(f => f.Visible);
        if (form == null)
            return false;
        ((ElveRo.PG5.SelectorWindow.SelectorWindow)form.Controls.Find("selectorWindow2", true)[0]).SelectObject(sDevice);
        form.BeginInvoke(new MethodInvoker(((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick));
        return true;
    }

    [Fact]
    public void NewSaveCloseAndReopenFromRecentFiles()
    {
        string sPath = Path.Combine(sFolder, "plant.xml");
        string sNewDevice = null;
        bool bFiles = false, bReopened = false;
        Run(new[] { sPath, sPCD3 },
            m => { Click(m, "New..."); return true; },
            m => PickDevice("pcd2.controller.pcd2m5540"),
            m =>
            {
                if (m.MdiChildren.Length < 2)
                    return false;
                sNewDevice = View(m).Document.DeviceName;
                m.MdiChildren.OfType<ViewForm>().First(v => v.Document.FilePath == sPath).Activate();
                return true;
            },
            m => { Click(m, "Save"); return true; },
            m =>
            {
                bFiles = File.Exists(sPath) && File.Exists(Path.ChangeExtension(sPath, ".5hw")) && File.Exists(Path.Combine(sFolder, "_ioplant.src"));
                m.BeginInvoke(new MethodInvoker(View(m).Close));
                return true;
            },
            m =>
            {
                ToolStripMenuItem recent = m.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "&File").DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(i => i.Text.EndsWith(sPath));
                if (recent == null)
                    return false;
                m.BeginInvoke(new MethodInvoker(recent.PerformClick));
                return true;
            },
            m => bReopened = m.MdiChildren.OfType<ViewForm>().Any(v => v.Document.FilePath == sPath));
        Assert.Equal("pcd2.controller.pcd2m5540", sNewDevice);
        Assert.True(bFiles);
        Assert.True(bReopened);
    }

    [Fact]
    public void ClosingModifiedDocumentAsksToSaveCancelNoAndYes()
    {
        string sDevice = MakeDevice("ask.xml");
        string sOriginal = File.ReadAllText(sDevice);
        bool bKeptOnCancel = false, bUnchangedOnNo = false;
        Func<MainForm, bool> modify = m =>
        {
            Select(View(m), "onboardslots", 1);
            Drop(View(m), "onboardslots", 1, m.objectManager.GetObjectData(sE110));
            m.BeginInvoke(new MethodInvoker(View(m).Close));
            return true;
        };
        Run(new[] { sDevice }, modify,
            m => Answer(DialogResult.Cancel),
            m => { bKeptOnCancel = m.MdiChildren.Length == 1 && View(m).Document.IsModified; return true; },
            m => { m.BeginInvoke(new MethodInvoker(View(m).Close)); return true; },
            m => Answer(DialogResult.No),
            m => { bUnchangedOnNo = m.MdiChildren.Length == 0 && File.ReadAllText(sDevice) == sOriginal; m.OpenFile(sDevice); return true; },
            modify,
            m => Answer(DialogResult.Yes),
            m => m.MdiChildren.Length == 0);
        Assert.True(bKeptOnCancel);
        Assert.True(bUnchangedOnNo);
        Assert.Contains(sE110, File.ReadAllText(sDevice));
    }
}
