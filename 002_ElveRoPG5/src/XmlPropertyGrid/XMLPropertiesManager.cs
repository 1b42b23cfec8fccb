/*
 * Turns an XML property list into a PropertyTable for a PropertyGrid and keeps the two in step.
 * SetXMLRootElement loads a list, runs its notification script once with no modified property,
 * builds the table and calls RefreshGrid. Every change (a grid edit, a default reset, undo or
 * redo) edits the XML in place, and the table is then rebuilt from the XML rather than patched.
 * Edits also store a deep clone of the earlier root for undo and rerun the notification script.
 * Selecting a property copies its limits into the static fields of the converters and editors.
 * RefreshGrid and PropertyValueUpdate must be assigned before loading, as they are called
 * directly.
 */
namespace ElveRo.PG5.XmlPropertyGrid {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Xml;

	using ElveRo.PG5.Messages;
	using ElveRo.PG5.PropertyScript;
	using ElveRo.PG5.XMLTools;

	/// <summary>
	/// Builds the grid object of a property XML (PropertyList root: Category nodes holding Item
	/// nodes), writes each edit back into the XML, runs the list's scripts and keeps the undo
	/// history. Items and categories are shown under their Desc text.
	/// </summary>
	public class XMLPropertiesManager {
		/// <summary>
		/// Receives the object the grid should show: the current table, or null when no list is
		/// loaded.
		/// </summary>
		public delegate void RefreshGridDelegate(object objectProperties);
		/// <summary>
		/// Receives the root element after each change so the host can take the new XML.
		/// </summary>
		public delegate void PropertyValueUpdateDelegate(XmlElement xProperty);

		public RefreshGridDelegate RefreshGrid;
		public PropertyValueUpdateDelegate PropertyValueUpdate;
		/// <summary>Owner of the editors' dialogs.</summary>
		public Control gridHandle;

		private PropertyGrid propertyGrid;
		private XmlElement xRoot;
		private XmlElement xDevice;
		/// <summary>
		/// A dotted path whose last two parts RunNotification passes on as the slot category and
		/// the slot.
		/// </summary>
		private string sCurrentSlotFullPath = string.Empty;
		private string sDeviceFilePath = string.Empty;
		private bool bGeneralReadOnly;
		private PropertyTable propTable;
		/// <summary>
		/// Keyed by the displayed label, not by the name attribute; a later category with the same
		/// label replaces the earlier one here.
		/// </summary>
		private Dictionary<string, XMLPropertyCategory> categories = new Dictionary<string, XMLPropertyCategory>();
		private History history = new History();
		private PropertyScriptManager scriptManager = new PropertyScriptManager();

		public XMLPropertiesManager(PropertyGrid propertyGrid) {
			this.propertyGrid = propertyGrid;
			// Subscribed once, for the whole life of this manager.
			this.propertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(SelectedGridItemChanged);
		}

		public bool GeneralReadOnly {
			get { return bGeneralReadOnly; }
		}

		public object ObjectForGrid {
			get { return propTable; }
		}

		public bool CanUndo {
			get { return history.CanUndo; }
		}

		public bool CanRedo {
			get { return history.CanRedo; }
		}

		/// <summary>
		/// Shows the properties of an object; a null list empties the grid.
		/// </summary>
		public void SetXMLRootElement(XmlElement xProperties, bool bReadOnly, string sObjectName, XmlElement xDevice, string sCurrentSlotFullPath, string sDeviceFilePath) {
			this.xRoot = xProperties;
			this.xDevice = xDevice;
			this.bGeneralReadOnly = bReadOnly;
			// A null path becomes empty so that the Split in RunNotification always has a string
			// to work on.
			this.sCurrentSlotFullPath = sCurrentSlotFullPath == null ? string.Empty : sCurrentSlotFullPath;
			this.sDeviceFilePath = sDeviceFilePath;
			// The history is cleared so undo never crosses from one property list to another.
			history.Clear();
			// A new script manager makes sure no scripts from the previous list remain.
			scriptManager = new PropertyScriptManager();
			if (xRoot != null) {
				scriptManager.SetScript(xRoot);
				// Runs before BuildGridObject, so the table shows the XML as the script leaves it.
				RunNotification(string.Empty);
			}
			BuildGridObject();
			RefreshGrid(propTable);
		}

