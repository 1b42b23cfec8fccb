/*
 * Each test gives a DatatypeInterface a value string, queues UI steps and calls Edit, which blocks
 * inside modal editors until a step clicks OK; the string it then holds is compared with the
 * expected text. Schedule chains one-shot timers, so a step that opens a nested editor and
 * therefore does not return still leaves the next tick armed to drive that nested form. The last
 * tests call an editor form's string helpers directly, and check that unreadable input leaves an
 * editor's defaults in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DrataVan;
using Xunit;

// The DrataVan value editors, opened through DatatypeInterface as the property dialogs open them.
// Each step runs on the topmost editor once it shows, works its controls and may open a nested one.
// Tests that drive open forms share the "WinForms" collection, so they never run side by side.
[Collection("WinForms")]
public class DrataVanTests
{
    /// <summary>
    /// Searches all nested controls and takes the first match; a missing name gives an empty array,
    /// so the indexer throws and the step fails.
    /// </summary>
    static Control Find(Form f, string name) { return f.Controls.Find(name, true)[0]; }
    static void Ok(Form f) { ((Button)Find(f, "bu_OK")).PerformClick(); }

    /// <summary>
    /// Each call arms one timer for the head of the queue, and the tick re-arms for the rest before
    /// running its step, so steps run one per tick and only while a message loop pumps.
    /// </summary>
    static void Schedule(Queue<Action<Form>> steps)
    {
        // A WinForms timer ticks only from the message loop, so the first tick comes after the
        // editor's modal loop has started and its form is visible.
        var t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            // Stopped and disposed at once so this tick fires a single time; the next step gets
            // its own timer.
            t.Stop(); t.Dispose();
            // The last visible editor in OpenForms is taken as the innermost one; a message box is
            // not a DatatypeBaseForm and is never picked here, and Last throws when no editor is
            // visible.
            Form top = Application.OpenForms.OfType<DatatypeBaseForm>().Last(f => f.Visible);
            Action<Form> step = steps.Dequeue();
            // Re-arming before the step matters: a step that opens a nested modal editor does not
            // return until that editor closes, so the timer for the next step must already be
            // running.
            if (steps.Count > 0) Schedule(steps);
            step(top);
        };
        t.Start();
    }

    static DatatypeInterface Edit(DataType type, string value, params Action<Form>[] steps)
    {
        var di = new DatatypeInterface("");
        di.SetPropertyValue(value);
        // Scheduled before Edit, because Edit does not return until the editor closes.
        Schedule(new Queue<Action<Form>>(steps));
        Assert.True(di.Edit(type, null, false));
        return di;
    }

    // The program's own property dialog, on a property that GalraRo.bnp gives a DIALOG format.
    [Fact]
    public void PropertyDialogOpensTheEditorAndStoresItsValue()
    {
        // Loads the configuration beside the test binaries, picks the SC object's effective-period
        // property and first checks that its dialog type is the date range editor.
        string bnp = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalraRo.bnp");
        var conf = new GalraRo.PCD3Config();
        Assert.True(conf.ReadConfigXML(bnp));
        var prop = conf.DefObjList.Cast<GalraRo.PCD3Object>().First(o => o.sShortcut == "SC").GetProperty("effective-period");
        Assert.Equal(DataType.BACnetDateRange, prop.DialogType);
        prop.oValue = "((?,01-05-2024),(?,31-05-2024))";
        var dlg = new GalraRo.frmEditProperty(conf, prop, "SC", false);
        // Shown non-modally so the test keeps control; the value button's private handler then
        // opens the range editor modally, and the scheduled step drives the month combo nested in
        // ctrlDateTo.
        dlg.Show();
        Schedule(new Queue<Action<Form>>(new Action<Form>[] {
            f => { ((ComboBox)Find(f, "ctrlDateTo").Controls.Find("cbMonth", true)[0]).SelectedIndex = 6; Ok(f); } }));
        typeof(GalraRo.frmEditProperty).GetMethod("bu_Value_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
        Ok(dlg);
        dlg.Close();
        // Only the end date changes, and the assertion expects its day to drop from 31 to 30 when
        // the month moves to 06.
        Assert.Equal("((?,01-05-2024),(?,30-06-2024))", prop.oValue.ToString());
    }

    [Fact]
    public void DateEditorChangesTheMonth()
    {
        // The assertion expects combo index 6 to give month 06 while day, year and the leading ?
        // stay.
        var di = Edit(DataType.Date, "(?,01-05-2024)",
            f => { ((ComboBox)Find(f, "cbMonth")).SelectedIndex = 6; Ok(f); });
        Assert.Equal("(?,01-06-2024)", di.GetPropertyValue());
    }

    [Fact]
    public void DateTimeEditorChangesTheHour()
    {
        // The hour field sits inside the nested ctrlTime control, so it is searched among that
        // control's children; the date part and the other time fields come back unchanged.
        var di = Edit(DataType.BACnetDateTime, "((?,01-05-2024),12:30:00.00)",
            f => { ((NumericUpDown)Find(f, "ctrlTime").Controls.Find("nudHour", true)[0]).Value = 14; Ok(f); });
        Assert.Equal("((?,01-05-2024),14:30:00.00)", di.GetPropertyValue());
    }

    [Fact]
    public void TimeStampEditorFromTheEventTimeStamps()
    {
        // Three steps for two editors: the list's private double-click handler opens the second,
        // empty entry; that editor is switched to a sequence number of 5 and accepted; the last
        // step accepts the list.
        var di = Edit(DataType.BACnetEventTimeStamps, "(([0] 12:30:00.00),(),())",
            f => { var lv = (ListView)Find(f, "lv_List"); lv.Items[1].Selected = true; lv.Items[1].Focused = true;
                   // No mouse event occurs here, so the row is both selected and focused before
                   // the handler is called with the list as sender.
                   typeof(frmBACnetEventTimeStamps).GetMethod("lv_List_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { lv, EventArgs.Empty }); },
            f => { ((RadioButton)Find(f, "rbSequence")).Checked = true; ((NumericUpDown)Find(f, "nudSequence")).Value = 5; Ok(f); },
            f => Ok(f));
        Assert.Equal("(([0] 12:30:00.00),([1] 5),())", di.GetPropertyValue());
    }

    [Fact]
    public void WeeklyScheduleEditsAMondayValue()
    {
        // Three editors nest: the week list opens a day and the day list opens one entry, so five
        // steps run: open Monday, edit its first entry, set 19.5 and accept, then accept the day
        // and the week.
        var di = Edit(DataType.BACnetWeeklyScheduleAnalog, "((((08:00:00.00),[4] 21.5),((17:00:00.00),[0] NULL)),(),(),(),(),(),())",
            f => { var lv = (ListView)Find(f, "lv_Week"); lv.Items[0].Selected = true;
                   typeof(frmBACnetWeeklySchedule).GetMethod("lv_Week_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { lv, EventArgs.Empty }); },
            f => { ((ListView)Find(f, "lv_Day")).Items[0].Selected = true; ((Button)Find(f, "bu_Edit")).PerformClick(); },
            f => { ((NumericUpDown)Find(f, "nud_Value")).Value = 19.5m; Ok(f); },
            f => Ok(f),
            f => Ok(f));
        // Only the value of the first Monday entry changes; its tag, both times and the NULL entry
        // are kept.
        Assert.Equal("((((08:00:00.00),[4] 19.5),((17:00:00.00),[0] NULL)),(),(),(),(),(),())", di.GetPropertyValue());
    }

    [Fact]
    public void ObjectIdentifierEditorChangesTheInstance()
    {
        var di = Edit(DataType.BACnetObjectIdentifier, "(analog-value,3)",
            f => { ((NumericUpDown)Find(f, "nudObjInst")).Value = 12; Ok(f); });
        Assert.Equal("(analog-value,12)", di.GetPropertyValue());
    }

    [Fact]
    public void PriorityArrayOfACombinedPropertyKeepsTheRelinquishDefault()
    {
        // The array and the relinquish default go in as a pair and come back separately through
        // GetPropertyValue and GetPropertyValue2.
        var di = new DatatypeInterface("");
        di.SetCombinedPropertyValues("(NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL)", "21.5");
        // Opens the third row (index 2), sets the real choice to 20.5 in the nested editor, then
        // accepts the list.
        Schedule(new Queue<Action<Form>>(new Action<Form>[] {
            f => { var lv = (ListView)Find(f, "lv_Prio"); lv.Items[2].Selected = true;
                   typeof(frmBACnetPriorityArray).GetMethod("lv_Prio_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { lv, EventArgs.Empty }); },
            f => { ((RadioButton)Find(f, "rbReal")).Checked = true; ((NumericUpDown)Find(f, "nudReal")).Value = 20.5m; Ok(f); },
            f => Ok(f) }));
        Assert.True(di.Edit(DataType.BACnetPriorityArrayAnalog, null, false));
        // Only the prefix is fixed; a split count of 16 shows the edited slot adds no comma and
        // the other slots remain.
        Assert.StartsWith("(NULL,NULL,(20.5", di.GetPropertyValue());
        Assert.Equal(16, di.GetPropertyValue().Split(',').Length);
        Assert.Equal("21.5", di.GetPropertyValue2());
    }

    [Fact]
    public void CalendarListAddsAWeekAndDayEntry()
    {
        // Add opens an empty entry editor; type index 2, month index 12 and day index 7 give the
        // appended entry [2] (12,?,7) after the existing one.
        var di = Edit(DataType.BACnetCalendarList, "([0] ((?,01-05-2024)))",
            f => ((Button)Find(f, "bu_Add")).PerformClick(),
            f => { ((ComboBox)Find(f, "cbbType")).SelectedIndex = 2; ((ComboBox)Find(f, "cbWnMonth")).SelectedIndex = 12;
                   ((ComboBox)Find(f, "cbWnDay")).SelectedIndex = 7; Ok(f); },
            f => Ok(f));
        Assert.Equal("([0] ((?,01-05-2024)),[2] (12,?,7))", di.GetPropertyValue());
    }

    [Fact]
    public void RecipientEditorTakesAnAddressWithItsMac()
    {
        // Type index 1 gives the [1] address form; the MAC typed as lower-case hex without a
        // prefix is stored with 0x and upper-case digits.
        var di = Edit(DataType.BACnetRecipientList, "()",
            f => ((Button)Find(f, "bu_Add")).PerformClick(),
            f => { ((ComboBox)Find(f, "cbbType")).SelectedIndex = 1; ((NumericUpDown)Find(f, "nudRecAddress")).Value = 7;
                   Find(f, "tbMAC").Text = "0a0b0c"; Ok(f); },
            f => Ok(f));
        Assert.Equal("(([1] (7,0x0A0B0C)))", di.GetPropertyValue());
    }

    [Fact]
    public void DestinationEditorAddsSaturday()
    {
        // Ticking Saturday sets the sixth of the seven day flags; every other field comes back as
        // it was.
        var di = Edit(DataType.BACnetDestinationList, "(((1,1,1,1,1,0,0),08:00:00.00,17:00:00.00,[0] (device,3),5,1,(1,1,1)))",
            f => { ((ListView)Find(f, "lv_List")).Items[0].Selected = true; ((Button)Find(f, "bu_Edit")).PerformClick(); },
            f => { ((CheckBox)Find(f, "cbSat")).Checked = true; Ok(f); },
            f => Ok(f));
        Assert.Equal("(((1,1,1,1,1,1,0),08:00:00.00,17:00:00.00,[0] (device,3),5,1,(1,1,1)))", di.GetPropertyValue());
    }

    // A value the editor is opened on comes back as it was given: an address with its network
    // number and MAC, a reference to a property that the lists don't hold.
    [Theory]
    [InlineData(DataType.BACnetAddressBindingList, "(((device,5),(2,0x0A0B)))")]
    [InlineData(DataType.BACnetVtSessionList, "((1,2,(3,0x0A0B)))")]
    [InlineData(DataType.BACnetObjPropReference, "((analog-input,1),512)")]
    [InlineData(DataType.BACnetEventParameter, "([5] (10,-20,80,0.5))")]
    public void UnchangedValueComesBackAsGiven(DataType type, string value)
    {
        // Each value passes its editor with a plain OK, so parsing and rebuilding must reproduce
        // the exact text.
        Assert.Equal(value, Edit(type, value, f => Ok(f)).GetPropertyValue());
    }

    [Fact]
    public void EventParameterAddsAPropertyState()
    {
        // The state is picked by exact type text and its value typed into the combo's text, then
        // added; the last step accepts the event parameter editor.
        var di = Edit(DataType.BACnetEventParameter, "([1] (10,([1] active)))",
            f => ((Button)Find(f, "buPropStates")).PerformClick(),
            f => { var type = (ComboBox)Find(f, "cbbType"); type.SelectedIndex = type.FindStringExact("reliability");
                   ((ComboBox)Find(f, "cbbValue")).Text = "no-sensor"; ((Button)Find(f, "bu_Add")).PerformClick(); Ok(f); },
            f => Ok(f));
        // The new state follows the existing one, tagged [7].
        Assert.Equal("([1] (10,([1] active,[7] no-sensor)))", di.GetPropertyValue());
    }

    [Fact]
    public void StatusFlagsEditorSetsFault()
    {
        var di = Edit(DataType.BACnetStatusFlags, "(1,0,0,0)",
            f => { ((CheckBox)Find(f, "cbFault")).Checked = true; Ok(f); });
        Assert.Equal("(1,1,0,0)", di.GetPropertyValue());
    }

    [Fact]
    public void ObjectPropertyReferenceEditorOffersThePropertiesOfTheType()
    {
        // The property is found by exact text, so description must be among the entries the editor
        // lists for this object type.
        var di = Edit(DataType.BACnetObjPropReference, "((analog-input,1),present-value)",
            f => { ((NumericUpDown)Find(f, "nudInstance")).Value = 7; var p = (ComboBox)Find(f, "cbbProperty");
                   p.SelectedIndex = p.FindStringExact("description"); Ok(f); });
        Assert.Equal("((analog-input,7),description)", di.GetPropertyValue());
    }

    [Fact]
    public void BitStringEditorSetsTheHighLimit()
    {
        var di = Edit(DataType.BACnetLimitEnable, "(1,0)",
            f => { ((CheckBox)Find(f, "cbHigh")).Checked = true; Ok(f); });
        Assert.Equal("(1,1)", di.GetPropertyValue());
    }

    [Fact]
    public void ATypeWithoutAnEditorLeavesTheValue()
    {
        // Edit returns false for this type, and the value set before stays as it was.
        var di = new DatatypeInterface(null);
        di.SetPropertyValue("(5,(?,01-05-2024))");
        Assert.False(di.Edit(DataType.BACnetAccumulatorRecord, null, false));
        Assert.Equal("(5,(?,01-05-2024))", di.GetPropertyValue());
    }

    [Fact]
    public void ValueStringsSplitOnTopLevelCommasAndBrackets()
    {
        // The form is built but never shown; it only serves to call its parsing helpers.
        var f = new frmBACnetDate(new DTTextCtrl());
        // Splitting happens only on commas outside brackets and quotes, so the quoted part with
        // its comma stays one item.
        Assert.Equal(new[] { "a", "(b,c)", "'d,e'" }, f.ScanSequence("a,(b,c),'d,e'"));
        // An outer pair is removed while it encloses the whole text, twice here; in the next case
        // the first bracket closes before the end, so nothing is removed.
        Assert.Equal("a,b", f.DeleteUnusedBrackets("((a,b))"));
        Assert.Equal("(a),(b)", f.DeleteUnusedBrackets("(a),(b)"));
        // Gives the inside of the first bracket group and the rest after it, without the space
        // before the comma.
        Assert.Equal(new[] { "a,(b)", ",x" }, f.ParseBrackets("(a,(b)) ,x"));
        // A bracket that never closes gives the whole text back, with no rest.
        Assert.Equal(new[] { "(a,b", null }, f.ParseBrackets("(a,b"));
        // Dates are written day-month-year with two-digit day and month after a ?, and
        // ScanDateString reads that form back.
        Assert.Equal("(?,07-03-2024)", f.BuildDateString(new DateTime(2024, 3, 7)));
        Assert.Equal(new DateTime(2024, 3, 7), f.ScanDateString("(?,07-03-2024)"));
        // Stripping stops at a bracket that never closes, and an empty pair is no date.
        var unclosed = System.Threading.Tasks.Task.Run(() => f.DeleteUnusedBrackets("(a,b"));
        Assert.True(unclosed.Wait(5000));
        Assert.Equal("(a,b", unclosed.Result);
        Assert.Equal(DateTime.Today, f.ScanDateString("()").Date);
    }

    [Fact]
    public void AMalformedValueLeavesTheEditorsDefaults()
    {
        // The MAC control keeps its field on text that is not hex.
        var mac = new ctrlMACAddress();
        // The first value sets the field; the second is rejected and the getter still returns the
        // first.
        mac.PropertyString = "0x0A0B";
        mac.PropertyString = "0xZZ";
        Assert.Equal("0x0A0B", mac.PropertyString);
        // The unsigned editor keeps 0 for a negative number.
        var di = Edit(DataType.BACnetUIntArray, "(-3)",
            f => { var lv = (ListView)Find(f, "lv_List"); lv.Items[0].Selected = true; ((Button)Find(f, "bu_Edit")).PerformClick(); },
            f => Ok(f),
            f => Ok(f));
        // The three steps open the only entry, accept the unsigned editor and accept the list; -3
        // comes back as 0.
        Assert.Equal("(0)", di.GetPropertyValue());
        // An event type that the list lacks leaves the editor on its first type.
        Assert.StartsWith("([0] ", Edit(DataType.BACnetEventParameter, "([6] ())", f => Ok(f)).GetPropertyValue());
        // An extended parameter that the list cannot read is reported when the list opens.
        string shown = null;
        // The second step ignores its argument, since Schedule picks only editors, and takes the
        // last visible form of any kind, recording its type name before closing it.
        Edit(DataType.BACnetEventParameter, "([9] (1,2,(([4] 1.5),[])))",
            f => ((Button)Find(f, "buExtParams")).PerformClick(),
            f => { Form box = Application.OpenForms.Cast<Form>().Last(o => o.Visible); shown = box.GetType().Name; box.Close(); },
            f => Ok(f),
            f => Ok(f));
        Assert.Equal("MessageBoxForm", shown);
    }

    [Fact]
    public void ActionCommandKeepsAnUnsignedZero()
    {
        // Opening the command and accepting both editors must give back the unsigned 0 tagged [2]
        // and the rest unchanged.
        string sCommand = "(((analog-input,1),notification-class,-,[2] 0,16,0,F,F))";
        var di = Edit(DataType.BACnetActionArray, sCommand,
            f => { ((ListView)Find(f, "lv_List")).Items[0].Selected = true; ((Button)Find(f, "bu_Edit")).PerformClick(); },
            f => Ok(f),
            f => Ok(f));
        Assert.Equal(sCommand, di.GetPropertyValue());
    }
}
