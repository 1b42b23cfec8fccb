using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

using ElveRo.PG5.DeviceConfigurationConversion;
using ElveRo.PG5.IniHandler;
using ElveRo.PG5.Messages;
using ElveRo.PG5.ObjectScript;
using ElveRo.PG5.XMLTools;

namespace ElveRo.PG5.XmlTemplateManager
{
	/// <summary>
	/// Holds the object templates (controllers, modules, their properties, slots, labels and
	/// scripts) embedded in the library as Templates.xml, and builds device XML from them.
	/// A device object node holds, from its template: PropertyList/Category/Item with the value
	/// as text, Label/PropertyList with the label values, and SlotList/Category/Slot/Object with
	/// the object placed in each slot (an empty name when the slot is free).
	/// </summary>
	public class LanverexObjectManager
	{
		/// <summary>
		/// Manifest name of the embedded template data.
		/// </summary>
		public const string sTEMPLATES_RESOURCE = "ElveRo.PG5.XmlTemplateManager.Templates.xml";

		public static TraceSwitch ObjectManagerSwitch = new TraceSwitch("ObjectManagerSwitch", "Object template manager trace switch");

		/// <summary>
		/// The PCD type numbers and the objects they stand for.
		/// </summary>
		public ControllerTypeList controllerTypeList = new ControllerTypeList();

		private XmlDocument xTemplates;
		private Dictionary<string, XmlElement> objects = new Dictionary<string, XmlElement>();
		private Dictionary<string, Type> scripts = new Dictionary<string, Type>();
		private string sLanguage = "en";

		/// <summary>
		/// The language of the descriptions and messages.
		/// </summary>
		public string Language
		{
			get { return sLanguage; }
		}

		#region Loading
		/// <summary>
		/// Loads the template index from the library and selects the language of its texts.
		/// </summary>
		public bool LoadIndex(string sLanguage)
		{
			if (!string.IsNullOrEmpty(sLanguage))
				this.sLanguage = sLanguage;
			objects.Clear();
			scripts.Clear();
			try
			{
				xTemplates = new XmlDocument();
				using (Stream stream = typeof(LanverexObjectManager).Assembly.GetManifestResourceStream(sTEMPLATES_RESOURCE))
					xTemplates.Load(stream);
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(ObjectManagerSwitch.TraceError, string.Format("Error : templates not loaded ({0}).", ex.Message));
				return false;
			}
			ExpandSharedPropertyLists();
			foreach (XmlElement xObject in xTemplates.DocumentElement.SelectNodes("Object"))
				objects[xObject.GetAttribute("name")] = xObject;
			controllerTypeList.Load(xTemplates.DocumentElement.SelectSingleNode("PCDTypes"));
			return true;
		}

		/// <summary>
		/// A property list written &lt;PropertyList use="name"&gt; (an object's or its label's) takes the
		/// items of the shared list of that name (PropertyLists/PropertyList); the items it holds
		/// itself replace the shared ones.
		/// </summary>
		private void ExpandSharedPropertyLists()
		{
			foreach (XmlElement xUse in xTemplates.SelectNodes("LanverexTemplates/Object/PropertyList[@use] | LanverexTemplates/Object/Label/PropertyList[@use]"))
			{
				XmlElement xShared = (XmlElement)xTemplates.SelectSingleNode(string.Format("LanverexTemplates/PropertyLists/PropertyList[@name='{0}']", xUse.GetAttribute("use")));
				XmlElement xList = (XmlElement)xShared.CloneNode(true);
				xList.RemoveAttribute("name");
				foreach (XmlElement xItem in xUse.SelectNodes("Category/Item"))
				{
					string sCategory = ((XmlElement)xItem.ParentNode).GetAttribute("name");
					XmlElement xCategory = (XmlElement)xList.SelectSingleNode(string.Format("Category[@name='{0}']", sCategory));
					if (xCategory == null)
					{
						xCategory = xTemplates.CreateElement("Category");
						xCategory.SetAttribute("name", sCategory);
						xList.AppendChild(xCategory);
					}
					XmlNode xOld = xCategory.SelectSingleNode(string.Format("Item[@name='{0}']", xItem.GetAttribute("name")));
					if (xOld != null)
						xCategory.ReplaceChild(xItem.CloneNode(true), xOld);
					else
						xCategory.AppendChild(xItem.CloneNode(true));
				}
				xUse.ParentNode.ReplaceChild(xList, xUse);
			}
		}

