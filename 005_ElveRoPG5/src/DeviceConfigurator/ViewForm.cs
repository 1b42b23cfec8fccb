using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;

namespace ElveRo.PG5.DeviceConfigurator
{
	/// <summary>
	/// Description résumée de ViewForm.
	/// </summary>
	public class ViewForm : System.Windows.Forms.Form, ElveRo.PG5.LanguageManagement.ILanguage
	{
		#region " Variables "

		private const AnchorStyles anchorStyle = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		protected const int topOffset = 10;
		protected const int gapSize = 15;
		protected const int leftMargin = 8;
		protected const int rightMargin = 22;
		/// <summary>
		/// Name of the device's own category list; nothing may be dropped, pasted or deleted there.
		/// </summary>
		private const string thisDevice = "this";
		/// <summary>
		/// Gives 'this.this', the name of the row for the device itself.
		/// </summary>
		private const string deviceSlotName = thisDevice + "." + thisDevice;
		private const string sHELPTOPIC = "TPC_ViewForm";

		private static System.Diagnostics.TraceSwitch ViewFormTraceSwitch = new System.Diagnostics.TraceSwitch("ViewFormTraceSwitch", "ViewFormTraceSwitch");

		#region " Class ViewData "
		/// <summary>
		/// Used to help in property grid loading.
		/// </summary>
		protected class ViewData
		{
			/// <summary>
			/// On a list view's Tag it describes the slot category; on a row's Tag it describes the
			/// slot. Node is that category's or slot's XML node.
			/// </summary>
			public ViewData(ElveRo.PG5.XmlTemplateManager.LanverexObjectData data, System.Xml.XmlNode node) {Data = data; Node = node;}
			public ElveRo.PG5.XmlTemplateManager.LanverexObjectData Data;
			public System.Xml.XmlNode Node;
		}
		#endregion

		#region " Class SlotClipboardObject "
		/// <summary>
		/// Used the clipboard and for drag and drop operations.
		/// </summary>
		[Serializable]
		public class SlotClipboardObject
		{
			/// <summary>
			/// Holds a slot's content as XML texts plus the source row, so the same object can be
			/// rebuilt in another slot.
			/// </summary>
			public SlotClipboardObject() {}
			public System.Windows.Forms.ListViewItem SlotLvi;
			public string ObjectName;
			public string DataPropNodeText;
			public string DataSlotNodeText;
			public string DataLabelNodeText;
		}
		#endregion

		// For the tooltip help
		protected const int COLUMNPADDING = 10;

		// Layout
		protected DevDocument document;
		private System.Drawing.Font titleFont;
		private System.Drawing.Font listViewFont;
		protected int titleHeight;
		protected int nextY;

		// management
		private ElveRo.PG5.XmlTemplateManager.LanverexObjectManager	objectManager;
		private ElveRo.PG5.LanguageManagement.LanguageManager languageManager;

		// Drag&Drop
		protected bool inDrag;
		private enum DragDropState {CopyFromSelector, CopyFromListView, MoveFromLisView};
		private DragDropState dragDropState;
		private bool bAlreadyDeleted;

		#region " Undo / redo "
		/// <summary>
		/// Depth limit shared by the undo and redo lists.
		/// </summary>
		protected const int MAXUNDOLEVEL = 10;
		protected System.Collections.ArrayList undoArray = new System.Collections.ArrayList(MAXUNDOLEVEL);
		protected System.Collections.ArrayList redoArray = new System.Collections.ArrayList(MAXUNDOLEVEL);
		protected enum UndoRedoActions
		{
			Cut = 1,
			Copy = 2,
			Paste = 3,
			Delete = 4,
			Insert = 5,
			Move = 6,
			ChangeDeviceType = 7,
			Upload = 8,
			LabelEdition = 9
		};
		/// <summary>
		/// One recorded user action. Slot actions use SlotLvi (DestSlotLvi as well for a move) and
		/// the XML texts needed to refill the slot. Device changes use DeviceDocument instead.
		/// bIsModified is the document's modified flag from before the action.
		/// </summary>
		protected class UndoRedoData
		{
			public ViewForm.UndoRedoActions Action;
			public System.Windows.Forms.ListViewItem SlotLvi;
			public System.Windows.Forms.ListViewItem DestSlotLvi;
			public string sObjectName;
			public string sDataPropNodeText;
			public string sDataSlotNodeText;
			public string sDataLabelNodeText;
			public DevDocument DeviceDocument;
			public bool bIsModified;

			public UndoRedoData(ViewForm.UndoRedoActions action, 
								System.Windows.Forms.ListViewItem slotLvi, 
								System.Windows.Forms.ListViewItem destSlotLvi,
								string sObjectName,
								string sDataPropNodeText,
								string sDataSlotNodeText,
								string sDataLabelNodeText,
								DevDocument deviceDocument,
								bool bIsModified)
			{
				this.Action = action;
				this.SlotLvi = slotLvi;
				this.DestSlotLvi = destSlotLvi;
				this.sObjectName = sObjectName;
				this.sDataPropNodeText = sDataPropNodeText;
				this.sDataSlotNodeText = sDataSlotNodeText;
				this.sDataLabelNodeText = sDataLabelNodeText;
				this.DeviceDocument = deviceDocument;
				this.bIsModified = bIsModified;
			}
		}
		#endregion

		#region " properties "
		// The following members need to be handled very carefully (make them disappear) 
		protected ViewData curSlotData;
		/// <summary>
		/// Set and cleared together with curSlotData and curFullPropNode in showProperties.
		/// </summary>
		protected ElveRo.PG5.XmlTemplateManager.LanverexObjectData curObjectData;
		protected System.Xml.XmlNode curFullPropNode;
		public bool PropertiesModified;

		/// <summary>
		/// hasNewProperties and newSlotData carry a pending selection to timer1_Tick.
		/// </summary>
		protected bool hasNewProperties;
		protected ViewData newSlotData;
		#endregion
		#endregion

		#region " Private members"
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuChangeDeviceType;
		private System.Windows.Forms.MenuItem menuSeparator1;
		private System.Windows.Forms.MenuItem menuCut;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.MenuItem menuPaste;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.Windows.Forms.MenuItem menuSeparator2;
		private System.Windows.Forms.MenuItem menuProperties;
		private System.Windows.Forms.Timer timer1;
		#endregion

		#region " Constructor "
		/// <summary>
		/// Create a new ViewForm.
		/// </summary>
		/// <param name="parentForm">The parent form.</param>
		/// <param name="document">The device configuration document.</param>
		/// <param name="titleText">The document title (filename).</param>
		public ViewForm(MainForm parentForm, DevDocument document, string titleText)
		{
			InitializeComponent();

			// management
			this.languageManager = new ElveRo.PG5.LanguageManagement.LanguageManager(this);

			// Set language for menus
			if(this.languageManager != null)
			{
				// Set labels and texts for controls
				this.languageManager.SetControlLanguage(this,this.contextMenu1);
			}


			this.titleFont = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.listViewFont = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

			this.MdiParent = parentForm;
			this.document = document;
			this.objectManager = document.ObjectManager ;

			document.View = this;
			this.Text = titleText ;
			this.UpdateTitle();
			// Set before CreateView, since createListView and createTitle position and size
			// controls with titleHeight.
			this.titleHeight = titleFont.Height + 5;
			this.CreateView();

			if (!parentForm.TabbedMDIOn)
			{
				Form activeChildForm = parentForm.ActiveMdiChild;
				// A new window opens maximized when it is the first child, or when the current
				// child is maximized.
				if (activeChildForm == null || activeChildForm.WindowState == FormWindowState.Maximized)
				{
					this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				}
			}

			this.Show();
			// Only a starting value; listView_SelectedIndexChanged sets 500 ms before each start.
			this.timer1.Interval = 1;
		}
		#endregion

		#region " Document "
		#region " Properties "
		public DevDocument Document
		{
			get
			{
				return this.document;
			}
		}
		#endregion
		#endregion

		#region " View creation "
		public void CreateView()
		{
			this.nextY = topOffset;
			System.Xml.XmlNode node = document.XmlDoc.DocumentElement.SelectSingleNode("Object");
			createSlotCategories(document.ObjectData.Name, node, true);
		}

		/// <summary>
		/// Create a slot category (ListView control).
		/// </summary>
		/// <param name="objectName">The object name.</param>
		/// <param name="objectNode">The device configuration XML node related to the object.</param>
		/// <param name="bSelectFirstItem"></param>
		/// <returns>The created ListView control.</returns>
		protected CstmListView createSlotCategories(string objectName, XmlNode objectNode, bool bSelectFirstItem)
		{
			// Works in two passes. The first builds one list view per category that has column
			// data and rows; the second recurses into occupied slots whose object has slots of its
			// own. Nested list views therefore follow all of their parent's list views, both in
			// Controls and in nextY. Returns the last list view of the first pass, or null when
			// none was built.
			CstmListView listView = null;
			ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData = this.objectManager.GetObjectData(objectName);

			// Create slot categories
			int iCat = 0;
			while(true)
			{
				ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotCategory = this.objectManager.GetSlotData(objectName, iCat, -1);
				if(slotCategory == null) break;
				ElveRo.PG5.XmlTemplateManager.SlotColumnData slotColumnData = this.objectManager.GetSlotColumnData(objectName, slotCategory.Name);

				// If this slot cat contains a column, continue
				if(slotColumnData != null)
				{
					#region " creates the column layout "

					// At least one element must be in the view
					int columnCount = slotColumnData.Contents.Count;
					int numberOfRows = this.objectManager.GetSlotCount(objectName, iCat);
					if(numberOfRows != 0)
					{
						listView = createListView(slotCategory.Name, slotCategory.Desc, slotColumnData, numberOfRows);

						// Set the slot category ViewData
						XmlNode slotCategoryNode = DevDocument.GetSlotCategoryNode(objectNode, slotCategory.Name);
						if(slotCategoryNode != null)
						{
							listView.Tag = new ViewData(objectData, slotCategoryNode);

							// add the items
							int iSlot = 0;
							while(true)
							{
								#region  " Add slot rows "

								ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotItem = this.objectManager.GetSlotData(objectName, iCat, iSlot);
								if(slotItem == null) break;
								// Rows were pre-created by createListView from GetSlotCount, so
								// GetSlotData must yield no more slots than that count.
								System.Windows.Forms.ListViewItem lvi = listView.Items[iSlot];

								// Set the new ViewData
								XmlNode node = DevDocument.GetSlotNode(slotCategoryNode, slotItem.Name);
								// A slot without an XML node keeps empty texts and no Tag.
								if(node != null)
								{
									lvi.Tag = new ViewData(slotItem,node);

									// Set the slot column texts
									lvi.Text = document.GetSlotColumnText(objectName,node,slotItem,(string) slotColumnData.Contents[0],this.languageManager.CurrentLanguage);
									for(int j=1; j<columnCount; j++)
									{
										lvi.SubItems[j].Text = document.GetSlotColumnText(objectName,node,slotItem, (string) slotColumnData.Contents[j],this.languageManager.CurrentLanguage);
									}
								}

								// set status
								iSlot++;

								#endregion
							} // while
							setColumnWidths(listView);

							// Select the first slot ?
							if(bSelectFirstItem && iCat == 0)
							{
								// Only the first category of the top-level object gets the initial
								// selection; recursive calls pass false.
								listView.Items[0].Selected = true;
								listView.Focus();
								listView.TabStop = true;
							}

						} // if(objectNode
					} // if(numberOfRows
					#endregion
				} // if(columnData
				// set status
				iCat ++;
			} // while 


			// create other categories if necessary
			int iCat2 = 0;
			while(true)
			{
				ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotCategory = this.objectManager.GetSlotData(objectName, iCat2, -1);
				if(slotCategory == null) break;

				// Skip the 'this' category
				if(slotCategory.Name != thisDevice) 
				{ 
					System.Xml.XmlNode node = DevDocument.GetSlotCategoryNode(objectNode, slotCategory.Name);
					if(node != null)
					{
						int iSlot2 = 0;
						while(true)
						{
							#region " create slots "
							// create slot if necessary
							ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotItem = this.objectManager.GetSlotData(objectName, iCat2, iSlot2);
							if(slotItem == null) break;

							XmlNode node2 = DevDocument.GetSlotNode(node,slotItem.Name);
							if(node2!=null)
							{
								string objectName2;
								System.Xml.XmlNode normalPropNode;
								System.Xml.XmlNode dataSlotNode;
								System.Xml.XmlNode dataLabelNode;
								
								bool bOccupied = document.GetSlotContents(node2, out objectName2, out normalPropNode, out dataSlotNode, out dataLabelNode);
								if(bOccupied)
								{
									Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, String.Format("Verbose: create slot '{0}'.", objectName2));
									
									// create expansion ?
									if(this.objectManager.HasSlots(objectName2))
									{
										// The expansion's own categories are read from the Object
										// node inside the slot.
										System.Xml.XmlNode expNode = node2.SelectSingleNode("Object");
										this.createSlotCategories(objectName2, expNode, false);
									}
								}
							}

							// set status
							iSlot2++;
							#endregion
						} // while
					}
				}

				// set status
				iCat2 ++;
			} // while 


			return listView;
		}
		#endregion

		#region " Creation of controls "

		protected void setColumnWidths(CstmListView listView)
		{
			string text;
			System.Drawing.Graphics graphics = listView.CreateGraphics();
			int maxWidth = 0;
			// The last column is left out, because createListView set it to -2 so it fills the
			// remaining width.
			for(int iCol = 0 ; iCol < listView.Columns.Count - 1 ; iCol++)
			{
				if(iCol == 0)
				{
					text = listView.Columns[0].Text;
				}
				else
				{
					text = "Modem Interface";
				}

				// Width is the larger of the header, measured in the bold title font, and the
				// widest cell, plus COLUMNPADDING. Example: a 60 px header and an 85 px widest
				// cell give 95.
				maxWidth = (int) graphics.MeasureString(text,this.titleFont).Width;
				for(int iItem = 0 ; iItem < listView.Items.Count ; iItem++)
				{
					ListViewItem item = listView.Items[iItem];
					text = item.SubItems[iCol].Text;
					
					SizeF textSize = graphics.MeasureString(text,this.listViewFont);
					if(maxWidth < (int) textSize.Width) maxWidth = (int) textSize.Width;
				}
				listView.Columns[iCol].Width = maxWidth + COLUMNPADDING;
			}
		}

