/*
 * Drives the module label editor inside the real program. A device file is generated and the
 * program started on it, and Run then feeds the test's steps from a timer callback until each one
 * reports done, closing whatever is left afterwards. Steps find the editor and its modal dialogs
 * among Application.OpenForms and click menu items and buttons by their visible text. Clicks are
 * posted with BeginInvoke so the tick returns before any modal loop begins. The page layout tests
 * build an editor directly instead, render its pages to bitmaps with PrintEngine, and measure dark
 * pixels and vertical lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.ModuleLabelEditor;
using ElveRo.PG5.Printing;
using ElveRo.PG5.XmlTemplateManager;
using Xunit;
using Label = ElveRo.PG5.ModuleLabelEditor.Label;

/// <summary>
/// The module label editor, opened from the Device Configurator's main window at the program's
/// start (each step runs on a timer tick until it returns true), and its page layout rules.
/// </summary>
[Collection("WinForms")]
public class LabelEditorTests
{
    /// <summary>
    /// Controller object ids; their first four characters name the family used to build the module
    /// ids.
    /// </summary>
    const string sPCD3 = "pcd3.controller.pcd3m5540", sPCD2 = "pcd2.controller.pcd2m5540";
    /// <summary>
    /// One temp folder per test instance, holding the device file and the rendered page.
    /// </summary>
    readonly string sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Labels" + Guid.NewGuid().ToString("N"))).FullName;

    static DevDocument NewDevice(string sController, int iModules)
    {
        LanverexObjectManager objectManager = new LanverexObjectManager();
        // The object index is loaded in English before the document is created from it.
        objectManager.LoadIndex("en");
        DevDocument document = new DevDocument(objectManager);
        document.New(sController);
        // For example, "pcd3.controller.pcd3m5540" gives "pcd3", so a module id reads
        // "pcd3.iomodule.pcd3e110".
        string sFamily = sController.Substring(0, 4);
        for (int i = 0; i < iModules; i++)
        {
            // XPath positions count from 1, so module i goes into onboard slot i + 1.
            XmlNode slot = document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='onboardslots']/Slot[" + (i + 1) + "]");
            // Modules alternate between the two types: even i gets e110 and odd i gets a410.
            document.SetSlotContents(slot, objectManager.GetObjectData(sFamily + ".iomodule." + sFamily + (i % 2 == 0 ? "e110" : "a410")), null, null, null);
        }
        return document;
    }

    string MakeDevice(string sController, int iModules)
    {
        string sPath = Path.Combine(sFolder, "labels.xml");
        // Always the same path, so each test makes exactly one device file.
        NewDevice(sController, iModules).SaveGeneratedDeviceAs(sPath, false);
        return sPath;
    }

    /// <summary>
    /// Runs the steps at the program's start, one a tick; then closes what is left open, one
    /// window a tick (a window closed twice in one tick stops the program's timer under Mono),
    /// unanswered, and the program.
    /// </summary>
    static void Run(string sDevice, params Func<MainForm, bool>[] steps)
    {
        // iTicks caps the steps at 200 ticks in total, and an exception sets it to 200 so the
        // remaining steps are skipped.
        int iStep = 0, iTicks = 0;
        bool bClosing = false;
        Exception error = null;
        // RunProgram starts the program with the device file as its argument and calls this
        // function on each tick until it returns true.
        DevConfStartTests.RunProgram(new[] { sDevice }, m =>
        {
            // No step runs until the main window has opened the device as an MDI child.
            if (m == null || m.MdiChildren.Length == 0)
                return false;
            // A step that returns false is tried again on the next tick; once ticks run out,
            // cleanup begins and the Assert after the run reports how many steps finished.
            if (iStep < steps.Length && iTicks++ < 200)
            {
                try
                {
                    if (steps[iStep](m))
                        iStep++;
                }
                catch (Exception e)
                {
                    error = e;
                    iTicks = 200;
                }
                return false;
            }
            // Cleanup answers any modal with No, so save prompts discard the changes.
            if (Modal() != null)
                Modal().DialogResult = DialogResult.No;
            else if (Editor() != null && !bClosing)
                CloseEditor();
            // bClosing stays true while the editor remains open after a close was posted, so Close
            // is never posted twice.
            bClosing = Editor() != null;
            if (Modal() != null || Editor() != null)
                return false;
            ((ViewForm)m.ActiveMdiChild).Document.IsModified = false;
            return true;
        });
        // The step's exception is rethrown on the test thread once the program has ended.
        if (error != null)
            throw error;
        Assert.Equal(steps.Length, iStep);
    }

    static LabelsEditorMainForm Editor()
    {
        // Only a visible editor counts, so a hidden or closed one reads as null.
        return Application.OpenForms.OfType<LabelsEditorMainForm>().FirstOrDefault(f => f.Visible);
    }

    /// <summary>Closes the label editor as its Close command does, after the tick (it may ask to save).</summary>
    static bool CloseEditor()
    {
        // Posted so the tick returns first; Close may show a save prompt, and its modal loop would
        // otherwise hold the tick.
        Editor().BeginInvoke(new MethodInvoker(Editor().Close));
        return true;
    }

    static Label[] Labels()
    {
        // The labels are the Label controls directly on the current view form, in control order.
        return Editor().CurrentViewForm.Controls.OfType<Label>().ToArray();
    }

    /// <summary>
    /// Clicks a menu command of the window as the user does; false while the window is not shown
    /// or the command is disabled (the main window enables Save only when idle after a change).
    /// </summary>
    static bool Click(Form form, string sText)
    {
        if (form == null || !form.Visible)
            return false;
        // Only one level of drop-down items is searched; the mnemonic & is removed before
        // comparing, and First throws if no item has the text.
        ToolStripMenuItem item = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
            .SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>())
            .First(i => i.Text.Replace("&", "") == sText);
        if (!item.Enabled)
            return false;
        // Posted so the tick returns before a dialog opened by the command starts its modal loop.
        form.BeginInvoke(new MethodInvoker(item.PerformClick));
        return true;
    }

    /// <summary>The modal window over the label editor (a message box or dialog), or null.</summary>
    static Form Modal()
    {
        // The last visible modal form other than the editor, whether a message box or a dialog.
        return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !(f is LabelsEditorMainForm));
    }

    static bool Answer(DialogResult result)
    {
        Form box = Modal();
        if (box == null)
            return false;
        box.DialogResult = result;
        return true;
    }

    /// <summary>Presses a button of the modal window; false while none is shown.</summary>
    static bool Press(string sButton)
    {
        Form dialog = Modal();
        Func<Control, IEnumerable<Control>> all = null;
        // A recursive walk over all nested controls, because a button may sit inside a panel.
        all = c => c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
        Button button = dialog == null ? null : all(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == sButton);
        if (button == null)
            return false;
        dialog.BeginInvoke(new MethodInvoker(button.PerformClick));
        return true;
    }

    static void Raise(Control control, string sMethod, EventArgs e)
    {
        // Calls Control's protected On... method to raise a mouse or key event without real input.
        typeof(Control).GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }

    static string Text(Label label, string sCategory)
    {
        // The first text item in the named property category of the label's XML.
        return label.XmlLabel.SelectSingleNode("PropertyList/Category[@name='" + sCategory + "']/Item[starts-with(@name,'text')]").InnerText;
    }

    /// <summary>
    /// Counts pixels whose red value is below 128, a measure of ink drawn on a white background.
    /// </summary>
    static int Dark(Bitmap bitmap, Rectangle area)
    {
        int iDark = 0;
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (bitmap.GetPixel(x, y).R < 128)
                    iDark++;
        return iDark;
    }

    [Fact]
    public void OpensFromMainWindowOnTheActiveDocumentAndDrawsEveryLabel()
    {
        int iLabels = 0, iVerticalText = 0, iAddressText = 0;
        Run(MakeDevice(sPCD2, 2),
            m => Click(m, "Label Editor..."),
            m =>
            {
                if (Editor() == null)
                    return false;
                iLabels = Labels().Length;
                // The first label is drawn onto a white bitmap of its own size.
                using (Bitmap bitmap = new Bitmap(Labels()[0].Width, Labels()[0].Height))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    Labels()[0].Draw(graphics);
                    // Between the border and the title line: the slot text, turned.
                    iVerticalText = Dark(bitmap, new Rectangle(17, 31, 12, 70));
                    // The area to the right where the address text is expected.
                    iAddressText = Dark(bitmap, new Rectangle(33, 31, 78, 24));
                }
                return CloseEditor();
            });
        // One label per module, so two modules give two labels.
        Assert.Equal(2, iLabels);
        Assert.True(iVerticalText > 20, "vertical text not drawn");
        Assert.True(iAddressText > 10, "address text not drawn");
    }

    [Fact]
    public void SelectsWithMouseAndArrowsEditsInPropertyWindowWithUndoRedo()
    {
        List<string> seen = new List<string>();
        Run(MakeDevice(sPCD3, 3),
            m => Click(m, "Label Editor..."),
            m =>
            {
                if (Editor() == null)
                    return false;
                // The click selects the second label, and Right moves the selection to the third,
                // which gives the "0,0,1" recorded.
                Raise(Labels()[1], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
                Raise(Labels()[1], "OnKeyDown", new KeyEventArgs(Keys.Right));
                seen.Add(string.Join(",", Labels().Select(l => l.Selected ? "1" : "0")));
                // Edits the text property of the selected label through the property grid.
                PropertyGridTests.Edit(Editor().xmlPropertyGrid1, "texthtext0", "Pump");
                seen.Add(Text(Labels()[2], "htext0"));
                return true;
            },
            // The menu enables Undo when idle.
            m => Click(Editor(), "Undo"),
            m => { seen.Add(Text(Labels()[2], "htext0")); return Click(Editor(), "Redo"); },
            m => { seen.Add(Text(Labels()[2], "htext0")); return CloseEditor(); },
            m => Answer(DialogResult.No));
        // Undo restores the text from before the edit, "32", and Redo brings back "Pump".
        Assert.Equal(new[] { "0,0,1", "Pump", "32", "Pump" }, seen);
    }

    [Fact]
    public void SavedLabelsReturnIntoTheDeviceDocumentAndItsFile()
    {
        string sDevice = MakeDevice(sPCD3, 2);
        bool bModified = false;
        Run(sDevice,
            m => Click(m, "Label Editor..."),
            m =>
            {
                if (Editor() == null)
                    return false;
                PropertyGridTests.Edit(Editor().xmlPropertyGrid1, "texthtext0", "Pump");
                return true;
            },
            m => Click(Editor(), "Save..."),
            m => Answer(DialogResult.Yes),
            m =>
            {
                Raise(Labels()[1], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
                PropertyGridTests.Edit(Editor().xmlPropertyGrid1, "texthtext1", "Fan");
                return CloseEditor();
            },
            // The prompt on close: the edit made after the Save is discarded.
            m => Answer(DialogResult.No),
            m =>
            {
                if (Editor() != null)
                    return false;
                // The editor's save marks the device document modified, and the program's Save
                // then writes the labels into the file.
                bModified = ((ViewForm)m.ActiveMdiChild).Document.IsModified;
                return Click(m, "Save");
            },
            m => !((ViewForm)m.ActiveMdiChild).Document.IsModified);
        Assert.True(bModified);
        string sSaved = File.ReadAllText(sDevice);
        Assert.Contains(">Pump<", sSaved);
        Assert.DoesNotContain(">Fan<", sSaved);
    }

    [Fact]
    public void PrintSetupStartPositionPreviewAndPrint()
    {
        // Files already in the PDF folder are left out, so only this run's output is checked.
        string sPdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", "PDF");
        string[] asBefore = Directory.Exists(sPdfFolder) ? Directory.GetFiles(sPdfFolder) : new string[0];
        Func<string[]> newPdfs = () => Directory.Exists(sPdfFolder) ? Directory.GetFiles(sPdfFolder).Except(asBefore).ToArray() : new string[0];
        DateTime start = DateTime.Now;
        string sPages = null;
        Run(MakeDevice(sPCD3, 4),
            m => Click(m, "Label Editor..."),
            m => Click(Editor(), "Print Setup..."),
            m =>
            {
                Form setup = Modal();
                if (setup == null)
                    return false;
                // Position 25 is the start for the four labels.
                setup.Controls.Find("textBoxLabelPosition", true)[0].Text = "25";
                return Press("OK");
            },
            m => Modal() == null && Click(Editor(), "Print Preview ..."),
            m =>
            {
                Form preview = Modal();
                // Only the print preview window counts, since another modal may show first.
                if (preview == null || preview.Name != "PrintPreviewWindow")
                    return false;
                // The first label of the preview shows the page count as current / total.
                sPages = preview.Controls.OfType<System.Windows.Forms.Label>().First().Text;
                preview.Close();
                return true;
            },
            m => Modal() == null && Click(Editor(), "Print ..."),
            m => Press("OK"),
            // The labels go to the machine's PDF printer, which writes the file to its end.
            m => newPdfs().Any(f => File.ReadAllText(f).TrimEnd().EndsWith("%%EOF")) || DateTime.Now > start.AddSeconds(40),
            m => { return CloseEditor(); });
        // Four labels from position 25 fill the page exactly: no blank page follows.
        Assert.Equal("1 / 1", sPages);
        string[] asPrinted = newPdfs();
        Assert.NotEmpty(asPrinted);
        // As in the preview, the printed page ends with the footer text under the footer rule.
        string sPng = Path.Combine(sFolder, "page");
        // Renders the first page to PNG at 50 dpi; -singlefile makes pdftoppm write exactly
        // page.png.
        System.Diagnostics.Process.Start("pdftoppm", "-png -r 50 -singlefile \"" + asPrinted[0] + "\" \"" + sPng + "\"").WaitForExit();
        using (Bitmap page = new Bitmap(sPng + ".png"))
        {
            Func<int, int> ink = y => Enumerable.Range(0, page.Width).Count(x => page.GetPixel(x, y).R < 128);
            // The lowest pixel row that holds any ink.
            int iLast = Enumerable.Range(0, page.Height).Last(y => ink(y) > 0);
            // That row is narrow text, no wider than a quarter of the page.
            Assert.InRange(ink(iLast), 1, page.Width / 4);
            // Within the 20 rows above it lies a rule more than half the page wide.
            Assert.Contains(Enumerable.Range(iLast - 20, 20), y => ink(y) > page.Width / 2);
        }
        foreach (string sPdf in asPrinted)
            File.Delete(sPdf);
    }

    [Fact]
    public void PropertiesWindowHelpAndWindowPlaceKeptAcrossOpenings()
    {
        List<bool> visible = new List<bool>();
        Size size = Size.Empty;
        Run(MakeDevice(sPCD3, 1),
            m => Click(m, "Label Editor..."),
            m => Click(Editor(), "Properties Window"),
            m => { visible.Add(Editor().xmlPropertyGrid1.Visible); return Click(Editor(), "Properties Window"); },
            m =>
            {
                visible.Add(Editor().xmlPropertyGrid1.Visible);
                // Help must open without stopping the step.
                Click(Editor(), "Help Topics");
                // The window is set to normal state so its size can be set and then kept.
                Editor().WindowState = FormWindowState.Normal;
                Editor().Size = new Size(640, 420);
                return CloseEditor();
            },
            m => Editor() == null && Click(m, "Label Editor..."),
            m =>
            {
                if (Editor() == null)
                    return false;
                // The reopened editor must come back with the size set before closing.
                size = Editor().Size;
                return CloseEditor();
            });
        // The property grid starts out shown: the first toggle hides it and the second shows it
        // again.
        Assert.Equal(new[] { false, true }, visible);
        Assert.Equal(new Size(640, 420), size);
    }

    #region Page layout

    /// <summary>A label editor on a device whose slots hold iLabels labelled modules.</summary>
    static LabelsEditorMainForm EditorOf(string sController, int iLabels)
    {
        // A device with a single module, whose slot is then cloned so the editor sees iLabels
        // labelled modules.
        DevDocument document = NewDevice(sController, 1);
        XmlNode slot = document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='onboardslots']/Slot[1]");
        for (int i = 1; i < iLabels; i++)
            slot.ParentNode.AppendChild(slot.CloneNode(true));
        return new LabelsEditorMainForm(document.XmlDoc, document.ObjectManager, "layout.xml", false, false);
    }

    static List<Bitmap> Pages(LabelsEditorMainForm editor, int iStart)
    {
        PrintEngine engine = new PrintEngine();
        // Portrait pages, with the editor's view form as the only element of the body.
        engine.DefaultPageSettings.Landscape = false;
        engine.Body = new PrintElement(null);
        engine.Body.AddPrimitive(editor.CurrentViewForm);
        // The start position is set before rendering, and each call renders the pages afresh.
        editor.CurrentViewForm.PrintStartPositionNumber = iStart;
        return engine.RenderPages();
    }

    /// <summary>Where dark vertical lines at least iLength long start, as (x, y).</summary>
    static List<Point> VerticalLines(Bitmap page, int iLength)
    {
        List<Point> lines = new List<Point>();
        for (int x = 0; x < page.Width; x++)
            for (int y = 0, iRun = 0; y < page.Height; y++)
            {
                // Counts consecutive dark pixels down the column; a line is recorded once, when
                // its run first reaches iLength, at the line's top.
                iRun = page.GetPixel(x, y).R < 128 ? iRun + 1 : 0;
                if (iRun == iLength)
                    lines.Add(new Point(x, y - iLength + 1));
            }
        return lines;
    }

    [Fact]
    public void PagesStartAtTheSetPositionAndBreakOnlyWhenFull()
    {
        using (LabelsEditorMainForm editor = EditorOf(sPCD3, 28))
        {
            // A page holds 28 labels: from position 1 they fit on one page, and from 3 they spill
            // onto a second.
            Assert.Single(Pages(editor, 1));
            List<Bitmap> fromThree = Pages(editor, 3);
            Assert.Equal(2, fromThree.Count);
            // Scaled 0.8, labels stand 128 * 0.8 apart: the first row starts two places further right.
            Func<Bitmap, int> firstRowStart = page =>
            {
                List<Point> lines = VerticalLines(page, 150);
                return lines.Where(p => p.Y == lines.Min(q => q.Y)).Min(p => p.X);
            };
            // Two places at 128 * 0.8 = 102.4 each make 204.8, hence the range 203 to 207.
            Assert.InRange(firstRowStart(fromThree[0]) - firstRowStart(Pages(editor, 1)[0]), 203, 207);
        }
        // At 28 a page, 56 labels fill exactly two pages and 57 need a third.
        using (LabelsEditorMainForm editor = EditorOf(sPCD3, 56))
            Assert.Equal(2, Pages(editor, 1).Count);
        using (LabelsEditorMainForm editor = EditorOf(sPCD3, 57))
            Assert.Equal(3, Pages(editor, 1).Count);
    }

    [Fact]
    public void PCD2LabelsFoldInStripsOfFourByTheirSlotNumbers()
    {
        // Modules put into slots 0, 2 and 4: gaps take empty labels; the second strip runs upwards, turned.
        DevDocument document = NewDevice(sPCD2, 0);
        foreach (int iSlot in new[] { 0, 2, 4 })
            document.SetSlotContents(document.GetDeviceElement().SelectSingleNode("SlotList/Category[@name='onboardslots']/Slot[@name='slot" + iSlot + "']"), document.ObjectManager.GetObjectData("pcd2.iomodule.pcd2e110"), null, null, null);
        using (LabelsEditorMainForm editor = new LabelsEditorMainForm(document.XmlDoc, document.ObjectManager, "layout.xml", false, false))
        {
            List<Bitmap> pages = Pages(editor, 1);
            Assert.Single(pages);
            List<Point> lines = VerticalLines(pages[0], 200);
            // The top of the leftmost line is the origin; rows lie 250 pixels apart and strips
            // 102.
            int x0 = lines.Min(p => p.X), y0 = lines.Where(p => p.X == x0).Min(p => p.Y);
            // Tolerances of 1 pixel across and 2 down allow for rounding in the scaled layout.
            Func<int, int, bool> lineAt = (dx, iRow) => lines.Any(p => Math.Abs(p.X - x0 - dx) <= 1 && Math.Abs(p.Y - y0 - iRow * 250) <= 2);
            // Title lines 16 * 0.8 right of the left border, in rows 0 and 2 of the first strip.
            Assert.True(lineAt(13, 0));
            // Rows 1 and 3 of the first strip are the empty slots 1 and 3, so no title line is
            // drawn there.
            Assert.False(lineAt(13, 1));
            Assert.True(lineAt(13, 2));
            Assert.False(lineAt(13, 3));
            // Slot 4 in the second strip (102 further right), at its bottom and turned: title at its right.
            Assert.True(lineAt(102 + 66, 3));
            // The turned label has no title line on its left side.
            Assert.False(lineAt(102 + 13, 3));
        }
    }

    #endregion
}