		private XmlElement GetTemplate(string sObjectName)
		{
			XmlElement xObject;
			if (sObjectName == null || !objects.TryGetValue(sObjectName, out xObject))
				return null;
			return xObject;
		}

		/// <summary>
		/// The text of a child in the current language, else the first one.
		/// </summary>
		private string GetText(XmlNode xParent, string sChild)
		{
			if (xParent == null)
				return string.Empty;
			XmlNode x = xParent.SelectSingleNode(string.Format("{0}[@lang='{1}']", sChild, sLanguage));
			if (x == null)
				x = xParent.SelectSingleNode(sChild);
			return x == null ? string.Empty : x.InnerText;
		}
		#endregion

		#region Object data
		/// <summary>
		/// Name and description of a template object, or null when there is none.
		/// </summary>
		public LanverexObjectData GetObjectData(string sObjectName)
		{
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null)
				return null;
			return new LanverexObjectData(sObjectName, GetText(xObject, "Desc"));
		}

		/// <summary>
		/// Releases a reference taken by GetObjectData; the templates are not counted, so nothing
		/// is held.
		/// </summary>
		public void UnreferenceObject(string sObjectName)
		{
		}

		/// <summary>
		/// The data of every object of a type ("controller", "iomodule"...) whose name starts
		/// with the given prefix (null or empty: any name).
		/// </summary>
		public ArrayList GetMultipleObjectsData(string sNamePrefix, string sType)
		{
			ArrayList list = new ArrayList();
			foreach (XmlElement xObject in objects.Values)
			{
				string sName = xObject.GetAttribute("name");
				if (xObject.GetAttribute("type") == sType && (string.IsNullOrEmpty(sNamePrefix) || sName.StartsWith(sNamePrefix)))
					list.Add(new LanverexObjectData(sName, GetText(xObject, "Desc")));
			}
			return list;
		}

