using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.Printing;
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
        view.ActiveControl = list;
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
        bool bFiles = false, bReopened = false, bDefault = false;
        string sDefault = ElveRo.PG5.LanverexLib.GetDefaultDeviceConfigurationFilePath();
        byte[] defaultFile = File.Exists(sDefault) ? File.ReadAllBytes(sDefault) : null;
        try
        {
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
            m => { Click(m, "Save"); Click(m, "Save as Default"); return true; },
            m =>
            {
                bDefault = File.ReadAllText(sDefault).Contains(sPCD3);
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
        }
        finally
        {
            if (defaultFile != null)
                File.WriteAllBytes(sDefault, defaultFile);
        }
        Assert.Equal("pcd2.controller.pcd2m5540", sNewDevice);
        Assert.True(bDefault);
        Assert.True(bFiles);
        Assert.True(bReopened);
    }

    /// <summary>Types the path into the file dialog shown and clicks its Open or Save button; false while none is shown.</summary>
    static bool AnswerFile(string sPath)
    {
        Form dialog = Modal();
        if (dialog == null)
            return false;
        dialog.ActiveControl.Text = sPath;
        dialog.BeginInvoke(new MethodInvoker(((Button)dialog.AcceptButton).PerformClick));
        return true;
    }

    [Fact]
    public void OpenAndSaveAsThroughTheirFileDialogs()
    {
        string sDevice = MakeDevice("open.xml", sE110), sCopy = Path.Combine(sFolder, "copy.xml");
        string sOpened = null;
        int iCategories = 0, iCategoriesWithTwo = 0;
        Func<MainForm, int> categories = m => ((TreeView)m.selectorWindow2.Controls[0]).Nodes.Count;
        Run(new[] { MakeDevice("first.xml") },
            m => { iCategories = categories(m); Click(m, "Open..."); return true; },
            // Under Mono the dialog opens in the folder last used, refusing every file where that
            // folder is gone; typing the file's folder first opens that one.
            m => AnswerFile(sFolder),
            m => AnswerFile(sDevice),
            m =>
            {
                if (View(m) == null || View(m).Document.FilePath != sDevice)
                    return false;
                sOpened = View(m).Document.FilePath;
                iCategoriesWithTwo = categories(m);
                Click(m, "Save As...");
                return true;
            },
            m => AnswerFile(sCopy),
            m => View(m).Document.FilePath == sCopy);
        Assert.Equal(sDevice, sOpened);
        // The selector lists the active document's categories once.
        Assert.True(iCategories > 0);
        Assert.Equal(iCategories, iCategoriesWithTwo);
        Assert.Contains(sE110, File.ReadAllText(sCopy));
        Assert.True(File.Exists(Path.Combine(sFolder, "copy.5hw")) && File.Exists(Path.Combine(sFolder, "_iocopy.src")));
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

    static void Button(Form form, string sName)
    {
        form.BeginInvoke(new MethodInvoker(((Button)form.Controls.Find(sName, true)[0]).PerformClick));
    }

    [Fact]
    public void SlotRulesRefuseModuleTheTemplateForbidsKeepDeviceSlotAndAskBeforeReplacing()
    {
        string sDevice = MakeDevice("rules.xml", sE110, sA410);
        DragDropEffects refused = DragDropEffects.All, onDevice = DragDropEffects.All;
        bool bDeviceCutEnabled = true;
        string sAfterNo = null, sAfterYes = null;
        Run(new[] { sDevice },
            m =>
            {
                refused = Drop(View(m), "onboardslots", 2, m.objectManager.GetObjectData("pcd2.iomodule.pcd2e110"));
                onDevice = Drop(View(m), "this", 0, m.objectManager.GetObjectData(sE110));
                Select(View(m), "this", 0);
                bDeviceCutEnabled = View(m).EditCutDelete_Enabled();
                Select(View(m), "onboardslots", 0);
                return true;
            },
            m => { Click(m, "Copy"); return true; },
            m => { Select(View(m), "onboardslots", 1); return true; },
            m => { m.BeginInvoke(new MethodInvoker(() => View(m).EditPaste_Click(null, EventArgs.Empty))); return true; },
            m => Answer(DialogResult.No),
            m => { sAfterNo = Module(View(m), 1); m.BeginInvoke(new MethodInvoker(() => View(m).EditPaste_Click(null, EventArgs.Empty))); return true; },
            m => Answer(DialogResult.Yes),
            m => { sAfterYes = Module(View(m), 1); return true; });
        Assert.Equal(DragDropEffects.None, refused);
        Assert.Equal(DragDropEffects.None, onDevice);
        Assert.False(bDeviceCutEnabled);
        Assert.Equal(sA410, sAfterNo);
        Assert.Equal(sE110, sAfterYes);
    }

    [Fact]
    public void CutPasteDeleteUndoAndRedo()
    {
        string sDevice = MakeDevice("edit.xml", sE110, sA410);
        string[] asAfterMove = null, asAfterDelete = null, asAfterUndo = null, asAfterRedo = null;
        Func<MainForm, string[]> modules = m => new[] { Module(View(m), 0), Module(View(m), 1), Module(View(m), 2) };
        Run(new[] { sDevice },
            m => { Select(View(m), "onboardslots", 0); return true; },
            m => { Click(m, "Cut"); return true; },
            m => { Select(View(m), "onboardslots", 2); return true; },
            m => { Click(m, "Paste"); return true; },
            m => { asAfterMove = modules(m); Select(View(m), "onboardslots", 1); m.BeginInvoke(new MethodInvoker(() => View(m).EditDelete_Click(null, EventArgs.Empty))); return true; },
            m => Answer(DialogResult.Yes),
            m => { asAfterDelete = modules(m); Click(m, "Undo"); return true; },
            m => { Click(m, "Undo"); return true; },
            m => { asAfterUndo = modules(m); Click(m, "Redo"); return true; },
            m => { asAfterRedo = modules(m); return true; });
        Assert.Equal(new[] { "", sA410, sE110 }, asAfterMove);
        Assert.Equal(new[] { "", "", sE110 }, asAfterDelete);
        Assert.Equal(new[] { "", sA410, "" }, asAfterUndo);
        Assert.Equal(new[] { "", sA410, sE110 }, asAfterRedo);
    }

    /// <summary>The property window's row of that label, selected as a click does; null while the window shows none.</summary>
    static GridItem Property(MainForm mainForm, string sLabel)
    {
        PropertyGrid grid = mainForm.xmlPropertyGrid1.property_Grid;
        if (grid.SelectedObject == null)
            return null;
        GridItem item = PropertyGridTests.Find(mainForm.xmlPropertyGrid1, sLabel);
        if (item != null)
            grid.SelectedGridItem = item;
        return item;
    }

    [Fact]
    public void PropertyEditMarksDocumentModifiedAndIsSaved()
    {
        string sDevice = MakeDevice("props.xml");
        string sTitle = null;
        Run(new[] { sDevice },
            m => { Select(View(m), "onboardslots", 0); Select(View(m), "this", 0); return true; },
            m =>
            {
                if (Property(m, "load5v") == null)
                    return false;
                PropertyGridTests.Edit(m.xmlPropertyGrid1, "load5v", "170");
                sTitle = View(m).Text;
                return true;
            },
            m => { Click(m, "Save"); return true; },
            m => !View(m).Document.IsModified);
        Assert.EndsWith("*", sTitle);
        Assert.Equal("170", ((XmlElement)new XmlDocument { InnerXml = File.ReadAllText(sDevice) }.SelectSingleNode("//Slot[@name='this']//Item[@name='load5v']")).InnerText);
    }

    /// <summary>Ctrl+Tab pressed in the active document window.</summary>
    static void CtrlTab(MainForm mainForm)
    {
        object[] args = { Message.Create(View(mainForm).Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero), Keys.Control | Keys.Tab };
        typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View(mainForm), args);
    }

    [Fact]
    public void SelectorAndPropertyWindowFollowTheActiveDocument()
    {
        string sDevice = MakeDevice("active.xml");
        ViewForm pcd1 = null;
        string[] asStations = null;
        int iPcd3Categories = 0, iPcd1Categories = 0;
        bool bPcd3Modified = true;
        Func<MainForm, int> categories = m => ((TreeView)m.selectorWindow2.Controls[0]).Nodes.Count;
        Func<MainForm, string, bool> shows = (m, sType) => m.xmlPropertyGrid1.Controls.Find("label_Item", true)[0].Text.StartsWith(sType + " : ");
        Func<ViewForm, string> station = v => v.Document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='this']//Item[@name='sbusstation']").InnerText;
        Run(new[] { Path.Combine(sFolder, "new.xml"), "pcd1.controller.pcd1m110" },
            m => { pcd1 = View(m); m.OpenFile(sDevice); return true; },
            m =>
            {
                if (!shows(m, "PCD3.M5540"))
                    return false;
                iPcd3Categories = categories(m);
                CtrlTab(m);
                return true;
            },
            m =>
            {
                if (!shows(m, "PCD1.M110"))
                    return false;
                iPcd1Categories = categories(m);
                PropertyGridTests.Edit(m.xmlPropertyGrid1, "sbusstation", "7");
                CtrlTab(m);
                return true;
            },
            m =>
            {
                if (!shows(m, "PCD3.M5540"))
                    return false;
                asStations = new[] { station(pcd1), station(View(m)) };
                bPcd3Modified = View(m).Document.IsModified;
                return true;
            });
        Assert.Equal(new[] { 3, 2 }, new[] { iPcd3Categories, iPcd1Categories });
        // The edit reaches the document shown when it was made, and only that one is marked.
        Assert.Equal(new[] { "7", "0" }, asStations);
        Assert.False(bPcd3Modified);
    }

    [Fact]
    public void TemplateScriptsSetEpromSizeAndRefuseAnEmptyEnabledPassword()
    {
        string sDevice = MakeDevice("scripts.xml");
        string sEprom = null;
        ElveRo.PG5.Messages.MessageData[] messages = null;
        Run(new[] { sDevice },
            m => { Select(View(m), "onboardslots", 0); Select(View(m), "this", 0); return true; },
            m =>
            {
                if (Property(m, "codetextmemory") == null)
                    return false;
                PropertyGridTests.Edit(m.xmlPropertyGrid1, "codetextmemory", "512");
                sEprom = Property(m, "epromsize").Value.ToString();
                PropertyGridTests.Edit(m.xmlPropertyGrid1, "passwordenabled", "Yes");
                // The property window validates when it loses the focus.
                Raise(m.xmlPropertyGrid1, "OnValidating", new CancelEventArgs());
                messages = m.messageWindow1.Messages.ToArray();
                return true;
            });
        Assert.Equal("512", sEprom);
        Assert.Equal("ER_2002", messages.Single().MessageIDString);
        Assert.Equal("An enabled password may not be empty.", messages[0].Description);
    }

    [Fact]
    public void IOSymbolsEditedFromThePropertyWindowLandInTheDevice()
    {
        string sDevice = MakeDevice("symbols.xml", sE110);
        Run(new[] { sDevice },
            m =>
            {
                Select(View(m), "onboardslots", 0);
                GridItem item = Property(m, "flagsymbols");
                if (item == null)
                    return false;
                // What the row's "..." button does.
                UITypeEditor editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                m.BeginInvoke(new MethodInvoker(() => item.PropertyDescriptor.SetValue(m.xmlPropertyGrid1.property_Grid.SelectedObject,
                    editor.EditValue((ITypeDescriptorContext)item, (IServiceProvider)item, item.Value))));
                return true;
            },
            m =>
            {
                Form dialog = Modal();
                if (dialog == null)
                    return false;
                ((DataGridView)dialog.Controls.Find("dataGridViewSymbols", true)[0]).Rows[1].Cells[1].Value = "Pump_Run";
                ((Button)dialog.Controls.Find("buttonOK", true)[0]).PerformClick();
                return true;
            },
            m =>
            {
                if (Modal() != null || !View(m).Document.IsModified)
                    return false;
                Click(m, "Save");
                return true;
            },
            m => !View(m).Document.IsModified);
        string sSymbols = new XmlDocument { InnerXml = File.ReadAllText(sDevice) }.SelectSingleNode("//Item[@name='flagsymbols']").InnerText;
        Assert.StartsWith("Input0\t\t\tPump_Run\t\t\tInput2\t", sSymbols);
    }

    [Fact]
    public void ValidateShowsMessagesWithPowerBudgetAndMessageSelectsItsSlot()
    {
        string sDevice = MakeDevice("validate.xml", sE110);
        // An enabled password left empty: the template's validation script gives ER_2002.
        File.WriteAllText(sDevice, File.ReadAllText(sDevice).Replace("<Item name=\"passwordenabled\">0<", "<Item name=\"passwordenabled\">1<"));
        string[] asCodes = null;
        string sSelected = null, sScriptSelected = null;
        Run(new[] { sDevice },
            m => { Select(View(m), "onboardslots", 0); Click(m, "Validate"); return true; },
            m =>
            {
                asCodes = m.messageWindow1.Messages.Select(message => message.MessageIDString).ToArray();
                ListView messages = (ListView)m.messageWindow1.Controls.Find("listViewMessages", true)[0];
                messages.Items.Cast<ListViewItem>().Last().Selected = true;
                sSelected = Selected(View(m));
                Select(View(m), "onboardslots", 0);
                messages.Items[Array.IndexOf(asCodes, "ER_2002")].Selected = true;
                sScriptSelected = Selected(View(m));
                return true;
            });
        Assert.Contains("OK_1001", asCodes);
        Assert.Equal("this.0", sSelected);
        Assert.Equal("this.0", sScriptSelected);
    }

    [Fact]
    public void ChangeTypeKeepsModulesAndIsUndoable()
    {
        string sDevice = MakeDevice("type.xml", sE110);
        string sNewType = null, sKept = null, sUndone = null;
        Run(new[] { sDevice },
            m => { Click(m, "Change Device Type..."); return true; },
            m => PickDevice("pcd3.controller.pcd3m3330"),
            m =>
            {
                if (View(m).Document.DeviceName == sPCD3)
                    return false;
                sNewType = View(m).Document.DeviceName;
                sKept = Module(View(m), 0);
                Click(m, "Undo");
                return true;
            },
            m => { sUndone = View(m).Document.DeviceName; return true; });
        Assert.Equal("pcd3.controller.pcd3m3330", sNewType);
        Assert.Equal(sE110, sKept);
        Assert.Equal(sPCD3, sUndone);
    }

    [Fact]
    public void OptionsSwitchLanguageInOpenWindows()
    {
        string sDevice = MakeDevice("lang.xml");
        string sFile = ElveRo.PG5.LanguageManagement.LanguageManager.GetLanguageFileName("de");
        File.WriteAllText(sFile, "ElveRo Controls  : Language file (do not edit)\n[Languages]\nLanguageList=en,de\n@B.en=English\n@B.de=Deutsch\n"
            + "[MainForm]\nMainForm=Gerätekonfigurator\n[ViewForm]\n_CM_2=Ausschneiden\n");
        string sTitle = null, sCut = null, sBack = null;
        Func<string, Func<MainForm, bool>> choose = sLanguage => m =>
        {
            OptionsForm form = Application.OpenForms.OfType<OptionsForm>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return false;
            ComboBox combo = (ComboBox)form.Controls.Find("comboBoxLanguage", true)[0];
            LanguageData data = combo.Items.OfType<LanguageData>().FirstOrDefault(d => d.LanguageID == sLanguage);
            if (data == null)
                combo.Items.Add(data = new LanguageData(sLanguage, sLanguage));
            combo.SelectedItem = data;
            Button(form, "buttonOK");
            return true;
        };
        try
        {
            Run(new[] { sDevice },
                m => { Click(m, "Options..."); return true; },
                choose("de"),
                m =>
                {
                    sTitle = m.Text;
                    sCut = View(m).Controls.OfType<CstmListView>().First().ContextMenu.MenuItems[2].Text;
                    Click(m, "Options...");
                    return true;
                },
                choose("en"),
                m => { sBack = m.Text; return true; });
        }
        finally
        {
            File.Delete(sFile);
        }
        Assert.StartsWith("Gerätekonfigurator", sTitle);
        Assert.Equal("Ausschneiden", sCut);
        Assert.StartsWith("Device Configurator", sBack);
    }

    [Fact]
    public void PageSetupIsStoredAndPreviewAndPrintRunOnTheDocument()
    {
        string sDevice = MakeDevice("print.xml", sE110, sA410);
        bool bLandscapeReadBack = false;
        int iPages = 0;
        List<CTwoColPrintElement> printed = new List<CTwoColPrintElement>();
        Func<bool, Func<MainForm, bool>> setup = bLandscape => m =>
        {
            Form form = Modal();
            if (form == null || form.GetType().Name != "EditorPageSetup")
                return false;
            if (!bLandscape)
                bLandscapeReadBack = ((RadioButton)form.Controls.Find("radioButtonLandscape", true)[0]).Checked;
            ((RadioButton)form.Controls.Find(bLandscape ? "radioButtonLandscape" : "radioButtonPortrait", true)[0]).Checked = true;
            Button(form, "btn_Ok");
            return true;
        };
        Run(new[] { sDevice },
            m => { Click(m, "Print Setup..."); return true; },
            setup(true),
            m => { Click(m, "Print Setup..."); return true; },
            setup(false),
            m => { View(m).Document.FormatPrintout(printed, new TEPrintManager()); Click(m, "Print Preview..."); return true; },
            m =>
            {
                Form preview = Modal();
                if (preview == null || preview.GetType().Name != "PrintPreviewWindow")
                    return false;
                iPages = (int)preview.GetType().GetProperty("PageCount").GetValue(preview);
                preview.Close();
                Click(m, "Print...");
                return true;
            },
            m => Answer(DialogResult.OK),
            m => Modal() == null,
            // The print ran inside the tick that chose Print...: under Mono, a close in the tick
            // straight after so long a one leaves the program's loop running.
            m => true);
        Assert.True(bLandscapeReadBack);
        Assert.True(iPages > 0);
        // The A410 in slot 1 prints the document's base address 16, not the template's 0.
        Assert.Contains(printed, e => e.LeftColumn.Text == "baseaddress" && e.RightColumn.Text == "16");
    }

    [Fact]
    public void HelpTopicsAndWebLinksLeaveTheProgramRunning()
    {
        bool bRunning = false;
        Run(new string[0],
            m => { Click(m, "Help Topics"); Click(m, "Web Site"); Click(m, "Support"); return true; },
            m => { bRunning = Modal() == null && m.Visible; return true; });
        Assert.True(bRunning);
    }

    static string Selected(ViewForm view)
    {
        return view.Controls.OfType<CstmListView>().Where(l => l.SelectedItems.Count > 0).Select(l => l.Name + "." + l.SelectedItems[0].Index).FirstOrDefault();
    }

    [Fact]
    public void HomeEndAndArrowsMoveAcrossSlotLists()
    {
        string sDevice = MakeDevice("keys.xml");
        string sEnd = null, sUp = null, sDown = null, sHome = null;
        Func<string, int, Keys, string> press = null;
        Run(new[] { sDevice },
            m =>
            {
                press = (sList, iRow, key) =>
                {
                    Select(View(m), sList, iRow);
                    Raise(List(View(m), sList), "OnKeyDown", new KeyEventArgs(key));
                    return Selected(View(m));
                };
                sEnd = press("this", 0, Keys.End);
                sUp = press("onboardslots", 0, Keys.Up);
                sDown = press("onboardcomms", 3, Keys.Down);
                sHome = press("onboardslots", 2, Keys.Home);
                return true;
            });
        Assert.Equal("onboardslots.3", sEnd);
        Assert.Equal("onboardcomms.3", sUp);
        Assert.Equal("onboardslots.0", sDown);
        Assert.Equal("this.0", sHome);
    }

    [Fact]
    public void UndoKeepsTenSteps()
    {
        string sDevice = MakeDevice("undo.xml");
        string[] asModules = null;
        bool bMore = true;
        Run(new[] { sDevice },
            m =>
            {
                ViewForm view = View(m);
                object cut = typeof(ViewForm).GetField("menuCut", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                for (int i = 0; i < 4; i++)
                    Drop(view, "onboardslots", i, m.objectManager.GetObjectData(i % 2 == 0 ? sE110 : sA410));
                for (int i = 0; i < 4; i++)
                {
                    Select(view, "onboardslots", i);
                    view.EditCutCopy_Click(cut, EventArgs.Empty);
                }
                for (int i = 0; i < 3; i++)
                {
                    Select(view, "onboardslots", i);
                    view.EditPaste_Click(null, EventArgs.Empty);
                }
                string sAction;
                for (int i = 0; i < 10; i++)
                    view.Undo();
                bMore = view.CanUndo(out sAction);
                asModules = new[] { Module(view, 0), Module(view, 1) };
                return true;
            });
        Assert.False(bMore);
        Assert.Equal(new[] { sE110, "" }, asModules);
    }
}