		public void Undo() {
			if (history.CanUndo)
				Restore((XmlElement)history.Undo(xRoot.CloneNode(true)));
		}

		public void Redo() {
			if (history.CanRedo)
				Restore((XmlElement)history.Redo(xRoot.CloneNode(true)));
		}

		/// <summary>Puts a stored state back into the same root element that the host holds.</summary>
		private void Restore(XmlElement xState) {
			// Only the children are replaced: the host keeps its reference to this element, and
			// the root's own attributes stay as they are. Undo and redo do not rerun the
			// notification script.
			xRoot.InnerXml = xState.InnerXml;
			BuildGridObject();
			PropertyValueUpdate(xRoot);
		}

		public MessageList ValidationRequest(string sItem, string sItemLocation) {
			if (xRoot == null)
				return null;
			// Returns null when no list is loaded.
			return scriptManager.RunValidation(xRoot, sItem, sItemLocation, sCurrentSlotFullPath);
		}

		public void SetDefaultValue(string sPropertyLabel) {
			PropertySpec spec = FindProperty(sPropertyLabel);
			if (spec == null || PropertyIsReadOnly(sPropertyLabel))
				return;
			// The snapshot is taken before the reset; Changed runs only when the reset reports a
			// change.
			XmlElement xState = (XmlElement)xRoot.CloneNode(true);
			if (PropTool.SetDefaultPropertyValue(spec.xProperty, true))
				Changed(xState, spec.xProperty.GetAttribute("name"));
		}

		public void SetDefaultValueToCategory(string sCategoryLabel) {
			if (propTable == null || !categories.ContainsKey(sCategoryLabel) || CategoryIsReadOnly(sCategoryLabel))
				return;
			XmlElement xState = (XmlElement)xRoot.CloneNode(true);
			// The static root must be set before the category call, since that call works on it.
			PropTool.xPropertiesRoot = xRoot;
			PropTool.SetDefaultPropertyValueToCategory(categories[sCategoryLabel].CategoryName, true);
			// Equal XML means nothing was reset, so no history entry is stored and no notification
			// runs.
			if (xState.InnerXml != xRoot.InnerXml)
				Changed(xState, string.Empty);
		}

		public bool PropertyIsReadOnly(string sPropertyLabel) {
			PropertySpec spec = FindProperty(sPropertyLabel);
			// An unknown label is treated as read-only.
			return bGeneralReadOnly || spec == null || spec.bReadOnly;
		}

		public bool CategoryIsReadOnly(string sCategoryLabel) {
			return bGeneralReadOnly || !categories.ContainsKey(sCategoryLabel) || categories[sCategoryLabel].ReadOnly;
		}

		public void SetLanguage() {
			if (propTable != null)
				RefreshGrid(propTable);
		}

		#region grid object
		private PropertySpec FindProperty(string sLabel) {
			if (propTable == null)
				return null;
			// Looks up the property by its displayed label, which is the spec's Name.
			int index = propTable.Properties.IndexOf(sLabel);
			return index < 0 ? null : propTable.Properties[index];
		}

		private static string Text(XmlNode xNode, string sXPath) {
			XmlNode xFound = xNode.SelectSingleNode(sXPath);
			// Returns null when the node is missing and an empty string when it exists but is
			// empty.
			return xFound == null ? null : xFound.InnerText;
		}

		private static string Label(XmlElement xNode) {
			string sDesc = Text(xNode, "Desc");
			// For example, <Desc> Speed </Desc> gives "Speed"; without a Desc node, the name
			// attribute is used.
			return string.IsNullOrEmpty(sDesc) ? xNode.GetAttribute("name") : sDesc.Trim();
		}

