using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.Messages;
using ElveRo.PG5.ModemDialogs;
using ElveRo.PG5.Printing;
using ElveRo.PG5.SelectorWindow;
using ElveRo.PG5.XmlTemplateManager;
using Xunit;

namespace ElveRo.Tests
{
	/// <summary>
	/// The shared PG5 windows: languages, message window, selector and the print engine, on the
	/// real controls (run under Xvfb).
	/// </summary>
	[Collection("PG5 GUI")]
	public class PG5GuiTests
	{
		private static T Find<T>(Control parent, string sName) where T : Control
		{
			return (T)parent.Controls.Find(sName, true)[0];
		}

		private static string WriteLanguageFile(string sLanguage, string sContents)
		{
			string sPath = LanguageManager.GetLanguageFileName(sLanguage);
			File.WriteAllText(sPath, sContents);
			return sPath;
		}

		#region Languages

		[Fact]
		public void SwitchingTheLanguageRetranslatesWindowsAndMessages()
		{
			string sPath = WriteLanguageFile("de", "ElveRo Controls  : Language file (do not edit)\n[Languages]\nLanguageList=en,de\n"
				+ "[Messages]\n@Modem_AlreadyDefined=Das Modem '{0}' gibt es schon.\n"
				+ "[EditModemDialog]\nlabel1=&Modemname:\nbuttonCancel=Abbrechen\n");
			try
			{
				LanguageManager.Language = "de";
				using (EditModemDialog dialog = new EditModemDialog(false))
				{
					LanguageManager manager = new LanguageManager(dialog);
					Assert.Equal("&Modemname:", Find<Label>(dialog, "label1").Text);
					Assert.Equal("Abbrechen", Find<Button>(dialog, "buttonCancel").Text);
					// A key the file lacks keeps the designer's text.
					Assert.Equal("OK", Find<Button>(dialog, "buttonOK").Text);
					Assert.Equal(new[] { "en", "de" }, manager.AvailableLanguages);
					Assert.Equal("Das Modem '{0}' gibt es schon.", manager.GetMessage("@Modem_AlreadyDefined"));

					LanguageManager.Language = "en";
					dialog.SetLanguage();
					Assert.Equal("&Modem Name:", Find<Label>(dialog, "label1").Text);
					Assert.Equal("Cancel", Find<Button>(dialog, "buttonCancel").Text);
					Assert.Equal("The modem '{0}' is already defined.", manager.GetMessage("@Modem_AlreadyDefined"));
					Assert.Equal("English", manager.GetMessage("Languages", "@B.en"));
					// Text that is no key is shown as it is.
					Assert.Equal("Ready", manager.GetMessage("Ready"));
				}
			}
			finally
			{
				LanguageManager.Language = "en";
				File.Delete(sPath);
			}
		}

		[Fact]
		public void MissingOrUnreadableLanguageFileFallsBackToEnglish()
		{
			string sPath = WriteLanguageFile("xx", "Some other file\n[Messages]\n@Modem_MissingName=Wrong\n");
			try
			{
				LanguageManager manager = new LanguageManager(null);
				foreach (string sLanguage in new[] { "xx", "zz" })
				{
					LanguageManager.Language = sLanguage;
					Assert.Equal("Enter a name for the modem.", manager.GetMessage("@Modem_MissingName"));
					Assert.Equal("@NoSuchKey", manager.GetMessage("@NoSuchKey"));
				}
			}
			finally
			{
				LanguageManager.Language = "en";
				File.Delete(sPath);
			}
		}

		#endregion

		#region Message window

		[Fact]
		public void SelectingAValidationMessageRaisesItsSlot()
		{
			MessageList messages = new MessageList();
			messages.AddMessage("ER_1001", "this.expansion/X.IOA", "2.X.IOA");
			messages.AddMessage("OK_1001", "this.expansion/X.IOB", "2.X.IOB");
			using (Form form = new Form())
			{
				ElveRo.PG5.MessageWindow.MessageWindow window = new ElveRo.PG5.MessageWindow.MessageWindow();
				form.Controls.Add(window);
				form.Show();
				window.SetClientMessageView("view1");
				window.ClearList();
				window.SetMessages(messages);
				List<MessageData> selected = new List<MessageData>();
				window.MWMessageSelected += delegate(object sender, ElveRo.PG5.MessageWindow.MessageSelectionEventArgs e) { selected.Add(e.Message); };

				ListView list = Find<ListView>(window, "listViewMessages");
				Assert.Equal(2, list.Items.Count);
				Assert.Equal("ER_1001", list.Items[0].SubItems[1].Text);
				list.Items[1].Selected = true;
				Assert.Equal("2.X.IOB", selected[selected.Count - 1].Tag);

				// Each view keeps its messages; removing the active one shows the default view.
				window.SetClientMessageView("view2");
				Assert.Empty(list.Items);
				window.SetClientMessageView("view1");
				Assert.Equal(2, list.Items.Count);
				window.RemoveClientMessageView("view1");
				Assert.Empty(list.Items);
				form.Close();
			}
		}

