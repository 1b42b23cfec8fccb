/*
 * Shows one editable label control for each object in a device XML document that the object
 * manager reports as having a label, lays the labels out in a scrolling grid, and feeds the
 * selected label's properties to the property grid owned by the main form. Edits go to a cloned
 * working document, and Save decides whether that clone replaces the document passed in, which
 * callers read back through OriginalDocument. A change coming back from the grid is applied to the
 * label at the index captured when that label last raised its show-properties event. For printing,
 * OnBeginDraw must run first to build the list of labels to print and pick one of two layouts.
 * CalculateHeight and Draw are then called in pairs, and Draw advances the shared counters that
 * the next CalculateHeight reads.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.LanguageManagement;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XmlPropertyGrid;
using ElveRo.PG5.Printing;
using ElveRo.PG5.HelpManagement;

#endregion

namespace ElveRo.PG5.ModuleLabelEditor
{
	/// <summary>
	/// Summary description for LabelsViewForm.
	/// </summary>
	public class LabelsViewForm : System.Windows.Forms.Form,
								  ILanguage,
								  IPrintPrimitive
	{
		#region Members

        /// <summary>
        /// Owner of the shared property grid and of the print settings (offsets and scale factor)
        /// used by the drawing code.
        /// </summary>
        private LabelsEditorMainForm mainForm;

		private LanguageManager languageManager;
	    /// <summary>
	    /// Copy that all edits and label lookups act on. It is cloned from the constructor's
	    /// document so the caller's document stays untouched until Save is answered Yes.
	    /// </summary>
	    private XmlDocument       xWorkingDeviceDocument;
	    /// <summary>
	    /// The document as passed in, replaced by a fresh clone of the working copy each time Save
	    /// is answered Yes.
	    /// </summary>
	    private XmlDocument       xOriginalDeviceDocument;
		/// <summary>
		/// Set by the first property change coming from the grid, and cleared again only by Save
		/// answered Yes.
		/// </summary>
		private bool              bWorkingDocumentModified;
		/// <summary>
		/// Becomes true once Save has replaced the original document and is never reset to false in
		/// this class.
		/// </summary>
		private bool              bOriginalDocumentModified;
		/// <summary>
		/// Passed to the property grid so that the properties are shown read-only.
		/// </summary>
		private bool              bDeviceDataFileReadOnly;

		private LanverexObjectManager objectManager;

		private string            sDeviceDataFileName;
		/// <summary>
		/// Only used to add a trailing '*' to the caption at construction.
		/// </summary>
		private bool              bDeviceDataFileModified;

		/// <summary>
		/// State of the label whose properties were last shown. The grid change handler uses the
		/// name and the index to update that label and to merge the change into the working
		/// document.
		/// </summary>
		private XmlElement        currentFullPropertyNode;
		private string            sCurrentObjectName;
		private int               iCurrentSelectedLabelIndex;
        /// <summary>
        /// Last form size used for layout. It starts empty so the first paint or resize lays out
        /// the labels.
        /// </summary>
        private Size              currentSize;
        /// <summary>
        /// Labels per row from the last layout. Select uses it as the step for Up and Down.
        /// </summary>
        private int               iNumberOfLabelsPerLine;

        /// <summary>
        /// Number of label controls created. Each new label's Index is set from it, so it also
        /// matches the label's position in Controls.
        /// </summary>
        private int               iLabelsCount;

        /// <summary>
        /// Print state shared between CalculateHeight and Draw: the labels drawn so far, the
        /// 1-based start position on the first sheet, the index range of printLabelList drawn on
        /// the current page, and the 0-based sheet position of the next label.
        /// </summary>
        private int               iNumberOfLabelsPrinted;
        private int               iPrintStartPositionNumber;
        private int               iIndexOfFirstLabelToPrint;
        private int               iIndexOfLastLabelToPrint;
        private int               iPrintPosition;
        /// <summary>
        /// Labels in print order. In column mode it can hold the same empty label many times, or
        /// null entries.
        /// </summary>
        private List<Label>       printLabelList;

	    /// <summary>
	    /// Chosen by SetPrintType at the start of each print job.
	    /// </summary>
	    private bool              bPrintInColumnOf4Labels;

		private System.ComponentModel.IContainer components;

		#endregion

        #region Properties

        /// <summary>
        /// 1-based position on the first sheet where printing begins. It must be set before
        /// CalculateHeight runs for the first page.
        /// </summary>
        public int PrintStartPositionNumber
        {
            set { iPrintStartPositionNumber = value; }
        }

        public string DeviceDataFileName
        {
            get { return sDeviceDataFileName; }
        }

        public bool WorkingDocumentModified
        {
            get { return bWorkingDocumentModified; }
        }

        public bool OriginalDocumentModified
        {
            get { return bOriginalDocumentModified; }
        }

        /// <summary>
        /// Read by callers after Save to pick up the accepted changes.
        /// </summary>
        public XmlDocument OriginalDocument
        {
            get { return xOriginalDeviceDocument; }
        }
        #endregion

		#region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The grid belongs to the main form and outlives this view.
            this.mainForm.xmlPropertyGrid1.PropertyValueChanged -= new XmlPropertyGrid.XmlPropertyGrid.DelegatePropertyValueChanged(this.xmlPropertyGrid1_PropertyValueChanged);
            base.Dispose( disposing );
        }

        #region Methods - InitializeComponent()

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelsViewForm));
            // 
            // LabelsViewForm
            // 
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            ClientSize = new System.Drawing.Size(833, 402);
            ControlBox = false;
            Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "LabelsViewForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "LabelViewForm";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LabelsViewForm_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods - Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public LabelsViewForm(
			LabelsEditorMainForm mainForm,
		   	XmlDocument					xDocument, 
            LanverexObjectManager           objectManager,
			string						sDeviceFileName, 
			bool						bDeviceDateFileModified,
			bool						bDeviceDateFileReadOnly)
		{
			InitializeComponent();

			this.mainForm             = mainForm;

			sDeviceDataFileName      = sDeviceFileName;
			bDeviceDataFileModified  = bDeviceDateFileModified;
			bDeviceDataFileReadOnly  = bDeviceDateFileReadOnly;
            this.objectManager        = objectManager;
			
			xOriginalDeviceDocument  = xDocument;
			xWorkingDeviceDocument   = (XmlDocument) xDocument.Clone();
			
			bWorkingDocumentModified = false;
			bOriginalDocumentModified= false;

            // Subscribes to the grid owned by the main form. Dispose removes this handler again.
            this.mainForm.xmlPropertyGrid1.PropertyValueChanged += new XmlPropertyGrid.XmlPropertyGrid.DelegatePropertyValueChanged(this.xmlPropertyGrid1_PropertyValueChanged);

            printLabelList = new List<Label>();

			this.SuspendLayout();

            SetLanguage();

            #region Set Form Caption with device data file name

			this.Text = bDeviceDataFileModified ? sDeviceDataFileName + "*" : sDeviceDataFileName;

			#endregion

			#region Create Label controls

			// Label controls are created only when the device file enables label support;
			// otherwise the view stays empty.
			if (DeviceSupportsLabel())
			{
				CreateLabels();
			}
			else
			{
				iLabelsCount = 0;
			}

			#endregion

			this.ResumeLayout(false);
		}

        #endregion

		#region Methods - SetLanguage()
		
		/// <summary>
		/// Set current language translation 
		/// </summary>
		public void SetLanguage()
		{
			// Created lazily, so a second call only reapplies the translation.
			if (languageManager == null)
			{
				languageManager = new LanguageManager(this);
			}
			languageManager.SetControlLanguage(this);
		}

		#endregion

        #region Methods - DeviceSupportsLabel()

        /// <summary>
        /// Check current device data file 
        /// </summary>
        /// <returns>true : if labels are supported by device</returns>
        private bool DeviceSupportsLabel()
        {
            // Looks for the 'labelforiomodules' system property of the root object's own 'this'
            // slot.
            string sXPath = @"LanverexObjectData/Object/SlotList/Category[@name='this']/Slot[@name='this']/Object/PropertyList/Category[@name='system']/Item[@name='labelforiomodules']";

            XmlNode xLabelSupportNode = xWorkingDeviceDocument.SelectSingleNode(sXPath);
        
            if (xLabelSupportNode == null)
            {
                return false;
            }
            // Any value other than exactly "1", including one with surrounding whitespace, means
            // labels are not supported.
            return xLabelSupportNode.InnerText.Equals("1");
        }

        #endregion

        #region Methods - CreateLabels()

        /// <summary>
        /// Create Labels for each 
        /// </summary>
        public void CreateLabels()
		{
            string sXPath = "LanverexObjectData/Object";
			XmlNode xObjectNode = xWorkingDeviceDocument.SelectSingleNode(sXPath);

			if (xObjectNode == null)
			{
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning: object node not found in document.");
				return;
			}

            // Reset because the Index values, and later the selected-index lookups, assume
            // numbering from 0 in Controls order.
            iLabelsCount = 0;

            CreateLabelsLoop(xObjectNode);

            // The first created label becomes the initial selection. The cast assumes every
            // control on this form is a Label.
            if (iLabelsCount > 0)
			{
				((Label)this.Controls[0]).Selected = true;
			}
		}

        #endregion

        #region Methods - CreateLabelsLoop()

        /// <summary>
        /// Create Labels for the given object node
        /// </summary>
        private void CreateLabelsLoop(XmlNode xObjectNode)
        {
            if (objectManager == null)
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning, "Warning : object manager not set");
                return;
            }

            // Only the direct child objects inside slots are matched here, and deeper levels are
            // reached by the recursion below. This gives a depth-first order in which a parent's
            // label comes before its children's labels.
            string sXPath = "SlotList/Category/Slot/Object";
            XmlNodeList xObjectNodeList = xObjectNode.SelectNodes(sXPath);

            foreach (XmlNode xNode in xObjectNodeList)
            {
                string sObjectName = xNode.Attributes["name"].Value;
                // Objects without a name get neither a label nor a visit to their children.
                if (!string.IsNullOrEmpty(sObjectName))
                {
                    if (objectManager.HasLabel(sObjectName))
                    {
                        Label label = new Label();
                        label.ObjectName = sObjectName;
                        // May be null when the object node has no 'Label' child.
                        label.XmlLabel = GetLabelFromObject(xNode, sObjectName);
                        label.ObjectManager = objectManager;
                        label.ShowPropertyEvent += new Label.ShowLabelProperties(this.label_ShowPropertyEvent);
                        label.LabelSelectionEvent += new Label.LabelSelection(this.label_LabelSelectionEvent);
                        label.KeyDownEvent += new Label.LabelKeyDown(this.label_KeyDownEvent);
                        label.CreateLabelFromXML(false);
                        // Index equals the control's position in Controls because labels are only
                        // ever appended. The grid change handler relies on this.
                        label.Index = iLabelsCount;
                        this.Controls.Add(label);
                        iLabelsCount++;
                    }
                    // Whether to recurse depends on the object manager, not on whether the node
                    // actually contains slots.
                    if(objectManager.HasSlots(sObjectName))
                    {
                        CreateLabelsLoop(xNode);
                    }
                }
            }
        }
        #endregion
        
        #region Methods - OnPaint()

        /// <summary>
        /// Override OnPain() method
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Layout runs on paint as well as on resize, but in both cases only when the size
            // differs from the last one seen.
            if (currentSize.IsEmpty || currentSize != this.Size)
            {
                currentSize = this.Size;
                SetLabelsLocation();
            }

            base.OnPaint(e);
        }

        #endregion

        #region Methods - OnResize()

        /// <summary>
        /// Override OnResize() 
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (currentSize.IsEmpty || currentSize != this.Size)
            {
                currentSize = this.Size;
                SetLabelsLocation();
            }

            base.OnResize(e);
        }

        #endregion

        #region Methods - Save()

        /// <summary>
        /// Show 'Save' dialog box that defines labels save policy
        /// </summary>
        /// <returns>true : if document can be save, i.e. not modified</returns>
        public bool Save()
		{ 
			// .net xml document does not seems to support 'isModified' property ??? 
			// ==> use bWorkingDocumentModified boolean flag
		    if (!bWorkingDocumentModified)
			{
				// Nothing has been edited, so closing can go ahead without asking.
				return true;
			}
			
			// Yes copies the working document over the original. No keeps both documents as they
			// are and still allows closing. Cancel, or closing the box, returns false so the
			// caller can abort.
			DialogResult result = languageManager.Show(this, "@Save_LabelToDeviceConf", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			
			switch(result)
			{
				case DialogResult.Yes: 

					// The original takes a copy, so edits after this Save reach OriginalDocument
					// only with the next Save.
					xOriginalDeviceDocument  = (XmlDocument) xWorkingDeviceDocument.Clone();
					// Tells the owner that OriginalDocument now differs from the document it
					// passed in.
					bOriginalDocumentModified= true;
					bWorkingDocumentModified = false;
					return true;

				// The working document and its modified flag are left unchanged, so a later Save
				// asks again.
				case DialogResult.No : return true;

				default : return false;
			}
		}
		#endregion

        #region IPrintPrimitive Methodes

        #region Methods - CalculateHeight()

        /// <summary>
        /// Called once per page. The chosen layout decides how many labels fit and whether another
        /// page is needed, and the full element height is claimed each time.
        /// </summary>
        public float CalculateHeight(PrintEngine      engine,
                                     Graphics         graphics,
                                     RectangleF       elementBounds,
                                     out DrawWithinBounds elementDrawWithinBounds)
        {
            if (bPrintInColumnOf4Labels)
            {
                return CalculateHeightForColumnOf4Labels(elementBounds, out elementDrawWithinBounds);
            }

            return CalculateHeightStandard(elementBounds, out elementDrawWithinBounds);
        }

        #endregion

        #region Methods - OnBeginDraw()

        /// <summary>
        /// Runs before the first CalculateHeight of a print job and resets the shared print
        /// counters.
        /// </summary>
        public void OnBeginDraw()
        {
            // The layout is decided anew for each job, based on the first label.
            SetPrintType();

            if (bPrintInColumnOf4Labels)
            {
                OnBeginDrawColumnOf4Labels();
                return;
            }

            OnBeginDrawStandard();
        }

        #endregion

        #region Methods - Draw()

        public void Draw(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            if (bPrintInColumnOf4Labels)
            {
                DrawColumnOf4Labels(engine, fYPos, graphics, elementBounds);
                return;
            }

            DrawStandard(engine, fYPos, graphics, elementBounds);
        }

        #endregion

        #region Standard labels printing methods

        #region Methods - SetPrintType()

        private void SetPrintType()
        {
            // Only the first control is checked, so a view mixing label types prints all of them
            // with the first label's layout. With no controls, the flag keeps its previous value.
            foreach (Label label in Controls)
            {
                bPrintInColumnOf4Labels = label.TypeOfLabel == Label_Type.pcd2label;
                break;
            }
        }

        #endregion

        #region Methods - OnBeginDrawStandard()

        private void OnBeginDrawStandard()
        {
            // Labels with printing disabled are left out entirely, so the enabled ones close up
            // without gaps.
            iNumberOfLabelsPrinted = 0;
            printLabelList.Clear();

            foreach (Label label in Controls)
            {
                if (label.PrintEnabled)
                {
                    printLabelList.Add(label);
                }
            }
        }

        #endregion

        #region Methods - CalculateHeightStandard()

        private float CalculateHeightStandard(RectangleF      elementBounds,
                                              out DrawWithinBounds elementDrawWithinBounds)
        {
            // Zero labels drawn marks the first page, which is the only page that honours the
            // start position.
            if (iNumberOfLabelsPrinted == 0)
            {
                iIndexOfFirstLabelToPrint = 0;
                // The first sheet starts at the 1-based iPrintStartPositionNumber and ends at the
                // last position on the page. With start 3 and a page of N labels, everything fits
                // if Count <= N-2. Otherwise indices 0..N-3 are drawn at positions 2..N-1 and
                // a new page is requested.
                if (printLabelList.Count <= LE_Global.NumberOfLabelsPerPage - iPrintStartPositionNumber + 1)
                {
                    iIndexOfLastLabelToPrint = printLabelList.Count - 1;
                    iPrintPosition = iPrintStartPositionNumber - 1;
                    elementDrawWithinBounds = DrawWithinBounds.ByAppendNoSpace;
                    return elementBounds.Height;
                }
                
                iIndexOfLastLabelToPrint = LE_Global.NumberOfLabelsPerPage - iPrintStartPositionNumber;
                iPrintPosition = iPrintStartPositionNumber - 1;
                elementDrawWithinBounds = DrawWithinBounds.NeedsNewPageToAppend;
                return elementBounds.Height;
            }

            // Later pages start at position 0 and take up to NumberOfLabelsPerPage labels. If
            // no more remain, this is the last page.
            iIndexOfFirstLabelToPrint = iNumberOfLabelsPrinted;
            // Example with N labels per page, 2N+5 labels and start 1: the first page draws
            // 0..N-1. The second page sees N+5 remaining, more than N, so it draws N..2N-1 and
            // asks for another page. The third sees 5 remaining and draws 2N..2N+4 as the last
            // page.
            if (printLabelList.Count - iNumberOfLabelsPrinted <= LE_Global.NumberOfLabelsPerPage)
            {
                elementDrawWithinBounds = DrawWithinBounds.ByAppendNoSpace;
                iIndexOfLastLabelToPrint = printLabelList.Count - 1;
            }
            else
            {
                elementDrawWithinBounds = DrawWithinBounds.NeedsNewPageToAppend;
                iIndexOfLastLabelToPrint = iIndexOfFirstLabelToPrint + LE_Global.NumberOfLabelsPerPage - 1;
            }
            iPrintPosition = 0;
            return elementBounds.Height;
        }

        #endregion

        #region Methods - DrawStandard()

        private void DrawStandard(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            // Moves the origin to the element's corner so that label positions are measured from
            // the printable area.
            graphics.TranslateTransform(elementBounds.X, elementBounds.Y);
            // Scaled as a page scale would, after the move (libgdiplus ignores PageScale in display units).
            graphics.ScaleTransform(mainForm.Settings.PrintPageScaleFactor, mainForm.Settings.PrintPageScaleFactor, System.Drawing.Drawing2D.MatrixOrder.Append);

            // Each label is moved to its sheet position and unselected just for the draw. Its
            // screen origin and selection are then restored, so the view is unchanged after
            // printing.
            for (int i = iIndexOfFirstLabelToPrint; i <= iIndexOfLastLabelToPrint; i++)
            {
                Label label = printLabelList[i];
                Point originalLabelOrigin = label.LabelOrigine;
                label.LabelOrigine = GetLabelPrintPositionStandard(label, iPrintPosition);

                bool bIsSelected = label.Selected;
                if (bIsSelected)
                {
                    label.Selected = false;
                }

                label.Draw(graphics);

                label.LabelOrigine = originalLabelOrigin;
                if (bIsSelected)
                {
                    label.Selected = true;
                }

                // These counters carry over to the next CalculateHeight call, which is why Draw
                // must run for each page before the next height is requested.
                iNumberOfLabelsPrinted++;
                iPrintPosition++;
            }
        }

        #endregion

        #region Methods - GetLabelPrintPositionStandard()

        private Point GetLabelPrintPositionStandard(Label label, int iPositionNumber)
        {
            // Sheets hold 7 labels per row. Example: position 9 gives row 1 and column 2, so X is
            // XPrintOffset plus two label widths and Y is YPrintOffset plus one label height.
            int iRowNumber = iPositionNumber/7;
            int iColumnNumber = iPositionNumber - (iRowNumber * 7);

            int iLabelOriginX = mainForm.Settings.XPrintOffset + (iColumnNumber * label.Size.Width);
            int iLabelOriginY = mainForm.Settings.YPrintOffset + (iRowNumber * label.Size.Height);

            return new Point(iLabelOriginX, iLabelOriginY);
        }

        #endregion

        #endregion

        #region Pcd2 labels printing methods (column of 4 labels)

        #region Methods - OnBeginDrawColumnOf4Labels()

        /// <summary>
        /// Builds a list indexed by slot number so that each label prints in the place of its slot.
        /// </summary>
        private void OnBeginDrawColumnOf4Labels()
        {
            iNumberOfLabelsPrinted = 0;
            iPrintPosition = 0;
            // One shared empty label fills every gap. It is null if the embedded template cannot
            // be loaded; Draw then skips those entries but still advances the position.
            Label emptyLabel = GetEmptyLabel();

            printLabelList.Clear();

            int iNextSlotNumber = 0;
            // Assumes the controls come in ascending slot order. Example: labels in slots 1 and 3,
            // with slot 3 disabled, give [empty, label1, empty, empty] followed by four more
            // empties.
            foreach (Label label in Controls)
            {
                for (; iNextSlotNumber < label.SlotNumber; iNextSlotNumber++)
                {
                    printLabelList.Add(emptyLabel);
                }
                
                if (label.PrintEnabled)
                {
                    printLabelList.Add(label);
                }
                else
                {
                    printLabelList.Add(emptyLabel);
                }
                
                iNextSlotNumber++;
            }

            // Pads the list to 8 entries, two columns of 4. If there are more than 8 slots the
            // list is longer, and CalculateHeight cuts off the extra entries.
            for (int i = iNextSlotNumber; i < 8; i++)
            {
                printLabelList.Add(emptyLabel);
            }

        }
        #endregion

        #region Method - CalculateHeightForColumnOf4Labels()

        private float CalculateHeightForColumnOf4Labels(RectangleF elementBounds,
                                                        out DrawWithinBounds elementDrawWithinBounds)
        {
            // Only the first 8 entries at most are printed, and this layout never requests another
            // page.
            if (printLabelList.Count <= 8)
            {
                iIndexOfLastLabelToPrint = printLabelList.Count - 1;
            }
            else
            {
                iIndexOfLastLabelToPrint = 7;
            }

            elementDrawWithinBounds = DrawWithinBounds.ByAppendNoSpace;

            return elementBounds.Height;
        }
        #endregion

        #region Methods - DrawColumnOf4Labels()

        private void DrawColumnOf4Labels(PrintEngine engine, float fYPos, Graphics graphics, RectangleF elementBounds)
        {
            graphics.TranslateTransform(elementBounds.X, elementBounds.Y);
            // Scaled as a page scale would, after the move (libgdiplus ignores PageScale in display units).
            graphics.ScaleTransform(mainForm.Settings.PrintPageScaleFactor, mainForm.Settings.PrintPageScaleFactor, System.Drawing.Drawing2D.MatrixOrder.Append);

            for (int i = iIndexOfFirstLabelToPrint; i <= iIndexOfLastLabelToPrint; i++)
            {
                Label label = printLabelList[i];
                if (label != null)
                {
                    bool bDrawInverted;
                    Point originalLabelOrigin = label.LabelOrigine;
                    label.LabelOrigine = GetLabelPrintPositionForColumnOf4Labels(label, iPrintPosition, out bDrawInverted);

                    bool bIsSelected = label.Selected;
                    if (bIsSelected)
                    {
                        label.Selected = false;
                    }
                    // The inversion is cleared after the draw so the screen view is not affected.
                    label.DrawInverted = bDrawInverted;
                    label.Draw(graphics);
                    label.DrawInverted = false;

                    label.LabelOrigine = originalLabelOrigin;
                    if (bIsSelected)
                    {
                        label.Selected = true;
                    }

                }
                iNumberOfLabelsPrinted++;
                iPrintPosition++;
            }
        }

        #endregion

        #region Methods - GetLabelPrintPositionForColumnOf4Labels()

        private Point GetLabelPrintPositionForColumnOf4Labels(Label label, int iPositionNumber, out bool bDrawInverted)
        {
            // Each group of 4 positions forms one vertical column on paper: the group number sets
            // X and the place within the group sets Y. Odd groups run bottom to top and are drawn
            // inverted. Example: position 5 is group 1, place 3-(5-4)=2, inverted, at X =
            // XPrintOffset + one label width and Y = YPrintOffset + two label heights.
            int iRowNumber = iPositionNumber/4;
            int iColumnNumber;

            if (iRowNumber%2 == 0)
            {
                iColumnNumber = iPositionNumber - (iRowNumber*4);
                bDrawInverted = false;
            }
            else
            {
                iColumnNumber = 3 - (iPositionNumber - (iRowNumber * 4));
                bDrawInverted = true;
            }

            int iLabelOriginX = mainForm.Settings.XPrintOffset + (iRowNumber * label.Size.Width);
            int iLabelOriginY = mainForm.Settings.YPrintOffset + (iColumnNumber * label.Size.Height);

            return new Point(iLabelOriginX, iLabelOriginY);
        }
        #endregion

        #region Methods - GetEmptyLabel()

        private Label GetEmptyLabel()
        {
            Stream stream;
            // Loads the empty-label template embedded in the executing assembly. Any failure while
            // getting or loading it returns null.
            Assembly asm = Assembly.GetExecutingAssembly();
            try
            {
                stream  = asm.GetManifestResourceStream(@"ElveRo.PG5.DeviceConfigurator.PCD2Label.xml");
            }
            catch
            {
                return null;
            }

            XmlDocument xDocument = new XmlDocument();

            try
            {
                xDocument.Load(stream);
            }
            catch
            {
                return null;
            }

            Label emptyLabel = new Label();
            emptyLabel.ObjectName = string.Empty;
            // Expects a root 'Label' element in the template.
            emptyLabel.XmlLabel = (XmlElement)xDocument.SelectSingleNode("Label");
            emptyLabel.CreateLabelFromXML(false);

            return emptyLabel;

        }
        #endregion

        #endregion

        #endregion

        #region Methods : Select()

        /// <summary>
        /// Directions for moving the selection. Up and Down step by a whole row of the current
        /// layout.
        /// </summary>
        internal enum SelectionType
        {
            Next,
            Previous,
            Up,
            Down
        }
        /// <summary>
        /// Change selected label 
        /// </summary>
        internal void Select(SelectionType selectionType)
		{
            // Acts on the first selected label found. If none is selected, nothing happens.
            foreach (Label label in Controls)
			{
                if (label.Selected)
				{
                    int iCurrentControlIndex = Controls.IndexOf(label);
                    // Example: with 8 labels per line and label 10 selected, Down selects 18 and
                    // Up selects 2. A move past either end of Controls is ignored and the
                    // selection stays where it is.
                    int iNewSelectedIndex = -1;
                    switch (selectionType)
                    {
                        case SelectionType.Next:
                            iNewSelectedIndex = iCurrentControlIndex + 1;
                            break;
                    
                        case SelectionType.Previous:
                            iNewSelectedIndex = iCurrentControlIndex - 1;
                            break;
                    
                        case SelectionType.Down:
                            iNewSelectedIndex = iCurrentControlIndex + iNumberOfLabelsPerLine;
                            break;
                    
                        case SelectionType.Up:
                            iNewSelectedIndex = iCurrentControlIndex - iNumberOfLabelsPerLine;
                            break;
                    }

                    if (iNewSelectedIndex < 0 || iNewSelectedIndex >= Controls.Count)
                    {
                        return;
                    }

                    label.Selected = false;

                    ((Label)Controls[iNewSelectedIndex]).Selected = true;
                    // The form scrolls automatically, so the new selection is brought into view.
                    ScrollControlIntoView(Controls[iNewSelectedIndex]);
                    return;

                }
			}

		}

		#endregion

		#region Device Specific methods
		#region Methods - GetLabelFromObject()

		/// <summary>
		/// Get xml label definition for the given object. 
        /// This method is device specific because the xml label definition is not at 
        /// the same place in all 'object definition' nodes
		/// </summary>
		private XmlElement GetLabelFromObject(XmlNode xObjectNode, string sObjectName)
		{
			// Takes the direct 'Label' child of the object node. A missing child yields null.
			string sXPath = "Label";

			try
			{
				return (XmlElement)xObjectNode.SelectSingleNode(sXPath);
			}
			catch
			{
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, 
                                    string.Format("Info : label not found for '{0}' object.", sObjectName));
				return null;
			}
		}
		#endregion
        #endregion

		#region Methods : SetLabelsLocation()

        private void SetLabelsLocation()
        {
            int iRow = 0;
            int iColumn = 0;            

            foreach (Label label in Controls)
            {
                if (iRow == 0 && iColumn == 0)
                {
                    // The row length comes from the first label's width, leaving a 30-pixel
                    // margin. Example: a width of 830 with 100-pixel labels gives (830-30)/100 = 8
                    // per line. The count is never below 1.
                    int iLabelsPerLine = (currentSize.Width - 30) / label.Size.Width;
                    if (iLabelsPerLine < 1)
                    {
                        iLabelsPerLine = 1;
                    }
                    // If the row length is unchanged, the labels are not moved, so only size
                    // changes that alter the count cause a relayout.
                    if (iNumberOfLabelsPerLine == iLabelsPerLine)
                    {
                        return;
                    }
                    iNumberOfLabelsPerLine = iLabelsPerLine;
                }

                // Labels fill the rows in Controls order, which matches the index steps used by
                // Select.
                label.Location = new Point(iColumn * label.Size.Width, iRow * label.Size.Height);
                iColumn++;
                if (iColumn >= iNumberOfLabelsPerLine)
                {
                    iColumn = 0;
                    iRow++;
                }
            }
        }
		#endregion

		#region Methods - Event Handlers

		#region Methods : label_ShowPropertyEvent()

		private void label_ShowPropertyEvent(Object sender, LabelPropertyEventArgs e)
		{
			// Remembers which label is being edited, then shows its properties in the shared grid.
			// The grid is titled with the object's description, or with its name if the lookup
			// throws.
			currentFullPropertyNode  = e.LabelProperties; 
			sCurrentObjectName       = e.ObjectName;
			iCurrentSelectedLabelIndex = e.LabelIndex;

            string sObjectDesc;

            try
            {
                sObjectDesc = objectManager.GetObjectData(sCurrentObjectName).Desc;
            }
            catch
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                    string.Format("Warning : cannot find the object description for '{0}'", sCurrentObjectName));
                sObjectDesc = sCurrentObjectName;
            }

            // A read-only device file makes the grid read-only.
            mainForm.xmlPropertyGrid1.SetProperties(sObjectDesc, string.Empty, currentFullPropertyNode, 
													null, string.Empty, bDeviceDataFileReadOnly);
		}

		#endregion

		#region Methods : propertyGrid_PropertyValueChanged

		private void xmlPropertyGrid1_PropertyValueChanged(object sender, XmlPropertyChangedEventArgs e)
		{
			// Applies a grid edit to the label shown last. The index saved by
			// label_ShowPropertyEvent is used as its position in Controls.
			currentFullPropertyNode = e.Properties;

			// update the label for the object. Do not forget to merge topology properties
			((Label) Controls[iCurrentSelectedLabelIndex]).UpdateLabel(objectManager.SplitPropertiesAndData(
                                                            xWorkingDeviceDocument,
                                                            sCurrentObjectName,
                                                            currentFullPropertyNode));
			
			// at lest one properties of object has changed
			if(!bWorkingDocumentModified)
			{
				bWorkingDocumentModified = true;
			}

            // The caption gains a single '*', however many edits follow.
            if (!this.Text.EndsWith("*"))
            {
                this.Text += "*";
            }
		}

		#endregion

        #region Methods : label_LabelSelectionEvent()

        private void label_LabelSelectionEvent(Object sender)
        {
            // Keeps a single selection: every other selected label is cleared, and the sender
            // itself is left as it is.
            if(!(sender is Label))
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                        "Warning : sender is not a Label object.");
                return;
            }

            foreach (Label label in Controls)
            {
                if (label.Selected && (Label)sender != label)
                {
                    label.Selected = false;
                }
            }
        }
        #endregion

        #region Methods : label_KeyDownEvent()

        /// <summary>
		/// Key presse management : 
		///		- right arrow : select next label 
		///		- left arrow  : select previous label
		///		- up arrow    : select previous row
		///		- down arrow  : select next row
		///		- tab         : set focus and select properties grid
		/// </summary>
		private void label_KeyDownEvent(Object sender, KeyEventArgs e)
		{
            // Arrow keys move the selection through the grid layout, and Tab hands keyboard focus
            // to the shared property grid.
            switch (e.KeyCode)
            {
                case Keys.Down:
                    Select(SelectionType.Down);
                    break;

                case Keys.Up:
                    Select(SelectionType.Up);
                    break;
            }

            switch (e.KeyCode)
			{
                case Keys.Right: 
                    Select(SelectionType.Next);
                    return;
					
                case Keys.Left:
                    Select(SelectionType.Previous);
                    return;
							
				case Keys.Tab:
					mainForm.xmlPropertyGrid1.Select();
					mainForm.xmlPropertyGrid1.Focus();
					break;
			}
		}

		#endregion

		#region Methods - LabelsViewForm_HelpRequested

		private void LabelsViewForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			HelpManager.ShowTopic(this, "TPC_LabelEditor_General");
		    // Marking the event handled stops it from bubbling up to parent controls.
		    hlpevent.Handled = true;
		}
		#endregion
		
		#endregion
		#endregion

	}
}