		private void BuildGridObject() {
			// The categories are cleared first so a null root leaves no stale entries behind.
			categories.Clear();
			if (xRoot == null) {
				propTable = null;
				return;
			}
			propTable = new PropertyTable();
			// Each new table gets its own handler, since the table is rebuilt after every change.
			propTable.SetValue += new PropertySpecEventHandler(PropertySet);
			foreach (XmlElement xCategory in xRoot.SelectNodes("Category")) {
				XMLPropertyCategory category = new XMLPropertyCategory(xCategory.GetAttribute("name"), false, true);
				category.SetReadOnly(xCategory.GetAttribute("ro"));
				category.SetVisible(xCategory.GetAttribute("visible"));
				string sCategoryLabel = Label(xCategory);
				categories[sCategoryLabel] = category;
				foreach (XmlElement xItem in xCategory.SelectNodes("Item")) {
					PropertySpec spec = CreateSpec(xItem, category);
					if (spec == null)
						continue;
					spec.Category = sCategoryLabel;
					propTable.Properties.Add(spec);
					// Seeds the table with each spec's starting grid value.
					propTable[spec.Name] = spec.GetGridValue();
				}
			}
		}

		/// <summary>
		/// The spec of an Item node by its "type" attribute, with its value, default and limits;
		/// null for an unknown type.
		/// </summary>
		private PropertySpec CreateSpec(XmlElement xItem, XMLPropertyCategory category) {
			PropertySpec spec;
			switch (xItem.GetAttribute("type")) {
				case "int": spec = new PropertySpecInt(); break;
				case "uint": spec = new PropertySpecUInt(); break;
				case "float": spec = new PropertySpecSingle(); break;
				case "string": spec = new PropertySpecString(); break;
				case "stringlist": spec = new PropertySpecStringList(); break;
				case "saiapassword": spec = new PropertySpecPassword(); break;
				case "ipaddress": spec = new PropertySpecIPAddress(); break;
				case "color": spec = new PropertySpecColor(); break;
				case "font": spec = new PropertySpecFont(); break;
				case "file": spec = new PropertySpecFile(); break;
				case "folder": spec = new PropertySpecFolder(); break;
				case "callback": spec = new PropertySpecCallback(); break;
				case "uintpair": spec = new PropertySpecUIntPair(); break;
				default: return null;
			}
			spec.Name = Label(xItem);
			spec.Description = Text(xItem, "Info");
			spec.xProperty = xItem;
			XMLPropertyCategory item = new XMLPropertyCategory();
			item.SetReadOnly(xItem.GetAttribute("ro"));
			item.SetVisible(xItem.GetAttribute("visible"));
			// A property is read-only if the whole list, its category or the item is read-only,
			// and visible only if both the category and the item are visible.
			spec.bReadOnly = bGeneralReadOnly || category.ReadOnly || item.ReadOnly;
			spec.bVisible = category.Visible && item.Visible;

			// Each bound is null when the Range attribute is absent, so that bound keeps the
			// spec's default.
			string sMin = xItem.SelectSingleNode("Range/@min") == null ? null : xItem.SelectSingleNode("Range/@min").Value;
			string sMax = xItem.SelectSingleNode("Range/@max") == null ? null : xItem.SelectSingleNode("Range/@max").Value;
			if (spec is PropertySpecInt) {
				if (sMin != null) ((PropertySpecInt)spec).range.Min = sMin;
				if (sMax != null) ((PropertySpecInt)spec).range.Max = sMax;
			}
			else if (spec is PropertySpecUInt) {
				if (sMin != null) ((PropertySpecUInt)spec).range.Min = sMin;
				if (sMax != null) ((PropertySpecUInt)spec).range.Max = sMax;
			}
			else if (spec is PropertySpecSingle) {
				if (sMin != null) ((PropertySpecSingle)spec).range.Min = sMin;
				if (sMax != null) ((PropertySpecSingle)spec).range.Max = sMax;
			}
			else if (spec is PropertySpecUIntPair) {
				UIntPairRagneAndSeparator range = ((PropertySpecUIntPair)spec).rangeAndSeparator;
				if (sMin != null) range.Min = sMin;
				if (sMax != null) range.Max = sMax;
				XmlElement xSettings = xItem.SelectSingleNode("Settings") as XmlElement;
				// An empty separator attribute is ignored, which keeps the default separator.
				if (xSettings != null && xSettings.GetAttribute("separator").Length > 0)
					range.Separator = xSettings.GetAttribute("separator").ToCharArray();
			}
			else if (spec is PropertySpecString) {
				XmlElement xLength = xItem.SelectSingleNode("Length") as XmlElement;
				if (xLength != null) {
					((PropertySpecString)spec).stringLength.MinLength = xLength.GetAttribute("min");
					((PropertySpecString)spec).stringLength.MaxLength = xLength.GetAttribute("max");
				}
			}
			else if (spec is PropertySpecStringList) {
				foreach (XmlElement xString in xItem.SelectNodes("StringList/StringItem"))
					if (xString.GetAttribute("visible") != "false")
						((PropertySpecStringList)spec).AddItem(xString.GetAttribute("value"), xString.InnerText.Trim());
			}
			else if (spec is PropertySpecFile) {
				XmlElement xSettings = xItem.SelectSingleNode("Settings") as XmlElement;
				if (xSettings != null) {
					((PropertySpecFile)spec).dialogParameters.Filter = xSettings.GetAttribute("mask");
					((PropertySpecFile)spec).dialogParameters.WindowTitle = xSettings.GetAttribute("title");
					((PropertySpecFile)spec).dialogParameters.CheckFileExists = xSettings.GetAttribute("fileexist") == "true";
				}
			}
			else if (spec is PropertySpecCallback) {
				CallbackParameters parameters = ((PropertySpecCallback)spec).callbackParameters;
				XmlElement xSettings = xItem.SelectSingleNode("Settings") as XmlElement;
				if (xSettings != null) {
					parameters.MethodName = xSettings.GetAttribute("method");
					parameters.SetAllowModificationWithoutDialog(xSettings.GetAttribute("directedit"));
					parameters.ShowFixedTextInGrid = xSettings.GetAttribute("fixedtext") == "true";
					parameters.DefaultFixedTextToShowInGrid = Text(xSettings, "DefaultText");
					parameters.CustomFixedTextToShowInGrid = Text(xSettings, "CustomText");
				}
				// General read-only takes precedence over category or property read-only.
				if (bGeneralReadOnly)
					parameters.ReadOnly = CallBackReadOnlyType.General;
				else if (spec.bReadOnly)
					parameters.ReadOnly = CallBackReadOnlyType.CategoryOrProperty;
			}

			// An empty Value means the default, as the printout reads it.
			string sDefault = Text(xItem, "Default");
			string sValue = Text(xItem, "Value");
			// The default is applied first, the value starts as the default, and a non-empty Value
			// node then overrides it. For example, Default "5" with an empty Value gives 5; for an
			// int spec, a Default of "abc" gives "0".
			if (sDefault != null)
				spec.SetDefaultValue(sDefault);
			spec.sValue = spec.sDefaultValue;
			if (!string.IsNullOrEmpty(sValue))
				spec.SetValue(sValue);
			if (spec is PropertySpecCallback)
				((PropertySpecCallback)spec).callbackParameters.PropertyValue = spec.sValue;
			// Registered last, once the value, the default and the limits are all in place.
			spec.RegisterProperty();
			return spec;
		}
		#endregion

