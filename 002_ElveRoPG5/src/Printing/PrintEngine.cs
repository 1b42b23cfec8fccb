namespace ElveRo.PG5.Printing
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;
    using ElveRo.PG5.Serialization;

    /// <summary>
    /// Prints the Body element page by page inside the margins, under a header and above a footer
    /// made from printInformation. The page settings and the header and footer texts are common to
    /// all reports and stored in the user's application data folder. The engine works on its own
    /// default page settings, so the preview renders even where no printer is installed; printing
    /// itself needs one.
    /// </summary>
    public class PrintEngine
    {
        public delegate void DelegateStoreSpecificSettings();

        [Serializable]
        private class CommonSettings
        {
            public bool bLandscape;
            public int iMarginLeft, iMarginRight, iMarginTop, iMarginBottom;
            public string sHeader, sFooter;
        }

        /// <summary>Called after a print, so the report's own settings are stored with the common ones.</summary>
        public DelegateStoreSpecificSettings StoreSpecificSetting;

        public PrintInformation printInformation = new PrintInformation();
        public Brush PrintBrush = Brushes.Black;

        private readonly Font headerFont = new Font("Arial", 8F);
        private PageSettings pageSettings;
        private int iPageNumber;

        public PrintEngine()
        {
            pageSettings = new PageSettings();
            pageSettings.Margins = new Margins(80, 80, 80, 80);
            HeaderConfiguration = PE_Global.sDEFAULT_HEADER;
            FooterConfiguration = PE_Global.sDEFAULT_FOOTER;
            ReadCommonSettings();
        }

        public PrintElement Body { get; set; }

        public PageSettings DefaultPageSettings
        {
            get { return pageSettings; }
            set { pageSettings = value ?? new PageSettings(); }
        }

        /// <summary>Header text; [File], [CPU], [Project], [User], [Date] and [Page] are replaced.</summary>
        public string HeaderConfiguration { get; set; }

        /// <summary>Footer text, with the same fields as the header.</summary>
        public string FooterConfiguration { get; set; }

        private static string CommonSettingsPath
        {
            get { return Path.Combine(Application.UserAppDataPath, PE_Global.sCOMMONSETTINGS_FILE); }
        }

        #region Printer

        /// <summary>True when a printer is installed; otherwise, if asked, tells the user.</summary>
        public bool PrinterInstalled(bool bShowMessage)
        {
            int iCount = 0;
            try { iCount = PrinterSettings.InstalledPrinters.Count; }
            catch (Exception e) { Trace.WriteLineIf(PE_Global.PrintEngineSwitch.TraceWarning, "Warning: " + e.Message); }
            if (iCount == 0 && bShowMessage)
                MessageBox.Show("No printer is installed.", "Print", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return iCount > 0;
        }

        /// <summary>Asks for a printer and prints the body on it; then stores the settings.</summary>
        public void ShowPrintDialog()
        {
            if (!PrinterInstalled(true))
                return;
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog())
            {
                document.DefaultPageSettings = pageSettings;
                document.PrinterSettings = pageSettings.PrinterSettings;
                // libgdiplus places a printer page's text in points but its lines in page units:
                // the printer gets the pages as the preview renders them.
                List<Bitmap> pages = null;
                document.BeginPrint += delegate { pages = RenderPages(); };
                document.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    e.Graphics.DrawImage(pages[0], 0, 0, pages[0].Width, pages[0].Height);
                    pages[0].Dispose();
                    pages.RemoveAt(0);
                    e.HasMorePages = pages.Count > 0;
                };
                dialog.Document = document;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                document.Print();
            }
            StoreCommonSettings();
            if (StoreSpecificSetting != null)
                StoreSpecificSetting();
        }

        #endregion

        #region Pages

        private void BeginPrint()
        {
            iPageNumber = 0;
            if (Body != null)
                Body.OnBeginDraw();
        }

        /// <summary>
        /// Prints the next page inside the margin bounds: header, body, footer. True while the body
        /// needs more pages.
        /// </summary>
        private bool PrintPage(Graphics graphics, Rectangle marginBounds)
        {
            iPageNumber++;
            float fLine = headerFont.GetHeight(graphics);
            using (Pen pen = new Pen(PrintBrush))
            {
                graphics.DrawString(printInformation.Expand(HeaderConfiguration, iPageNumber), headerFont, PrintBrush, marginBounds.Left, marginBounds.Top);
                graphics.DrawLine(pen, marginBounds.Left, marginBounds.Top + fLine + 2, marginBounds.Right, marginBounds.Top + fLine + 2);
                graphics.DrawLine(pen, marginBounds.Left, marginBounds.Bottom - fLine - 2, marginBounds.Right, marginBounds.Bottom - fLine - 2);
                graphics.DrawString(printInformation.Expand(FooterConfiguration, iPageNumber), headerFont, PrintBrush, marginBounds.Left, marginBounds.Bottom - fLine);
            }
            if (Body == null)
                return false;

            RectangleF bodyBounds = new RectangleF(marginBounds.Left, marginBounds.Top + 2 * fLine,
                marginBounds.Width, marginBounds.Height - 4 * fLine);
            // A primitive may scale or move the graphics; the next page starts afresh.
            GraphicsState state = graphics.Save();
            Body.Draw(this, bodyBounds.Y, graphics, bodyBounds);
            graphics.Restore(state);
            return Body.MorePages;
        }

        /// <summary>
        /// Renders every page on the current page settings, as images at 100 dots per inch (the
        /// printer's unit).
        /// </summary>
        public List<Bitmap> RenderPages()
        {
            List<Bitmap> pages = new List<Bitmap>();
            Rectangle pageBounds = GetPageBounds();
            Margins margins = pageSettings.Margins;
            Rectangle marginBounds = new Rectangle(margins.Left, margins.Top,
                pageBounds.Width - margins.Left - margins.Right, pageBounds.Height - margins.Top - margins.Bottom);
            BeginPrint();
            bool bMorePages = true;
            while (bMorePages)
            {
                Bitmap page = new Bitmap(pageBounds.Width, pageBounds.Height);
                page.SetResolution(100, 100);
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    graphics.PageUnit = GraphicsUnit.Display;
                    bMorePages = PrintPage(graphics, marginBounds);
                }
                pages.Add(page);
            }
            return pages;
        }

        /// <summary>The paper, turned for landscape, in hundredths of an inch; A4 when unknown.</summary>
        private Rectangle GetPageBounds()
        {
            Size paper = new Size(827, 1169);
            try { paper = new Size(pageSettings.PaperSize.Width, pageSettings.PaperSize.Height); }
            catch (Exception) { }
            return pageSettings.Landscape ? new Rectangle(0, 0, paper.Height, paper.Width) : new Rectangle(0, 0, paper.Width, paper.Height);
        }

        #endregion

        #region Preview

        /// <summary>Shows the rendered pages in a preview window placed by formSettings, which keeps its last place.</summary>
        public void ShowPreview(Form parentForm, FormSettings formSettings)
        {
            using (PrintPreviewWindow preview = new PrintPreviewWindow(this, RenderPages()))
            {
                if (formSettings != null)
                {
                    preview.StartPosition = FormStartPosition.Manual;
                    preview.Location = formSettings.printPreviewLocation;
                    preview.Size = formSettings.printPreviewSize;
                    preview.WindowState = formSettings.printPreviewWndState;
                }
                preview.ShowDialog(parentForm);
                if (formSettings != null)
                {
                    formSettings.printPreviewWndState = preview.WindowState;
                    if (preview.WindowState == FormWindowState.Normal)
                    {
                        formSettings.printPreviewLocation = preview.Location;
                        formSettings.printPreviewSize = preview.Size;
                    }
                }
            }
        }

        /// <summary>The preview: one page at a time, fitted to the window, with page buttons and Print.</summary>
        internal class PrintPreviewWindow : Form
        {
            private readonly List<Bitmap> pages;
            private readonly PictureBox pictureBox = new PictureBox();
            private readonly Label labelPage = new Label();
            private int iPage;

            public PrintPreviewWindow(PrintEngine engine, List<Bitmap> pages)
            {
                this.pages = pages;
                Name = "PrintPreviewWindow";
                Text = "Print Preview";
                ShowInTaskbar = false;
                ToolStrip toolStrip = new ToolStrip();
                toolStrip.Items.Add("Print", null, delegate { engine.ShowPrintDialog(); });
                toolStrip.Items.Add("<", null, delegate { ShowPage(iPage - 1); });
                toolStrip.Items.Add(">", null, delegate { ShowPage(iPage + 1); });
                toolStrip.Items.Add("Close", null, delegate { Close(); });
                pictureBox.Dock = DockStyle.Fill;
                pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                pictureBox.BackColor = SystemColors.AppWorkspace;
                labelPage.Dock = DockStyle.Bottom;
                Controls.Add(pictureBox);
                Controls.Add(labelPage);
                Controls.Add(toolStrip);
                ShowPage(0);
            }

            public int PageCount { get { return pages.Count; } }

            public int CurrentPage { get { return iPage; } }

            public void ShowPage(int iIndex)
            {
                if (iIndex < 0 || iIndex >= pages.Count) return;
                iPage = iIndex;
                pictureBox.Image = pages[iIndex];
                labelPage.Text = string.Format("{0} / {1}", iIndex + 1, pages.Count);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    foreach (Bitmap page in pages) page.Dispose();
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Settings

        /// <summary>Stores the page settings, header and footer that all reports share.</summary>
        public void StoreCommonSettings()
        {
            CommonSettings settings = new CommonSettings();
            settings.bLandscape = pageSettings.Landscape;
            settings.iMarginLeft = pageSettings.Margins.Left;
            settings.iMarginRight = pageSettings.Margins.Right;
            settings.iMarginTop = pageSettings.Margins.Top;
            settings.iMarginBottom = pageSettings.Margins.Bottom;
            settings.sHeader = HeaderConfiguration;
            settings.sFooter = FooterConfiguration;
            try
            {
                Serializer.Serialize(CommonSettingsPath, settings);
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(PE_Global.PrintEngineSwitch.TraceWarning, "Warning: unable to store the common print settings (" + e.Message + ")");
            }
        }

        private void ReadCommonSettings()
        {
            CommonSettings settings;
            try
            {
                settings = (CommonSettings)Serializer.Deserialize(CommonSettingsPath);
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(PE_Global.PrintEngineSwitch.TraceWarning, "Warning: no common print settings (" + e.Message + ")");
                return;
            }
            pageSettings.Landscape = settings.bLandscape;
            pageSettings.Margins = new Margins(settings.iMarginLeft, settings.iMarginRight, settings.iMarginTop, settings.iMarginBottom);
            HeaderConfiguration = settings.sHeader;
            FooterConfiguration = settings.sFooter;
        }

        #endregion
    }
}