		/// <summary>
		/// Create a list view control to create a device slot category.
		/// </summary>
		/// <param name="name">The name of the control.</param>
		/// <param name="title">The title of the list view.</param>
		/// <param name="slotColumnData">The column data.</param>
		/// <param name="numberOfRows">The number of slot rows in the category.</param>
		/// <returns>The created list view control.</returns>
		protected CstmListView createListView(string name, string title, ElveRo.PG5.XmlTemplateManager.SlotColumnData slotColumnData, int numberOfRows)
		{
			int columnCount = slotColumnData.HeaderTexts.Count;

			// Make list view
			CstmListView listView = new CstmListView();
			listView.Name = name;
			listView.Anchor = anchorStyle;
			// AutoScrollPosition.Y is zero or negative. Adding it puts a control created while the
			// form is scrolled at its logical position, not at the visible top.
			int locY = this.nextY + titleHeight + 3 + this.AutoScrollPosition.Y;
			listView.Location = new Point(leftMargin,locY);
			listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listView.View = View.Details;
			listView.Font = this.listViewFont;
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.MultiSelect = false;
			listView.AllowDrop = true;
			listView.TabStop = false;	// tab disabled until selection
			listView.Scrollable = true;
			listView.Leave += new EventHandler(listView_Leave);
			listView.Enter += new EventHandler(listView_Enter);
			listView.HideSelection = !true;
			// The list never scrolls itself. Its height below is sized to show every row, and the
			// form scrolls instead.
			listView.Scrollable = !true;

			// Suficiently large to determine the ScreenRectangle to the right width
			// Will be recalculated after construction
			System.Drawing.Size primScreenSize = SystemInformation.PrimaryMonitorSize;
			listView.Size = new Size(primScreenSize.Width,primScreenSize.Height) ;
			
			// Add drag & drop functionnalities
			listView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_DragEnter);
			listView.DragLeave += new EventHandler(this.listView_DragLeave);
			listView.DragOver += new System.Windows.Forms.DragEventHandler(this.listView_DragOver);
			listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
			listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_ItemDrag);
			listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);

			// Add event handlers to listView
			listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
			listView.MouseWheel += new MouseEventHandler(this.listView_MouseWheel);
			listView.MouseDown += new MouseEventHandler(this.listView_MouseDown);
			listView.DoubleClick += new EventHandler(this.listView_DoubleClick);

			// Affect contextMenu
			listView.ContextMenu = this.contextMenu1;

			// Make columns
			for(int i=0 ; i<columnCount ; i++)
			{
				ColumnHeader colHdr = new ColumnHeader();
				colHdr.Text = (string) slotColumnData.HeaderTexts[i];
				if(i==columnCount-1) colHdr.Width = -2;
				listView.Columns.Add(colHdr);
			}

			// Make items
			// We add to listView
			while(listView.Items.Count < numberOfRows)
			{
				ListViewItem lvi = new ListViewItem("");
				// The item's constructor already makes subitem 0, so each row ends with
				// columnCount + 1 subitems. Later code writes SubItems[1] and [2].
				for(int i=0 ; i<columnCount ; i++) lvi.SubItems.Add("");
				listView.Items.Add(lvi);
			}

			// Adapt size of list view
			Rectangle rItemBounding = listView.GetItemRect(0);
			int iItemHeight = rItemBounding.Height;

			Rectangle rListViewScreen = listView.RectangleToScreen(rItemBounding);
			Rectangle rClientAreaScreen = listView.RectangleToScreen(listView.ClientRectangle);


			int iDeltaTop = rListViewScreen.Top - rClientAreaScreen.Top;
			// Height is the header offset plus all rows plus 6 px of border. Example: offset 20,
			// row height 17 and 4 rows give 4 + 20 + 68 + 2 = 94.
			int iHeight = 4 + iDeltaTop + iItemHeight * numberOfRows + 2; 

			listView.Size = new Size(this.Size.Width - rightMargin, iHeight);

			// Make title
			createTitle(title);
			// The title is added before the list view, so in Controls every list view directly
			// follows its title label.
			this.Controls.Add(listView);
			// nextY moves past the title, the list and the gap, ready for the next category.
			this.nextY += this.titleHeight + iHeight + gapSize;

			return listView;
		}

		/// <summary>
		/// Create a title in the window.
		/// </summary>
		/// <param name="sTitle">Title as text.</param>
		/// <returns>A created label.</returns>
		protected Label createTitle(string sTitle)
		{
			Label newLV = new Label();
			newLV.Size = new Size(this.Size.Width - rightMargin, this.titleHeight );
			newLV.Name = sTitle;
			newLV.Text = sTitle;
			newLV.Anchor = anchorStyle;
			newLV.ForeColor = System.Drawing.Color.Blue;
			newLV.BackColor = System.Drawing.SystemColors.Info;
			newLV.BorderStyle = BorderStyle.Fixed3D;
			newLV.Font = this.titleFont;

			// Placed at nextY; the list view goes titleHeight + 3 below it.
			newLV.Location = new Point(leftMargin,  this.nextY + this.AutoScrollPosition.Y );
			this.Controls.Add(newLV);
			return newLV;
		}
		#endregion

		#region " Change device type "
		/// <summary>
		/// Change the device in the view.
		/// </summary>
		/// <param name="document">The replacing device configuration document</param>
		private enum DeviceDocumentChangeReasons  {UserAction, AfterUpload, AfterLabelEdition};
		public void ChangeDeviceAfterLabelEdition(DevDocument document) { this.ChangeDevice(document, DeviceDocumentChangeReasons.AfterLabelEdition, false); }
		public void ChangeDeviceAfterUserCommand(DevDocument document) { this.ChangeDevice(document, DeviceDocumentChangeReasons.UserAction, false); }

		public void ChangeDeviceAfterUpload(DevDocument document) { this.ChangeDevice(document, DeviceDocumentChangeReasons.AfterUpload, false); }

		private void ChangeDevice(DevDocument document,  DeviceDocumentChangeReasons changeReasons, bool bRequestFromUndoRedo)
		{
			MainForm mainForm = (MainForm) this.MdiParent ;
			// Only the active child may swap documents, since MainForm's selector and message
			// windows are shared and show that child.
			if(this != mainForm.ActiveMdiChild)
			{
				return;
			}

			if(!bRequestFromUndoRedo)
			{
				UndoRedoActions UndoRedoAction = UndoRedoActions.ChangeDeviceType;
				switch(changeReasons)
				{
					case DeviceDocumentChangeReasons.UserAction:
						UndoRedoAction = UndoRedoActions.ChangeDeviceType;
						break;

					case DeviceDocumentChangeReasons.AfterUpload:
						UndoRedoAction = UndoRedoActions.Upload;
						break;

					case DeviceDocumentChangeReasons.AfterLabelEdition:
						UndoRedoAction = UndoRedoActions.LabelEdition;
						break;
				}
				// The entry keeps the document being replaced and its modified flag, which Undo
				// restores.
				this.addUndoableAction(UndoRedoAction, null, null, string.Empty, string.Empty, string.Empty, string.Empty, this.document, this.document.IsModified);   
			}


			// Empty the selection window
			mainForm.selectorWindow2.BeginUpdate();
			mainForm.selectorWindow2.Clear();
			mainForm.selectorWindow2.EndUpdate();
			mainForm.messageWindow1.RemoveClientMessageView(this.Handle.ToString());

			// Dissociate the xmlPropertyGrid from this view
			this.showProperties(null);

			// reomove all controls
			for(int i = this.Controls.Count -1; i >= 0 ; i--)
			{
				this.Controls.RemoveAt(i);
			}

			// create the new device view
			this.document = document;
			this.CreateView();
			this.document.View = this;
			// Activation refills the selector window for the new device type and picks up the
			// selection.
			this.viewForm_Activated(this,null);

			// Check for overload
			this.CheckPowerConsumption();
		}

		public bool ChangeDeviceTypeMenuVisible()
		{
			// get selected item
			CstmListView listView;
			ListViewItem lvi;
			bool bAvailable = this.getViewAndItem(out listView, out lvi);
			// Shown only when a row of the device's own list is selected.
			if(bAvailable && listView.Name == thisDevice) 
				return true;
			return false;
		}

		private void menuChangeDeviceType_Click(object sender, EventArgs e)
		{
			MainForm mainForm = (MainForm) this.MdiParent ;
			if(this != mainForm.ActiveMdiChild)
			{
				return;
			}

			mainForm.fileChangeDeviceType_Click(sender, e);  
		}
		#endregion

		#region " Device validation "
		/// <summary>
		/// Validate the device configuration.
		/// This is the function that will be called when user presses 'F7'.
		/// </summary>
		/// <returns>true if the configuration is correct; false otherwise.</returns>
		public bool ValidateDeviceConfiguration()
		{
			// Both checks always run, so the messages of both appear. The result is true only when
			// both pass.
			int nb1 = ValidateDevice() ? 1 : 0;
			int nb2 = CheckPowerConsumption() ? 1 : 0;
			return (nb1 & nb2) != 0;
		}

		private bool ValidateDevice()
		{
			// Pending grid edits are written first so the validation sees them.
			this.SaveProperties();
			MainForm mainForm = (MainForm) this.MdiParent ;
			ElveRo.PG5.Messages.MessageList messages = this.document.ObjectManager.ScriptValidateDevice(this.document.GetDeviceElement());
			// A null message list counts as valid and leaves the message window unchanged.
			if(messages == null) return true;
			mainForm.messageWindow1.ClearList();
			mainForm.messageWindow1.SetMessages(messages);
			return messages.Count == 0;
		}

		protected bool CheckPowerConsumption()
		{
			ElveRo.PG5.Messages.MessageList messages = ElveRo.PG5.XMLTools.DevTool.CheckPowerConsumption(this.document.GetDeviceElement());
			// Only a message whose item resolves through the whole chain below can set noError to
			// false.
			bool noError = true;
			if(messages != null)
			{	
				foreach(ElveRo.PG5.Messages.MessageData msg in messages.Messages)
				{	
					if(msg != null && msg.Tag != null)
					{
						if(string.IsNullOrEmpty(msg.Item)==false)
						{
							// 'this.expansion/XIOG' -> 
							string[] slotCatSlotName = msg.Item.Split(new char[] {'/'}, 2);
							// The item is split into at most two parts at the first '/'. Example:
							// 'this.expansion/X.IOG' gives 'this.expansion' and 'X.IOG', then 'X'
							// and 'IOG' for the category and slot lookup.
							if(slotCatSlotName.Length == 2)
							{
								if(string.IsNullOrEmpty(slotCatSlotName[1])==false)
								{
									// 'XIOG' -> ['X','IOG']
									string[] CatSlotName = slotCatSlotName[1].Split(new char[] {'.'}, 2);    
									if(CatSlotName.Length == 2)
									{
										//get from the templates the full description for the item that issued the message
										XmlNode xn = objectManager.GetTemplateNode(slotCatSlotName[0],string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Desc", CatSlotName[0], CatSlotName[1]));
										if(xn!=null)
										{
											string sDeviceName = xn.InnerText;
											if(string.IsNullOrEmpty(sDeviceName)==false)
											{
												string sVerbose=string.Empty;
              
												//try to get the full item description
												XmlNode xv = msg.Tag as System.Xml.XmlNode;
												if(xv!=null)
												{
													XmlNode xz = xv.SelectSingleNode("Object");
													if(xz!=null)
													{
														string sName = xz.Attributes["name"].Value;
														if(string.IsNullOrEmpty(sName)==false)
														{
															ElveRo.PG5.XmlTemplateManager.LanverexObjectData saiaobject = objectManager.GetObjectData(sName);
															if(saiaobject!=null)
															{
																if(string.IsNullOrEmpty(saiaobject.Desc)==false)
																{
																	string[] s;
																	s = saiaobject.Desc.Split(new char[] {','}, 2);
																	// Only the text before the first comma of the
																	// description is shown.
																	if(s.Length >= 1) sVerbose = s[0];       
																}
															}

															//replace the slot . separated name with the full item description
															msg.Item = sDeviceName + " : " + sVerbose;

															//set the further comment text
															msg.Description = objectManager.GetObjectMessage(this.document.DeviceName,"",msg.MessageIDString);
															// Warnings and information messages are shown but do
															// not fail the check.
															if(msg.Level == ElveRo.PG5.Messages.MessageLevel.Error) noError = false;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}   

				//propagate the messages to the active view in the main window
				{
					//get the mainwindow
					MainForm mainForm = (MainForm) this.MdiParent ;
					// All messages, rewritten or not, go to the message window.
					mainForm.messageWindow1.SetMessages(messages);
					}
			}
			return noError;
		}
		#endregion

		#region " SetTitle "
		/// <summary>
		/// Update the title of the window.
		/// </summary>
		public void UpdateTitle()
		{
			// Without a file path, the title is the text given at construction, and only its ' *'
			// suffix is added or removed. Example: 'Device1 *' becomes 'Device1' once no longer
			// modified.
			if(this.document.FilePath == null)
			{
				int index = this.Text.IndexOf(" *");
				string aText = (index > 0) ? this.Text.Substring(0,index) : this.Text;
				if(this.document.IsModified)
				{
					this.Text = aText + " *"; 
				}
				else if(index > 0)
				{
					this.Text = aText;
				}
			}
			else
			{
				if(this.document.IsModified)
				{
					this.Text = this.document.FileName + " *";
				}
				else
				{
					this.Text = this.document.FileName;
				}
			}
			if(this.document.ReadOnly) this.Text += " (Read-Only)";
		}
		#endregion

		#region " Events "		

		private void listView_Enter(object sender, EventArgs e)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, string.Format("Verbose: Enter list view {0}.", ((CstmListView) sender).Name));

			// focus the given slot list view and clear other
			// Do not "focus" the property grid.
			CstmListView listViewFocused = sender as CstmListView ;
			// Only one row in the whole form stays selected: the others are cleared whenever a
			// list gains focus.
			foreach(Control control in this.Controls)
			{
				if(control is CstmListView)
				{ 
					if(listViewFocused == null || listViewFocused != (CstmListView)control)
					{
						((CstmListView) control).SelectedItems.Clear();
					}
				}
			}

			// Execute shared code
			this.listView_SelectedIndexChanged(sender, e);
		}

		private void listView_Leave(object sender, EventArgs e)
		{		
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, string.Format("Verbose: Leave listView '{0}'.",((CstmListView)sender).Name));
			// Leaving a list writes pending grid edits back to the slot.
			this.SaveProperties();
		}

		/// <summary>
		/// Get the view and the item that is currently selected.
		/// </summary>
		/// <param name="listView">The ListView control.</param>
		/// <param name="lvi">The dedicated ListViewItem.</param>
		/// <returns>true is the And that every item was found (no null items are returned); false otherwise.</returns>
		protected bool getViewAndItem(out CstmListView listView, out System.Windows.Forms.ListViewItem lvi)
		{
			listView = null;
			lvi = null;
			// Works only while a slot list has focus, and returns its first selected row.
			if(this.ActiveControl == null) return false;
			if(!(this.ActiveControl is CstmListView)) return false;
			listView = (CstmListView)this.ActiveControl;

			if(listView.SelectedItems.Count>0) lvi = listView.SelectedItems[0] ;  // TakeItem with the focus

			return lvi!=null ;
		}

		/// <summary>
		/// Under Mono the view forgets its active list when the selector window takes the focus,
		/// and a newly shown view's lists get none: the list holding the selected slot is made
		/// active again.
		/// </summary>
		private void activateSelectedList()
		{
			foreach(Control control in this.Controls)
				if(!(this.ActiveControl is CstmListView) && control is CstmListView && ((CstmListView)control).SelectedItems.Count > 0) this.ActiveControl = control;
		}

		private void ViewForm_Load(object sender, System.EventArgs e)
		{
			// Bug fix for the "tabbed MDI avec PropertyGrid" enhancement request
			// The redisplay when the user changes the the presentation from multiword to TabbedMDI
			if(this.MdiParent is MainForm && ((MainForm) this.MdiParent).TabbedMDIOn)
			{
				// Rebuilding recomputes every width from this.Size as it stands at load time.
				for(int i = this.Controls.Count - 1; i >= 0 ; i--)
				{
					this.Controls.RemoveAt(i);
				}
				this.CreateView();
				this.viewForm_Activated(this,null);
			}
		}

		private void viewForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.document.IsModified)
			{
                //ask the user for validateion because this will cause the download of the hardware, after this there is no way to undo the user actions anymore
                MainForm mainForm = (MainForm)this.MdiParent;
                // Validation runs before the save question, and the user can still choose to close
                // after a failure.
                if((!this.ValidateDeviceConfiguration()) && (!mainForm.ContinueAfterValidationFailed(this.Text)))
                {
                    e.Cancel = true;
                    return;
                }

				// Preserve data
				DialogResult result = mainForm.AskSave(this);
				if(result == DialogResult.Cancel)
				{
					// Cancel
					e.Cancel = true;
				}
				else if(result == DialogResult.Yes)
				{
					// Save
					if(!string.IsNullOrEmpty(this.document.filePath))
					{
						// A failed save to the known path falls back to Save As; cancelling that
						// keeps the window open.
						if(!mainForm.SaveWithoutDialog(this))
						{
							if(!mainForm.SaveAs(this))
							{
								e.Cancel = true;
								return;
							}
						}
					}
					else
					{
						if(!mainForm.SaveAs(this))
						{
							e.Cancel = true;
							return;
						}
					}
				}
				else
				{
					// nothing to do
					this.document.IsModified = false;
				}
			}
		}

		private void viewForm_Closed(object sender, System.EventArgs e)
		{
			MainForm mainForm = (MainForm) this.MdiParent ;
			// The shared MainForm windows are cleared only when this was the active child.
			if(this != mainForm.ActiveMdiChild)
			{
				return;
			}
			
			// Empty the selection window
			mainForm.selectorWindow2.BeginUpdate();
			mainForm.selectorWindow2.Clear();
			mainForm.selectorWindow2.EndUpdate();
			mainForm.messageWindow1.RemoveClientMessageView(this.Handle.ToString());

			// Dissociate the xmlPropertyGrid from this view
			this.showProperties(null);
		}

		public void viewForm_Activated(object sender, System.EventArgs e)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, string.Format("Verbose: ViewForm activated '{0}'.",this.Text));
			MainForm mainForm = (MainForm) this.MdiParent ;
			// The device tools and checks work on the active document.
			ElveRo.PG5.XMLTools.DevTool.xDeviceRoot = this.document.GetDeviceElement();
			mainForm.selectorWindow2.BeginUpdate();

			// Create slot categories
			int iCat = 0;
			while(true)
			{
				// The selector window is rebuilt on every activation from the selector data of
				// this document's device type.
				ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotCategory = this.objectManager.GetSelectorData(this.document.ObjectData.Name, iCat, -1);
				if(slotCategory == null) break;

				System.Windows.Forms.TreeNode cat = mainForm.selectorWindow2.AddCategory(slotCategory);

				// Create category items
				int iSlot = 0;
				while(true)
				{
					#region " Create slot items "

					ElveRo.PG5.XmlTemplateManager.LanverexObjectData slotItem = this.objectManager.GetSelectorData(this.document.ObjectData.Name, iCat, iSlot);
					if(slotItem == null) break;

					mainForm.selectorWindow2.AddObject(cat, slotItem);
					// set status
					iSlot++;

					#endregion
				} // while

				// set status
				iCat ++;
			} // while 
			mainForm.selectorWindow2.EndUpdate();

			// Test if the selector window should be made collapsed)
			bool bEnabled1, bEnabled2;
			mainForm.selectorWindow2.CollapseExpand_Enabled(out bEnabled1, out bEnabled2);
			// If collapsing is enabled, the new tree is collapsed at once.
			if(bEnabled1) mainForm.selectorWindow2.menuItemCollapse_Click(null,null);

			// set the selection to the first slot item
			this.activateSelectedList();
			listView_SelectedIndexChanged(sender,e);

			// Activate view-related parts of the MessageWindow
			mainForm.messageWindow1.SetClientMessageView(this.Handle.ToString());
			// Subscribed on activation and removed in ViewForm_Deactivate, so message selections
			// reach only the active view; removed first, so it is held once where the activation
			// runs again (MainForm.FollowActiveView after Activated).
			mainForm.messageWindow1.MWMessageSelected -= new ElveRo.PG5.MessageWindow.MessageWindow.DelegateMessageSelected(On_MWMessageSelected);
			mainForm.messageWindow1.MWMessageSelected += new ElveRo.PG5.MessageWindow.MessageWindow.DelegateMessageSelected(On_MWMessageSelected);
			// Sets the context menu items' state for the current selection before the menu is ever
			// opened.
			this.contextMenu1_Popup(null,null);
		}

		public void ViewForm_Deactivate(object sender, EventArgs e)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, string.Format("Verbose: ViewForm deactivate '{0}'.",this.Text));
			SaveProperties();

			// Deactivate view-related parts of the MessageWindow
			MainForm mainForm = (MainForm) this.MdiParent ;
			// A new delegate for the same target and method removes the one added in
			// viewForm_Activated.
			mainForm.messageWindow1.MWMessageSelected -= new ElveRo.PG5.MessageWindow.MessageWindow.DelegateMessageSelected(On_MWMessageSelected);
		}
		#endregion

		#region " Selection "
		// Select given slot
		protected void selectSlot(System.Windows.Forms.ListViewItem lvi)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose : SelectSlot : ->");

			// First, desselect everything
			foreach(System.Windows.Forms.Control control in this.Controls)
			{
				// Only the list containing lvi keeps TabStop, so Tab enters the form at the
				// selected row.
				if(control is CstmListView)
				{
					((CstmListView)control).HideSelection = false;
					((CstmListView)control).TabStop = false;
					// deselect all items
					foreach(System.Windows.Forms.ListViewItem item in ((CstmListView)control).Items)
					{
						if(item != lvi)
						{
							if(item.Focused)
							{
								item.Focused = false;
								Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose : SelectSlot : set to not focused.");
							}
							else if(item.Selected)
							{
								item.Selected = false;
								Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose : SelectSlot : set to not selected.");
							}
						}
						else
						{
							((CstmListView)control).TabStop = true;
						}
					}
				}
			}

			// Focus
			lvi.ListView.Focus();

			// Select
			lvi.Selected = true;
			lvi.Focused = true;
		}

		protected void selectSlot(System.Xml.XmlNode slotNode)
		{
			ListViewItem lvi = this.findSlotListViewItem(slotNode);
			if(lvi != null)
			{
				this.selectSlot(lvi);
			}
		}

		// Select given slot
		protected void selectSlot(string sSlotLocation)
		{
			// Paths are built across all lists in Controls order. After a row whose name ends with
			// 'expansion', later names are prefixed with that name and a dot. Example: after
			// 'slots.expansion', row 'X.IOA' is matched as 'slots.expansion.X.IOA'.
			string sCurrentSlotLocation = String.Empty;
			// Search for the item given by sSlotLocation
			foreach(System.Windows.Forms.Control control in this.Controls)
			{
				if(control is CstmListView)
				{
					// look up for every item fromthe list view
					foreach(System.Windows.Forms.ListViewItem item in ((CstmListView)control).Items)
					{
						if(item.Tag != null && item.Tag is ViewData)
						{
							string itemName = sCurrentSlotLocation + ((ViewData) item.Tag).Data.Name;
							if(sSlotLocation == itemName)
							{
								// The slot was found
								this.selectSlot(item);
								return;
							}
							else if(itemName.EndsWith("expansion"))
							{
								// The prefix is never reset, so nested expansions chain: a later
								// 'X.expansion' makes the prefix 'slots.expansion.X.expansion.'.
								sCurrentSlotLocation = itemName + ".";
							}
						}
					}
				}
			} // for each control
		}

		private System.Windows.Forms.ListViewItem findSlotListViewItem(System.Xml.XmlNode slotNode)
		{
			foreach(System.Windows.Forms.Control control in this.Controls)
			{
				if(control is CstmListView)
				{
					// Search for the slot item
					foreach(System.Windows.Forms.ListViewItem item in ((CstmListView)control).Items)
					{
						// Matching is by node identity, so a cloned or re-created node finds
						// nothing and callers get null.
						if(item.Tag != null && item.Tag is ViewData && ((ViewData)item.Tag).Node == slotNode)
						{
							// Found !
							return item;
						}
					}
					// not found here, continue ...
				}
			}
			// not found
			return null;
		}
		#endregion

		#region " Slot operations "
		/// <summary>
		/// Placer un objet dans une position.
		/// </summary>
		/// <param name="slotNode">The XML slot node to fill with objectData.</param>
		/// <param name="objectData">The object to add as a LanverexObjectData structure.</param>
		/// <param name="sDataPropNodeText">The text extract from the template file (see obate/xi8ep.xdef).</param>
		/// <param name="sDataSlotNodeText">The text extract from the template file (see obate/xi8ep.xdef).</param>
		/// <param name="sDataLabelNodeText">The text extract from the template file (see obate/xi8ep.xdef).</param>
		/// <param name="xDeletedNode">xml contents of an slot that is removed by an undo operation.</param>
		/// <returns></returns>
		protected bool putObjectInSlot(System.Xml.XmlNode slotNode, ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData, string sDataPropNodeText, string sDataSlotNodeText, string sDataLabelNodeText, System.Xml.XmlNode xDeletedNode)
		{
			CstmListView dummy;
			return putObjectInSlot(slotNode, objectData, sDataPropNodeText, sDataSlotNodeText, sDataLabelNodeText, true, xDeletedNode, out dummy);
		}
		protected bool putObjectInSlot(System.Xml.XmlNode slotNode, ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData, string sDataPropNodeText, string sDataSlotNodeText, string sDataLabelNodeText, bool bShowProperties, System.Xml.XmlNode xDeletedNode)
		{
			CstmListView dummy;
			return putObjectInSlot(slotNode, objectData, sDataPropNodeText, sDataSlotNodeText, sDataLabelNodeText, bShowProperties, xDeletedNode, out dummy);
		}
		protected bool putObjectInSlot(System.Xml.XmlNode slotNode, ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData, string sDataPropNodeText, string sDataSlotNodeText, string sDataLabelNodeText, bool bShowProperties, System.Xml.XmlNode xDeletedNode, out CstmListView newCreatedListView)
		{
			newCreatedListView = null;

			// select the corresponding slot in the view
			ListViewItem lvi = findSlotListViewItem(slotNode);
			if(lvi == null) return false;
			ViewData data1 = (ViewData) lvi.Tag;					// slot data

			ListView listView = lvi.ListView;
			ViewData data2 = (ViewData) listView.Tag;				// slot category data

			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, string.Format("Verbose : Put object in slot: name '{0}' into slot '{1}'.",objectData.Name,data1.Data.Name));

			// take into account that the given object could impose 'reseravations'
			int numberOfSlots = this.objectManager.GetNumberOfSlots(objectData.Name); //i call the function of the objectmanager to get the reservation information
			// An object spanning several slots needs the following sibling slots free. Anything
			// already sitting there is cleared first, in the XML and in the view, so those rows
			// can be marked reserved below.
			if(numberOfSlots > 1) //if it requires multiple slots delete the ones that have been referenced before, but belong to an unrelated part in the xml tree 
			{
				XmlNode nextSlot = slotNode;
				for(int i=1;i<numberOfSlots;i++) //this is usually 'expansions'
				{
					nextSlot = nextSlot.NextSibling; //make sure that the next few entries after the current one do not contain anything. this may happen if the card with multiple slots was deleted before redoing into another slot (not the first one) !!
					if(nextSlot == null)
					{
						Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, String.Format("Warning : Put object in slot: name '{0}' into slot '{1}', next slot is null.",objectData.Name,data1.Data.Name));
						break;
					}
					//check if the slot is empty, if not empty it and remove it from the view
					string objectName;
					System.Xml.XmlNode normalPropNode;
					System.Xml.XmlNode dataSlotNode;
					System.Xml.XmlNode dataLabelNode;
					bool bOccupied = this.document.GetSlotContents(nextSlot, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
					if(bOccupied)
					{
						int iNumberOfSubSlot = this.objectManager.GetNumberOfSlots(objectName);
						// If the blocking object spans several slots itself, its own followers are
						// cleared too. The row index lvi.Index + i + j relies on the list rows
						// following the sibling order of the slot nodes. Example: i = 1, j = 1
						// clears the row two below lvi.
						if(iNumberOfSubSlot>1)
						{
							System.Xml.XmlNode tempSlot = nextSlot;
							for(int j=1; j<iNumberOfSubSlot; j++)
							{
								if(tempSlot!=null)
								{
									tempSlot = tempSlot.NextSibling; //make sure that the next few entries after the current one do not contain anything. this may happen if the card with multiple slots was deleted before redoing into another slot (not the first one) !!
									if(tempSlot == null)
									{
										Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, String.Format("Warning : Put object in slot: name '{0}' into slot '{1}', reserved slot is null.",objectData.Name,data1.Data.Name));
										break;
									}
									// empty nextSlot from zero
									System.Xml.XmlNode expobj = tempSlot.SelectSingleNode("Object");
									if(expobj!=null) { expobj.RemoveAll();
									((System.Xml.XmlElement)expobj).SetAttribute("name",""); }
									// update view
									int itemIndex = lvi.Index + i + j;
									System.Windows.Forms.ListViewItem expitem = lvi.ListView.Items[itemIndex];
									expitem.SubItems[1].Text = string.Empty;
									expitem.SubItems[2].Text = string.Empty;
									// Mark this slot so that it won't be deleted again.
									this.bAlreadyDeleted = true;
								}
							}
						}

						// empty nextSlot from zero
						System.Xml.XmlNode obj = nextSlot.SelectSingleNode("Object");
						if(obj!=null) obj.RemoveAll();
						((System.Xml.XmlElement)obj).SetAttribute("name","");
						// update view
						int index = lvi.Index + i;
						System.Windows.Forms.ListViewItem item = lvi.ListView.Items[index];
						item.SubItems[1].Text = string.Empty;
						item.SubItems[2].Text = string.Empty;
						// Tells listView_ItemDrag that a move has already emptied its source. When
						// the dropped object's reserved span covers the source slot, the source is
						// cleared here and must not be deleted again after DoDragDrop returns.
						this.bAlreadyDeleted = true;
					}
				}
			}


			// If expansion, create an object that has expansion slots : create slots

			// fill in slot data
			XmlNode newObjectNode = this.document.SetSlotContents(slotNode, objectData, sDataPropNodeText, sDataSlotNodeText, sDataLabelNodeText);

			// fill in slot texts
			// first RE-retrieving the column name that this slot is in from the data name
			int indexOfPoint = data1.Data.Name.IndexOf('.');
			// The slot's column name is the part of its name before the first dot. Example: slot
			// 'X.IOA' gives column 'X'.
			string columnName = data1.Data.Name.Substring(0,indexOfPoint);
			ElveRo.PG5.XmlTemplateManager.SlotColumnData slotColumnData = this.objectManager.GetSlotColumnData(data2.Data.Name, columnName);
			int xCol;
			// Column 0 holds the slot name and stays as it is; only the content columns are
			// rewritten.
			for(xCol=1; xCol<slotColumnData.Contents.Count; xCol++)
			{
				lvi.SubItems[xCol].Text = document.GetSlotColumnText(data2.Data.Name, data1.Node, data1.Data, (string)slotColumnData.Contents[xCol], this.languageManager.CurrentLanguage);
			}

			// reserver slots
			int intObjectslot = this.objectManager.GetNumberOfSlots( objectData.Name ) ;
			// Follower rows show '<reserved>' and their XML Object is named 'reserved'. This form
			// treats such a row as occupied, but it cannot be dragged, cut, copied, pasted onto or
			// replaced.
			if ( intObjectslot > 1 )
			{
				XmlNode slot = slotNode;
				for ( int i = 1; i < intObjectslot ; i ++ )
				{
					int ind = lvi.Index + i;
					// Running past the last row returns false. At that point the object is already
					// written to slotNode and the earlier followers are reserved; the power check
					// and IsModified below are not reached.
					if(ind>=lvi.ListView.Items.Count) return false; // This is the case when a slot cannot be put into the device
					
					System.Windows.Forms.ListViewItem expItem = lvi.ListView.Items[ind];
					expItem.SubItems[1].Text="<reserved>";
					expItem.SubItems[2].Text = string.Empty;
					slot = slot.NextSibling;

					if(slot!=null)
					{
						XmlNode newobjex = slot.SelectSingleNode("Object");
						newobjex.RemoveAll();
						((System.Xml.XmlElement)newobjex).SetAttribute("name","reserved");
					}
				}
			}

			// Create other items if necessary
			if(this.objectManager.HasSlots(objectData.Name))
			{
				// When explosing an expansion, we restore the previous contents
				this.UpdateObjectThatHasSlotsWithOldContents(objectData, newObjectNode, xDeletedNode);

				// Add the other items
				this.SuspendLayout();
				// Layout is suspended while the nested list views are added. createSlotCategories
				// returns null when the object's categories produce no list view, and
				// newCreatedListView then stays null.
				CstmListView newListView = this.createSlotCategories(objectData.Name, newObjectNode, false);
				
				// ensure width of list views is the same
				this.SetSameWidthToAllControls();
				this.ResumeLayout();
				this.ScrollControlIntoView(newListView);
				newCreatedListView = newListView;
			}


			// Check for overload
			this.CheckPowerConsumption();

			// Remove inactive address range, if necessary
			PG5.XMLTools.DevTool.CheckAndResetPeripheralMemoryAddressRange(1024);

			// Show the chosen slot
			if(bShowProperties) this.showProperties(data1);
			this.document.IsModified = true;
			return true;
		}

		/// <summary>
		/// Update some parts of xml struct with the old contents. This case is met when an expansion card is put into a slot,
		/// but an other expansion card was previously put into the same slot. We want to keep the previous expansion contents
		/// in the new one.
		/// </summary>
		/// <param name="objectData">The object data that was just put into the slot.</param>
		/// <param name="xNewObjectNode">The new xml contents.</param>
		/// <param name="xOldObjectNode">The old xml contents.</param>
		private void UpdateObjectThatHasSlotsWithOldContents(ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData, XmlNode xNewObjectNode, XmlNode xOldObjectNode)
		{
			// Parameter check
			if(xOldObjectNode == null) return;
			
			// Get the first old node
			XmlNode oldFirstNode = xOldObjectNode.FirstChild;
			// xOldObjectNode is the clone of the replaced slot node, so its first child is the old
			// Object element.
			if(oldFirstNode == null) return;
			string oldObjectName = oldFirstNode.Attributes["name"].InnerText;

			// Test if the old object had slots
			if(!this.objectManager.HasSlots(oldObjectName)) return;

			// Search for the corresponding things in the new xml
			XmlNodeList newSlotNodes = xNewObjectNode.SelectNodes("SlotList/Category/Slot");
			// Only slots that exist in the new object, held something in the old one and still
			// accept that object get the old content back. All other slots keep the new defaults.
			foreach(XmlNode newSlotNode in newSlotNodes)
			{
				string slotName = newSlotNode.Attributes["name"].InnerXml;
				string nodeSelectionString = string.Format("SlotList/Category/Slot[@name='{0}']/Object", slotName);

				// Find old object in xml
				XmlNode oldObjectInSlot = oldFirstNode.SelectSingleNode(nodeSelectionString);
				if(oldObjectInSlot != null)
				{
					string oldObjectNameInSlot = oldObjectInSlot.Attributes["name"].InnerXml;

					if(!string.IsNullOrEmpty(oldObjectNameInSlot) && 
						this.objectManager.IsAllowedInSlot(
							oldObjectName,
							"slots." + slotName,
							oldObjectNameInSlot,
							this.document.GetDeviceElement(),
							(XmlElement) oldObjectInSlot))
					{
						// erase old node
						XmlNode keepnode = newSlotNode.ChildNodes[0] ;
						// Clone keeps the owner document, so the old node can be moved in without
						// ImportNode. It replaces the new slot's first child.
						newSlotNode.ReplaceChild(oldObjectInSlot, keepnode);
					}
				}
			}
		}

		/// <summary>
		/// Set the width of created controls to the width of the first.
		/// </summary>
		private void SetSameWidthToAllControls()
		{
			// Controls added later are sized from the form's current width, while older ones
			// follow their anchors. All titles and lists therefore take the width of the first
			// one.
			bool first = true;
			int width = 0;
			foreach(Control control in this.Controls)
			{
				if(control is Label || control is CstmListView)
				{
					if(first)
					{
						width = control.Width;
						first = false;
					}
					else
					{
						control.Width = width;
					}
				}
			}
		}

		/// <summary>
		/// delete an object from a slot
		/// </summary>
		/// <param name="slotData"></param>
		protected void deleteObjectFromSlot(ViewData slotData)
		{
			//find the slot with the xml node that is also referenced by the ViewData
			System.Windows.Forms.ListViewItem lvi = findSlotListViewItem(slotData.Node);
			if(lvi==null) return;
			ListView listView = lvi.ListView;
			ViewData data = (ViewData) listView.Tag;


			// take into account that the given object could impose 'reseravations'
			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;
			
			// Contents are read before DeleteSlotContents, because the object name decides the
			// reserved span and whether expansion lists must go.
			this.document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			bool bContainsExpansions = this.objectManager.HasSlots(objectName);
			
			// when an object imposes a reservation, for each 'expansion' slot


			int numberOfSlots = this.objectManager.GetNumberOfSlots(objectName); //i call the function of the objectmanager to get the reservation information
			if(numberOfSlots > 1) //if it requires multiple slots delete the ones that have been referenced before, but belong to an unrelated part in the xml tree 
			{
				XmlNode nextSlot = slotData.Node;
				for(int i=1;i<numberOfSlots;i++) //this is usually 'expansions'
				{
					// Follower rows are expected to exist, since the span was checked when the
					// object was put in.
					System.Windows.Forms.ListViewItem item = listView.Items[lvi.Index+i];
					for(int j=1; j<item.SubItems.Count; j++)
					{
						item.SubItems[j].Text = "";
					}

					nextSlot =  nextSlot.NextSibling; //make sure that the next few entries after the current one do not contain anything. this may happen if the card with multiple slots was deleted before redoing into another slot (not the first one) !!
					if(nextSlot!=null)
					{
						// Followers only lose the 'reserved' name; their Object node itself stays.
						XmlNode newobjex = nextSlot.SelectSingleNode("Object");
						if(newobjex!=null)
						{
							((XmlElement)newobjex).SetAttribute("name","");
						}
					}
				}
			}


			// actual deletion of (expansion) slot
			this.document.DeleteSlotContents(slotData.Node);

			lvi.SubItems[1].Text = "";
			lvi.SubItems[2].Text = "";

			// see if the object to delete is the one that is shown in the properties window. if so set it to null
			this.curFullPropNode = null;
			// curFullPropNode was just cleared, so showProperties does not write the deleted
			// object's properties back. The grid then shows the slot as empty.
			if(slotData == this.curSlotData)
			{
				showProperties(slotData);
			}

			#region " Remove 'expansions' view if current is 'expansion' "
			// if current slot is expansion slot :
			if(bContainsExpansions)
			{
				// remove all controls after that slot list view
				bool found = false;
				// Every control after this slot's list view is removed: the titles and lists
				// created for its expansion, and anything placed after them.
				for(int i = 0; i < this.Controls.Count; i++)
				{
					if(found)
					{
						// RemoveAt shifts the remaining controls down, so i steps back to stay on
						// the next control.
						this.Controls.RemoveAt(i);
						i--;
					}
					else if((this.Controls[i] is CstmListView) && this.Controls[i] == lvi.ListView)
					{
						found = true;
						// nextY returns to where the first removed control, a title, started, with
						// the scroll offset taken out, so new lists are placed there.
						this.nextY = this.Controls[i+1].Location.Y - this.AutoScrollPosition.Y;
					}
				}
			}
			#endregion

			// Check for overload
			this.CheckPowerConsumption();

			this.document.IsModified = true;
		}
		
		/// <summary>
		/// Display a message box if a slot is already filled.
		/// </summary>
		/// <param name="slotData"></param>
		/// <param name="sObjectName"></param>
		/// <param name="bDisplayMessage"></param>
		/// <param name="xDeletedNode">Deleted xml node (will be set to the deleted node).</param>
		/// <returns></returns>
		protected bool warnIfSlotFilled(ViewData slotData, string sObjectName, bool bDisplayMessage, out System.Xml.XmlNode xDeletedNode)
		{
			// Returns true when the slot is empty, or when the user agreed to replace it and the
			// old content is gone. With bDisplayMessage false, an occupied slot returns false
			// without asking.
			xDeletedNode = null;
			// Check if slot allready filled
			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;
			bool bOccupied = document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			if(!bOccupied) return true;
			if(!bDisplayMessage) return false;

			if(objectName == "reserved")
			{
				if(bDisplayMessage){ languageManager.Show(this,"@Device_SlotOccupied","@Device_AddModule",MessageBoxButtons.OK,MessageBoxIcon.Error); }
				return false;
			}

			// update this.curFullPropNode
			if(this.curSlotData != null && this.curSlotData.Node == slotData.Node && this.curFullPropNode != null) 
			{
				// Pending grid edits are saved first, so the undo entry and the clone below hold
				// what the user sees.
				normalPropNode = this.document.SaveSlotProperties(slotData.Node, objectName, curFullPropNode);
			}

			// answer
			DialogResult res = languageManager.Show(this,"@Device_ReplaceModule","@Device_AddModule",MessageBoxButtons.YesNo,MessageBoxIcon.Question);

			if(res != DialogResult.Yes)
			{
				return false;
			}

			// Add
			ListViewItem lvi = this.findSlotListViewItem(slotData.Node);
			// Replacing therefore leaves two undo entries: this Delete and the caller's insert,
			// paste or move.
			addUndoableAction(UndoRedoActions.Delete, lvi, null, objectName , normalPropNode==null ? null : normalPropNode.InnerXml, dataSlotNode==null ? null : dataSlotNode.InnerXml, dataLabelNode==null ? null : dataLabelNode.InnerXml, null, document.IsModified);   

			// Cloned before deletion so putObjectInSlot can carry the old expansion contents over
			// into the new object.
			xDeletedNode = slotData.Node.Clone();
			this.deleteObjectFromSlot(slotData);

			// Reset layout
			this.Update();
			return true;
		}

		protected bool canPutObjectInSlot(string sSlotOwnerName, ViewData slotData, string sObjectName, XmlNode xObjectToInsert, bool bDisplayMessage, out System.Xml.XmlNode xDeletedNode)
		{
			// Checks run from non-destructive to destructive: placement rule, slot span, I/O
			// budget, and last the filled-slot check, which may delete content after asking.
			// xDeletedNode is only set by that last step.
			xDeletedNode = null;
			// Check if object allowed in slot
			if(!this.objectManager.IsAllowedInSlot(sSlotOwnerName, slotData.Data.Name, sObjectName ,this.document.GetDeviceElement(), (XmlElement) xObjectToInsert))
			{
				if(bDisplayMessage){ languageManager.Show(this,"@Device_CardNotAllowedInSlot","@Device_CannotAddCard",MessageBoxButtons.OK,MessageBoxIcon.Exclamation); }
				return false;
			}
			

			// if more than one slot needed, test if the object fits in there
			int numberOfSlots = this.objectManager.GetNumberOfSlots(sObjectName); //i call the function of the objectmanager to get the reservation information
			if(numberOfSlots > 1) 
			{
				string currentObjectName;
				System.Xml.XmlNode propdatanode;
				System.Xml.XmlNode dataSlotNode;
				System.Xml.XmlNode dataLabelNode;
				XmlNode nextSlot = slotData.Node;
				for(int i=1; i<numberOfSlots; i++)
				{


					nextSlot = nextSlot.NextSibling; //make sure that the next few entries after the current one do not contain anything. this may happen if the card with multiple slots was deleted before redoing into another slot (not the first one) !!
									
					// A follower slot holding 'reserved' or the same object type is accepted, so
					// an object can go back where it already reserved.
					if(nextSlot != null)
					{
						if(document.GetSlotContents(nextSlot, out currentObjectName, out propdatanode, out dataSlotNode, out dataLabelNode)) //make sure, its free
						{
							if(currentObjectName != "reserved" && currentObjectName != sObjectName) 
							{
								if(bDisplayMessage){ languageManager.Show(this,"@Device_NeedMoreThanOneSlot","@Device_CannotAddCard",MessageBoxButtons.OK,MessageBoxIcon.Exclamation); }
								return false;
							}
						}
					}
				}
			}


			if(this.objectManager.HasSlots(sObjectName))
			{
				// Check if new object does not add too much I/O
				int n = this.document.GetNumberOfIO(sObjectName, xObjectToInsert);
				// The new object's I/O must fit into what is left. Example: MaxIOs 512 and
				// NextAddress 480 accept 32 more, which fits exactly; 64 gives 544 and is refused.
				if(n + document.NextAddress > document.MaxIOs)
				{
					if(bDisplayMessage){ languageManager.Show(this,"@Device_TooManyIO",document.MaxIOs,"@Device_CannotAddCard",MessageBoxButtons.OK,MessageBoxIcon.Exclamation); }
					return false;
				}
			}


			// Check if slot allready filled
			if(!this.warnIfSlotFilled(slotData, sObjectName, bDisplayMessage, out xDeletedNode)) return false;

			return true;
		}
		#endregion

		#region " Drag & drop "

		public void SelectorDoubleClick(ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData)
		{
			if(document.ReadOnly) return;
			this.activateSelectedList();
			if(this.ActiveControl == null || !(this.ActiveControl is CstmListView))
			{
				return;
			}

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
		
			// Get slot category
			CstmListView listView;
			ListViewItem lvi;
			if(!this.getViewAndItem(out listView, out lvi)) return;

			ViewData slotCategoryData = (ViewData) listView.Tag;
			ViewData slotData = (ViewData) lvi.Tag;

			#region " If device slot category, not allowd to add anything "
			if(listView.Name == thisDevice)
			{
				languageManager.Show(this,"@Device_CardNotAllowedInSlot","@Device_SelectorDoubleClick",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			#endregion

			XmlNode propNode;
			if(!this.canPutObjectInSlot(slotCategoryData.Data.Name, slotData, objectData.Name, this.document.GetXmlObjectNode(objectData.Name,null,null), true, out propNode)) return;

			//record the user command for validation and undo
			this.addUndoableAction(UndoRedoActions.Insert, lvi, null, objectData.Name , null, null, null, null, document.IsModified);   

			// for now: add objects without showing properties to avoid freezing during download due to late modification handler execution
            //now also inserting "decorators" before showing the properties. 
			//this is necessary for i/o peripherals, because we don't know the type before the user has selected a
			//peripheral interface in the property grid (because the property grid is disabled when there is no slot in every subform)

            //in some cases, an object is assumed need to be placed on the next following slot, because it does not have
            //a slot name ("slots.XY") and therefore also no corresponding slot. Such objects will only be usable if something
            //is already placed in the next slot. In this case, show the properties in the next slot

			bool insertAfterCurrentSlot = false; //default
			// insertAfterCurrentSlot is true only when a next row exists and its slot is empty.
			if (lvi.Index < listView.Items.Count - 1)
			{
				ViewData slotDataNext = listView.Items[lvi.Index + 1].Tag as ViewData;
				if (slotDataNext != null)
				{
					string objectName2 ;
					System.Xml.XmlNode propdatanode;
					System.Xml.XmlNode dataSlotNode;
					System.Xml.XmlNode dataLabelNode;
					insertAfterCurrentSlot = !this.document.GetSlotContents(slotDataNext.Node, out objectName2, out propdatanode, out dataSlotNode, out dataLabelNode);
				}
			}
			if (insertAfterCurrentSlot)
			{
				putObjectInSlot(slotData.Node, objectData, null, null, null, false, null);
				selectSlot(listView.Items[lvi.Index + 1]);
				showProperties((ViewData)(listView.Items[lvi.Index + 1].Tag));
			}
			else if (this.document.ObjectManager.HasSlots(objectData.Name))
			{
				CstmListView newCreatedListView;
				this.putObjectInSlot(slotData.Node, objectData, null, null, null, false, null, out newCreatedListView);
				//                                                this data should not be null, because a new object in an expansion is always the first in a subobject
				if (newCreatedListView != null)
				{
					this.selectSlot(newCreatedListView.Items[0]);
					this.showProperties((ViewData)(newCreatedListView.Items[0].Tag));
				}
				else
				{
					//although this is an expansion, it does not have child items, leave the current slot selected
					this.selectSlot(lvi);
					this.showProperties((ViewData)lvi.Tag);
				}
			}
			else
			{
				CstmListView newCreatedListView;
				this.putObjectInSlot(slotData.Node, objectData, null, null, null, true, null, out newCreatedListView);
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}


		private void listView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose: drag enter.");
			this.inDrag = true;
			listView_DragOver(sender,e);
		}

		private void listView_DragLeave(object sender, EventArgs e)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose: drag leave.");
			this.inDrag = false;
		}

		private void listView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Runs on every mouse move. The effect starts at None and is raised only once every
			// check passes.
			e.Effect = DragDropEffects.None;
			if(Document.ReadOnly) return;
			
			if(sender == null || !(sender is CstmListView)) return;
			CstmListView listView = (CstmListView) sender;

			#region " If device slot category, not allowd to add anything "
			// Special case of device (first list view
			if(listView.Name == thisDevice) return;
			#endregion

			ViewData slotCategoryData = (ViewData) listView.Tag;

			Point mousePos = listView.PointToClient(new Point(e.X, e.Y));
			ListViewItem lvi = listView.GetItemAt(mousePos.X,mousePos.Y);
			if(lvi == null) return;

			ViewData data = (ViewData) lvi.Tag;

			// Test if the target item has contents :
			string objectNameInSlot;
			XmlNode objectNode;
			XmlNode dataSlotNode;
			XmlNode dataLabelNode;
			bool bIsFilled = this.document.GetSlotContents(data.Node, out objectNameInSlot, out objectNode, out dataSlotNode, out dataLabelNode);
			// Reserved rows never accept a drop.
			if(bIsFilled && objectNameInSlot == "reserved") return;

			ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData = null;
			bool bNew = false;
			if(e.Data.GetDataPresent(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData)))
			{
				objectData = (ElveRo.PG5.XmlTemplateManager.LanverexObjectData) e.Data.GetData(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData));
				if(objectData == null) return;

				bNew = true;
			}
			else if(e.Data.GetDataPresent(typeof(SlotClipboardObject)))
			{
				SlotClipboardObject scbo = (SlotClipboardObject) e.Data.GetData(typeof(SlotClipboardObject));
				if(scbo == null) return;

				objectData = objectManager.GetObjectData(scbo.ObjectName);
				if(objectData == null) return;

				// Test if drop is made in the same place :
				if(scbo.SlotLvi == lvi) return;

				// objects that hold slots cannot be moved
				if(this.objectManager.HasSlots(objectData.Name)) return;
			}
			else
			{
				return;
			}

			// Test if the target item is reserved :
			// => if bIsFilled then (objectNameInSlot = "reserved")

			if(objectData.Name == "reserved") return;

			// to the actual checks
			if(!this.objectManager.IsAllowedInSlot(slotCategoryData.Data.Name, data.Data.Name ,objectData.Name ,this.document.GetDeviceElement(), null))
			{
				return;
			}

			// Check the keyboard modifier
			if((e.KeyState & 8) == 8)
			{
				// KeyState bit 8 is the Ctrl key, so any drag made with Ctrl held copies.
				e.Effect = DragDropEffects.Copy;
				this.dragDropState = DragDropState.CopyFromListView;
			}
			else if(bNew)
			{
				e.Effect = DragDropEffects.Copy;
				this.dragDropState = DragDropState.CopyFromSelector;
			}
			else
			{
				e.Effect = DragDropEffects.Move;
				this.dragDropState = DragDropState.MoveFromLisView;
			}

			// focus the slot in the slot list view, clear other and select item.
			// Do not "focus" the property grid.
			lvi.Selected = true;
			// The hovered row is selected as drop feedback. inDrag keeps
			// listView_SelectedIndexChanged from loading its properties meanwhile.
			lvi.Focused = true;
			foreach(Control control in this.Controls)
			{
				if((control is CstmListView) && (CstmListView) control != listView)
				{ 
					((CstmListView) control).SelectedItems.Clear();
					((CstmListView) control).Update() ;  // force an immediate update (don't know why)
				}
			}
		}

		private void listView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Cleared first so the selections made below are handled normally.
			this.inDrag = false;
			DragDropEffects oldEffect = e.Effect;
			e.Effect = DragDropEffects.None;
			if(sender == null || !(sender is CstmListView)) return;
			CstmListView listView = (CstmListView) sender;
			if(listView.Name == thisDevice) return;
			ViewData slotCategoryData = (ViewData) listView.Tag;

			// Get target item
			Point mousePos = listView.PointToClient(new Point(e.X, e.Y));
			ListViewItem lviTarget = listView.GetItemAt(mousePos.X, mousePos.Y);
			if(lviTarget == null) return;

			// a quick selector adjust (before we lose the focus during the execution of this function)
			this.selectSlot(lviTarget);

			// get data from drag
			ViewData dataTarget = (ViewData) lviTarget.Tag;
			if(e.Data.GetDataPresent(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData)))
			{
				// New object, take it from the selection window
				ElveRo.PG5.XmlTemplateManager.LanverexObjectData data = 
					(ElveRo.PG5.XmlTemplateManager.LanverexObjectData) e.Data.GetData(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData));
				if(data == null) return;

				XmlNode propNode;
				if(!this.canPutObjectInSlot(slotCategoryData.Data.Name, dataTarget, data.Name, this.document.GetXmlObjectNode(data.Name,null,null), true, out propNode)) return;

				//record the user command for validation and undo
				this.addUndoableAction(UndoRedoActions.Insert, lviTarget, null, data.Name , null, null, null, null, document.IsModified);   
				// propNode, the clone of any replaced content, lets an expansion dropped over
				// another keep the old contents.
				this.putObjectInSlot(dataTarget.Node, data, null, null, null, propNode);
			}
			else if(e.Data.GetDataPresent(typeof(SlotClipboardObject)))
			{
				SlotClipboardObject scbo = (SlotClipboardObject) e.Data.GetData(typeof(SlotClipboardObject));
				if(scbo == null) return;


				XmlNode node;
				if(!this.canPutObjectInSlot(slotCategoryData.Data.Name, dataTarget, scbo.ObjectName, this.document.GetXmlObjectNode(scbo.ObjectName,scbo.DataPropNodeText,scbo.DataSlotNodeText), true, out node)) return;

				ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData = objectManager.GetObjectData(scbo.ObjectName);
                if (objectData == null) return;

				//record the user command for validation and undo
				this.addUndoableAction(UndoRedoActions.Move, scbo.SlotLvi, lviTarget, scbo.ObjectName , scbo.DataPropNodeText, scbo.DataSlotNodeText, scbo.DataLabelNodeText, null, document.IsModified);   
				this.putObjectInSlot(dataTarget.Node, objectData, scbo.DataPropNodeText, scbo.DataSlotNodeText, scbo.DataLabelNodeText, null);
			}

			this.selectSlot(lviTarget);

			// restore the drop action
			e.Effect = oldEffect;
		}




		// An item is being dragged
		private void listView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			if(Document.ReadOnly) return;
			
			System.Windows.Forms.ListViewItem lvi = ((System.Windows.Forms.ListViewItem)e.Item);
			if(lvi == null || lvi.ListView.Name == thisDevice) return;

			ViewData slotCategoryData = (ViewData) lvi.ListView.Tag;
			ViewData slotData = (ViewData) lvi.Tag;
			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;

			// Check if slot allready filled
			bool bOccupied = this.document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			if(!bOccupied) return;

			// Prohibit drag & drop in reserved slots
			if(objectName == "reserved") return;

			// Prohibit drag & drop in fixed slots [PG-91]
			if(this.objectManager.IsFixedSlot(slotCategoryData.Data.Name, slotData.Data.Name)) return;

			// if has slots, all other objects that it holds will be moved with it
			if(this.objectManager.HasSlots(objectName)) return;

			// update this.curFullPropNode
			if(this.curSlotData != null && this.curSlotData.Node == slotData.Node && this.curFullPropNode != null) 
			{
				// Pending grid edits are written into the slot first, so the dragged texts carry
				// the values the user sees.
				normalPropNode = this.document.SaveSlotProperties(slotData.Node, objectName, curFullPropNode);
			}

			// data 
			SlotClipboardObject scbo = new SlotClipboardObject();
			scbo.SlotLvi = lvi;
			scbo.ObjectName = objectName;
			if(normalPropNode != null)
			{
				scbo.DataPropNodeText = normalPropNode.InnerXml;
			}
			if(dataSlotNode != null)
			{
				scbo.DataSlotNodeText = dataSlotNode.InnerXml;
			}
			if(dataLabelNode != null)
			{
				scbo.DataLabelNodeText = dataLabelNode.InnerXml;
			}

			// Treat drag & drop operation
			// Tried sync mode, was not very effective, was waiting for some mouse drag event to delete the node. Read the doc.
			this.inDrag = true;

			// Indicate that the object has not yet been deleted
			this.bAlreadyDeleted = false;

			// DoDragDrop blocks until the drop ends, and listView_DragDrop runs inside it. The
			// source slot is therefore still filled while the target is being written.
			DragDropEffects result = this.DoDragDrop(scbo, DragDropEffects.Copy | DragDropEffects.Move);

			// deleteObjectFromSlot always clears curFullPropNode. Keeping a reference here
			// restores whatever property node was current before the move.
			XmlNode xPropsBackup = this.curFullPropNode;
			if(result == DragDropEffects.Move)
			{
				// Skipped when putObjectInSlot already emptied the source while clearing the span
				// that the moved object now reserves.
				if(!this.bAlreadyDeleted)
				{
					deleteObjectFromSlot((ViewData) lvi.Tag);
				}
			}
			this.curFullPropNode = xPropsBackup;
			this.inDrag = false;
		}
		#endregion

		#region " Special window"
		#region " CutCopy "
		public void EditCutCopy_Click(object sender, System.EventArgs e)
		{
			bool bCut = false;
			// Toolbar items are told apart by ID and context menu items by identity; anything else
			// is a copy.
			if(sender is Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)
			{
				if(((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem) sender).ID == "Cut")
				{
					bCut = true;
				}
			}
			else if(sender is MenuItem && (MenuItem) sender == this.menuCut)
			{
				bCut = true;
			}

			// Check the selection
			CstmListView listView;
			ListViewItem lvi;
			if(!this.getViewAndItem(out listView, out lvi)) return;

			#region " If device slot category, not allowd to add anything "
			// Special case of device (first list view)
			if(listView.Name == thisDevice) return;
			#endregion

			ViewData slotCategoryData = (ViewData) listView.Tag;
			ViewData slotData = (ViewData) lvi.Tag;

			// Check if slot allready filled
			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;
			bool bOccupied = this.document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			if(!bOccupied) return;
			if(objectName == "reserved") return;

			// update this.curFullPropNode
			if(this.curSlotData != null && this.curSlotData.Node == slotData.Node && this.curFullPropNode != null) 
			{
				normalPropNode = this.document.SaveSlotProperties(slotData.Node, objectName, curFullPropNode);
			}

			SlotClipboardObject scbo = new SlotClipboardObject();
			scbo.SlotLvi = lvi;
			scbo.ObjectName = objectName;
			if(normalPropNode != null)
			{
				scbo.DataPropNodeText = normalPropNode.InnerXml;
			}
			if(dataSlotNode != null)
			{
				scbo.DataSlotNodeText = dataSlotNode.InnerXml;
			}
			if(dataLabelNode != null)
			{
				scbo.DataLabelNodeText = dataLabelNode.InnerXml;
			}

			// Wrapped in a data object, which Mono's clipboard hands back within the program.
			// The clipboard holds the slot's texts and the source row; a copy records no undo
			// entry.
			System.Windows.Forms.Clipboard.SetDataObject(new DataObject(scbo));
			if(bCut)
			{
				// Recorded before deletion so Undo can refill the slot from these texts.
				this.addUndoableAction(UndoRedoActions.Cut, lvi, null, objectName , normalPropNode==null ? null : normalPropNode.InnerXml, dataSlotNode==null ? null : dataSlotNode.InnerXml, dataLabelNode==null ? null : dataLabelNode.InnerXml , null, document.IsModified);   
				this.deleteObjectFromSlot(slotData);
			}
		}
		#endregion

		#region " Paste "
		public void EditPaste_Click(object sender, System.EventArgs e)
		{
			// Check the selection
			CstmListView listView;
			ListViewItem lvi;
			if(!this.getViewAndItem(out listView, out lvi)) return;

			#region " If device slot category, not allowd to add anything "
			// Special case of device (first list view)
			if(listView.Name == thisDevice) return;
			#endregion

			ViewData slotCategoryData = (ViewData) listView.Tag;
			ViewData slotData = (ViewData) lvi.Tag;


			// Test if something in the clipboard
			IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
			if(dataObject == null) return;

			if(dataObject.GetDataPresent(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData)))
			{
				ElveRo.PG5.XmlTemplateManager.LanverexObjectData data = 
					(ElveRo.PG5.XmlTemplateManager.LanverexObjectData) dataObject.GetData(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData));
				if(data == null) return;

				// Test if we can put an object in the target slot
				System.Xml.XmlNode propNode;
				if(!this.canPutObjectInSlot(slotCategoryData.Data.Name, slotData, data.Name, this.document.GetXmlObjectNode(data.Name,null,null), true, out propNode)) return;

				//record the user command for validation and undo
				this.addUndoableAction(UndoRedoActions.Paste, lvi, null, data.Name , null, null, null, null, document.IsModified);   
				this.putObjectInSlot(slotData.Node, data, null, null, null , propNode);
			}
			else if(dataObject.GetDataPresent(typeof(SlotClipboardObject)))
			{
				SlotClipboardObject scbo = (SlotClipboardObject) dataObject.GetData(typeof(SlotClipboardObject));
				if(scbo == null) return;

				// Test if we can put an object in the target slot
				ElveRo.PG5.XmlTemplateManager.LanverexObjectData objectData = objectManager.GetObjectData(scbo.ObjectName);
				if(objectData == null) return;

				// Pasting a slot's own content back onto it is refused.
				if(scbo.SlotLvi == lvi)
				{
					this.languageManager.Show(this, "@Device_CannotPaste", "@Device_Paste", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				System.Xml.XmlNode node;
				if(!this.canPutObjectInSlot(slotCategoryData.Data.Name, slotData, objectData.Name, this.document.GetXmlObjectNode(scbo.ObjectName,scbo.DataPropNodeText, scbo.DataSlotNodeText), true, out node)) return;

				//record the user command for validation and undo
				this.addUndoableAction(UndoRedoActions.Paste, lvi, null, objectData.Name , scbo.DataPropNodeText,  scbo.DataSlotNodeText, scbo.DataLabelNodeText, null, document.IsModified);   
				this.putObjectInSlot(slotData.Node, objectData, scbo.DataPropNodeText, scbo.DataSlotNodeText, scbo.DataLabelNodeText, null);
			}
		}
		#endregion

		#region " Delete "
		public void EditDelete_Click(object sender, System.EventArgs e)
		{
			// Check the selection
			CstmListView listView;
			ListViewItem lvi;
			if(!this.getViewAndItem(out listView, out lvi)) return;

			#region " If device slot category, not allowd to add anything "
			// Special case of device (first list view)
			if(listView.Name == thisDevice)
			{
				languageManager.Show(this,"@Device_CannotDelete","@Device_Delete",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			#endregion

			ViewData slotData = (ViewData) lvi.Tag;
			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;

			// Check if slot allready filled
			bool bOccupied = document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			if(!bOccupied) return;

			// Delete (confirm)
			System.Windows.Forms.DialogResult result;
			if(document.ObjectManager.HasSlots(objectName))
			{
				//something like the description of an expansion (with spaces replaced)
				string res__titleOfExpansionCard;
				// Desc is cut at its first comma. A missing object, or a Desc without a comma
				// (IndexOf gives -1 and Substring throws), falls back to an empty title.
				try
				{
					//look if we can find the name of the expansion card
					res__titleOfExpansionCard = document.ObjectManager.GetObjectData(objectName).Desc;
					//cut away everything after the comma
					res__titleOfExpansionCard = res__titleOfExpansionCard.Substring(0, res__titleOfExpansionCard.IndexOf(','));
				}
				catch
				{
					//if we cannot find it revert to an empty string (which will be treated by the df5 label as the default i.e. "expansioncard")
					Trace.WriteLineIf(ViewFormTraceSwitch.TraceWarning, String.Format("Warning : object description not found for '{0}'.",objectName));
					res__titleOfExpansionCard = "";
				}
				result = languageManager.Show(this,"@Device_DeleteExpansionContents", res__titleOfExpansionCard,"@Device_Delete",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			}
			else
			{
				result = languageManager.Show(this,"@Device_DeleteContents",slotData.Data.Desc,"@Device_Delete",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			}
			if(result != DialogResult.Yes) return;

			//record the user command for validation and undo
			this.addUndoableAction(UndoRedoActions.Delete, lvi, null , objectName, normalPropNode==null ? null : normalPropNode.InnerXml, dataSlotNode==null ? null : dataSlotNode.InnerXml, dataLabelNode==null ? null : dataLabelNode.InnerXml, null, document.IsModified);   
			this.deleteObjectFromSlot(slotData);
		}

		#endregion

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			menuCut.Enabled = this.EditCutDelete_Enabled();
			menuCopy.Enabled = this.EditCopy_Enabled();
			// Delete follows the same rule as Cut.
			menuDelete.Enabled = this.menuCut.Enabled;
			menuPaste.Enabled = this.EditPaste_Enabled();
			menuProperties.Enabled = this.ShowProperties_Enabled();
			menuChangeDeviceType.Visible = menuSeparator1.Visible = this.ChangeDeviceTypeMenuVisible();
			menuChangeDeviceType.Enabled = !this.Document.ReadOnly;
		}


		public bool EditCutDelete_Enabled()
		{
			if(Document.ReadOnly) return false;
			return CutCopyDeleteEnabledOnCurrentSlot();
		}

		public bool EditCopy_Enabled()
		{
			return CutCopyDeleteEnabledOnCurrentSlot();
		}

		public bool EditPaste_Enabled()
		{
			if(Document.ReadOnly) return false;

			// Check the selection
			CstmListView listView;
			ListViewItem lvi;
			if(!this.getViewAndItem(out listView, out lvi)) return false;

			#region " If device slot category, not allowd to add anything "
			// Special case of device (first list view2)
			if(listView.Name == thisDevice) return false;
			#endregion

			ViewData slotData = (ViewData) lvi.Tag;

			// Test if something in the clipboard
			IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
			if(dataObject == null) return false;


			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;

			// Check if reserved slot
			bool bOccupied = document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			if(bOccupied && objectName == "reserved") return false;

			// Only the clipboard's data type is checked here; whether the object fits is decided
			// when pasting.
			if(dataObject.GetDataPresent(typeof(ElveRo.PG5.XmlTemplateManager.LanverexObjectData)))
			{
				return true;
			}
			if(dataObject.GetDataPresent(typeof(SlotClipboardObject)))
			{
				return true;
			}

			return false;
		}

		private bool CutCopyDeleteEnabledOnCurrentSlot()
		{
			// Check the selection
			CstmListView listView;
			ListViewItem lvi;
			if(getViewAndItem(out listView, out lvi))
			{
				#region " If device slot category, not allowd to add or remove anything "
				// Special case of device (first list view)
				if(listView.Name == thisDevice) return false;
				#endregion

				// Check if fixed slot
				ViewData slotCategoryData = (ViewData) listView.Tag;
				ViewData slotData = (ViewData) lvi.Tag;
				string objectName;
				System.Xml.XmlNode normalPropNode;
				System.Xml.XmlNode dataSlotNode;
				System.Xml.XmlNode dataLabelNode;
				// Fixed slots and reserved rows cannot be cut, copied or deleted.
				if(this.objectManager.IsFixedSlot(slotCategoryData.Data.Name, slotData.Data.Name)) return false;

				// Check if slot allready filled
				bool bOccupied = this.document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
				if(bOccupied && objectName != "reserved") return true;
			}
			return false;
		}

		private bool ShowProperties_Enabled()
		{
			// Check the selection
			CstmListView listView;
			ListViewItem lvi;
			if(getViewAndItem(out listView, out lvi))
			{
				ViewData slotData = (ViewData) lvi.Tag;
				string objectName;
				System.Xml.XmlNode normalPropNode;
				System.Xml.XmlNode dataSlotNode;
				System.Xml.XmlNode dataLabelNode;

				// Check if slot allready filled
				bool bOccupied = this.document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
				if(bOccupied && objectName != "reserved") return true;
			}
			return false;
		}
		private void menuProperties_Click(object sender, System.EventArgs e)
		{
			if(this.MdiParent is MainForm)
			{
				((MainForm)this.MdiParent).ShowAndActivatePropertyWindow();
			}
		}
		#endregion

		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//Selection changed are ignored during drag'n drop
			if(this.inDrag) return;
			// Cleared before the early returns, so a pending tick shows nothing when no row is
			// selected.
			this.hasNewProperties = false;
			this.timer1.Stop();

			CstmListView listView;
			ListViewItem lvi;
			if(!this.getViewAndItem(out listView, out lvi)) return;
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, String.Format("Verbose: listView_SelectedIndexChanged, slot={0} hash={1}.", lvi.Text, lvi.GetHashCode()));

			newSlotData = (ViewData) lvi.Tag;
			hasNewProperties = true;
			// Properties load 500 ms after the last selection change, so moving quickly through
			// rows does not reload the grid for each one.
			timer1.Interval = 500;
			timer1.Start();
		}

		protected void timer1_Tick(object sender, System.EventArgs e)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose : timer1_Tick.");
			this.timer1.Stop();
			if(hasNewProperties)
			{
				Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose: calling showProperties() from timer1_Tick().");
				showProperties(this.newSlotData);
			}
		}

		protected void showProperties(ViewData slotData)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose: showProperties ->");
			this.timer1.Stop();
			this.hasNewProperties = false;
			
			// Save the properties of the current slot
			if(this.curFullPropNode != null) this.SaveProperties();

			// The three current-slot fields are reset together here and set together below.
			// SaveProperties relies on them while PropertiesModified is true.
			this.curSlotData = null;
			this.curObjectData = null ;
			this.curFullPropNode = null ;

			this.PropertiesModified = false;

			if(slotData == null)
			{
				((MainForm) this.MdiParent).xmlPropertyGrid1.SetProperties(string.Empty, string.Empty, null, null, string.Empty);
				return;
			}

			string objectName;
			System.Xml.XmlNode normalPropNode;
			System.Xml.XmlNode dataSlotNode;
			System.Xml.XmlNode dataLabelNode;

			bool bOccupied = document.GetSlotContents(slotData.Node, out objectName, out normalPropNode, out dataSlotNode, out dataLabelNode);
			// A reserved row shows only a title and leaves the current-slot fields null.
			if(objectName == "reserved")
			{
				string sTringa = string.Format("{0} : <reserved slot>", slotData.Data.Desc);
				((MainForm) this.MdiParent).xmlPropertyGrid1.SetProperties(sTringa, "", null, null,  string.Empty);

				return;
			}

			ElveRo.PG5.XmlTemplateManager.LanverexObjectData subData = null;
			if(bOccupied)
			{
				subData = objectManager.GetObjectData(objectName);
			}

			System.Xml.XmlNode fullProperties = null;
			if(bOccupied)
			{
				fullProperties = objectManager.MergePropertiesAndData(subData.Name,normalPropNode);
			}

			string title;
			if(bOccupied == false)
			{
				title = string.Format("{0} : <empty slot>", slotData.Data.Desc);
			}
			else
			{
				title = string.Format("{0} : {1}",slotData.Data.Desc,subData.Desc);
			}
			string fullSlotPath = ElveRo.PG5.XMLTools.DevTool.GetSlotFullPathFromSlotNode(slotData.Node);
			
			this.curSlotData = slotData;
			this.curObjectData = subData;
			this.curFullPropNode = fullProperties;

			System.Diagnostics.Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, String.Format("Info: Showing properties : {0}",title));

			((MainForm) this.MdiParent).xmlPropertyGrid1.SetProperties(title, fullSlotPath, (System.Xml.XmlElement) fullProperties, this.document.GetDeviceElement(), this.document.FilePath, this.document.ReadOnly);
			this.MdiParent.Focus();
		}

		public void SaveProperties()
		{
			this.timer1.Stop();
			// Stopping the timer also drops a selection still waiting to be shown. The flag is
			// cleared before writing, so a failing write is not retried.
			if(!PropertiesModified) return;
			this.PropertiesModified =false;
			document.SaveSlotProperties(curSlotData.Node, curObjectData.Name ,curFullPropNode);
		}

		private void listView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Keys key = e.KeyCode;
			if(key == Keys.Home || key == Keys.End)
			{
				// get first and las list view
				CstmListView lv1 = null;
				// First and last slot lists in Controls order; Home and End jump across all of
				// them.
				CstmListView lv2 = null;
				foreach(Control control in this.Controls)
				{
					if(control is CstmListView)
					{
						CstmListView lv = (CstmListView) control;
						if(lv1 == null)
						{
							lv1 = lv;
						}
						else
						{
							lv2 = lv;
						}
					}
				}

				if(lv2 == null) lv2 = lv1;
				if(key == Keys.Home)
				{
					this.selectSlot(lv1.Items[0]);
				}
				else
				{
					this.selectSlot(lv2.Items[lv2.Items.Count - 1]);
				}
				e.Handled = true;
			}
			else if(key == Keys.Up || key == Keys.Down || key == Keys.PageUp || key == Keys.PageDown)
			{
				CstmListView listView = (CstmListView) sender;
				if(listView == null) return;
				
				// Recherche de l'élément sélectionné.
				ListViewItem lvi = listView.FocusedItem;
				if(lvi == null) return;
				
				// Get cat list
				int currentCat = -1;
				// Lists are kept in Controls order, and currentCat is the index of the one holding
				// the focus.
				System.Collections.ArrayList arrayOfCategories = new System.Collections.ArrayList();
				foreach(Control control in this.Controls)
				{
					if(control is CstmListView)
					{
						arrayOfCategories.Add(control);
						if((CstmListView) control == listView) currentCat = arrayOfCategories.Count-1;
					}
				}
				
				// Déplacement sur l'élément précédent.
				if(key == Keys.Up && lvi.Index == 0)
				{
					// Up and Down cross into the neighbouring list only at a list's edge.
					if(currentCat == 0)
					{
						return;
					}
					else
					{
						listView = (CstmListView) arrayOfCategories[currentCat-1];
						lvi = listView.Items[listView.Items.Count-1];
					}
				}
					// Déplacement sur l'élément suivant.
				else if(key == Keys.Down)
				{
					if(lvi.Index == listView.Items.Count-1)
					{
						if(currentCat == arrayOfCategories.Count-1)
						{
							return;
						}
						else
						{
							listView = (CstmListView) arrayOfCategories[currentCat+1];
							lvi = listView.Items[0];
						}
					}
					else
					{
						// Down inside a list is left to the list itself.
						return;
					}
				}
					// Déplacement sur la page précédente.
				else if(key == Keys.PageUp && currentCat > 0)
				{
					listView = (CstmListView) arrayOfCategories[currentCat-1];
					// Page Up and Page Down jump to the first row of the previous or next list.
					lvi = listView.Items[0];
				}
					// Déplacement sur la page suivante.
				else if(key == Keys.PageDown && currentCat < arrayOfCategories.Count-1)
				{
					listView = (CstmListView) arrayOfCategories[currentCat+1];
					lvi = listView.Items[0];
				}
				else
				{
					return;
				}

				this.selectSlot(lvi);
				e.Handled = true;
			}
			else if(key == Keys.Tab)
			{
				// Move the focus to the property grid
				MainForm mainForm = (MainForm) this.MdiParent;
				mainForm.xmlPropertyGrid1.Select();
				mainForm.xmlPropertyGrid1.Focus();
			}
		}

		protected void listView_MouseWheel(object sender,MouseEventArgs e)
		{
			int nbClicks = e.Delta;

			// One wheel notch is 120, and each started notch sends one arrow key. Scrolling
			// therefore moves row by row and crosses lists through listView_KeyDown. Example:
			// Delta -240 sends two {DOWN}, Delta 60 sends one {UP}.
			if(nbClicks < 0)
			{
				while(nbClicks < 0)
				{
					System.Windows.Forms.SendKeys.Send("{DOWN}");
					nbClicks += 120;
				}
			}
			else if(nbClicks > 0)
			{
				while(nbClicks > 0)
				{
					System.Windows.Forms.SendKeys.Send("{UP}");
					nbClicks -= 120;
				}
			}
		}

		protected void listView_MouseDown(object sender,MouseEventArgs e)
		{
			CstmListView listView = (CstmListView) sender;
			ListViewItem lvi = listView.GetItemAt(e.X,e.Y);
			if(lvi != null)
			{
				// if clicked on a specific item, select it
				this.selectSlot(lvi);
				// A click shows properties at once, without waiting for the selection timer.
				showProperties((ViewData) lvi.Tag);
			}
			
		}

		protected void listView_DoubleClick(object sender, EventArgs e)
		{
			CstmListView listView = sender as CstmListView;
			if(listView == null) return;
			if(listView.SelectedItems.Count != 1) return;
			ListViewItem lviSelected = listView.SelectedItems[0];
			ViewData data = lviSelected.Tag as ViewData;
			if(data == null) return;

			// double click on device
			if(data.Data.Name == deviceSlotName)	// device.device
			{
				// Click on the device slot
				MainForm mainForm = this.MdiParent as MainForm ;
				// Only the device's own row ('this.this') opens the device type change, and only
				// in the active child.
				if(mainForm == null) return;
				if(this != mainForm.ActiveMdiChild)
				{
					return;
				}

				mainForm.fileChangeDeviceType_Click(sender, e);
			}
		}
		#region " Undo-redo "
		protected void addUndoableAction(UndoRedoActions action, 
										 System.Windows.Forms.ListViewItem slotLvi, 
										 System.Windows.Forms.ListViewItem destSlotLvi,
										 string sObjectName,
										 string sDataPropNodeText,
										 string sDataSlotNodeText,
										 string sDataLabelText,
										 DevDocument devDocument,
										 bool bIsModified)
			{
				// Any new user action makes the redo history unreachable, so it is discarded.
				redoArray.Clear();
				UndoRedoData data = new UndoRedoData(action, slotLvi, destSlotLvi, sObjectName, sDataPropNodeText, sDataSlotNodeText, sDataLabelText, devDocument, bIsModified);
				// Both lists keep the newest entry at index 0 and hold at most MAXUNDOLEVEL
				// entries. When a list is full, the oldest entry at MAXUNDOLEVEL-1 is dropped.
				// Example: with 10 entries, an 11th removes index 9 and then takes index 0.
				if(undoArray.Count == MAXUNDOLEVEL)
				{
					undoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				undoArray.Insert(0, data);
			}
	

		/// <summary>
		/// Delete the undo redo arrays.
		/// </summary>
		protected void clearUndoRedo()
		{
			this.undoArray.Clear();
			this.redoArray.Clear();
		}

		public bool CanUndo(out string undoAction)
		{
			if(undoArray.Count == 0)
			{
				undoAction = null;
				return false;
			}
		
			UndoRedoData undoRedoData = (UndoRedoData) undoArray[0];
			undoAction = getUndoRedoActionText(ref undoRedoData);
			return true;
		}

		public bool CanRedo(out string redoAction)
		{
			if(redoArray.Count == 0)
			{
				redoAction = null;
				return false;
			}
		
			UndoRedoData undoRedoData = (UndoRedoData) redoArray[0];
			redoAction = getUndoRedoActionText(ref undoRedoData);
			return true;
		}

		protected string getUndoRedoActionText(ref UndoRedoData undoRedoData)
		{
			switch(undoRedoData.Action)
			{
				case UndoRedoActions.Cut:
					return this.languageManager.GetMessage("@Device_Cut");
				case UndoRedoActions.Copy:
					return this.languageManager.GetMessage("@Device_Copy");
				case UndoRedoActions.Paste:
					return this.languageManager.GetMessage("@Device_Paste");
				case UndoRedoActions.Delete:
					return this.languageManager.GetMessage("@Device_Delete");
				case UndoRedoActions.Insert:
					return this.languageManager.GetMessage("@Device_Insert");
				case UndoRedoActions.Move:
					return this.languageManager.GetMessage("@Device_Move");
				case UndoRedoActions.ChangeDeviceType:
					return this.languageManager.GetMessage("@Device_ChangeType");
				case UndoRedoActions.Upload:
					return this.languageManager.GetMessage("@Device_Upload");
				case UndoRedoActions.LabelEdition:
					return this.languageManager.GetMessage("@Device_LabelEdition");
				default:
					return null;        
			}
		}

		public void Undo()
		{
			if(undoArray.Count == 0) return;
			// Undo takes the newest entry; slot actions move unchanged onto the redo list.
			UndoRedoData undoRedoData = (UndoRedoData) undoArray[0];
			undoArray.RemoveAt(0);
			if(undoRedoData.Action != UndoRedoActions.ChangeDeviceType && undoRedoData.Action != UndoRedoActions.Upload && undoRedoData.Action != UndoRedoActions.LabelEdition)
			{
				if(redoArray.Count == MAXUNDOLEVEL)
				{
					redoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				redoArray.Insert(0, undoRedoData);
			}

			ViewData data = null;
			ElveRo.PG5.XmlTemplateManager.LanverexObjectData obData = null;
			if(undoRedoData.SlotLvi != null)
			{
				data = (ViewData) undoRedoData.SlotLvi.Tag;
				obData = objectManager.GetObjectData(undoRedoData.sObjectName);
			}

			if(undoRedoData.Action == UndoRedoActions.Delete)
			{
				this.putObjectInSlot(data.Node,obData,undoRedoData.sDataPropNodeText, undoRedoData.sDataSlotNodeText, undoRedoData.sDataLabelNodeText, null);
				selectSlot(undoRedoData.SlotLvi);
				// IsModified goes back to its value at the time the action was recorded, after
				// putObjectInSlot has set it to true.
				document.IsModified = undoRedoData.bIsModified;
			}
			else if(undoRedoData.Action == UndoRedoActions.Cut)
			{
				IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
				if(dataObject != null)
				{
					SlotClipboardObject scbo = (SlotClipboardObject) dataObject.GetData(typeof(SlotClipboardObject));
					if(scbo != null)
					{
						objectManager.GetObjectData(scbo.ObjectName);
					}
				}
				
				// The clipboard is emptied so the cut content, now back in its slot, cannot be
				// pasted a second time.
				System.Windows.Forms.Clipboard.SetDataObject("");
				this.putObjectInSlot(data.Node,obData,undoRedoData.sDataPropNodeText, undoRedoData.sDataSlotNodeText, undoRedoData.sDataLabelNodeText,null);
				selectSlot(undoRedoData.SlotLvi);
				document.IsModified = undoRedoData.bIsModified;
			}
			else if(undoRedoData.Action == UndoRedoActions.Insert)
			{
				selectSlot(undoRedoData.SlotLvi);
				this.deleteObjectFromSlot(data);
				document.IsModified = undoRedoData.bIsModified;
			}
			else if(undoRedoData.Action == UndoRedoActions.Move)
			{
				// A move is undone by emptying the destination first, then refilling the source
				// from the texts saved with the entry.
				ViewData data2 = (ViewData) undoRedoData.DestSlotLvi.Tag;
				this.deleteObjectFromSlot(data2);
				this.putObjectInSlot(data.Node,obData, undoRedoData.sDataPropNodeText, undoRedoData.sDataSlotNodeText, undoRedoData.sDataLabelNodeText,null);
				selectSlot(undoRedoData.SlotLvi);
				document.IsModified = undoRedoData.bIsModified;
			}
			else if(undoRedoData.Action == UndoRedoActions.Paste)
			{
				selectSlot(undoRedoData.SlotLvi);
				deleteObjectFromSlot(data);
				// The pasted content is put back on the clipboard so it can be pasted again, as
				// before the paste.
				SlotClipboardObject scbo = new SlotClipboardObject();
				scbo.SlotLvi = undoRedoData.SlotLvi;
				scbo.ObjectName = obData.Name;
				if(undoRedoData.sDataPropNodeText!=null) scbo.DataPropNodeText = undoRedoData.sDataPropNodeText;
				System.Windows.Forms.Clipboard.SetDataObject(new DataObject(scbo));
				document.IsModified = undoRedoData.bIsModified;
			}
			else if(undoRedoData.Action == UndoRedoActions.Copy)
			{
				selectSlot(undoRedoData.SlotLvi);
				System.Windows.Forms.Clipboard.SetDataObject("");
			}
			else if(undoRedoData.Action == UndoRedoActions.ChangeDeviceType)
			{
				// Device changes are not replayed from the entry itself. The document being left
				// is pushed as the redo entry and the stored document is restored. Passing true
				// keeps ChangeDevice from adding another undo entry.
				UndoRedoData undoRedoData2 = new UndoRedoData(UndoRedoActions.ChangeDeviceType, null, null, string.Empty, string.Empty, string.Empty, string.Empty, document, document.IsModified);   
				if(redoArray.Count == MAXUNDOLEVEL)
				{
					redoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				redoArray.Insert(0, undoRedoData2);
				ChangeDevice(undoRedoData.DeviceDocument, DeviceDocumentChangeReasons.UserAction, true);
			}
			else if(undoRedoData.Action == UndoRedoActions.Upload)
			{
				UndoRedoData undoRedoData2 = new UndoRedoData(UndoRedoActions.Upload, null, null, string.Empty, string.Empty, string.Empty, string.Empty, document, document.IsModified);   
				if(redoArray.Count == MAXUNDOLEVEL)
				{
					redoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				redoArray.Insert(0, undoRedoData2);
				ChangeDevice(undoRedoData.DeviceDocument, DeviceDocumentChangeReasons.AfterUpload, true);
			}
			else if(undoRedoData.Action == UndoRedoActions.LabelEdition)
			{
				UndoRedoData undoRedoData2 = new UndoRedoData(UndoRedoActions.LabelEdition, null, null, string.Empty, string.Empty, string.Empty, string.Empty, document, document.IsModified);   
				if(redoArray.Count == MAXUNDOLEVEL)
				{
					redoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				redoArray.Insert(0, undoRedoData2);
				ChangeDevice(undoRedoData.DeviceDocument, DeviceDocumentChangeReasons.AfterLabelEdition, true);
			}
		}
	

		public void Redo()
		{
			if(redoArray.Count == 0) return;
			UndoRedoData undoRedoData = (UndoRedoData) redoArray[0];
			redoArray.RemoveAt(0);
			if(undoRedoData.Action != UndoRedoActions.ChangeDeviceType && undoRedoData.Action != UndoRedoActions.Upload && undoRedoData.Action != UndoRedoActions.LabelEdition)
			{
				if(undoArray.Count == MAXUNDOLEVEL)
				{
					undoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				undoArray.Insert(0, undoRedoData);
			}

			ElveRo.PG5.XmlTemplateManager.LanverexObjectData obData = null;
			ViewData data = null;
			// Device-change entries carry string.Empty as the object name and no list item, so
			// slot data is looked up only for slot actions.
			if(undoRedoData.sObjectName != string.Empty)
			{
				obData = objectManager.GetObjectData(undoRedoData.sObjectName);
				data = (ViewData) undoRedoData.SlotLvi.Tag;
			}

			if(undoRedoData.Action == UndoRedoActions.Delete)
			{
				this.deleteObjectFromSlot(data);
				selectSlot(undoRedoData.SlotLvi);
			}
			else if(undoRedoData.Action == UndoRedoActions.Cut)
			{
				//put data into our clipboard
				SlotClipboardObject scbo = new SlotClipboardObject();
				scbo.SlotLvi = undoRedoData.SlotLvi;
				scbo.ObjectName = obData.Name;
				if(undoRedoData.sDataPropNodeText!=null) scbo.DataPropNodeText = undoRedoData.sDataPropNodeText;
				System.Windows.Forms.Clipboard.SetDataObject(new DataObject(scbo));

				this.deleteObjectFromSlot(data);
			}
			else if(undoRedoData.Action == UndoRedoActions.Insert)
			{
				selectSlot(undoRedoData.SlotLvi);
				this.putObjectInSlot(data.Node,obData, undoRedoData.sDataPropNodeText, undoRedoData.sDataSlotNodeText,  undoRedoData.sDataLabelNodeText,null);
			}
			else if(undoRedoData.Action == UndoRedoActions.Move)
			{
				ViewData data2 = (ViewData) undoRedoData.DestSlotLvi.Tag;
				// Redo repeats the move in its original order: empty the source, then fill the
				// destination.
				this.deleteObjectFromSlot(data);
				selectSlot(undoRedoData.DestSlotLvi);
				this.putObjectInSlot(data2.Node,obData,undoRedoData.sDataPropNodeText, undoRedoData.sDataSlotNodeText, undoRedoData.sDataLabelNodeText, null);
			}
			else if(undoRedoData.Action == UndoRedoActions.Paste)
			{
				IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
				if(dataObject != null)
				{
					SlotClipboardObject scbo = (SlotClipboardObject) dataObject.GetData(typeof(SlotClipboardObject));
					if(scbo != null)
					{
						objectManager.GetObjectData(scbo.ObjectName);
					}
				}
				selectSlot(undoRedoData.SlotLvi);
				this.putObjectInSlot(data.Node,obData, undoRedoData.sDataPropNodeText, undoRedoData.sDataSlotNodeText, undoRedoData.sDataLabelNodeText, null);
			}
			else if(undoRedoData.Action == UndoRedoActions.Copy)
			{
				selectSlot(undoRedoData.SlotLvi);

				// retieve the actual slot content
				string originalObjectName;
				System.Xml.XmlNode originalPropNodeBlaBla;
				System.Xml.XmlNode originalSlotNodeBlaBla;
				System.Xml.XmlNode originalLabelNodeBlaBla;
				this.document.GetSlotContents(data.Node, out originalObjectName, out originalPropNodeBlaBla, out originalSlotNodeBlaBla, out originalLabelNodeBlaBla);

				// get data into the originally destroyed clipboard
				SlotClipboardObject scbo = new SlotClipboardObject();
				scbo.SlotLvi = undoRedoData.SlotLvi;
				scbo.ObjectName = obData.Name;
				if(undoRedoData.sDataPropNodeText != null) scbo.DataPropNodeText = undoRedoData.sDataPropNodeText;
				System.Windows.Forms.Clipboard.SetDataObject(new DataObject(scbo));
			}
			else if(undoRedoData.Action == UndoRedoActions.ChangeDeviceType)
			{
				UndoRedoData undoRedoData2 = new UndoRedoData(UndoRedoActions.ChangeDeviceType, null, null, string.Empty, string.Empty, string.Empty, string.Empty, document, document.IsModified);   
				if(undoArray.Count == MAXUNDOLEVEL)
				{
					undoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				undoArray.Insert(0, undoRedoData2);
				ChangeDevice(undoRedoData.DeviceDocument, DeviceDocumentChangeReasons.UserAction, true);
			}
			else if(undoRedoData.Action == UndoRedoActions.Upload)
			{
				UndoRedoData undoRedoData2 = new UndoRedoData(UndoRedoActions.Upload, null, null, string.Empty, string.Empty, string.Empty, string.Empty, document, document.IsModified);   
				if(undoArray.Count == MAXUNDOLEVEL)
				{
					undoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				undoArray.Insert(0, undoRedoData2);
				ChangeDevice(undoRedoData.DeviceDocument, DeviceDocumentChangeReasons.AfterUpload, true);
			}
			else if(undoRedoData.Action == UndoRedoActions.LabelEdition)
			{
				UndoRedoData undoRedoData2 = new UndoRedoData(UndoRedoActions.LabelEdition, null, null, string.Empty, string.Empty, string.Empty, string.Empty, document, document.IsModified);   
				if(undoArray.Count == MAXUNDOLEVEL)
				{
					undoArray.RemoveAt(MAXUNDOLEVEL-1);
				}
				undoArray.Insert(0, undoRedoData2);
				ChangeDevice(undoRedoData.DeviceDocument, DeviceDocumentChangeReasons.AfterLabelEdition, true);
			}
		}
		#endregion

		#region " Validation message selection handler"
		private void On_MWMessageSelected(object sender, ElveRo.PG5.MessageWindow.MessageSelectionEventArgs messageArg)
		{
			Trace.WriteLineIf(ViewFormTraceSwitch.TraceVerbose, "Verbose: On_MWMessageSelected");
			ElveRo.PG5.Messages.MessageData currentMessage = messageArg.Message;

			if(currentMessage == null)
			{
				Trace.WriteLineIf(ViewFormTraceSwitch.TraceWarning, "Warning : the selected message contains no data (null)");
				return;
			}

			//general DeviceConfigurator messages contain a string formatted like fieldA.fieldB.fieldC, which are the respective 
			//tag values of the corresponding slot (e.g. 2.X.IOA. which is Category[@name='X']->Slot[@name='IOA']@x)
			if(currentMessage.Tag is string)
			{
				this.selectSlot((string) currentMessage.Tag);
				return;
			}
            
            //EXB validation code messages contain a XmlNode that refers to the  Category[@name='X']->Slot[@name='IOA']@x in the template file
			if(currentMessage.Tag is System.Xml.XmlNode)
			{
				// Looked up by node identity, so the node must be one of this document's slot
				// nodes.
				this.selectSlot((System.Xml.XmlNode) currentMessage.Tag);
				return;
			}
         
            Trace.WriteLineIf(ViewFormTraceSwitch.TraceWarning, "Warning: the selected message is not valid");
		}
		#endregion

		#region " Language Management "

		public void SetLanguage()
		{
			// first if the language manager doesn't exist, create one
			if(this.languageManager == null)
			{
				this.languageManager = new ElveRo.PG5.LanguageManagement.LanguageManager(this);
			}
			
			// Do it the old fashion way, because retail localization is now managed by default .Net functionnalities.
			// Save the curent view state and replace it by a new view.
			this.languageManager.SetControlLanguage(this,this.contextMenu1);
			MainForm mainForm = (MainForm) this.MdiParent ;
			Form activeChildForm = mainForm.ActiveMdiChild;

			// reomove all controls
			for(int i = this.Controls.Count -1; i >= 0 ; i--)
			{
				// All slot lists are rebuilt so their texts are read again in the new language.
				this.Controls.RemoveAt(i);
			}

			// create the new device view
			this.CreateView();
		}
		#endregion

		#region " Help "
		// F1 pressed, display help
		private void ViewForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ElveRo.PG5.HelpManagement.HelpManager.ShowTopic(this,sHELPTOPIC);
		}
		#endregion
		#region " Windows Form Designer generated code"
		/// <summary>
		/// Libérer les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewForm));
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuChangeDeviceType = new System.Windows.Forms.MenuItem();
			this.menuSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuCut = new System.Windows.Forms.MenuItem();
			this.menuCopy = new System.Windows.Forms.MenuItem();
			this.menuPaste = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuProperties = new System.Windows.Forms.MenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuChangeDeviceType,
																						  this.menuSeparator1,
																						  this.menuCut,
																						  this.menuCopy,
																						  this.menuPaste,
																						  this.menuDelete,
																						  this.menuSeparator2,
																						  this.menuProperties});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuChangeDeviceType
			// 
			this.menuChangeDeviceType.Index = 0;
			this.menuChangeDeviceType.Text = "C&hange Device Type...";
			this.menuChangeDeviceType.Visible = false;
			this.menuChangeDeviceType.Click += new System.EventHandler(this.menuChangeDeviceType_Click);
			// 
			// menuSeparator1
			// 
			this.menuSeparator1.Index = 1;
			this.menuSeparator1.Text = "-";
			this.menuSeparator1.Visible = false;
			// 
			// menuCut
			// 
			this.menuCut.Index = 2;
			this.menuCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.menuCut.Text = "Cu&t";
			this.menuCut.Click += new System.EventHandler(this.EditCutCopy_Click);
			// 
			// menuCopy
			// 
			this.menuCopy.Index = 3;
			this.menuCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuCopy.Text = "&Copy";
			this.menuCopy.Click += new System.EventHandler(this.EditCutCopy_Click);
			// 
			// menuPaste
			// 
			this.menuPaste.Index = 4;
			this.menuPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuPaste.Text = "&Paste";
			this.menuPaste.Click += new System.EventHandler(this.EditPaste_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Index = 5;
			this.menuDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.menuDelete.Text = "&Delete";
			this.menuDelete.Click += new System.EventHandler(this.EditDelete_Click);
			// 
			// menuSeparator2
			// 
			this.menuSeparator2.Index = 6;
			this.menuSeparator2.Text = "-";
			// 
			// menuProperties
			// 
			this.menuProperties.Index = 7;
			this.menuProperties.Text = "P&roperties ...";
			this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// ViewForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.ClientSize = new System.Drawing.Size(880, 556);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ViewForm";
			this.Deactivate += new System.EventHandler(this.ViewForm_Deactivate);
			this.Closed += new System.EventHandler(this.viewForm_Closed);
			this.Activated += new System.EventHandler(this.viewForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.viewForm_Closing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ViewForm_HelpRequested);
			this.Load += new System.EventHandler(this.ViewForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
