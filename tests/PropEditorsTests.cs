/*
 * Drives the property editors' dialogs the way the property grid opens them, and checks the values
 * they return and the messages they show when refusing input. Each test passes an entry point to
 * Run, which blocks inside the dialog's modal loop. On each Application.Idle event it hands the
 * newest unhandled modal window to the next scripted step, and it captures message boxes instead
 * of acting on them. Steps are used in the order the windows open, including windows opened from
 * inside another step. The modem test edits the shared modem file and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using ElveRo.PG5.XmlPropertyGrid;
using System.Windows.Forms;
using ElveRo.PG5;
using ElveRo.PG5.DynamicMediaAllocation;
using ElveRo.PG5.DynamicMediaAllocationDialog;
using ElveRo.PG5.IOSymbolEdition;
using ElveRo.PG5.PropertyEditor;
using Xunit;

/// <summary>
/// The property editors' dialogs through PropertyEditor's entry points (as the property grid
/// calls them), and the rules that refuse a value.
/// </summary>
[Collection("WinForms")]
public class PropEditorsTests
{
    /// <summary>
    /// Calls an entry point and hands each new modal window, in turn, to the next step, which
    /// does all its work on that window; message boxes are read into boxes and closed. Windows
    /// left open by a failed step are closed.
    /// </summary>
    static string Run(Func<string> entry, List<string> boxes, params Action<Form>[] steps)
    {
        // Index of the next step to use; it is shared across nested modal loops, so a window
        // opened from inside a step gets the following step.
        int i = 0;
        HashSet<Form> handled = new HashSet<Form>();
        // Application.Idle also fires while a modal dialog's loop waits for input, so this handler
        // runs while entry() is still blocked.
        EventHandler idle = delegate
        {
            // The newest open form comes last in OpenForms, so the last visible modal one is the
            // window on top.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            // Idle fires repeatedly for the same window; the set makes sure each window is handled
            // once.
            if (top == null || !handled.Add(top))
                return;
            if (top.GetType().Name == "MessageBoxForm")
            {
                // The message text is read from a non-public field by reflection, then the box is
                // closed. This lets a test assert on a refusal and keep scripting the dialog that
                // showed it.
                boxes.Add((string)top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(top));
                top.Close();
            }
            else if (i < steps.Length)
                steps[i++](top);
        };
        Application.Idle += idle;
        try
        {
            // Returns only when the outermost dialog has closed.
            return entry();
        }
        finally
        {
            Application.Idle -= idle;
            // Any modal window still open, for example after a step throws, is closed so later
            // tests start without leftover windows.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                form.Close();
        }
    }

    static T Find<T>(Control parent, string sName) where T : Control
    {
        // Searches all nested children; if nothing matches, indexing the empty result throws,
        // which fails the test.
        return (T)parent.Controls.Find(sName, true)[0];
    }

    static void Click(Form form, string sButton)
    {
        Find<Button>(form, sButton).PerformClick();
    }

    static void SetRange(Form dialog, string sLabel, string sFirst, string sLast)
    {
        // Picks the range row by its label among the range controls in the media panel.
        RangeInputControl control = Find<Panel>(dialog, "panelMedias").Controls.OfType<RangeInputControl>().First(c => c.LabelText == sLabel);
        Find<TextBox>(control, "textBoxFirst").Text = sFirst;
        Find<TextBox>(control, "textBoxLast").Text = sLast;
    }

    [Fact]
    public void ModemChosenAddedAndEditedLandsInPropertyAndFile()
    {
        // The test adds and edits a modem in the real modem file, so its text is kept and written
        // back in the finally block.
        string sPath = LanverexLib.GetPcdModemFilePath();
        string sKept = File.ReadAllText(sPath);
        List<string> boxes = new List<string>();
        string sEdited = null;
        try
        {
            // The chooser step blocks on each click until the nested step closes its dialog. Add
            // opens the add dialog (second step), Edit opens an editor for the newly added modem
            // (third step), and OK returns the chosen name.
            string sChosen = Run(() => PropertyEditor.ModemNameDialog(null, "Hayes compatible", "", "modemname", null, "", false), boxes,
                chooser => { Click(chooser, "buttonAdd"); Click(chooser, "buttonEdit"); Click(chooser, "buttonOK"); },
                add => { Find<TextBox>(add, "textBox1").Text = " Line modem "; Find<TextBox>(add, "textBox2").Text = "ATZ1"; Click(add, "buttonOK"); },
                edit => { sEdited = Find<TextBox>(edit, "textBox1").Text; Find<TextBox>(edit, "textBox2").Text = "ATZ2"; Click(edit, "buttonOK"); });
            // The name was typed with spaces around it and the edit dialog shows it trimmed, so
            // the name is stored trimmed.
            Assert.Equal("Line modem", sEdited);
            Assert.Equal("Line modem", sChosen);
            Assert.Empty(boxes);

            LanverexLib.PcdModemData modem = LanverexLib.ReadPcdModemFile(sPath).Cast<LanverexLib.PcdModemData>().Single(m => m.ModemName == "Line modem");
            Assert.Equal("ATZ2", modem.InitString);
            // The modem that was selected before the addition is still defined.
            Assert.True(LanverexLib.IsModemValid("Hayes compatible"));
        }
        finally
        {
            File.WriteAllText(sPath, sKept);
        }
    }

    [Fact]
    public void ModemWithoutNameOrWithTakenNameIsRefusedWithOneMessage()
    {
        List<string> boxes = new List<string>();
        // The value passed in is "GSM modem"; because the chooser is cancelled, that value must
        // come back unchanged.
        string sChosen = Run(() => PropertyEditor.ModemNameDialog(null, "GSM modem", "", "modemname", null, "", false), boxes,
            chooser => { Click(chooser, "buttonAdd"); Click(chooser, "buttonCancel"); },
            add =>
            {
                // OK with an empty name is refused with a message, and the add dialog stays open
                // for the next attempt.
                Click(add, "buttonOK");
                // This differs from the existing "Hayes compatible" only in letter case, and the
                // expected message shows it is still refused as a duplicate.
                Find<TextBox>(add, "textBox1").Text = "hayes COMPATIBLE";
                Click(add, "buttonOK");
                Click(add, "buttonCancel");
            });
        Assert.Equal("GSM modem", sChosen);
        Assert.Equal(new[] { "Enter a name for the modem.", "The modem 'hayes COMPATIBLE' is already defined." }, boxes);
    }

    [Fact]
    public void NetworkGroupsSetAndReadOnly()
    {
        int[] aiClient = null;
        // The value "5;12" holds two bit masks: client groups first, server groups second. Each
        // list index stands for one bit.
        string sGroups = Run(() => PropertyEditor.NetworkGroupsDialog(null, "5;12", "0;0", "networkgroups", null, "", false), new List<string>(),
            dialog =>
            {
                // A client value of 5 (binary 101) shows as checked indices 0 and 2.
                aiClient = Find<CheckedListBox>(dialog, "checkedListBoxClient").CheckedIndices.Cast<int>().ToArray();
                CheckedListBox server = Find<CheckedListBox>(dialog, "checkedListBoxServer");
                server.SetItemChecked(0, true);
                server.SetItemChecked(31, true);
                Click(dialog, "buttonOK");
            });
        Assert.Equal(new[] { 0, 2 }, aiClient);
        // Checking server index 0 sets bit 0 (12 becomes 13), and checking index 31 sets the sign
        // bit, so the server mask becomes 13 | int.MinValue.
        Assert.Equal("5;" + (13 | int.MinValue), sGroups);

        bool bOKEnabled = true;
        // With the last argument true, the dialog is read-only: OK is disabled and the original
        // value comes back after Cancel.
        Assert.Equal("5;12", Run(() => PropertyEditor.NetworkGroupsDialog(null, "5;12", "0;0", "networkgroups", null, "", true), new List<string>(),
            dialog => { bOKEnabled = Find<Button>(dialog, "buttonOK").Enabled; Click(dialog, "buttonCancel"); }));
        Assert.False(bOKEnabled);
    }

    [Fact]
    public void NetworkGroupsFromThePropertyWindowLandInTheXml()
    {
        XmlDocument doc = new XmlDocument();
        // One callback item whose Settings method names the NetworkGroups editor. The grid reads
        // its current value from Value.
        doc.LoadXml("<PropertyList><Category name='tcpip'><Desc>TCP/IP</Desc><Item name='networkgroups' type='callback'><Desc>Network groups</Desc>"
            + "<Default>0;0</Default><Value>5;12</Value><Settings method='NetworkGroups' directedit='false'/></Item></Category></PropertyList>");
        using (Form form = new Form())
        {
            XmlPropertyGrid grid = new XmlPropertyGrid();
            form.Controls.Add(grid);
            form.Show();
            grid.SetProperties("PCD3.M5540", ".cpu.this", doc.DocumentElement, null, string.Empty);
            GridItem item = grid.property_Grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().Single(g => g.Label == "Network groups");
            grid.property_Grid.SelectedGridItem = item;

            // What the row's "..." button does.
            UITypeEditor editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            // The grid entry serves as both the descriptor context and the service provider, the
            // way the grid passes itself to the editor.
            object value = Run(() => (string)editor.EditValue((ITypeDescriptorContext)item, (IServiceProvider)item, item.Value), new List<string>(),
                dialog => { Find<CheckedListBox>(dialog, "checkedListBoxServer").SetItemChecked(0, true); Click(dialog, "buttonOK"); });
            // Writing the returned value through the descriptor is what stores it in the XML Value
            // element checked below.
            item.PropertyDescriptor.SetValue(grid.property_Grid.SelectedObject, value);
        }
        Assert.Equal("5;13", doc.SelectSingleNode("//Item[@name='networkgroups']/Value").InnerText);
    }

    [Fact]
    public void TemplateCallbacksNameTheEditorsDialogs()
    {
        XmlDocument templates = new XmlDocument();
        // The templates are an embedded resource of the library assembly.
        templates.Load(typeof(LanverexLib).Assembly.GetManifestResourceStream("ElveRo.PG5.XmlTemplateManager.Templates.xml"));
        XmlNodeList methods = templates.SelectNodes("//Item[@type='callback']/Settings/@method");
        Assert.NotEmpty(methods.Cast<XmlNode>());
        // Every callback method named in the templates must map, through DialogMethodName, to a
        // public method of PropertyEditor. The method name serves as the failure message.
        foreach (XmlNode method in methods)
            Assert.True(typeof(PropertyEditor).GetMethod(new CallbackParameters { MethodName = method.Value }.DialogMethodName) != null, method.Value);
    }

    [Fact]
    public void MediaAllocationEditedAndBadAllocationRefusedWithItsMessage()
    {
        List<string> boxes = new List<string>();
        // The starting allocation has timers up to 31 and counters at 1000-1599; the single step
        // makes three attempts in the same dialog.
        string sResult = Run(() => PropertyEditor.DynamicResourceAllocationDialog(null, "LastTimer=31;C=1000-1599", "", "dynamicspace", null, "", false), boxes,
            dialog =>
            {
                // Counters starting at 20 overlap timers 0-31, so OK is refused with the first
                // message and the dialog stays open.
                SetRange(dialog, "Dynamic counters", "20", "1599");
                Click(dialog, "buttonOK");
                // With the counters back at 1000-1599, registers ending at 20000 exceed 0-16383,
                // which gives the second message.
                SetRange(dialog, "Dynamic counters", "1000", "1599");
                SetRange(dialog, "Dynamic registers", "10000", "20000");
                Click(dialog, "buttonOK");
                // The third attempt is within every limit, so OK closes the dialog and the new
                // allocation is returned.
                SetRange(dialog, "Dynamic registers", "12000", "16000");
                Click(dialog, "buttonOK");
            });

        Assert.Equal(2, boxes.Count);
        Assert.Contains("overlap the timers 0-31", boxes[0]);
        Assert.Contains("within 0-16383", boxes[1]);
        // The returned string is parsed again to check that both edited ranges were kept.
        MediasAllocation medias = MediasAllocation.Parse(sResult);
        Assert.Equal("12000-16000", medias.Registers.Values.ToString());
        Assert.Equal("1000-1599", medias.Counters.Values.ToString());
    }

    [Theory]
    [InlineData("", null)]
    [InlineData("LastTimer=99;T=0-100", "beyond the last timer 99")]
    [InlineData("LastTimer=99;C=99-200", "overlap the timers 0-99")]
    [InlineData("LastVolatileFlag=999;VF=0-1000", "beyond the last volatile flag 999")]
    [InlineData("VF=0-8191;F=8000-9000", "overlap the dynamic flags")]
    [InlineData("HasVolatileFlags=0;VF=0-8191;F=8000-9000", null)]
    [InlineData("TEXT=3000-4000", "overlap the RAM texts")]
    [InlineData("RAMDB=3999-4999", "overlap the RAM data blocks")]
    public void MediaAllocationRules(string sAllocation, string sRefusal)
    {
        string sMessage;
        // The dialog is not needed here: the check runs directly on a parsed allocation. The two
        // HasVolatileFlags rows show that the same flag overlap is refused only while volatile
        // flags are enabled.
        ValidationResult result = MediaAllocationDialog.CheckAllocation(MediasAllocation.Parse(sAllocation), out sMessage);
        Assert.Equal(sRefusal == null ? ValidationResult.Valid : ValidationResult.Error, result);
        Assert.Contains(sRefusal ?? "", sMessage);
    }

    [Fact]
    public void SymbolsEditedAndInvalidNameRefused()
    {
        List<string> boxes = new List<string>();
        object shownDefault = null;
        // Symbols are stored as groups of three tab-separated fields. The value has two symbols
        // and the defaults have three, so the dialog shows three rows.
        string sResult = Run(() => PropertyEditor.SymbolEditionDialog(null, "In0\tfirst\tA\tIn1\t\t", "DefIn0\t\t\tDefIn1\t\t\tDefIn2\t\t", "inputsymbols", null, "", false), boxes,
            dialog =>
            {
                DataGridView grid = Find<DataGridView>(dialog, "dataGridViewSymbols");
                // The third row has no stored symbol, so its name cell shows the default "DefIn2".
                shownDefault = grid.Rows[2].Cells[1].Value;
                grid.Rows[2].Cells[1].Value = "2nd";
                Click(dialog, "buttonOK");
                // After "2nd" is refused (a name cannot start with a digit), a valid dotted name
                // is entered and OK is clicked again.
                grid.Rows[2].Cells[1].Value = "Motor.Run_2";
                Click(dialog, "buttonOK");
            });

        Assert.Equal("DefIn2", shownDefault);
        Assert.Single(boxes);
        Assert.Contains("'2nd' is not a valid symbol name", boxes[0]);
        // The third row is appended as a full group of three fields, with its other two fields
        // empty.
        Assert.Equal("In0\tfirst\tA\tIn1\t\t\tMotor.Run_2\t\t", sResult);
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("_Motor1", true)]
    [InlineData("S.IO.In0", true)]
    [InlineData("1st", false)]
    [InlineData("in 0", false)]
    [InlineData("a..b", false)]
    [InlineData("a.", false)]
    public void SymbolNameRules(string sName, bool bValid)
    {
        // The cases show the accepted forms: an empty name, a leading underscore and dot-separated
        // parts. A leading digit, a space, an empty part between dots and a trailing dot are
        // refused.
        Assert.Equal(bValid, IOSymbolDefinitionConverter.IsSymbolNameValid(sName));
    }

    [Fact]
    public void MalformedSymbolsTakeTheDefaults()
    {
        string[] aszDefaults;
        int iCount;
        // "A\tB" has two fields, which is not a whole group of three, so the result is taken from
        // the defaults (six fields, two symbols).
        string[] aszSymbols = IOSymbolDefinitionConverter.GetSymbolsDefinitionFromXmlString("A\tB", "D0\t\t\tD1\t\t", "symbols", null, out aszDefaults, out iCount);
        Assert.Equal(2, iCount);
        Assert.Equal(new[] { "D0\t\t", "D1\t\t" }, aszSymbols);
    }
}
