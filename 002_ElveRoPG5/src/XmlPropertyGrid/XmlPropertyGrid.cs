namespace ElveRo.PG5.XmlPropertyGrid {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;

	using ElveRo.PG5.Messages;
	using ElveRo.PG5.LanguageManagement;
	using ElveRo.PG5.HelpManagement;
	
	/// <summary>
	/// Summary description for PropertyGrid.
	/// </summary>
	/// 
	[ToolboxBitmap(typeof(System.Drawing.Bitmap))]
	public class XmlPropertyGrid: System.Windows.Forms.UserControl, ILanguage { 		
		#region defines
		public delegate void DelegatePropertyValueChanged(object sender, XmlPropertyChangedEventArgs e);
		public delegate void DelegateValidationErrorHandler(object sender, PropertyValidationErrorEventArgs e);
		#endregion

		#region variables
		private System.ComponentModel.Container components;
		public System.Windows.Forms.PropertyGrid	property_Grid;
		private System.Windows.Forms.Label label_Item;
		private System.Windows.Forms.ContextMenu contextMenuPropGrid;
		private System.Windows.Forms.MenuItem menuItemSetDefault;
		private XMLPropertiesManager xPropManager = null;
		ElveRo.PG5.LanguageManagement.LanguageManager languageManager = null;
		#endregion

		#region properties
		public bool CanUndo {
			get{
				// The manager is created in the constructor, so these properties are always backed
				// once construction finishes.
				return(xPropManager.CanUndo);
			}
		}
		
		public bool CanRedo {
			get{
				return(xPropManager.CanRedo);
			}
		}
		#endregion

		#region methods
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.property_Grid = new System.Windows.Forms.PropertyGrid();
			this.contextMenuPropGrid = new System.Windows.Forms.ContextMenu();
			this.menuItemSetDefault = new System.Windows.Forms.MenuItem();
			this.label_Item = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// property_Grid
			// 
			this.property_Grid.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.property_Grid.ContextMenu = this.contextMenuPropGrid;
			this.property_Grid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.property_Grid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.property_Grid.Location = new System.Drawing.Point(4, 25);
			this.property_Grid.Name = "property_Grid";
			this.property_Grid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.property_Grid.Size = new System.Drawing.Size(264, 211);
			this.property_Grid.TabIndex = 0;
			this.property_Grid.ToolbarVisible = false;
			// 
			// contextMenuPropGrid
			// 
			this.contextMenuPropGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.menuItemSetDefault});
			this.contextMenuPropGrid.Popup += new System.EventHandler(this.contextMenuPropGrid_Popup);
			// 
			// menuItemSetDefault
			// 
			this.menuItemSetDefault.Index = 0;
			this.menuItemSetDefault.Text = "&Set Default";
			this.menuItemSetDefault.Click += new System.EventHandler(this.menuItemSetDefault_Click);
			// 
			// label_Item
			// 
			this.label_Item.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label_Item.BackColor = System.Drawing.SystemColors.Window;
			this.label_Item.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_Item.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Item.Location = new System.Drawing.Point(4, 4);
			this.label_Item.Name = "label_Item";
			this.label_Item.Size = new System.Drawing.Size(264, 16);
			this.label_Item.TabIndex = 1;
			// 
			// XmlPropertyGrid
			// 
			this.Controls.Add(this.label_Item);
			this.Controls.Add(this.property_Grid);
			this.Name = "XmlPropertyGrid";
			this.Size = new System.Drawing.Size(272, 240);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.propertyGrid_HelpRequested);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.propertyGrid_Validating);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		
		#region events
		private DelegateValidationErrorHandler delegate_ValidationError;
		public event DelegateValidationErrorHandler ValidationErrorHandler {
			// The Synchronized accessors lock on this instance while the handler list changes.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{
				delegate_ValidationError += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{
				delegate_ValidationError -= value;
			}
		}

		private DelegatePropertyValueChanged delegate_PropertyValueChanged;
		public event DelegatePropertyValueChanged PropertyValueChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{
				delegate_PropertyValueChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{
				delegate_PropertyValueChanged -= value;
			}
		}

		#endregion
		
		#region construction
		/// <summary>
		/// Initializes the control
		/// </summary>
		public XmlPropertyGrid() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// *******************************************
			// instantiate property grid manipulator
			// *******************************************
			xPropManager = new XMLPropertiesManager(property_Grid);
			xPropManager.gridHandle = this;
			// The manager holds no reference to the grid's refresh or change events. It reaches
			// back through these delegates, so they must be set before any properties are
			// attached.
			xPropManager.RefreshGrid = new XMLPropertiesManager.RefreshGridDelegate(RefreshGrid);
			xPropManager.PropertyValueUpdate = new XMLPropertiesManager.PropertyValueUpdateDelegate(PropertyValueHasBeenChanged);
		}
		#endregion
		
		#region public methods

		/// <summary>
		/// Attach a set of properties to this property grid object
		/// </summary>
		/// <param name="sObjectName">Name of the object to which the properties will be attached</param>
		/// <param name="sObjectLocation">Full document id of the object</param>
		/// <param name="xProperties">Properties of the object</param>
		/// <param name="xDevice">Device definition to which these properties apply</param>
		/// <param name="sDeviceFilePath">Full path to the device file (used in event that the device definition must be obtained from the file referenced in this control</param>
		public void SetProperties(string sObjectName, string sObjectLocation, XmlElement xProperties, XmlElement xDevice, string sDeviceFilePath) {
			// This overload opens the panel editable.
			SetProperties(sObjectName, sObjectLocation, xProperties, xDevice, sDeviceFilePath, false);
		}

		/// <summary>
		/// Attach a set of properties to this property grid object
		/// </summary>
		/// <param name="sObjectName">Name of the object to which the properties will be attached</param>
		/// <param name="sCurrentSlotFullPath">Full document id of the object</param>
		/// <param name="xProperties">Properties of the object</param>
		/// <param name="xDevice">Device definition to which these properties apply</param>
		/// <param name="sDeviceFilePath">Full path to the device file (used in event that the device definition must be obtained from the file referenced in this control</param>
		/// <param name="bReadOnly">Should this property grid be a read-only version or not</param>
		public void SetProperties(string sObjectName, string sCurrentSlotFullPath, XmlElement xProperties, XmlElement xDevice, string sDeviceFilePath, bool bReadOnly) {
			label_Item.Text = sObjectName;
			// The tag keeps the full path for validation. The visible label shows only the name.
			label_Item.Tag = sCurrentSlotFullPath;
			xPropManager.SetXMLRootElement(xProperties, bReadOnly, sObjectName, xDevice, sCurrentSlotFullPath, sDeviceFilePath);
		}

		/// <summary>
		/// Undo functionality
		/// </summary>
		public void Undo() {
			xPropManager.Undo();
			// The grid is not updated by the manager's Undo, so the selected object is reassigned
			// to show the restored values.
			property_Grid.SelectedObject = xPropManager.ObjectForGrid;
		}
		
		/// <summary>
		/// Redo functionality
		/// </summary>
		public void Redo() {
			xPropManager.Redo();
			property_Grid.SelectedObject = xPropManager.ObjectForGrid;
		}

		/// <summary>
		/// Gives the focus to the property grid 
		/// </summary>
		public void SetFocus() {
			property_Grid.Focus();
		}

		#endregion
		#region private methods
		/// <summary>
		/// Force a refresh of the property grid by setting selected object 
		/// </summary>
		/// <param name="objectProperties">property sheet with which grid will be manipulated </param>
		private void RefreshGrid(object objectProperties) {
			// Assigning SelectedObject rebuilds the grid rows, so the manager's own edits show up
			// only after this runs. Reassigning the same object instance still forces the rebuild.
			property_Grid.SelectedObject = objectProperties;
		}

		/// <summary>
		/// Tells everyone who is interested that a property value has been updated
		/// </summary>
		/// <param name="xProperty"></param>
		private void PropertyValueHasBeenChanged(XmlElement xProperty) {
			// The event fires only when someone subscribes. Otherwise no args object is built.
			if (delegate_PropertyValueChanged != null) {
				XmlPropertyChangedEventArgs args = new XmlPropertyChangedEventArgs(xProperty);
				delegate_PropertyValueChanged(this, args);
			}
		}
		#endregion

		#region event override procedures
		private void propertyGrid_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent) {
			HelpManager.ShowTopic(this, "TPC_PropertyWindow");			
			// Setting Handled stops the help request from bubbling up to the parent form, which
			// would otherwise show a second help topic.
			hlpevent.Handled = true;
		}

		private void propertyGrid_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (xPropManager != null) {
				// The label's text and tag are the object name and slot path from the last
				// SetProperties call. Before any call, the tag is null and the cast passes null
				// on.
				MessageList messages = xPropManager.ValidationRequest(label_Item.Text, (string)label_Item.Tag);
				// A null list means there is nothing to report. The Cancel flag is never set, so
				// an error does not keep focus in the panel; the host decides what to do.
				if (messages != null && delegate_ValidationError != null) {
					PropertyValidationErrorEventArgs args = new PropertyValidationErrorEventArgs(messages);
					delegate_ValidationError(this, args);
				}
			}
		}
		#endregion
		# region context menu event handlers
		/// <summary>
		/// Event handler for set default menu item dispatched from context menu
		/// </summary>
		private void menuItemSetDefault_Click(object sender, System.EventArgs e) {
			GridItem intSelectedItem = property_Grid.SelectedGridItem;
			if (intSelectedItem != null && xPropManager != null) {
				if (intSelectedItem.GridItemType == GridItemType.Property) {
					xPropManager.SetDefaultValue(intSelectedItem.Label);
					// Reset is looked up by the row's visible label, so this works only while
					// labels match the names the manager knows. The grid is reloaded afterwards to
					// show the default.
					property_Grid.SelectedObject = xPropManager.ObjectForGrid;
				}
				else if (intSelectedItem.GridItemType == System.Windows.Forms.GridItemType.Category) {
					// A category row resets every setting under that category label, not only the
					// selected row.
					xPropManager.SetDefaultValueToCategory(intSelectedItem.Label);
					property_Grid.SelectedObject = xPropManager.ObjectForGrid;
				}
			}
		}

		private void contextMenuPropGrid_Popup(object sender, System.EventArgs e) {
			// xPropManager is read here before the null check below. The panel-wide read-only flag
			// wins over the per-row flags, so the menu item stays disabled in a read-only panel.
			if (xPropManager.GeneralReadOnly) {
				menuItemSetDefault.Enabled = false;
				return;
			}
			GridItem intSelectedItem = property_Grid.SelectedGridItem;
			if (intSelectedItem == null || xPropManager == null) {
				menuItemSetDefault.Enabled = false;
				return;
			}

			// Rows that are neither a property nor a category leave Enabled as it was from the
			// last popup.
			if (intSelectedItem.GridItemType == GridItemType.Property) {
				menuItemSetDefault.Enabled = !xPropManager.PropertyIsReadOnly(intSelectedItem.Label);
			}
			else if (intSelectedItem.GridItemType == System.Windows.Forms.GridItemType.Category) {
				menuItemSetDefault.Enabled = !xPropManager.CategoryIsReadOnly(intSelectedItem.Label);
			}
		}
		#endregion

		#region ILanguage Members

		public void SetLanguage() {
			// The language manager is created on first use and reused on later language switches.
			if (languageManager == null) {
				languageManager = new LanguageManager(this);
			}
			languageManager.SetControlLanguage(this);

			// apply to the menus owned by the application
			if (xPropManager != null) {
				xPropManager.SetLanguage();
			}
		}

		#endregion
	}
}
