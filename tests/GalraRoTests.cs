/*
 * Each test drives the configurator's handlers on a form that is built but never shown, then
 * checks the PCD3Config model, files under a per-test temp folder, or texts caught from dialogs.
 * NewServer and NewObjects answer the new-device and new-object dialogs, Select moves the tree
 * selection and refreshes the property list, EditProp opens property rows, and Save writes under
 * prj. Reflection reaches private fields, handlers and the TextCtrl texts. Dispose stops the pipe
 * listener, removes the folder and fails the test if a dialog went unanswered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalraRo;
using Xunit;

// The BACnet Configurator's jobs, run behind the licence check: each test creates the main form
// and its PCD3Config, does what Load does after the check (the shipped GalraRo.bnp, the tree
// sorter) and calls the job's own handler. Modal dialogs are answered by the steps of Answer; the
// class shares one collection with the other WinForms tests, which answer any dialog that shows.
[Collection("WinForms")]
public class GalraRoTests : IDisposable
{
    /// <summary>
    /// Instance members only; the static Main is looked up with its own flags.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// xUnit creates a new instance per test, so each test gets its own folder, deleted in Dispose.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "galraro-" + Guid.NewGuid().ToString("N"));
    readonly frmPCD3Main main = new frmPCD3Main(new string[0]);
    readonly PCD3Config cfg;

    public GalraRoTests()
    {
        cfg = main.pcd3Config;
        Assert.True(cfg.ReadConfigXML(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalraRo.bnp")));
        Tree.TreeViewNodeSorter = new NodeSorter(main);
        ((MenuItem)Field(main, "mi_SortByName")).Checked = true;
        // Mono selects list rows only once the list has a window (the form itself gets none)
        Assert.NotEqual(IntPtr.Zero, Props.Handle);
        // projects lie in <dir>/prj/<name>.bnt; presets of the program in <dir>/Preset
        Directory.CreateDirectory(Path.Combine(dir, "prj"));
        // The trailing separator is needed because preset file names are appended to this path, as
        // the Boiler.bnv check does.
        cfg.sServerPresetPath = Path.Combine(dir, "Preset") + "/";
        Directory.CreateDirectory(cfg.sServerPresetPath);
    }

    public void Dispose()
    {
        // The step timer goes first so no step is posted while the form is disposed.
        if (timer != null) timer.Dispose();
        ((Server.PipeManager)Field(main, "PipeManager")).Stop();
        main.Dispose();
        Directory.Delete(dir, true);
        // Checked last, after the folder is gone, so an unanswered dialog fails the test without
        // leaving files.
        Assert.Empty(Unexpected);
    }

    /// <summary>
    /// GetField gives null for an unknown name, so a misspelt name ends in a
    /// NullReferenceException.
    /// </summary>
    static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
    static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
    /// <summary>
    /// Calls an event handler by name with the object itself as sender, in place of a real click.
    /// </summary>
    static void Click(object o, string handler) { Call(o, handler, o, EventArgs.Empty); }
    static T Find<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }
    static void Ok(Form f) { Find<Button>(f, "bu_OK").PerformClick(); }
    /// <summary>
    /// Read through reflection on each use, so the form's current controls are returned.
    /// </summary>
    TreeView Tree { get { return (TreeView)Field(main, "tv_Device"); } }
    ListView Props { get { return (ListView)Field(main, "lv_Properties"); } }

    // Runs each step on the next dialog that shows (the main form itself is never shown); a
    // dialog with no step left is cancelled and its text kept in Unexpected.
    readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
    readonly List<string> Unexpected = new List<string>();
    Timer timer;
    /// <summary>
    /// A dialog that stays open over several ticks gets only one step.
    /// </summary>
    readonly HashSet<Form> seen = new HashSet<Form>();
    /// <summary>
    /// Only the first call creates the timer; later calls just append, so steps are used in the
    /// order dialogs appear across the whole test.
    /// </summary>
    void Answer(params Action<Form>[] more)
    {
        foreach (var a in more) steps.Enqueue(a);
        if (timer != null) return;
        timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // The last visible form is taken as the newest dialog; the main form is never visible,
            // so ticks with no dialog do nothing.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (top == null || !seen.Add(top)) return;
            // Dequeued on the tick, so the step belongs to this form even if another dialog opens
            // before it runs.
            Action<Form> step = steps.Count > 0 ? steps.Dequeue() : null;
            // posted, so that the timer ticks on while the step waits in a nested dialog
            top.BeginInvoke((MethodInvoker)(() =>
            {
                try
                {
                    // A missing step goes through the same catch as a failing one: its text joins
                    // Unexpected and Cancel closes the dialog so the blocked handler can return.
                    if (step == null) throw new Exception("no step for this dialog");
                    step(top);
                }
                catch (Exception ex) { Unexpected.Add(Text(top) + ": " + ex.Message); top.DialogResult = DialogResult.Cancel; }
            }));
        };
        timer.Start();
    }
    // a message box's text, or a dialog's title
    static string Text(Form f)
    {
        // Forms with a msgbox_text field report it; all others report their title.
        FieldInfo fi = f.GetType().GetField("msgbox_text", Any);
        return fi != null ? (string)fi.GetValue(f) : f.Text;
    }
    /// <summary>
    /// Throws when the form has no accept button.
    /// </summary>
    static void Accept(Form f) { f.AcceptButton.PerformClick(); }
    static Action<Form> Reply(DialogResult r) { return f => f.DialogResult = r; }

    PCD3Device NewServer(int id, string name)
    {
        // The step fills identifier and name; the configuration's server device is returned
        // afterwards.
        Answer(f => { var d = (frmNewDevice)f; d.ud_ID.Value = id; d.tb_Name.Text = name; Ok(d); });
        Call(main, "NewDevice", true);
        return cfg.GetServerDevice();
    }

    void NewObjects(PCD3Device dev, string shortcut, int count, int start)
    {
        // The device node is selected first, because the new-object command adds to the selected
        // device.
        Tree.SelectedNode = Tree.Nodes.Cast<TreeNode>().First(n => n.Tag == dev);
        Answer(f =>
        {
            var o = (frmNewObject)f;
            o.cb_ObjType.SelectedItem = o.cb_ObjType.Items.Cast<PCD3Object>().First(x => x.sShortcut == shortcut);
            o.ud_ObjCount.Value = count; o.ud_StartInstanz.Value = start;
            // The pattern takes each instance number: a count of 3 from 10 gives AI 10, AI 11 and
            // AI 12.
            o.tb_Name.Text = shortcut + " {0}";
            Ok(o);
        });
        Click(main, "mi_Object_New_Click");
    }

    void Select(object tag)
    {
        // Searches root nodes and their direct children only, which reaches devices and objects.
        Tree.SelectedNode = Tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Tag == tag);
        // Refreshed here so EditProp sees the rows of the new selection.
        main.UpdateProps();
    }

    string Save(string name)
    {
        // Besides the project, the save writes the EDE file under doc and the text I/O list, which
        // later tests read.
        cfg.sPrjFile = Path.Combine(dir, "prj", name);
        main.SaveProject(false);
        return cfg.sPrjFile;
    }

    // double-click on a property row of the selected device or object
    void EditProp(string definition, params Action<Form>[] steps)
    {
        // Every row is set, so rows of an earlier edit are deselected and only rows whose
        // definitions contain the name stay selected.
        foreach (ListViewItem i in Props.Items) i.Selected = ((PCD3Property)i.Tag).DefinitionList.Contains(definition);
        Answer(steps);
        Click(main, "lv_Properties_DoubleClick");
    }
    static void Value(Form f, string text) { ((Control)Field(f, "ValueCtrl")).Text = text; }

    [Fact]
    public void PropertyValuesAreEditedAsTextNumberChoiceCombinedAndClientBinding()
    {
        PCD3Device srv = NewServer(1, "Plant");
        NewObjects(srv, "AV", 1, 0);
        PCD3Object av = (PCD3Object)srv.ObjList[0];
        Select(av);
        EditProp("description", f => { Value(f, "Flow temp"); Ok(f); });
        EditProp("present-value", f => { Value(f, "42.5"); Ok(f); });
        // The assertion below expects units index 1 to be percent.
        EditProp("units", f => { ((ComboBox)Field(f, "ValueCtrl")).SelectedIndex = 1; Ok(f); });
        // This box holds the relinquish default, which the assertion reads as 20.
        EditProp("priority-array", f => { Find<TextBox>(f, "tb_Value2").Text = "20"; Ok(f); });
        // An address for only one of the two is refused, and Cancel then leaves both as they were.
        object oPriorities = av.GetProperty("priority-array").oValue;
        // The OK click raises a message box while the click is still running; the timer posts Keep
        // to that box, which records its text and closes it, then the first step resumes and
        // cancels the dialog.
        EditProp("priority-array", f => { Find<RadioButton>(f, "rb_Addr").Checked = true; Find<TextBox>(f, "tb_Addr").Text = "R 100"; Ok(f); f.DialogResult = DialogResult.Cancel; },
            Keep(DialogResult.OK));
        Assert.Equal(T("ED_PROP_CORR_ADDRESS"), message);
        Assert.Equal(oPriorities, av.GetProperty("priority-array").oValue);
        Assert.Equal(new object[] { "Flow temp", "42.5", "percent", "20" },
            new[] { "description", "present-value", "units", "relinquish-default" }.Select(d => av.GetProperty(d).oValue));
        // Column 1 of the property list shows the new description, so the list was refreshed after
        // the edit.
        Assert.Contains("Flow temp", Props.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

        // a client device binds its properties to an address of the server
        var cl = new PCD3Device();
        // The client is added to the configuration directly, so BuildTree is needed before Select
        // can find its node.
        cl.Init(cfg.DefaultClientDevice, 9, false);
        cfg.AddDevice(cl);
        main.BuildTree();
        Select(cl);
        EditProp("description", f => { Find<RadioButton>(f, "rb_Addr").Checked = true; Find<TextBox>(f, "tb_Addr").Text = "R 100"; Ok(f); });
        // An address binding is stored wrapped as $(...) and sets the ClientRead flag.
        Assert.Equal("$(R 100)", cl.GetProperty("description").oValue);
        Assert.True(cl.GetProperty("description").CheckFlag(EnumFlag.ClientRead));
    }

    string message;
    // a text of the program's TextCtrl
    string T(string id)
    {
        // Texts is non-public, and the id is parsed into the enum type of GetText's first
        // parameter; an unknown id throws.
        object texts = cfg.GetType().GetProperty("Texts", Any).GetValue(cfg);
        MethodInfo m = texts.GetType().GetMethod("GetText", Any);
        return (string)m.Invoke(texts, new[] { Enum.Parse(m.GetParameters()[0].ParameterType, id) });
    }
    /// <summary>
    /// message holds only the last text caught; each call overwrites it.
    /// </summary>
    Action<Form> Keep(DialogResult r) { return f => { message = Text(f); f.DialogResult = r; }; }

    PCD3Device PlantWithObjects()
    {
        PCD3Device srv = NewServer(3, "Boiler");
        NewObjects(srv, "AV", 2, 1);
        NewObjects(srv, "BV", 1, 5);
        ((PCD3Object)srv.ObjList[0]).GetProperty("description").oValue = "Flow";
        ((PCD3Object)srv.ObjList[0]).GetProperty("units").oValue = "percent";
        return srv;
    }

    [Fact]
    public void EdeOfASavedProjectImportsAsClientDevice()
    {
        // The save writes plant_V2_EDE.csv under doc; the project is then closed and another
        // server created, so the import must bring device 3 in as a client.
        PlantWithObjects();
        Save("plant.bnt");
        string ede = Path.Combine(dir, "prj", "doc", "plant_V2_EDE.csv");
        main.CloseProject();
        NewServer(1, "Here");
        ((OpenFileDialog)Field(main, "openDlgEde")).FileName = ede;
        Answer(Accept);
        Click(main, "mi_ImportEde_Click");
        PCD3Device cl = cfg.GetClientDevice(3);
        Assert.Equal("Boiler", cl.sName);
        Assert.Equal(new[] { "AV 1", "AV 2", "BV 5" }, cl.ObjList.Cast<PCD3Object>().Select(o => o.sName).OrderBy(n => n));
        // Imported objects get the client variant of the shortcut.
        Assert.Equal("AV_CL", ((PCD3Object)cl.ObjList[0]).sShortcut);
        Assert.Equal(2, Tree.Nodes.Count);
    }

    [Fact]
    public void EdeImportReportsWhatItCannotRead()
    {
        NewServer(1, "Here");
        string bad = Path.Combine(dir, "bad.csv");
        // A file without the expected header lines is refused as a whole and reported once.
        File.WriteAllText(bad, "just;some;text\n");
        Answer(Keep(DialogResult.OK));
        Assert.False(new EDEFile(cfg).Import(main, bad, ""));
        Assert.Contains(T("EDE_ERR_EDE_UNKNOWN_FORMAT"), message);

        // Three rows follow the header lines: an unknown type 99, an instance that is no number,
        // and a valid row, which alone becomes an object.
        File.WriteAllText(bad, "PROJECT_NAME;x\nVERSION_OF_LAYOUT;2\n#keyname;device obj.-instance;object-name;object-type;object-instance\n" +
            "k1;3;Pump;99;1\nk2;3;Valve;2;seven\nk3;3;Flow;2;4\n");
        Answer(Keep(DialogResult.OK));
        Assert.True(new EDEFile(cfg).Import(main, bad, ""));
        // The 4 is the file line of the first data row, after three header lines.
        Assert.Contains(string.Format(T("EDE_ERR_UNKNOWN_TYPE"), 4, "99"), message);
        Assert.Contains(string.Format(T("EDE_ERR_INVAL_ID_OBJ"), "seven"), message);
        Assert.Equal(new[] { "Flow" }, cfg.GetClientDevice(3).ObjList.Cast<PCD3Object>().Select(o => o.sName));
    }

    [Fact]
    public void CsvExportEditedAndImportedBack()
    {
        PlantWithObjects();
        Save("plant.bnt");
        Click(main, "mi_ExportExcel_Click");
        string csv = Path.Combine(dir, "prj", "excel", "plant_srv_AV.csv");
        // The description is changed in the exported AV sheet and read back through the import
        // handler.
        File.WriteAllText(csv, File.ReadAllText(csv).Replace(";Flow ", ";Return "));
        Click(main, "mi_Import_Excel_Click");
        PCD3Device srv = cfg.GetServerDevice();
        Assert.Equal("Return", srv.GetObject(1, "Analog Value").GetProperty("description").oValue);
        // Fields not changed in the file keep their values, and the two AV and one BV objects
        // stay.
        Assert.Equal("percent", srv.GetObject(1, "Analog Value").GetProperty("units").oValue);
        Assert.Equal(3, srv.ObjList.Count);
        Assert.True(main.bPrjModified);

        // without the exported folder there is nothing to import
        Directory.Delete(Path.Combine(dir, "prj", "excel"), true);
        Answer(Keep(DialogResult.OK));
        Click(main, "mi_Import_Excel_Click");
        Assert.Equal(T("EXCEL_IMP_NOTFOUND"), message);
    }

    [Fact]
    public void DevicePresetSavedAndUsedForANewDevice()
    {
        PCD3Device srv = NewServer(3, "Boiler");
        srv.GetProperty("location").oValue = "Cellar";
        Select(srv);
        // The step accepts the preset dialog, which saves the device under its name in the preset
        // folder.
        Answer(Ok);
        Click(main, "mi_Mask_New_Click");
        Assert.True(File.Exists(cfg.sServerPresetPath + "Boiler.bnv"));

        main.CloseProject();
        object preset = null;
        // The mask combo's item is recorded before anything is typed, showing the saved preset
        // offered first with an [S] prefix.
        Answer(f => { var d = (frmNewDevice)f; preset = d.cb_Mask.SelectedItem; d.ud_ID.Value = 4; d.tb_Name.Text = "Boiler 2"; Ok(d); });
        Call(main, "NewDevice", true);
        Assert.Equal("[S] Boiler.bnv", preset);
        PCD3Device dev = cfg.GetServerDevice();
        // Identifier and name come from the dialog, the location from the preset.
        Assert.Equal(new object[] { 4, "Boiler 2", "Cellar" }, new[] { dev.nID, dev.sName, dev.GetProperty("location").oValue });
    }

    [Fact]
    public void ExpertModeAndDatalinkAreKeptInTheProject()
    {
        NewServer(3, "Boiler");
        // Turning on expert mode raises a warning answered Yes, after which SimpleMode is false.
        Answer(f => { Find<CheckBox>(f, "cb_ExpertMode").Checked = true; Ok(f); }, Keep(DialogResult.Yes));
        Click(main, "mi_General_Click");
        Assert.False(cfg.SimpleMode);
        Assert.Equal(T("WARN_EXPERT_MODE"), message);

        // Each add button opens a nested dialog and its Click blocks until the next queued step
        // answers it, so the steps below must match the click order; the final OK raises the
        // message kept last.
        Answer(f =>
        {
            Find<ComboBox>(f, "cb_IP_Modus").SelectedIndex = 2;
            Find<CheckBox>(f, "cb_PTP").Checked = true;
            Click(f, "bu_Add_Click"); Click(f, "bu_AddIPCon_Click"); Click(f, "bu_AddPW_Click"); Click(f, "bu_AddNo_Click");
            Ok(f);
        },
        f => { ((IpBox.IpBox)Field(f, "ab_Addr")).IP = "10.0.0.5"; ((frmBACnetBBMD)f).ud_Port.Value = 47809; ((IpBox.IpBox)Field(f, "ab_Mask")).IP = "255.255.255.0"; Ok(f); },
        f => { Find<RadioButton>(f, "rb_plus").Checked = true; Ok(f); },
        f => { ((frmPwdIn)f).tb_Pwd.Text = "secret"; Ok(f); },
        f => { var r = (frmRemoteOut)f; r.ud_NetNo.Value = 5; r.tb_RemoteNo.Text = "0123"; r.tb_Pwd.Text = "pw"; Ok(r); },
        Keep(DialogResult.OK));
        Click(main, "mi_Datalink_Click");
        Assert.Equal(T("MESS_MAX_APDU"), message);

        main.OpenProject(Save("link.bnt"));
        PCD3Datalink dl = cfg.pcd3Datalink;
        var bbmd = (BACnet_BBMD_ListFormat)dl.ip.bbmd.alAddr[0];
        var remote = (BACnet_PTP_ListRemote)dl.ptp.alRemote[0];
        Assert.Equal(new object[] { 2, "+", "10.0.0.5", 47809, "255.255.255.0", true, "secret", 5, "0123", "pw" },
            new object[] { dl.ip.nOPMode, dl.ip.strEnableAutoCon, bbmd.sAddr, bbmd.nPort, bbmd.sMask, dl.ptp.bEnable,
                ((BACnet_PTP_ListPwd)dl.ptp.alPwd[0]).sPassword, remote.nBACnetNo, remote.sRemoteNo, remote.sPassword });

        // A password line with an identification, as another tool writes it, keeps both, and
        // so does the port's baud rate.
        string sLink = Save("link.bnt");
        // Read and written in code page 1252; text is added after the password on its line and the
        // baud rate line replaced before the project is reopened.
        File.WriteAllText(sLink, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(sLink, System.Text.Encoding.GetEncoding(1252)).Replace("in_passwd1 = secret,", "in_passwd1 = secret,modem 1"), "baudrate = \\d+", "baudrate = 38400"), System.Text.Encoding.GetEncoding(1252));
        main.OpenProject(sLink);
        Assert.Equal("modem 1", ((BACnet_PTP_ListPwd)cfg.pcd3Datalink.ptp.alPwd[0]).sIdentification);
        Assert.Equal(38400, cfg.pcd3Datalink.ptp.port.nBaudRate);
    }

    /// <summary>
    /// Names of the first device's child nodes in current tree order.
    /// </summary>
    string[] Shown() { return Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => ((PCD3Object)n.Tag).sName).ToArray(); }

    [Fact]
    public void ViewSortsFiltersAndExpands()
    {
        PCD3Device srv = NewServer(3, "Boiler");
        NewObjects(srv, "BV", 1, 1);
        NewObjects(srv, "AV", 1, 1);
        ((PCD3Object)srv.ObjList[0]).sName = "Alarm";
        ((PCD3Object)srv.ObjList[1]).sName = "Pump";
        // ObjList[0] is the BV made first, now Alarm, and the AV is Pump: by type Pump comes
        // first, by name Alarm.
        Click(main, "mi_SortByType_Click");
        Assert.Equal(new[] { "Pump", "Alarm" }, Shown());
        Click(main, "mi_SortByName_Click");
        Assert.Equal(new[] { "Alarm", "Pump" }, Shown());

        // Only the box tagged AV stays checked, so the filter shows only Pump.
        Answer(f => { foreach (CheckBox cb in (ArrayList)Field(f, "cbList")) cb.Checked = (string)cb.Tag == "AV"; Ok(f); });
        Click(main, "mi_Filter_Click");
        Assert.Equal(new[] { "Pump" }, Shown());

        Click(main, "mi_Expand_All_Click");
        Assert.True(Tree.Nodes[0].IsExpanded);
        Click(main, "mi_Collapse_All_Click");
        Assert.False(Tree.Nodes[0].IsExpanded);
    }

    [Fact]
    public void CompilerMessageFromASecondStartShowsAndJumpsToItsObject()
    {
        PCD3Device srv = NewServer(3, "Boiler");
        NewObjects(srv, "AV", 2, 1);
        string file = Save("plant.bnt");
        // Set to the same value as the second argument sent below.
        cfg.sCPUPath = "cpu1";
        // the second start finds the first through its pipe and hands on its arguments
        ((Server.PipeManager)Field(main, "PipeManager")).Stop();
        // The form's own listener was stopped just above, so this one collects what a second start
        // sends.
        var got = new List<string>();
        var pipe = new Server.PipeManager();
        pipe.ReceivedMessage += m => { lock (got) got.Add(m); };
        pipe.Initialize();
        // At this point the instance check must report that the program is not the only instance.
        using (var spi = new SpecialServices.SingleProgramInstance()) Assert.False(spi.IsSingleInstance);
        // (a listener of an earlier test that was stopped may take one message)
        for (int i = 0; i < 10 && got.Count == 0; i++)
        {
            // Sent up to ten times, 300 ms apart, until the listener has a message.
            frmPCD3Main.SendArguments(new[] { file, "cpu1", "/ERROR=\"Error: [AV 2]: value out of range\"" });
            System.Threading.Thread.Sleep(300);
        }
        pipe.Stop();
        // The arguments arrive joined by asterisks into one message.
        Assert.Equal(file + "*cpu1*/ERROR=\"Error: [AV 2]: value out of range\"", got[0]);
        Call(main, "PipeManager_ReceivedMessage", got[0]);
        var info = (StatusBarPanel)Field(main, "sb_Info");
        // The info panel shows the COMP_MESS_OBJECT text before the bracketed name and two spaces
        // after the dash, and AV 2 becomes the selected node.
        Assert.Equal("Error: " + T("COMP_MESS_OBJECT") + "[AV 2] -  value out of range", info.Text);
        Assert.Equal("AV 2", ((PCD3Object)Tree.SelectedNode.Tag).sName);

        // a double-click on the message jumps to the object again
        Select(srv);
        // The panel click comes first with the info panel and a count of 2, then the double-click
        // handler moves the selection from the server back to AV 2.
        Call(main, "stBar_PanelClick", main, new StatusBarPanelClickEventArgs(info, MouseButtons.Left, 2, 0, 0));
        Click(main, "stBar_DoubleClick");
        Assert.Equal("AV 2", ((PCD3Object)Tree.SelectedNode.Tag).sName);
    }

    [Fact]
    public void WithoutUserKeyTheStartShowsItsMessageAndCloses()
    {
        // the program's own start, with no instance running (this test's form stops listening)
        ((Server.PipeManager)Field(main, "PipeManager")).Stop();
        // Waits up to two seconds, in 100 ms steps, until the instance check reports a single
        // instance.
        for (int i = 0; i < 20 && !new SpecialServices.SingleProgramInstance().IsSingleInstance; i++) System.Threading.Thread.Sleep(100);
        Answer(Keep(DialogResult.OK));
        // a main window still open after 5 s is closed, so that Main returns and the test fails
        bool bOpen = false;
        var guard = new Timer { Interval = 5000 };
        guard.Tick += (s, e) => { guard.Stop(); foreach (Form f in Application.OpenForms.OfType<frmPCD3Main>().Where(x => x != main).ToList()) { bOpen = true; f.Close(); } };
        guard.Start();
        // Main is private and static; it returns once the message is answered and its window
        // closes.
        typeof(frmPCD3Main).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
        guard.Dispose();
        // the window's close writes GalraRo.ini beside the program, here the test host
        File.Delete(cfg.AppPath + "GalraRo.ini");
        Assert.Equal(T("NO_USER_KEY"), message);
        Assert.False(bOpen);
    }

    [Fact]
    public void AboutShowsProgramAndConfigurationVersions()
    {
        string more = null;
        // The second dialog's control texts are joined with | so the version lines can be searched
        // as one string.
        Answer(f => Find<Button>(f, "btMore").PerformClick(), f => { more = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)); f.Close(); });
        Click(main, "mi_Info_Click");
        Assert.Contains("Config format found: 1.4.1.6", more);
        Assert.Contains("User version: standard", more);
        // F1 in a dialog opens the main form's help at the dialog's key (Mono shows nothing without a .chm)
        string key = null;
        // The help key is read before F1 is sent through the protected OnKeyDown.
        Answer(f => { key = ((CallHelpForm)f).sHelpKey; Call(f, "OnKeyDown", new KeyEventArgs(Keys.F1)); f.Close(); });
        Click(main, "mi_General_Click");
        Assert.Equal(T("HELPKEY_CONF_GENERAL"), key);
        // No assertion follows; a dialog it raised would land in Unexpected and fail the test in
        // Dispose.
        Click(main, "mi_ShowHelp_Click");
    }

    [Fact]
    public void UploadMergeTakesTheControllersProjectAndAsksAboutTheRest()
    {
        PCD3Device srv = NewServer(3, "Boiler");
        NewObjects(srv, "AV", 1, 1);
        Save("plant.bnt");
        // changed since the last download: a value, a new object and a client device
        ((PCD3Object)srv.ObjList[0]).GetProperty("present-value").oValue = "5";
        NewObjects(srv, "AV", 1, 2);
        var cl = new PCD3Device();
        cl.Init(cfg.DefaultClientDevice, 9, false);
        cfg.AddDevice(cl);
        // the commands of GalraRo.bnp name the stand-in beside the program, here beside the tests
        cfg.sUpload = cfg.sUpload.Replace("./", AppDomain.CurrentDomain.BaseDirectory + "/");
        cfg.sDisassembler = cfg.sDisassembler.Replace("./", AppDomain.CurrentDomain.BaseDirectory + "/");

        // Two questions are expected: the first is answered Yes once, the second No once.
        Answer(f => Find<Button>(f, "btYesOnce").PerformClick(), f => Find<Button>(f, "btNoOnce").PerformClick());
        Click(main, "mi_UplMerge_Click");
        PCD3Device merged = cfg.GetServerDevice();
        // The merge puts in a new server device object; the new AV 2 and the changed value
        // survive, client 9 is gone and the temp folder removed.
        Assert.NotSame(srv, merged);
        Assert.Equal(new[] { "AV 1", "AV 2" }, merged.ObjList.Cast<PCD3Object>().Select(o => o.sName));
        Assert.Equal("5", merged.GetObject(1, "Analog Value").GetProperty("present-value").oValue);
        Assert.Null(cfg.GetClientDevice(9));
        Assert.False(Directory.Exists(Path.Combine(dir, "prj", "temp")));
        Assert.True(main.bPrjModified);
    }

    [Fact]
    public void ProjectImportLogsWhatItCannotPlaceAndWarnsAboutOldVersions()
    {
        string file = Path.Combine(dir, "prj", "old.bnt");
        // The file mixes cases the import must log: an object before any device, an unknown
        // property, an unknown type XX, and values with flags after ||.
        File.WriteAllText(file, "[header]\nmayor-version = 2\nminor-version = 0\n\n[AV 1]\nobject-name = Orphan\n" +
            "[DEV 3]\nobject-name = Boiler\nlocation = Cellar || W\ncolour = red\n[XX 1]\nobject-name = What\n" +
            "[AV 2]\nobject-name = Flow\npresent-value = 4 || WP(2)\n");
        Answer(Keep(DialogResult.OK));
        main.OpenProject(file);
        // The warning is formatted with the file's major version 2 and 3.
        Assert.StartsWith(string.Format(T("BNT_DEPRECATED_KNOWN"), "2", "3"), message);
        Assert.Contains(T("BNT_DEPRECATED_V2"), message);
        PCD3Device srv = cfg.GetServerDevice();
        Assert.Equal("Cellar", srv.GetProperty("location").oValue);
        PCD3Property pv = srv.GetObject(2, "Analog Value").GetProperty("present-value");
        // Value 4 with WP(2) gives the ReadWrite flag and a Persistent flag value of 2.
        Assert.Equal(new object[] { "4", true, "2" }, new[] { pv.oValue, pv.CheckFlag(EnumFlag.ReadWrite), pv.GetFlagValue(EnumFlag.Persistent) });
        Assert.Single(srv.ObjList);
        // The log text is in the tb_Output control of the private OutputLog.
        string log = ((Control)Field(Field(main, "OutputLog"), "tb_Output")).Text;
        Assert.Contains("Object has no Device: [AV 1]", log);
        Assert.Contains("Property is not found in Device: colour", log);
        Assert.Contains("can't find Objecttype [Server]: XX", log);
    }

    [Fact]
    public void NewDeviceObjectsPropertiesAndDelete()
    {
        // New project: the first device is the server
        Answer(f => { var d = (frmNewDevice)f; d.ud_ID.Value = 7; d.tb_Name.Text = "Plant"; Ok(d); });
        // In an empty project the new command asks for the first device, which becomes the server
        // with shortcut DEV.
        Click(main, "mi_New_Click");
        PCD3Device srv = cfg.GetServerDevice();
        Assert.Equal(new object[] { 7, "Plant", "DEV" }, new object[] { srv.nID, srv.sName, srv.sShortcut });
        NewObjects(srv, "AI", 3, 10);
        Assert.Equal(new[] { "AI 10", "AI 11", "AI 12" }, srv.ObjList.Cast<PCD3Object>().Select(o => o.sName));
        Assert.Equal(3, Tree.Nodes[0].Nodes.Count);

        // Properties of the device: frmNewDevice in edit mode, of an object: frmEditObject
        Select(srv);
        // For a device the properties command reuses frmNewDevice; for an object it opens
        // frmEditObject.
        Answer(f => { ((frmNewDevice)f).tb_Name.Text = "Plant 2"; Ok(f); });
        Click(main, "mi_DevObj_Prop_Click");
        Assert.Equal("Plant 2", srv.sName);
        PCD3Object ai = (PCD3Object)srv.ObjList[1];
        Select(ai);
        Answer(f => { ((frmEditObject)f).tb_ObjName.Text = "Outside temp"; Ok(f); });
        Click(main, "mi_DevObj_Prop_Click");
        Assert.Equal("Outside temp", ai.sName);

        // Delete the selected object (asked only in simple mode); the command acts on the focused view
        typeof(Control).GetField("has_focus", Any).SetValue(Tree, true);
        // The tree's has_focus field is set through reflection just above, so the delete acts on
        // the tree; one Yes answers the confirmation.
        Answer(Reply(DialogResult.Yes));
        Click(main, "mi_DevObj_Del_Click");
        Assert.DoesNotContain(ai, srv.ObjList.Cast<PCD3Object>());
    }

    [Fact]
    public void SavedProjectOpensWithTheSameDevicesObjectsAndValues()
    {
        PCD3Device srv = NewServer(3, "Boiler");
        NewObjects(srv, "AV", 2, 1);
        NewObjects(srv, "BV", 1, 5);
        ((PCD3Object)srv.ObjList[0]).GetProperty("present-value").oValue = "21.5";
        srv.GetProperty("location").oValue = "Cellar";
        // with a server present, New Device makes a client
        Answer(f => { var d = (frmNewDevice)f; d.ud_ID.Value = 12; d.tb_Name.Text = "Remote"; Ok(d); });
        // With a server present the command creates a client, found by its identifier 12.
        Click(main, "mi_Device_New_Click");
        PCD3Device cl = cfg.GetClientDevice(12);
        NewObjects(cl, "AI_CL", 1, 4);
        PCD3Object clObj = (PCD3Object)cl.ObjList[0];
        clObj.sName = "Remote temp";
        // The client object's value names a server object, with ClientRead and a ClientPoll value
        // of 10.
        clObj.GetProperty("present-value").oValue = "AV 1";
        clObj.GetProperty("present-value").AddFlag(EnumFlag.ClientRead);
        clObj.GetProperty("present-value").AddFlag(EnumFlag.ClientPoll, "10");
        // the client device's own flags: write to server, polling interval, COV resubscription
        PCD3Property desc = cl.GetProperty("description");
        desc.oValue = "Boiler room";
        desc.AddFlag(EnumFlag.ClientWrite); desc.AddFlag(EnumFlag.ClientPoll, "3600"); desc.AddFlag(EnumFlag.ClientCOV, "3600");
        string file = Save("round.bnt");

        // Taken before reopening and compared line by line after it.
        var before = Snapshot(cfg.DeviceList);
        main.OpenProject(file);
        Assert.Equal(before, Snapshot(cfg.DeviceList));
        Assert.Equal("Cellar", cfg.GetServerDevice().GetProperty("location").oValue);
        // Save also writes the EDE export and the text I/O list
        // the I/O list gives W for the writable present value of an AV and R for its units
        string io = File.ReadAllText(Path.Combine(dir, "prj", "round.txt"));
        Assert.Contains("begin object:analog-value(1);analog-value(1);AV 1", io);
        // Carriage returns are removed first, so the check holds for either line ending.
        Assert.Contains("    present-value : W\n    units : R\n", io.Replace("\r", ""));
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(dir, "prj", "doc"), "round_V2_EDE.csv"));
    }

    // every field of every device, object and property that a .bnt carries
    static string[] Snapshot(ArrayList devices)
    {
        var lines = new List<string>();
        foreach (PCD3Device d in devices)
        {
            lines.Add(string.Join("|", d.IsServer(), d.nID, d.sName, d.sShortcut, d.sType));
            foreach (PCD3Property p in d.PropList) lines.Add(Prop(p));
            foreach (PCD3Object o in d.ObjList)
            {
                lines.Add(string.Join("|", o.nID, o.sName, o.sShortcut, o.sType));
                foreach (PCD3Property p in o.GblPropList.Cast<PCD3Property>().Concat(o.PropList.Cast<PCD3Property>())) lines.Add(Prop(p));
            }
        }
        return lines.ToArray();
    }
    static string Prop(PCD3Property p)
    {
        // Flags and flag values are joined with commas, a null flag value as empty text.
        return string.Join("|", p.sName, p.oValue, string.Join(",", p.FlagList.Cast<object>()),
            string.Join(",", p.FlagValueList.Cast<object>().Select(v => v == null ? "" : v.ToString())));
    }
}