		#region edits
		/// <summary>
		/// Writes a value set in the grid into the item's Value node.
		/// </summary>
		private void PropertySet(object sender, PropertySpecEventArgs e) {
			PropertySpec spec = e.Property;
			string sText;
			PropertySpecCallback callback = spec as PropertySpecCallback;
			// Callbacks that show fixed text store their parameter value rather than the text
			// shown in the grid.
			if (callback != null && callback.callbackParameters.ShowFixedTextInGrid)
				sText = callback.callbackParameters.PropertyValue;
			else
				sText = spec.GetXmlText(e.Value);

			// The snapshot is taken before a Value node is created, so undo also removes a node
			// this edit adds.
			XmlElement xState = (XmlElement)xRoot.CloneNode(true);
			XmlNode xValue = spec.xProperty.SelectSingleNode("Value");
			if (xValue == null)
				xValue = spec.xProperty.AppendChild(xRoot.OwnerDocument.CreateElement("Value"));
			// Unchanged text stores no history, runs no notification and does no refresh.
			if (xValue.InnerText == sText)
				return;
			xValue.InnerText = sText;
			Changed(xState, spec.xProperty.GetAttribute("name"));
			// Changed has already rebuilt propTable, so this call shows the new table.
			RefreshGrid(propTable);
		}

