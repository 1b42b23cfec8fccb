/*
 * A Windows Forms control that shows one module label built from an XML label element.
 * CreateLabelFromXML reads the common label properties, sizes the control, sets up the position
 * manager and creates a drawable element for each property category. Painting draws those elements
 * in list order. Clicking selects the label, which marks its borders, merges its properties
 * through the object manager and raises the property and selection events. XmlLabel must be set
 * before CreateLabelFromXML, and ObjectManager and ObjectName before properties can be shown.
 * Members that read commonProperties or positionAndSizeManager need a prior CreateLabelFromXML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XmlPropertyGrid;
using System.Diagnostics;

namespace ElveRo.PG5.ModuleLabelEditor
{
    public class Label : UserControl
    {
        public delegate void ShowLabelProperties(Object sender, LabelPropertyEventArgs e);
        public delegate void LabelSelection(Object sender);
        public delegate void LabelKeyDown(object sender, KeyEventArgs e);

        public event ShowLabelProperties ShowPropertyEvent;
        public event LabelSelection LabelSelectionEvent;
        public event LabelKeyDown KeyDownEvent;

        /// <summary>
        /// Shared with every element of the label; it is replaced on each rebuild, so elements from
        /// an older build keep the old manager.
        /// </summary>
        private PositionAndSizeManager positionAndSizeManager;

        private string sObjectName;
        private XmlNode xLabel;
        private LanverexObjectManager objectManager;
        private CommonLabelProperties commonProperties;
        private List<LabelElement> labelElementList;
		private int iSlotNumber;
        private bool bSelected;
        private bool bDrawInverted;
        private int iIndex;

        private System.ComponentModel.IContainer components = null;

        public Label()
        {
            InitializeComponent();
            labelElementList = new List<LabelElement>();
        }


 
        //Create a label from a XmlLabel element
        //--------------------------------------
        public void CreateLabelFromXML(Boolean bBorderOnly)
        {
            // The list is cleared before the null check, so a call without an XML element leaves
            // an empty label that draws nothing.
            labelElementList.Clear();

            if (xLabel == null)
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                                  "Warning : Xml label element not set.");
                return;
            }

			// Create common properties
			// --------------------------
			commonProperties = new CommonLabelProperties((XmlElement)xLabel);

			// Set specific properties
			// -------------------------
			iSlotNumber = GetLabelSlotNumber();

            // The control is the label size plus the full spacing, and the label is placed at half
            // the spacing. For example, a label of 80 by 200 with spacing 10 by 20 gives a 90 by
            // 220 control with the label drawn from (5,10).
            this.Size = new Size(commonProperties.LabelSize.Width + commonProperties.XYSpace.Width,
                                 commonProperties.LabelSize.Height + commonProperties.XYSpace.Height);

            //Create sub element in function of label type
            //--------------------------------------------
            if (commonProperties.LabelType == Label_Type.pcd3label)
            {
                // PCD3 labels have no title width; every other label type passes TitleWidth and is
                // built with the PCD2 element classes.
                this.positionAndSizeManager = new PositionAndSizeManager(commonProperties.XYSpace.Width / 2,
                                                                         commonProperties.XYSpace.Height / 2,
                                                                         commonProperties.LabelSize.Width,
                                                                         commonProperties.LabelSize.Height);
                CreatePCD3Label(bBorderOnly);
            }
            else
            {
                this.positionAndSizeManager = new PositionAndSizeManager(commonProperties.XYSpace.Width / 2,
                                                                         commonProperties.XYSpace.Height / 2,
                                                                         commonProperties.LabelSize.Width,
                                                                         commonProperties.LabelSize.Height,
                                                                         commonProperties.TitleWidth);
                CreatePCD2Label(bBorderOnly);
            }
        }

        private void CreatePCD3Label(Boolean bBorderOnly)
        {
            // The common category holds the label-wide settings already read into
            // commonProperties, so it is left out of the elements.
            string sXpath = "PropertyList/Category[@name!='common']";
            XmlNodeList xLabelSubElements = xLabel.SelectNodes(sXpath);

            foreach (XmlNode xLabelSubElement in xLabelSubElements)
            {
                string sSubElementName = xLabelSubElement.Attributes["name"].Value;
                
                if(sSubElementName.StartsWith("border"))
                {
                    Border border = new Border(positionAndSizeManager, (XmlElement)xLabelSubElement, commonProperties);
					// Each new border copies the current selection, so a rebuilt label that is
					// selected keeps its dotted frame.
					border.Selected = this.Selected;
                    labelElementList.Add(border);
                }
                else if (!bBorderOnly)
                {
                    if (sSubElementName.StartsWith("hline"))
                    {
                        HLine hline = new HLine(positionAndSizeManager, (XmlElement)xLabelSubElement, commonProperties);
                        labelElementList.Add(hline);
                    }
                    else if (sSubElementName.StartsWith("htext"))
                    {
                        HText htext = new HText(positionAndSizeManager, (XmlElement)xLabelSubElement, commonProperties);
                        labelElementList.Add(htext);
                    }
                    else
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                                          String.Format("Warning : label element not valid ('{0}').", sSubElementName));
                    }
                }
            }
        }

        private void CreatePCD2Label(Boolean bBorderOnly)
        {
            string sXpath = "PropertyList/Category[@name!='common']";
			XmlNodeList xLabelSubElements = xLabel.SelectNodes(sXpath);  

            foreach (XmlNode xLabelSubElement in xLabelSubElements)
            {
                string sSubElementName = xLabelSubElement.Attributes["name"].Value;

                if (sSubElementName.StartsWith("border"))
                {
                    Border border = new Border(positionAndSizeManager, (XmlElement)xLabelSubElement, commonProperties);
					border.Selected = this.Selected;
					labelElementList.Add(border);
                }
                else if (!bBorderOnly)
                {
                    if (sSubElementName.StartsWith("vline"))
                    {
                        // PCD2 labels use the VT element classes and add vertical lines and texts,
                        // which the PCD3 builder does not create.
                        VTVLine Vline = new VTVLine(positionAndSizeManager, (XmlElement)xLabelSubElement,commonProperties);
                        labelElementList.Add(Vline);
                    }
                    else if (sSubElementName.StartsWith("hline"))
                    {
                        VTHLine hline = new VTHLine(positionAndSizeManager, (XmlElement)xLabelSubElement,commonProperties);
                        labelElementList.Add(hline);
                    }
                    else if (sSubElementName.StartsWith("vtext"))
                    {
                        VTVText vtext = new VTVText(positionAndSizeManager, (XmlElement)xLabelSubElement, commonProperties);
                        labelElementList.Add(vtext);
                    }
                    else if (sSubElementName.StartsWith("htext"))
                    {
                        VTHText htext = new VTHText(positionAndSizeManager, (XmlElement)xLabelSubElement, commonProperties);
                        labelElementList.Add(htext);
                    }
                    else
                    {
                        Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                                          String.Format("Warning : label element not valid ('{0}').", sSubElementName));
                    }
                }
            }
        }

        //Change the label definition with the new property
        //-----------------------------------------------
        public void UpdateLabel(XmlNode xNewPropertyNode)
        {
			if (xLabel == null)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
								  "Warning : Xml label element not set.");
				return;
			}

            try
            {
                XmlNode xPropertyListNode = xLabel.SelectSingleNode("PropertyList");
                // If the replace or the rebuild throws, the exception is only traced. A failed
                // replace leaves the old elements in place, and Invalidate still runs.
                xLabel.ReplaceChild(xNewPropertyNode, xPropertyListNode);

                CreateLabelFromXML(false);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
                                  String.Format("Warning : Cannot update label ('{0}').", ex));
            }

            this.Invalidate();
        }

		/// <summary>
		/// Returns 0 when the slot text item is missing or when what follows its first five
		/// characters is not an integer. For example, a seven-character text ending in "12" gives
		/// 12, and a text of exactly five characters gives an empty string, which fails to parse.
		/// </summary>
		private int GetLabelSlotNumber()
		{
			// Find in the Xml the node that contain the slot number
			string sXPath = "PropertyList/Category[@name='vtextslot']/Item[@name='textvtextslot']";
			XmlNode node = xLabel.SelectSingleNode(sXPath);
			if(node == null)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
								  "Warning : Slot number text not found.");
				return 0;
			}

			// Extract the number
			string sSlotNumberText = node.InnerText;
			int iSlotNumber = 0;
			if (sSlotNumberText.Length < 5 || !Int32.TryParse(sSlotNumberText.Substring(5), out iSlotNumber))
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceWarning,
								  String.Format("Warning : Slot number not found in slot number text '{0}'.", sSlotNumberText));
				return 0;
			}
			
			return iSlotNumber;
		}

        //Paint the label by asking elements to be drawn
        //-----------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
			// Elements are drawn before base.OnPaint, so handlers of the Paint event draw on top
			// of them.
			Draw(e.Graphics);
            
            base.OnPaint(e);
        }


		/// <summary>
		/// Elements are drawn in XML order, so later categories paint over earlier ones.
		/// </summary>
		public void Draw(Graphics graphics)
		{
			foreach (LabelElement element in labelElementList)
			{
				element.Draw(graphics);
			}
		}

        //Xml label element
        //---------------
        public XmlElement XmlLabel
        {
            get { return (XmlElement)xLabel; }
            set { xLabel = value; }
        }

        //Reference to the object manager that can be used to call the Module property functions
        //--------------------------------------------------------------------------------------
        public LanverexObjectManager ObjectManager
        {
            set { objectManager = value; }
        }

        //Reference to the object name (Module, Station, Devcie, ...) to be used in
        //the object manger calls.
        //-------------------------------------------------------------------------
        public string ObjectName
        {
            set { sObjectName = value; }
        }

        //Type of the label (PCD3 width Title, PCD3, PCD3E)
        //------------------------------------------------
        public Label_Type TypeOfLabel
        {
			// Reads commonProperties, which is null until CreateLabelFromXML has run with an XML
			// element set.
			get { return commonProperties.LabelType; }
        }

        //Label origine
        //--------------
        public Point LabelOrigine
        {
            // Moving the origin changes where every element draws, because all elements share this
            // manager.
            get { return positionAndSizeManager.Origine; }
            set { positionAndSizeManager.Origine = value; }
        }

        //Space between labels
        //---------------------
        public int XSpace
        {
            get { return commonProperties.XYSpace.Width; }
        }
        public int YSpace
        {
            get { return commonProperties.XYSpace.Height; }
        }

		// Is selected
		public bool Selected
		{
			get { return bSelected; }
			set
			{
				// The work runs only on a real change, so selecting an already selected label does
				// not show properties again or raise the event again.
				if (bSelected != value)
				{
					bSelected = value;
					SetSelection();
				}
			}
		}

		// Label index
		public int Index
		{
			set { iIndex = value; }
		}

		// Access to the print property
		public bool PrintEnabled
		{
			get { return commonProperties.PrintEnabled; }
		}

		// Access to the slot number
		public int SlotNumber
		{
			get { return iSlotNumber; }
		}

        // Access the the draw inverted flag
        public bool DrawInverted
        {
            get { return bDrawInverted; }
            set 
            { 
                // Only elements that exist now are updated; CreateLabelFromXML does not apply the
                // flag to the elements it creates.
                bDrawInverted = value;
                foreach (LabelElement element in labelElementList)
                {
                    element.DrawInverted = bDrawInverted;
                }
            }
        }


        /// <summary>
        /// Does the same as the LabelOrigine setter.
        /// </summary>
        public void SetPosition(Point position)
        {
            positionAndSizeManager.Origine = position;
        }


		//Launch the property dialog
        //-------------------------
        private void ShowProperties()
        {
			if (xLabel == null)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : cannot show properties (Label element not set).");
				return;
			}

			if (objectManager == null)
			{
				Trace.WriteLineIf(LE_Global.LabelEditorTraceSwitch.TraceInfo, "Info : cannot show properties (object manager not set).");
				return;
			}
			
			XmlNode xPropertyList = xLabel.SelectSingleNode("PropertyList");
            // Merges the label's own PropertyList with the object's data by object name. Without
            // an ObjectName set, the name passed is null.
            XmlElement xMergedPropertyList = (XmlElement)objectManager.MergePropertiesAndData(sObjectName, xPropertyList, false);

            if (ShowPropertyEvent != null)
            {
                // iIndex is 0 unless Index was set, so the label's place among other labels
                // depends on the caller having set it.
                ShowPropertyEvent(this, new LabelPropertyEventArgs(sObjectName, iIndex, xMergedPropertyList));
            }
        }

		// Mouse click on label
		// --------------------
		private void Label_MouseClick(object sender, MouseEventArgs e)
		{
			// Inform label panel/manager that the focus is on this label
			Selected = true;
		}

        //Propagate the selection to the different sub elements
        //-----------------------------------------------------
		private void SetSelection()
		{
			// Set/remove the selection indicator on every border, as creation sets it on each.
			foreach (LabelElement element in labelElementList)
			{
				// Only borders have a selection state; other elements are left alone.
				if (element is Border)
				{
					((Border)element).Selected = bSelected;
				}
			}

			if (bSelected)
			{
				// Show property
				ShowProperties();

				// Inform user that the selection has changed
				if (LabelSelectionEvent != null)
				{
					LabelSelectionEvent(this);
				}
			}

            // Invalidate runs on deselection too, so the dotted frame is removed at the next
            // repaint.
            Invalidate(); //Force repaint within next message loop
        }

        protected override Boolean IsInputKey(Keys keyData)
        {
            // We want to capture all arrow keys and the tab key
            //--------------------------------
            bool bInputKey = base.IsInputKey(keyData);

            // keyData includes modifier keys, so combinations such as Shift+Tab do not match these
            // cases and are left to the base decision.
            switch (keyData)
            {
                case Keys.Right:
                case Keys.Tab:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                    // Treating arrows and Tab as input keys stops Windows Forms from using them
                    // for focus moves, so they reach KeyDown.
                    return true;
            }

            return bInputKey;
        }

        private void Label_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDownEvent != null)          
            {
                // The key is marked handled only when someone listens; otherwise normal key
                // handling goes on.
                e.Handled = true;
                KeyDownEvent(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the click and key handlers. The design size set here is replaced by
        /// CreateLabelFromXML.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Label
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Label";
            this.Size = new System.Drawing.Size(94, 237);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Label_MouseClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Label_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