		public string GetObjectAttribute(string sObjectName, string sAttribute)
		{
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null || !xObject.HasAttribute(sAttribute))
				return null;
			return xObject.GetAttribute(sAttribute);
		}

		/// <summary>
		/// A node of an object's template, selected by an XPath relative to the object.
		/// </summary>
		public XmlNode GetTemplateNode(string sObjectName, string sXPath)
		{
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null)
				return null;
			try
			{
				return xObject.SelectSingleNode(sXPath);
			}
			catch (System.Xml.XPath.XPathException)
			{
				return null;
			}
		}

		public bool HasSlots(string sObjectName)
		{
			return GetTemplateNode(sObjectName, "SlotList/Category/Slot") != null;
		}

		public bool HasLabel(string sObjectName)
		{
			return GetTemplateNode(sObjectName, "Label") != null;
		}

		/// <summary>
		/// The number of neighbouring slots an object takes (1 unless its template says "slots").
		/// </summary>
		public int GetNumberOfSlots(string sObjectName)
		{
			int iSlots;
			return int.TryParse(GetObjectAttribute(sObjectName, "slots"), out iSlots) ? iSlots : 1;
		}

		/// <summary>
		/// The I/O addresses a slot ("category.slot") of an object takes; with no slot, the sum
		/// over all slots of the object.
		/// </summary>
		public int GetNumberOfIOs(string sObjectName, string sSlotName)
		{
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null)
				return 0;
			int iTotal = 0;
			foreach (XmlElement xSlot in xObject.SelectNodes("SlotList/Category/Slot[@ios]"))
			{
				if (sSlotName == null || GetSlotFullName(xSlot) == sSlotName)
				{
					int iIOs;
					if (int.TryParse(xSlot.GetAttribute("ios"), out iIOs))
						iTotal += iIOs;
				}
			}
			return iTotal;
		}

		/// <summary>
		/// True for modules that belong to the controller itself or serve communication.
		/// </summary>
		public bool IsOnboardOrCommunicationObject(string sObjectName)
		{
			string sType = GetObjectAttribute(sObjectName, "type");
			return sType == "onboard" || sType == "commsmodule";
		}

		/// <summary>
		/// The message text of an ID: the device template's own, else the common one.
		/// </summary>
		public string GetObjectMessage(string sObjectName, string sItem, string sMessageID)
		{
			string sXPath = string.Format("Messages/Message[@id='{0}']", sMessageID);
			XmlNode xMessage = GetTemplateNode(sObjectName, sXPath);
			if (xMessage == null && xTemplates != null)
				xMessage = xTemplates.DocumentElement.SelectSingleNode(sXPath);
			if (xMessage == null)
				return string.Empty;
			string sText = GetText(xMessage, "Text");
			return sText.Length > 0 ? sText : xMessage.InnerText;
		}

		/// <summary>
		/// The script that reads a module's I/O handling from the DBx file, or null.
		/// </summary>
		public string GetIOHandlingFromDBxScriptSource(string sObjectName)
		{
			XmlNode x = GetTemplateNode(sObjectName, "IOHandlingFromDBxScript");
			return x == null ? null : x.InnerText;
		}
		#endregion

		#region Slots
		private static string GetSlotFullName(XmlElement xSlot)
		{
			return ((XmlElement)xSlot.ParentNode).GetAttribute("name") + "." + xSlot.GetAttribute("name");
		}

		private XmlElement GetTemplateSlot(string sObjectName, string sSlotFullName)
		{
			if (sSlotFullName == null)
				return null;
			string[] parts = sSlotFullName.Split(new char[] { '.' }, 2);
			if (parts.Length != 2)
				return null;
			return GetTemplateNode(sObjectName, string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']", parts[0], parts[1])) as XmlElement;
		}

		/// <summary>
		/// With iSlot -1 the data of the slot category number iCategory, else that of its slot
		/// number iSlot (named "category.slot"); null past the end.
		/// </summary>
		public LanverexObjectData GetSlotData(string sObjectName, int iCategory, int iSlot)
		{
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null)
				return null;
			XmlNodeList categories = xObject.SelectNodes("SlotList/Category");
			if (iCategory < 0 || iCategory >= categories.Count)
				return null;
			XmlElement xCategory = (XmlElement)categories[iCategory];
			if (iSlot < 0)
				return new LanverexObjectData(xCategory.GetAttribute("name"), GetText(xCategory, "Desc"));
			XmlNodeList slots = xCategory.SelectNodes("Slot");
			if (iSlot >= slots.Count)
				return null;
			return new LanverexObjectData(GetSlotFullName((XmlElement)slots[iSlot]), GetText(slots[iSlot], "Desc"));
		}

		public int GetSlotCount(string sObjectName, int iCategory)
		{
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null)
				return 0;
			XmlNodeList categories = xObject.SelectNodes("SlotList/Category");
			if (iCategory < 0 || iCategory >= categories.Count)
				return 0;
			return categories[iCategory].SelectNodes("Slot").Count;
		}

		/// <summary>
		/// The columns shown for a slot category, or null when it shows none.
		/// </summary>
		public SlotColumnData GetSlotColumnData(string sObjectName, string sCategoryName)
		{
			XmlNodeList columns = GetTemplate(sObjectName) == null ? null :
				GetTemplate(sObjectName).SelectNodes(string.Format("SlotList/Category[@name='{0}']/Columns/Column", sCategoryName));
			if (columns == null || columns.Count == 0)
				return null;
			SlotColumnData data = new SlotColumnData();
			foreach (XmlElement xColumn in columns)
			{
				data.HeaderTexts.Add(GetText(xColumn, "Header"));
				data.Contents.Add(xColumn.GetAttribute("contents"));
			}
			return data;
		}

		/// <summary>
		/// The objects a slot takes: the names it lists and every object of the types it lists.
		/// </summary>
		public string[] GetObjectsAllowedInSlot(string sObjectName, string sSlotCategory, string sSlot)
		{
			List<string> allowed = new List<string>();
			XmlElement xSlot = GetTemplateSlot(sObjectName, sSlotCategory + "." + sSlot);
			if (xSlot == null)
				return allowed.ToArray();
			foreach (XmlElement xAllow in xSlot.SelectNodes("Allow"))
			{
				string sType = xAllow.GetAttribute("type");
				string sPrefix = xAllow.GetAttribute("prefix");
				if (sType.Length == 0)
				{
					if (objects.ContainsKey(xAllow.InnerText) && !allowed.Contains(xAllow.InnerText))
						allowed.Add(xAllow.InnerText);
					continue;
				}
				foreach (XmlElement xObject in objects.Values)
				{
					string sName = xObject.GetAttribute("name");
					if (xObject.GetAttribute("type") == sType && sName.StartsWith(sPrefix) && !allowed.Contains(sName))
						allowed.Add(sName);
				}
			}
			return allowed.ToArray();
		}

		/// <summary>
		/// True when the object may go into the slot ("category.slot") of its owner. An object
		/// taking several slots also needs the following slots of the category free in the device.
		/// </summary>
		public bool IsAllowedInSlot(string sOwnerName, string sSlotFullName, string sObjectName, XmlElement xDevice, XmlElement xObjectToInsert)
		{
			XmlElement xSlot = GetTemplateSlot(sOwnerName, sSlotFullName);
			if (xSlot == null || GetTemplate(sObjectName) == null)
				return false;
			string[] parts = sSlotFullName.Split('.');
			if (Array.IndexOf(GetObjectsAllowedInSlot(sOwnerName, parts[0], parts[1]), sObjectName) < 0)
				return false;
			int iSlots = GetNumberOfSlots(sObjectName);
			XmlNode xNext = xSlot;
			for (int i = 1; i < iSlots; i++)
			{
				xNext = xNext.NextSibling;
				while (xNext != null && xNext.Name != "Slot")
					xNext = xNext.NextSibling;
				if (xNext == null)
					return false;
				if (xDevice != null && sOwnerName == xDevice.GetAttribute("name"))
				{
					XmlElement xUsed = xDevice.SelectSingleNode(string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object", parts[0], ((XmlElement)xNext).GetAttribute("name"))) as XmlElement;
					if (xUsed != null && xUsed.GetAttribute("name").Length > 0)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True when the slot's content cannot be changed.
		/// </summary>
		public bool IsFixedSlot(string sOwnerName, string sSlotFullName)
		{
			XmlElement xSlot = GetTemplateSlot(sOwnerName, sSlotFullName);
			return xSlot != null && xSlot.GetAttribute("fixed") == "true";
		}

		/// <summary>
		/// The selector of a device: with iItem -1 the object type number iCategory among the
		/// objects its slots take, else the object number iItem of that type.
		/// </summary>
		public LanverexObjectData GetSelectorData(string sDeviceName, int iCategory, int iItem)
		{
			XmlElement xDevice = GetTemplate(sDeviceName);
			if (xDevice == null)
				return null;
			List<string> types = new List<string>();
			Dictionary<string, List<string>> byType = new Dictionary<string, List<string>>();
			foreach (XmlElement xSlot in xDevice.SelectNodes("SlotList/Category[@name!='this']/Slot"))
			{
				foreach (string sName in GetObjectsAllowedInSlot(sDeviceName, ((XmlElement)xSlot.ParentNode).GetAttribute("name"), xSlot.GetAttribute("name")))
				{
					string sType = GetObjectAttribute(sName, "type");
					if (!byType.ContainsKey(sType))
					{
						types.Add(sType);
						byType[sType] = new List<string>();
					}
					if (!byType[sType].Contains(sName))
						byType[sType].Add(sName);
				}
			}
			if (iCategory < 0 || iCategory >= types.Count)
				return null;
			string sCategory = types[iCategory];
			if (iItem < 0)
			{
				XmlNode xType = xTemplates.DocumentElement.SelectSingleNode(string.Format("Types/Type[@name='{0}']", sCategory));
				return new LanverexObjectData(sCategory, xType == null ? sCategory : GetText(xType, "Desc"));
			}
			if (iItem >= byType[sCategory].Count)
				return null;
			string sObject = byType[sCategory][iItem];
			return new LanverexObjectData(sObject, GetText(GetTemplate(sObject), "Desc"));
		}
		#endregion

		#region Device XML
		/// <summary>
		/// Adds to the parent the node of a new object with its template defaults.
		/// </summary>
		public XmlElement CreateObjectNode(string sObjectName, XmlNode xParent)
		{
			XmlDocument doc = xParent is XmlDocument ? (XmlDocument)xParent : xParent.OwnerDocument;
			XmlElement xObject = doc.CreateElement("Object");
			xObject.SetAttribute("name", sObjectName);
			xParent.AppendChild(xObject);
			FillObjectNode(sObjectName, xObject, true);
			return xObject;
		}

		private void FillObjectNode(string sObjectName, XmlElement xObject, bool bSlots)
		{
			CreatePropertyListNode(sObjectName, xObject);
			if (HasLabel(sObjectName))
			{
				xObject.AppendChild(xObject.OwnerDocument.CreateElement("Label"));
				CreateLabelPropertyListNode(sObjectName, xObject);
			}
			if (bSlots)
				CreateSlotListNode(sObjectName, xObject);
		}

		/// <summary>
		/// The data property list (values only) of a template or full property list, owned by the
		/// document given: each item with its value, else its default.
		/// </summary>
		private XmlElement CreateDataPropertyList(XmlDocument doc, XmlNode xPropertyList)
		{
			XmlElement xList = doc.CreateElement("PropertyList");
			if (xPropertyList == null)
				return xList;
			foreach (XmlElement xCategory in xPropertyList.SelectNodes("Category"))
			{
				XmlElement xDataCategory = doc.CreateElement("Category");
				xDataCategory.SetAttribute("name", xCategory.GetAttribute("name"));
				foreach (XmlElement xItem in xCategory.SelectNodes("Item"))
				{
					XmlElement xDataItem = doc.CreateElement("Item");
					xDataItem.SetAttribute("name", xItem.GetAttribute("name"));
					if (xItem.HasAttribute("address"))
						xDataItem.SetAttribute("address", xItem.GetAttribute("address"));
					XmlNode xValue = xItem.SelectSingleNode("Value");
					if (xValue == null)
						xValue = xItem.SelectSingleNode("Default");
					xDataItem.InnerText = xValue != null ? xValue.InnerText : (xItem.SelectSingleNode("*") == null ? xItem.InnerText : string.Empty);
					xDataCategory.AppendChild(xDataItem);
				}
				xList.AppendChild(xDataCategory);
			}
			return xList;
		}

		/// <summary>
		/// Adds the object's property list, with the template defaults, to its node; null when
		/// the template has none.
		/// </summary>
		public XmlNode CreatePropertyListNode(string sObjectName, XmlNode xObjectNode)
		{
			XmlNode xTemplateList = GetTemplateNode(sObjectName, "PropertyList");
			if (xTemplateList == null)
				return null;
			return xObjectNode.AppendChild(CreateDataPropertyList(xObjectNode.OwnerDocument, xTemplateList));
		}

		/// <summary>
		/// Fills the object's Label node (made if missing) with the label defaults.
		/// </summary>
		public XmlNode CreateLabelPropertyListNode(string sObjectName, XmlNode xObjectNode)
		{
			XmlNode xTemplateList = GetTemplateNode(sObjectName, "Label/PropertyList");
			if (xTemplateList == null)
				return null;
			XmlNode xLabel = xObjectNode.SelectSingleNode("Label");
			if (xLabel == null)
				xLabel = xObjectNode.AppendChild(xObjectNode.OwnerDocument.CreateElement("Label"));
			return xLabel.AppendChild(CreateDataPropertyList(xObjectNode.OwnerDocument, xTemplateList));
		}

		/// <summary>
		/// Adds the object's slot list: every slot holds an Object, named after the slot's default
		/// object (created with its defaults) or empty. The object's own slot ("this") holds its
		/// properties only.
		/// </summary>
		public XmlNode CreateSlotListNode(string sObjectName, XmlNode xObjectNode)
		{
			XmlElement xTemplate = GetTemplate(sObjectName);
			if (xTemplate == null || xTemplate.SelectSingleNode("SlotList") == null)
				return null;
			XmlDocument doc = xObjectNode.OwnerDocument;
			XmlElement xSlotList = doc.CreateElement("SlotList");
			foreach (XmlElement xCategory in xTemplate.SelectNodes("SlotList/Category"))
			{
				XmlElement xDataCategory = doc.CreateElement("Category");
				xDataCategory.SetAttribute("name", xCategory.GetAttribute("name"));
				foreach (XmlElement xSlot in xCategory.SelectNodes("Slot"))
				{
					XmlElement xDataSlot = doc.CreateElement("Slot");
					xDataSlot.SetAttribute("name", xSlot.GetAttribute("name"));
					XmlElement xObject = doc.CreateElement("Object");
					string sDefault = xSlot.GetAttribute("default");
					xObject.SetAttribute("name", GetTemplate(sDefault) == null ? string.Empty : sDefault);
					xDataSlot.AppendChild(xObject);
					xDataCategory.AppendChild(xDataSlot);
					if (GetTemplate(sDefault) != null)
					{
						FillObjectNode(sDefault, xObject, sDefault != sObjectName);
						ApplySlotSettings(xSlot, xObject);
					}
				}
				xSlotList.AppendChild(xDataCategory);
			}
			return xObjectNode.AppendChild(xSlotList);
		}

		/// <summary>
		/// Puts a new object, with its template defaults, into a slot node in place of its content.
		/// </summary>
		public XmlNode SetObjectInSlotNode(XmlNode xSlotNode, string sObjectName)
		{
			if (xSlotNode == null || GetTemplate(sObjectName) == null)
			{
				Trace.WriteLineIf(ObjectManagerSwitch.TraceWarning, string.Format("Warning : object '{0}' not put in slot.", sObjectName));
				return null;
			}
			XmlNode xOld = xSlotNode.SelectSingleNode("Object");
			if (xOld != null)
				xSlotNode.RemoveChild(xOld);
			XmlElement xObject = CreateObjectNode(sObjectName, xSlotNode);
			ApplySlotSettings(xSlotNode, xObject);
			return xObject;
		}

		/// <summary>
		/// Gives the object put into a device's slot node the values that the slot's template sets.
		/// </summary>
		public void ApplySlotSettings(XmlNode xSlotNode, XmlElement xObject)
		{
			XmlElement xOwner = xSlotNode.ParentNode == null || xSlotNode.ParentNode.ParentNode == null ? null : xSlotNode.ParentNode.ParentNode.ParentNode as XmlElement;
			if (xOwner != null)
				ApplySlotSettings(GetTemplateSlot(xOwner.GetAttribute("name"), GetSlotFullName((XmlElement)xSlotNode)), xObject);
		}

		/// <summary>
		/// A slot's template may give values to the properties of whatever object sits in it
		/// (Set category="..." item="..."), such as the port number the slot stands for.
		/// </summary>
		private static void ApplySlotSettings(XmlElement xTemplateSlot, XmlElement xObject)
		{
			if (xTemplateSlot == null)
				return;
			foreach (XmlElement xSet in xTemplateSlot.SelectNodes("Set"))
			{
				XmlNode xItem = xObject.SelectSingleNode(string.Format("PropertyList/Category[@name='{0}']/Item[@name='{1}']", xSet.GetAttribute("category"), xSet.GetAttribute("item")));
				if (xItem != null)
					xItem.InnerText = xSet.InnerText;
			}
		}

		/// <summary>
		/// The full property list of an object: its template items, each with the stored value
		/// (or default) in a Value node. With bObjectProperties false, the label's.
		/// </summary>
		public XmlNode MergePropertiesAndData(string sObjectName, XmlNode xDataPropertyList, bool bObjectProperties)
		{
			XmlNode xTemplateList = GetTemplateNode(sObjectName, bObjectProperties ? "PropertyList" : "Label/PropertyList");
			if (xTemplateList == null)
				return null;
			XmlDocument doc = new XmlDocument();
			XmlElement xMerged = (XmlElement)doc.ImportNode(xTemplateList, true);
			doc.AppendChild(xMerged);
			foreach (XmlElement xItem in xMerged.SelectNodes("Category/Item"))
			{
				string sXPath = string.Format("Category[@name='{0}']/Item[@name='{1}']", ((XmlElement)xItem.ParentNode).GetAttribute("name"), xItem.GetAttribute("name"));
				XmlNode xData = xDataPropertyList == null ? null : xDataPropertyList.SelectSingleNode(sXPath);
				XmlNode xDefault = xItem.SelectSingleNode("Default");
				XmlElement xValue = (XmlElement)xItem.SelectSingleNode("Value");
				if (xValue == null)
					xValue = (XmlElement)xItem.AppendChild(doc.CreateElement("Value"));
				xValue.InnerText = xData != null ? xData.InnerText : (xDefault == null ? string.Empty : xDefault.InnerText);
			}
			return xMerged;
		}

		public XmlNode MergePropertiesAndData(string sObjectName, XmlNode xDataPropertyList)
		{
			return MergePropertiesAndData(sObjectName, xDataPropertyList, true);
		}

		/// <summary>
		/// The data property list (values only) of a full property list, owned by the document given.
		/// </summary>
		public XmlNode SplitPropertiesAndData(XmlDocument doc, string sObjectName, XmlNode xFullPropertyList)
		{
			return CreateDataPropertyList(doc, xFullPropertyList);
		}
		#endregion

		#region Scripts
		/// <summary>
		/// The compiled scripts of an object's template (validation and .5hw conversions), or null.
		/// </summary>
		private Type GetScriptType(string sObjectName)
		{
			Type type;
			if (scripts.TryGetValue(sObjectName, out type))
				return type;
			XmlElement xObject = GetTemplate(sObjectName);
			if (xObject == null)
				return null;
			string sCode = string.Format(sSCRIPT_CLASS,
				GetScriptBody(xObject, "ValidationScript"), GetScriptBody(xObject, "XmlToIniScript"), GetScriptBody(xObject, "IniToXmlScript"));
			ObjectScriptCompiler compiler = new ObjectScriptCompiler();
			compiler.Name = sObjectName;
			Assembly assembly = compiler.Compile(sCode);
			type = assembly == null ? null : assembly.GetType("Script.ObjectScript");
			scripts[sObjectName] = type;
			return type;
		}

		private static string GetScriptBody(XmlElement xObject, string sScript)
		{
			XmlNode x = xObject.SelectSingleNode(sScript);
			return x == null ? string.Empty : x.InnerText;
		}

		private const string sSCRIPT_CLASS =
			"using System;\r\nusing System.Xml;\r\nusing ElveRo.PG5;\r\nusing ElveRo.PG5.XMLTools;\r\nusing ElveRo.PG5.Messages;\r\n" +
			"using ElveRo.PG5.DeviceConfigurationConversion;\r\n" +
			"namespace Script {{\r\npublic class ObjectScript {{\r\n" +
			"public static MessageList ValidateDevice(XmlElement xDeviceRoot) {{\r\nMessageList messageList = new MessageList();\r\n{0}\r\nreturn messageList;\r\n}}\r\n" +
			"public static bool XmlToIni(XmlElement xDeviceRoot) {{\r\nbool bRes = true;\r\n{1}\r\nreturn bRes;\r\n}}\r\n" +
			"public static bool IniToXml(XmlElement xDeviceRoot) {{\r\nbool bRes = true;\r\n{2}\r\nreturn bRes;\r\n}}\r\n" +
			"}}\r\n}}\r\n";

		private object RunScript(XmlElement xDeviceRoot, string sMethod)
		{
			Type type = GetScriptType(xDeviceRoot.GetAttribute("name"));
			if (type == null)
				return null;
			DevTool.xDeviceRoot = xDeviceRoot;
			try
			{
				return type.GetMethod(sMethod).Invoke(null, new object[] { xDeviceRoot });
			}
			catch (TargetInvocationException ex)
			{
				Trace.WriteLineIf(ObjectManagerSwitch.TraceError, string.Format("Error : script '{0}' failed ({1}).", sMethod, ex.InnerException.Message));
				return null;
			}
		}

		/// <summary>
		/// Runs the device template's validation; each message gets its text. Null when the
		/// template's scripts cannot run.
		/// </summary>
		public MessageList ScriptValidateDevice(XmlElement xDeviceRoot)
		{
			MessageList messages = RunScript(xDeviceRoot, "ValidateDevice") as MessageList;
			if (messages != null)
				foreach (MessageData message in messages.Messages)
					if (string.IsNullOrEmpty(message.Description))
						message.Description = GetObjectMessage(xDeviceRoot.GetAttribute("name"), message.Item, message.MessageIDString);
			return messages;
		}

		/// <summary>
		/// Writes the device settings into the .5hw structure through the template's script.
		/// </summary>
		public bool ScriptXmlToIniConversion(XmlElement xDeviceRoot, IniStructure iniConfig)
		{
			XmlToIniTools.iniConfig = iniConfig;
			object result = RunScript(xDeviceRoot, "XmlToIni");
			return result is bool && (bool)result;
		}

		/// <summary>
		/// Sets the device (made with its template defaults) from the .5hw structure through
		/// the template's script.
		/// </summary>
		public bool ScriptIniToXmlConversion(IniStructure iniConfig, XmlElement xDeviceRoot)
		{
			IniToXmlTools.iniConfig = iniConfig;
			IniToXmlTools.objectManager = this;
			object result = RunScript(xDeviceRoot, "IniToXml");
			return result is bool && (bool)result;
		}
		#endregion
	}
}