		/// <summary>
		/// After an edit: keeps the previous state for Undo, runs the notification script, rebuilds
		/// the grid object and tells the host.
		/// </summary>
		private void Changed(XmlElement xPreviousState, string sModifiedPropertyName) {
			// The order matters: store the earlier state, let the script react to the change,
			// rebuild from the resulting XML, then notify the host.
			history.Store(xPreviousState);
			RunNotification(sModifiedPropertyName);
			BuildGridObject();
			PropertyValueUpdate(xRoot);
		}

		private void RunNotification(string sModifiedPropertyName) {
			// The full path ends with ".<slot category>.<slot>".
			string[] path = sCurrentSlotFullPath.Split('.');
			// For example, "Dev.Slots.Slot2" gives slot category "Slots" and slot "Slot2"; an
			// empty path splits into one empty part, so both are empty.
			string sSlotCategory = path.Length >= 2 ? path[path.Length - 2] : string.Empty;
			string sSlot = path[path.Length - 1];
			scriptManager.RunNotification(xRoot, sModifiedPropertyName, xDevice, sSlotCategory, sSlot, sCurrentSlotFullPath);
		}

		/// <summary>
		/// The converters and editors read the limits of the selected property from statics.
		/// </summary>
		private void SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e) {
			// Categories and other non-property rows leave the static limits as they were.
			if (e.NewSelection == null || e.NewSelection.GridItemType != GridItemType.Property)
				return;
			// An unknown label gives null, which matches none of the branches below.
			PropertySpec spec = FindProperty(e.NewSelection.Label);
			if (spec is PropertySpecString) {
				StringLimitedConverter.iMinLength = ((PropertySpecString)spec).stringLength.GetMinLength();
				StringLimitedConverter.iMaxLength = ((PropertySpecString)spec).stringLength.GetMaxLength();
			}
			else if (spec is PropertySpecSingle) {
				SingleLimitedConverter.fMinValue = ((PropertySpecSingle)spec).range.GetMin();
				SingleLimitedConverter.fMaxValue = ((PropertySpecSingle)spec).range.GetMax();
			}
			else if (spec is PropertySpecInt) {
				IntLimitedConverter.iMinValue = ((PropertySpecInt)spec).range.GetMin();
				IntLimitedConverter.iMaxValue = ((PropertySpecInt)spec).range.GetMax();
			}
			else if (spec is PropertySpecUInt) {
				UIntLimitedConverter.uiMinValue = ((PropertySpecUInt)spec).range.GetMin();
				UIntLimitedConverter.uiMaxValue = ((PropertySpecUInt)spec).range.GetMax();
			}
			else if (spec is PropertySpecUIntPair) {
				UIntPairRagneAndSeparator range = ((PropertySpecUIntPair)spec).rangeAndSeparator;
				UIntPairLimitedConverter.uiMinValue = range.GetMin();
				UIntPairLimitedConverter.uiMaxValue = range.GetMax();
				UIntPairLimitedConverter.cSeparator = range.Separator;
			}
			else if (spec is PropertySpecFile) {
				// File dialogs opened from the grid use the grid's control as their owner.
				FileNameEditor.parent = gridHandle;
			}
			else if (spec is PropertySpecCallback) {
				CallbackParameters parameters = ((PropertySpecCallback)spec).callbackParameters;
				CallbackEditor.parentForm = gridHandle;
				CallbackEditor.xPropertyNode = spec.xProperty;
				// For fixed-text callbacks the editor gets the parameters' default rather than the
				// spec's default.
				CallbackEditor.DefaultPropertyValue = parameters.ShowFixedTextInGrid ? parameters.DefaultPropertyValue : spec.DefaultValue;
				CallbackEditor.PropertyValue = parameters.PropertyValue;
				CallbackEditor.sDeviceFilePath = sDeviceFilePath;
				CallbackEditor.ReadOnly = parameters.ReadOnly;
				CallbackConverter.sMethodCheckName = parameters.CheckMethodName;
				CallbackConverter.bAllowModificationWithoutDialog = parameters.AllowModificationWithoutDialog;
				CallbackConverter.bReadOnly = spec.bReadOnly;
			}
		}
		#endregion
	}
}