		#endregion

		#region Selector

		[Fact]
		public void SelectorListsObjectsByCategoryAndHandsThemOn()
		{
			using (Form form = new Form())
			{
				SelectorWindow selector = new SelectorWindow();
				form.Controls.Add(selector);
				form.Show();
				LanverexObjectData io = new LanverexObjectData("io", "I/O modules");
				selector.BeginUpdate();
				TreeNode category = selector.AddCategory(io);
				selector.AddObject(category, new LanverexObjectData("pcd2.e110", "PCD2.E110, 8 inputs"));
				selector.AddObject(selector.GetCategory(new LanverexObjectData("io", "")), new LanverexObjectData("pcd2.a400", "PCD2.A400, 8 outputs"));
				selector.AddObject(selector.AddCategory(new LanverexObjectData("comm", "Communication")), new LanverexObjectData("pcd2.f520", "PCD2.F520"));
				selector.EndUpdate();

				TreeView tree = Find<TreeView>(selector, "treeViewSelector");
				Assert.Equal(2, tree.Nodes.Count);
				Assert.Equal("I/O modules", tree.Nodes[0].Text);
				Assert.Equal(2, tree.Nodes[0].Nodes.Count);

				bool bCollapse, bExpand;
				selector.CollapseExpand_Enabled(out bCollapse, out bExpand);
				Assert.True(bCollapse);
				selector.menuItemCollapse_Click(null, null);
				selector.CollapseExpand_Enabled(out bCollapse, out bExpand);
				Assert.False(bCollapse);
				Assert.True(bExpand);

				Assert.False(selector.SelectObject("pcd3.m5540"));
				Assert.True(selector.SelectObject("pcd2.a400"));
				Assert.Equal("pcd2.a400", selector.GetSelectedObject().Name);
				tree.SelectedNode = tree.Nodes[0];
				Assert.Null(selector.GetSelectedObject());

				// A double-click hands on the object (none for a category).
				List<SelectorEventArgs> clicks = new List<SelectorEventArgs>();
				selector.DoubleClickEvent += delegate(object sender, SelectorEventArgs e) { clicks.Add(e); };
				MethodInfo doubleClick = typeof(SelectorWindow).GetMethod("treeView_NodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
				doubleClick.Invoke(selector, new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes[1].Nodes[0], MouseButtons.Left, 2, 0, 0) });
				doubleClick.Invoke(selector, new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes[1], MouseButtons.Left, 2, 0, 0) });
				Assert.Equal("pcd2.f520", clicks[0].ObjectData.Name);
				Assert.Null(clicks[1].ObjectData);
				form.Close();
			}
		}

		[Fact]
		public void DraggingAnObjectHandsItOnToTheDropTarget()
		{
			using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(960, 720) })
			using (Timer pointer = new Timer { Interval = 100 })
			{
				SelectorWindow selector = new SelectorWindow { Dock = DockStyle.Left };
				Panel target = new Panel { Dock = DockStyle.Fill, AllowDrop = true };
				form.Controls.Add(target);
				form.Controls.Add(selector);
				selector.AddObject(selector.AddCategory(new LanverexObjectData("io", "I/O modules")), new LanverexObjectData("pcd2.e110", "PCD2.E110"));
				TreeView tree = Find<TreeView>(selector, "treeViewSelector");
				List<LanverexObjectData> dropped = new List<LanverexObjectData>();
				DragDropEffects allowed = DragDropEffects.None;
				int iRefused = -1;
				target.DragEnter += delegate(object sender, DragEventArgs e) { allowed = e.AllowedEffect; e.Effect = DragDropEffects.Copy; };
				target.DragDrop += delegate(object sender, DragEventArgs e) { dropped.Add((LanverexObjectData)e.Data.GetData(typeof(LanverexObjectData))); };
				// In the loop that DoDragDrop runs, the pointer moves onto the target, and the target's answer drops.
				pointer.Tick += delegate { form.Activate(); Cursor.Position = target.PointToScreen(new Point(target.Width / 2, target.Height / 2)); };
				tree.QueryContinueDrag += delegate(object sender, QueryContinueDragEventArgs e) { e.Action = DragAction.Drop; };
				MethodInfo itemDrag = typeof(TreeView).GetMethod("OnItemDrag", BindingFlags.NonPublic | BindingFlags.Instance);
				form.Shown += delegate
				{
					pointer.Start();
					// No drag while copying is not allowed, nor of a category.
					itemDrag.Invoke(tree, new object[] { new ItemDragEventArgs(MouseButtons.Left, tree.Nodes[0].Nodes[0]) });
					selector.AllowCopy = true;
					itemDrag.Invoke(tree, new object[] { new ItemDragEventArgs(MouseButtons.Left, tree.Nodes[0]) });
					iRefused = dropped.Count;
					itemDrag.Invoke(tree, new object[] { new ItemDragEventArgs(MouseButtons.Left, tree.Nodes[0].Nodes[0]) });
					form.Close();
				};
				form.ShowDialog();
				Assert.Equal(0, iRefused);
				Assert.NotEmpty(dropped);
				Assert.All(dropped, data => Assert.Equal("pcd2.e110", data.Name));
				Assert.Equal(DragDropEffects.Copy, allowed);
			}
		}

		#endregion

		#region Printing

		/// <summary>A primitive that, like the label view, draws its pages itself.</summary>
		private class PagedPrimitive : IPrintPrimitive
		{
			public int Pages;
			public List<float> Drawn = new List<float>();
			private int iPage;

			public float CalculateHeight(PrintEngine engine, Graphics graphics, RectangleF elementBounds, out DrawWithinBounds fit)
			{
				fit = iPage < Pages - 1 ? DrawWithinBounds.NeedsNewPageToAppend : DrawWithinBounds.ByAppendNoSpace;
				return 10;
			}

			public void OnBeginDraw() { iPage = 0; Drawn.Clear(); }

			public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
			{
				Drawn.Add(fYPos);
				iPage++;
			}
		}

		private static string Field(object o, string sName)
		{
			return (string)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void TextBreaksAcrossPagesWithoutLosingCharacters()
		{
			string sText = string.Join(" ", new string[60]).Replace(" ", "word ");
			Font font = new Font("Arial", 10F);
			PrintPrimitiveText text = new PrintPrimitiveText(sText, font);
			using (Bitmap bitmap = new Bitmap(10, 10))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				text.OnBeginDraw();
				DrawWithinBounds fit;
				string sPrinted = string.Empty;
				RectangleF bounds = new RectangleF(0, 0, 150, font.GetHeight(graphics) * 3.5F);
				int iParts = 0;
				do
				{
					text.CalculateHeight(null, graphics, bounds, out fit);
					Assert.NotEqual(DrawWithinBounds.NotFit, fit);
					sPrinted += Field(text, "sPrintText");
					iParts++;
				} while (fit == DrawWithinBounds.PartialFit);
				Assert.True(iParts > 1);
				Assert.Equal(sText, sPrinted);

				// Bounds lower than one line take nothing and leave the text for the next page.
				text.OnBeginDraw();
				text.CalculateHeight(null, graphics, new RectangleF(0, 0, 150, 2), out fit);
				Assert.Equal(DrawWithinBounds.NotFit, fit);
			}
		}

		[Fact]
		public void ElementMovesWhatDoesNotFitToTheNextPage()
		{
			PrintEngine engine = new PrintEngine();
			Font font = new Font("Arial", 10F);
			PrintElement element = new PrintElement(null);
			element.AddShortText("Title", font);
			element.AddHorizontalRule();
			element.AddShortText("Second line", font);
			using (Bitmap bitmap = new Bitmap(10, 10))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				float fLine = font.GetHeight(graphics);
				element.OnBeginDraw();
				// Room for the title and the rule, not for the second line.
				element.Draw(engine, 0, graphics, new RectangleF(0, 0, 300, fLine + 5 + fLine / 2));
				Assert.True(element.MorePages);
				element.Draw(engine, 0, graphics, new RectangleF(0, 0, 300, 500));
				Assert.False(element.MorePages);

				// A primitive that draws its own pages asks for one page after another.
				PagedPrimitive paged = new PagedPrimitive { Pages = 3 };
				PrintElement labels = new PrintElement(null);
				labels.AddPrimitive(paged);
				labels.OnBeginDraw();
				int iPages = 0;
				do
				{
					labels.Draw(engine, 20, graphics, new RectangleF(0, 20, 300, 500));
					iPages++;
				} while (labels.MorePages && iPages < 10);
				Assert.Equal(3, iPages);
				Assert.Equal(new float[] { 20, 20, 20 }, paged.Drawn);

				// A column taller than a whole page is cut on its page, and what follows takes the next.
				PrintElement tall = new PrintElement(null);
				tall.AddElements(new List<CTwoColPrintElement> { new CTwoColPrintElement(
					new CPrintColumn(EheaderLevel.headerFour, string.Join("\n", new string[100]).Replace("\n", "line\n"), 0, new ParagraphFormat(font, 2, 2)), null) });
				tall.AddShortText("After", font);
				tall.OnBeginDraw();
				tall.Draw(engine, 0, graphics, new RectangleF(0, 0, 300, 200));
				Assert.True(tall.MorePages);
				tall.Draw(engine, 0, graphics, new RectangleF(0, 0, 300, 200));
				Assert.False(tall.MorePages);
			}
		}

		[Fact]
		public void PreviewRendersAMultiPageDocument()
		{
			PrintEngine engine = new PrintEngine();
			engine.DefaultPageSettings = new PageSettings();
			engine.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
			Font font = new Font("Arial", 10F);
			ParagraphFormat format = new ParagraphFormat(font, 2, 2);
			List<CTwoColPrintElement> rows = new List<CTwoColPrintElement>();
			for (int i = 0; i < 80; i++)
				rows.Add(new CTwoColPrintElement(new CPrintColumn(EheaderLevel.headerFour, "Property " + i, 1, format),
					new CPrintColumn(EheaderLevel.headerFour, "Value " + i, 0, format)));
			engine.Body = new PrintElement(null);
			engine.Body.AddShortText("Device", new Font("Arial", 14F));
			engine.Body.AddHorizontalRule();
			engine.Body.AddElements(rows);
			engine.Body.AddText(string.Join(" ", new string[1500]).Replace(" ", "text "), font);
			engine.printInformation.FileName = "device.sxml";

			FormSettings settings = new FormSettings();
			settings.printPreviewLocation = new Point(30, 40);
			int iPageCount = 0;
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.Name != "PrintPreviewWindow") continue;
					Application.Idle -= idle;
					iPageCount = (int)open.GetType().GetProperty("PageCount").GetValue(open, null);
					open.Location = new Point(50, 60);
					open.Close();
					return;
				}
			};
			Application.Idle += idle;
			engine.ShowPreview(null, settings);
			Assert.True(iPageCount >= 3, "pages: " + iPageCount);
			Assert.Equal(new Point(50, 60), settings.printPreviewLocation);
		}

		[Fact]
		public void PageSetupChoicesAreStoredAndReadBack()
		{
			PrintEngine engine = new PrintEngine();
			using (CustomPageSetupDialog dialog = new CustomPageSetupDialog())
			{
				PageSettings pageSettings = new PageSettings();
				pageSettings.Margins = new Margins(100, 100, 100, 100);
				dialog.StandardPageSettings = pageSettings;
				dialog.HeaderConfiguration = "[File]";
				dialog.Shown += delegate
				{
					Find<RadioButton>(dialog, "radioButtonLandscape").Checked = true;
					Find<NumericUpDown>(dialog, "numericLeft").Value = 20;
					Find<TextBox>(dialog, "textBoxFooter").Text = "Page [Page]";
					Find<Button>(dialog, "btn_Ok").PerformClick();
				};
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
				engine.DefaultPageSettings = dialog.StandardPageSettings;
				engine.HeaderConfiguration = dialog.HeaderConfiguration;
				engine.FooterConfiguration = dialog.FooterConfiguration;
			}
			engine.StoreCommonSettings();
			string sCommon = Path.Combine(Application.UserAppDataPath, PE_Global.sCOMMONSETTINGS_FILE);
			Assert.True(File.Exists(sCommon));

			PrintEngine reread = new PrintEngine();
			File.Delete(sCommon);
			Assert.True(reread.DefaultPageSettings.Landscape);
			Assert.Equal(79, reread.DefaultPageSettings.Margins.Left);
			Assert.Equal(100, reread.DefaultPageSettings.Margins.Top);
			Assert.Equal("[File]", reread.HeaderConfiguration);
			Assert.Equal("Page [Page]", reread.FooterConfiguration);
			reread.printInformation.FileName = "a.sxml";
			Assert.Equal("a.sxml Page 3", reread.printInformation.Expand("[File] Page [Page]", 3));
		}

		#endregion
	}
}
