using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;    // for trace
using System.Xml;     // for XmlElemnt
using System.IO;
using ElveRo.PG5.XmlTemplateManager;     // for XmlManager class
using ElveRo.PG5.Printing;   // for Lanverex printing
using ElveRo.PG5.SourceCodeCreater; //to generate source Cpu files.
using ElveRo.PG5.ConfigurationConversion; //to generate ini file

namespace ElveRo.PG5.DeviceConfigurator
{
	#region Device class

	/// <summary>
	/// Device file management.
	/// </summary>
    public class DevDocument
	{
		#region Public

		#region Variables

		/// <summary>
		/// Signature of the handlers for SendFileSaved and SendFileModified; they receive the
		/// current file path, which is null for a document created by New and not yet saved.
		/// </summary>
		public delegate void SendFileStatusDelegate(string sFilePath);

		public static TraceSwitch DevDocTraceSwitch = new TraceSwitch("DevDocTraceSwitch", "Device document trace switch");

		public  string      filePath;
        /// <summary>
        /// Supplies templates, default property/slot/label nodes and per-slot I/O counts; it is
        /// passed in, never created here, and Close releases this document's device from it.
        /// </summary>
        protected LanverexObjectManager    objectManager;    // handles all device templates
		protected LanverexObjectData       objectData;       // object data of current device type

        public string DeviceName;

        protected bool      isModified;
        protected XmlDocument xmlDoc = new XmlDocument();     // Xml device file

		public SendFileStatusDelegate SendFileSaved;
		public SendFileStatusDelegate SendFileModified;

        protected bool      isOpen;
        private ViewForm    view;
        /// <summary>
        /// Recomputed by SetSlotContents and DeleteSlotContents as the address just past the last
        /// slot of the whole tree; it stays 0 until one of them runs.
        /// </summary>
        protected int       nextAddress;
        protected int       maxIOs;
        private bool        bReadOnly;

		#endregion

		#region Constructor

		public DevDocument(LanverexObjectManager objectManager)
		{
			this.objectManager = objectManager;
		}

		#endregion

		#region Properties

		public string FileName
		{
			get { return Path.GetFileName(filePath); }
		}

		/// <summary>
		/// Returns the device file path
		/// </summary>
		public string FilePath
		{
			get { return filePath; }
		}

        /// <summary>
        /// Returns the device xml document tree
        /// </summary>
        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
            set { xmlDoc = value; }
        }

        /// <summary>
        /// Returns the object manager
        /// </summary>
        public LanverexObjectManager ObjectManager
        {
            get { return objectManager; }
        }

        /// <summary>
        /// Returns the device object data
        /// </summary>
        public LanverexObjectData ObjectData
        {
            get { return objectData; }
        }

        /// <summary>
        /// Returns the document modfied status (if true, the document can be saved)
        /// </summary>
        public bool IsModified
        {
            // Reads the current state only; the set side below raises the saved and modified
            // events on state changes.
            get { return isModified; }
            // The events fire only on a real change of state: false to true raises
            // SendFileModified, true to false raises SendFileSaved, setting the same value raises
            // nothing.
            set
            {
                // if the document stage switch from modified to not modified, raise the SendFileSaved event
                if ((isModified == true) && (value == false))
                {
                    // Raise the event SMidEvent.SendFileSaved
                    if (SendFileSaved != null)
                    {
                        SendFileSaved(filePath);
                    }
                }

                // if the document stage switch from not modified to modified, raise the SendFileModified event
                if ((isModified == false) && (value == true))
                {
                    // A read-only file never becomes modified: the setter returns before storing
                    // the flag, so the title is not refreshed and CanClose stays true.
                    if (bReadOnly == true)
                    {
                        Trace.WriteLineIf(DevDocTraceSwitch.TraceWarning, String.Format("Warning : try to modified the read-only file '{0}'.", filePath));
                        return;
                    }

                    // Raise the event SMidEvent.SendFileModified
                    if (SendFileModified != null)
                    {
                        SendFileModified(filePath);
                    }
                }

                isModified = value;
                // The view is optional; without one only the flag changes.
                if (view != null)
                {
                    view.UpdateTitle();
                }
            }
        }

        /// <summary>
        /// Returns the document open status
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
        }

		public ViewForm View
		{
			set { view = value; }
		}

        /// <summary>
        /// Returns the next free base address of the device
        /// </summary>
        public int NextAddress
        {
            get { return nextAddress; }
        }

        /// <summary>
        /// Returns the maximum number of I/Os of the device
        /// </summary>
        public int MaxIOs
        {
            get { return maxIOs; }
        }

        /// <summary>
        /// Returns the read-only status of the device file
        /// </summary>
        public bool ReadOnly
        {
            get { return bReadOnly; }
        }
#endregion

#region Device loading/saving methods

		/// <summary>
		/// Loads a device file
		/// </summary>
		/// <param name="sDataFilePath"> The device file path </param>
		/// <param name="sErrorID"> Returns an error ID string</param>
		/// <returns> True if possible </returns>
		public bool Open(string sDataFilePath, out string sErrorID)
		{
			// Every failure path below sets an error ID string for the caller to resolve, never an
			// exception.
			sErrorID = string.Empty;

			// load data into Xml document
			try 
			{
                // On failure xmlDoc is set to null, so the document must not be used again after a
                // failed Open; the file path and open flag keep their previous values.
                xmlDoc.Load(sDataFilePath);
			}
			catch(Exception ex) 
			{
				Trace.WriteLineIf(DevDocTraceSwitch.TraceError, String.Format("Error: load Xml document '{0}' failed ({1}).", sDataFilePath, ex.Message));

				// Xml parser error
				xmlDoc = null;
				sErrorID = "@Device_XmlDocLoad";
				return false;
			}

			// can't retrieve the object type
			XmlNode objectNode = xmlDoc.DocumentElement.SelectSingleNode("Object");
			// The device lives in the "Object" child of the root; a file without it is rejected
			// before any template lookup.
			if (objectNode == null)
			{
				Trace.WriteLineIf(DevDocTraceSwitch.TraceError, String.Format("Error: missing object node in '{0}' device file.", sDataFilePath));

				sErrorID = "@Device_ObjectMissingInXml";
				return false;
			}

			string deviceName = GetNameAttribute(objectNode);
			if (deviceName == null)
			{
				Trace.WriteLineIf(DevDocTraceSwitch.TraceError, String.Format("Error: missing object name attribute in '{0}' device file.", sDataFilePath));

				sErrorID = "@Device_ObjectNameNotFound";
				return false;
			}	

			// cannot identify the device
			if ((getDeviceData(deviceName)) == false)
			{
				sErrorID = "@Device_TemplateFileNotFound";
				return false;
			}	

            filePath = sDataFilePath;
            isOpen = true;
            // Read after the path is stored so the flag always matches the opened file.
            bReadOnly = LanverexLib.IsReadOnly(filePath);

			return true;
		}
        
		/// <summary>
		/// Creates a new default device.
		/// </summary>
		/// <param name="deviceName"> The device name (Object name attribute) </param>
		/// <returns> False if the device doesn't have a defined template. </returns>
		public bool New(string deviceName)
		{
			// retrieve device template data
			if ((getDeviceData(deviceName)) == false)
				return false;

			// new Xml document
            xmlDoc.RemoveAll();
            // A fresh document is built, so the declaration, root and object node are added to an
            // empty tree.
            xmlDoc = new XmlDocument();

			// insert the XML declaration on the top of the Xml tree
			XmlDeclaration decl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			// With an empty document DocumentElement is null, so the declaration becomes the first
			// node.
			xmlDoc.InsertBefore(decl, xmlDoc.DocumentElement);

			// create documentElement
			XmlElement root = xmlDoc.CreateElement("LanverexObjectData");
			root.SetAttribute("version", "1.0");    // future use
			xmlDoc.AppendChild(root);

            // Create copyright
            root.AppendChild(xmlDoc.CreateComment(GetAssemblyCopyright()));

			// create the object node (PropertyList or SlotList will be set on demand)
			objectManager.CreateObjectNode(deviceName, root);

            // A new document has no path; Save would then call SaveAs with null, which fails in
            // XmlDocument.Save and returns false.
            filePath = null;
			isOpen = true;
			return true;
		}

        #region Assembly attributes getters
        private static string GetAssemblyCopyright()
        {
            Assembly asm = Assembly.GetExecutingAssembly();

            object[] attrs = asm.GetCustomAttributes(false);
            foreach (Object attr in attrs)
            {
                if (attr is AssemblyCopyrightAttribute)
                    return ((AssemblyCopyrightAttribute)attr).Copyright;
            }

            return String.Empty;
        }
        #endregion

        /// <summary>
        /// Protected methode that retrieves template data for a given device name.
        /// </summary>
        /// <param name="deviceName"> The device name </param>
        /// <returns> True if template found </returns>
        protected bool getDeviceData(string deviceName)
        {
            // A null result leaves objectData null, which makes Close fail until a later call
            // succeeds.
            objectData = objectManager.GetObjectData(deviceName);
            if (objectData == null)
            {
                Trace.WriteLineIf(DevDocTraceSwitch.TraceWarning, String.Format("Warning: template file missing for the device '{0}'.", deviceName));
                return false;
            }

            DeviceName = objectData.Name;

            // Get NbOfIOs (maxIOs)
            string sMaxIOs = objectManager.GetObjectAttribute(deviceName, "maxios");
            // Convert.ToInt32 returns 0 for a null attribute and throws FormatException for
            // non-numeric text.
            maxIOs = Convert.ToInt32(sMaxIOs);

            return true;
        }

		/// <summary>
		/// Save the document under the same device file name.
		/// </summary>
		public bool Save()
		{
			return SaveAs(filePath);
		}

		/// <summary>
		/// Save the document under a new specific device file name
		/// </summary>
		/// <param name="sDataFilePath"> The new device file path </param>
		/// <returns> True if success </returns>
		public bool SaveAs(string sDataFilePath)
		{
			// Ordinary save: writes the .5hw file and the CPU source files and takes the new path
			// as the document path.
			return SaveAs(sDataFilePath, true, true, true);
		}

        /// <summary>
        /// Save the document in the default device configuration file.
        /// </summary>
        /// <returns> True if success </returns>
        public bool SaveAsDefault()
        {
            // The default file is written without exports and without changing the document path
            // or modified flag, so the document still counts as unsaved.
            string defFilePath = LanverexLib.GetDefaultDeviceConfigurationFilePath();

            // Save the file
            return SaveAs(defFilePath, true, false, false);
        }

        /// <summary>
        /// Save the document under a new specific device file name
        /// </summary>
        /// <param name="sDataFilePath"> The new device file path </param>
        ///  <param name="bGeneratesIni"> Makes a 5hw conversion </param>
        ///  <param name="bGeneratesSourceFiles"> Generates cpu source file</param>
        /// <param name="bStorePathProperty">  if 'false' the current file path won't be modified </param>
        /// <returns> True if success </returns>
		public bool SaveAs(string sDataFilePath, bool bGeneratesIni, bool bGeneratesSourceFiles, bool bStorePathProperty)
		{
			// save the new file
			try 
			{
				// Nothing else happens if the write fails: path, exported files and the modified
				// flag are left unchanged.
				xmlDoc.Save(sDataFilePath);
			}
			catch(Exception ex) 
			{
				Trace.WriteLineIf(DevDocTraceSwitch.TraceError, String.Format("Error: save Xml document '{0}' failed ({1}).", sDataFilePath, ex.Message));
				return false;
			}

            // Store the file path is required
            if (bStorePathProperty == true)
            {
                // store the file path and name
                if ((filePath == null) || (sDataFilePath != filePath))
                {
                    // Stored before the exports, so the events raised by IsModified below report
                    // the new path.
                    filePath = sDataFilePath;
                }
            }

            // Generates 5hw file is required;
            if (bGeneratesIni == true)
            {
                string sIniFilePath;
                LanverexXmlToSPM5hw LanverexXmlToSPM5hw;
                // The .5hw file sits next to the saved XML with only the extension changed, and is
                // converted from the file just written, not from memory.
                sIniFilePath = LanverexLib.ChangeFileExtension(sDataFilePath, ".5hw");
                LanverexXmlToSPM5hw = new LanverexXmlToSPM5hw(this.objectManager);
                LanverexXmlToSPM5hw.XmlToIni(sDataFilePath, sIniFilePath);
            }

            // Generates cpu source file;
            if (bGeneratesSourceFiles == true)
            {
                // Generated from the saved file on disk, so it must follow the successful
                // xmlDoc.Save above.
                CpuFilesGenerator CpuFilesGenerator = new CpuFilesGenerator();
                try
                {
                    CpuFilesGenerator.GenerateFiles(sDataFilePath, this.objectManager);
                }
                catch (Exception ex)
                {
                    Trace.WriteLineIf(DevDocTraceSwitch.TraceError, String.Format("Error: cpu source file of '{0}' not written ({1}).", sDataFilePath, ex.Message));
                    return false;
                }
            }

            // Clearing the flag raises SendFileSaved only if the document was modified; a save
            // that keeps the old path leaves the flag set.
            if (bStorePathProperty == true)
            {
                // reset modified flag
                IsModified = false;
            }

			return true;
		}

        #region Save and export documents
        /// <summary>
        /// Store the XML from a non-saved root file (generic, node...), as a root file.
        /// The file is created if necessary
        /// </summary>
        /// <param name="sDataFilePath"> The device file path </param>
        /// <param name="bReadOnly"> If true, create a read-only file </param>
        /// <returns> True if success </returns>
        public bool SaveGeneratedDeviceAs(string sDataFilePath, bool bReadOnly)
        {
            // save the new file
            try
            {
                // The read-only attribute is added to the existing attributes after writing; a
                // second call on the same read-only file fails in Save and returns false.
                xmlDoc.Save(sDataFilePath);

                if (bReadOnly == true)
                {
                    FileAttributes attr;
                    attr = File.GetAttributes(sDataFilePath);
                    File.SetAttributes(sDataFilePath, attr | FileAttributes.ReadOnly);

                    // Marks this document read-only too, so later edits can no longer set
                    // IsModified.
                    this.bReadOnly = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(DevDocTraceSwitch.TraceError, String.Format("Error: save Xml document '{0}' failed ({1}).", sDataFilePath, ex.Message));
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Close the device
        /// </summary>
        public void Close()
        {
            // Throws if no device data was ever loaded, since objectData is then null.
            objectManager.UnreferenceObject(objectData.Name);

            // Delete the xml document
            xmlDoc.RemoveAll();

            // reset vars
            isOpen = false;
        }

        /// <summary>
        /// Queries if the document can be closed (yes is not modified)
        /// </summary>
        /// <returns> True if the document can be closed (not modified) </returns>
        public bool CanClose()
        {
            // A modified document is reported as not closable; the caller decides whether to save
            // first.
            return (!isModified);
        }

		/// <summary>
		/// Returns a node Name:Value formatted string.
		/// </summary>
		/// <param name="node"> Xml node</param>
		/// <returns> String</returns>
		private string FormatNamedNode(XmlNode node)
		{
			string formattedNode = String.Empty;

			// Nodes without a name attribute give an empty string; only the first text child is
			// appended after " = ".
			XmlNode attrNode = node.Attributes.GetNamedItem("name");
			if (attrNode != null)
			{
				formattedNode = String.Format("{0} : {1}", attrNode.Name, attrNode.Value);

				if (node.HasChildNodes)
				{
					// search text node
					foreach (XmlNode childNode in node.ChildNodes)
					{
						if (childNode.NodeType == XmlNodeType.Text)
						{
							formattedNode += String.Format(" = {0}", childNode.Value.Trim());
							break;
						}
					}
				}
			}
			return formattedNode;
		}
		#endregion
		#region Printout methods

		/// <summary>
		/// Format printed document as string, list of CPrintElements
		/// </summary>
        /// <param name="pElements">List to add elements</param>
        /// <param name="pManager">Print manager</param>
		/// <returns>returns true on success</returns>
        public bool FormatPrintout(List<CTwoColPrintElement> pElements, TEPrintManager pManager)
		{
            PrintFormatter formatter = new PrintFormatter(pElements, this, pManager);

            // Printing starts at the device Object node below the root.
            formatter.Run(XmlDoc.DocumentElement.SelectSingleNode("Object"));

            return true;
		}

		#endregion
        #region Device methods

        /// <summary>
        /// Returns the device element of the xml tree
        /// </summary>
        public XmlElement GetDeviceElement()
        {
            XmlNodeList listNode = xmlDoc.GetElementsByTagName("Object");
            // Returns the first Object element anywhere in the document, which is the device node
            // when it precedes any nested expansion objects in document order.
            return (XmlElement)listNode[0];
        }
        
        /// <summary>
        /// Returns the device object name
        /// </summary>
        /// <param name="node"> Xml node</param>
        /// <returns> String</returns>
        public string GetNameAttribute(XmlNode node)
        {
            try
            {
                // A missing attribute throws NullReferenceException, which is swallowed to return
                // null.
                return node.Attributes["name"].Value;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Queries all the categories of a sloted object
        /// </summary>
        /// <param name="objectNode"> The object node</param>
        /// <returns> The list of the category nodes </returns>
        public static XmlNodeList GetSlotCategories(XmlNode objectNode)
        {
            string queryString = "SlotList/Category";
            return objectNode.SelectNodes(queryString);
        }

        /// <summary>
        /// Queries the category node corresponding to the given name.
        /// </summary>
        /// <param name="objectNode"> The object node</param>
        /// <param name="slotCategoryName"> The Slot category name as specified in the template file </param>
        /// <returns> The corresponding Category node, null if not found. </returns>
        public static XmlNode GetSlotCategoryNode(XmlNode objectNode, string slotCategoryName)
        {
            // query nodes
            string queryString = string.Format("SlotList/Category[@name='{0}']", slotCategoryName);
            XmlNode nodeResuslt = objectNode.SelectSingleNode(queryString);
            return nodeResuslt;
        }

        /// <summary>
        /// Queries the slot node corresponding to the given name.
        /// </summary>
        /// <param name="slotCategoryNode"> The Slot category node </param>
        /// <param name="slotName"> The Slot name as specified in the template file ('category.slot') </param>
        /// <returns> The corresponding Slot node, null if not found. </returns>
        public static XmlNode GetSlotNode(XmlNode slotCategoryNode, string slotName)
        {
            // parse node name.
            string[] sSlot = slotName.Split('.');

            // operate on the slot part
            string queryString = string.Format("Slot[@name='{0}']", sSlot[1]);
            XmlNode nodeResuslt = slotCategoryNode.SelectSingleNode(queryString);
            return nodeResuslt;
        }

        /// <summary>
        /// Returns the slot column text of a specific slot.
        /// </summary>
        /// <param name="slotNode"> The slot node</param>
        /// <param name="slotData"> The slot data object</param>
        /// <param name="contents"> The template slot of column text.</param>
        /// <param name="sLanguage"> The language.</param>
        /// <returns> The column text</returns>
        public string GetSlotColumnText(string objectName, XmlNode slotNode, LanverexObjectData slotData, string contents, string sLanguage)
        {
            // via the slot node retrieve slot content
            string name;
            XmlNode propNode, slotListNode, labelNode;
            // The slot counts as occupied only when its object has a non-empty name known to the
            // templates.
            bool bOccupied = GetSlotContents(slotNode, out name, out propNode, out slotListNode, out labelNode);

            string queryString = null;
            XmlNode node = null;

            // operate on the template contents format

            // <Object.name> : Template file object root string
            // <Object.Comment> : Template file object root string

            // <Slot.name> : Template file object slot string
            // <Slot.Desc> : Template file object slot string

            // <Item.category.item> : Template file object character string property
            // <StringItem.category.item> :  Template file object character list string property

            // parse query string
            if (contents.IndexOf('.') == -1)
            {
                return String.Empty;
            }

            // Two parts select an Object or Slot template text; four parts, such as
            // "Item.category.item" with a prefix, select a property; any other count is traced as
            // invalid.
            string[] sQuery = contents.Split('.');
            if (sQuery.Length == 2)
            {
                // the query is from the object node
                if (contents.StartsWith("Object."))
                {
                    // if the slot is occupied get the object name from the slot data
                    if (bOccupied == false)
                        return String.Empty;
                    
                    // Spear head
                    if (name == "reserved")
                    {
                        if (sQuery[1] == "Desc")
                            return "<reserved>";
                        else
                            return "";
                    }

                    // queries the object root property tree
                    node = objectManager.GetTemplateNode(name, sQuery[1] + String.Format("[@lang='{0}']", sLanguage));
                    if (node == null)
                    {
                        node = objectManager.GetTemplateNode(name, sQuery[1]);
                        if (node == null)
                        {
                            return String.Empty;
                        }
                    }
                    // until 1st ','
                    if (sQuery[1] == "Desc")
                    {
                        // For a description only the text before the first comma is shown, e.g.
                        // "Digital input, 8 ch" gives "Digital input"; a comma at position 0 keeps
                        // the full text.
                        int idxComma = node.InnerText.IndexOf(',');
                        if (idxComma > 0)
                            return node.InnerText.Substring(0, idxComma);
                    }
                    return node.InnerText;
                }

                // the query is from the slot node
                if (contents.StartsWith("Slot."))
                {
                    // queries the slot category and name.
                    string[] addresses = slotData.Name.Split(new Char[] { '.' });

                    // get the Slot label
                    queryString = String.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/{2}[@lang='{3}']", addresses[0], addresses[1], sQuery[1], sLanguage);
                    node = objectManager.GetTemplateNode(objectName, queryString);
                    if (node != null)
                        return node.InnerText;

                    // if the object is not documented, takes the first description
                    queryString = String.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/{2}", addresses[0], addresses[1], sQuery[1]);
                    node = objectManager.GetTemplateNode(objectName, queryString);
                    if (node != null)
                        return node.InnerText;

                    return String.Empty;
                }

            }
            if (sQuery.Length == 4)
            {
                // retrieve the object node
                if (bOccupied == false)
                    return String.Empty;

                // the value is within the property tree of the slot object
                if (propNode != null)
                {
                    // The stored value of the slot object is looked up first; the template item is
                    // needed for its type and default.
                    queryString = String.Format("Category[@name='{0}']/Item[@name='{1}']", sQuery[2], sQuery[3]);
                    node = propNode.SelectSingleNode(queryString);
                }

                // in template properties
                queryString = String.Format("PropertyList/Category[@name='{0}']/Item[@name='{1}']", sQuery[2], sQuery[3]);
                XmlNode templateNode = objectManager.GetTemplateNode(name, queryString);
                if (templateNode == null)
                {
                    // Without a template item the stored value, if any, is shown unchanged.
                    if (node == null)
                        return string.Empty;
                    else
                        return node.InnerText;
                }

                // the query is from the object node. (get the item for defalut value)
                string itemType = null;
                try
                {
                    itemType = templateNode.Attributes["type"].Value;
                }
                catch
                {
                    return String.Empty;
                }

                // For a string list the stored value is a key, shown as the text of the matching
                // StringItem; an unknown key gives an empty column, not the default.
                if ((itemType == "stringlist") && (node != null))
                {
                    // retrieve the string of the value attribute
                    queryString = String.Format("StringList/StringItem[@value='{0}']", node.InnerText);
                    node = templateNode.SelectSingleNode(queryString);
                    if (node == null)
                    {
                        return String.Empty;
                    }
                }

                if (node == null)
                {
                    // Falls back to the template default when the object stores no value.
                    node = templateNode.SelectSingleNode("Default");
                }

                if (node != null)
                    return node.InnerText;

                return String.Empty;
            }

            // query error
            Trace.WriteLineIf(DevDocTraceSwitch.TraceWarning, String.Format("Warning: column text invalid ({0}).", contents));
            return String.Empty;
        }

        /// <summary>
        /// Get the object node from a slot node
        /// </summary>
        /// <param name="xDevice"> Device expansion</param>
        /// <param name="sCategoryName"> The Slot category name</param>
        /// <param name="sSlotName"> The Slot name </param>
        /// <returns> Returns the Object XmlNode element if any, otherwise return null (also when slot doesn't exist)</returns>
        public static XmlNode GetObjectInSlot(XmlNode xDevice, string sCategoryName, string sSlotName)
        {
            // Names are placed into the XPath literals as they are; a name containing an
            // apostrophe breaks the query.
            string xpath = "SlotList/Category[@name='" + sCategoryName + "']/Slot[@name='" + sSlotName + "']/Object";
            return xDevice.SelectSingleNode(xpath);
        }
        #endregion

        #region Edit

        /// <summary>
		/// Get the contents of a slot. 
		/// </summary>
		/// <param name="slotNode"> Node Slot, if there is no content the method return false and the out vars are set ot null </param>
		/// <param name="objectName"> The name attribute of the node Object </param>
		/// <param name="dataPropNode"> Device's property list node </param>
		/// <param name="dataSlotNode"> Device's slot list node </param>
        /// <param name="dataLabelNode"> Device's Label node </param>
		/// <returns> True if the content node is found, false if there is no content</returns>
        public bool GetSlotContents(XmlNode slotNode, out string objectName, out XmlNode dataPropNode, out XmlNode dataSlotNode, out XmlNode dataLabelNode)
		{
			objectName = null;
			dataPropNode = null;
			dataSlotNode = null;
            dataLabelNode = null;

			// retrieve the content node.
			XmlNode contentNode = slotNode.SelectSingleNode("Object");
			if (contentNode == null)
				return false;		// no content

			// retrieve the object name
			objectName = GetNameAttribute(contentNode);
			// An object with an empty name is an emptied slot, as left by DeleteSlotContents, and
			// counts as unoccupied.
			if ((objectName == null) || (objectName.Length == 0))
				return false;		// no name is still no content

			// check if the object is defined in templates
			if (objectManager.GetObjectData(objectName) == null)
				return false;	    // no object is still no content

			// set device properties
			dataPropNode = contentNode.SelectSingleNode("PropertyList");
			dataSlotNode = contentNode.SelectSingleNode("SlotList");
            dataLabelNode = contentNode.SelectSingleNode("Label");
			
			return true;
		}

        /// <summary>
		/// Set the contents of a slot
		/// </summary>
		/// <param name="slotNode"> Node Slot </param>
		/// <param name="objectData"> Object data (correspond to the object name attribute of the node Object) </param>
		/// <param name="sDataPropNodeText"> Device's property list node text if null a default Device's property list node</param>
		/// <param name="sDataSlotNodeText"> Device's slot list node text if null a default Device's slot list node </param>
		/// <param name="sDataLabelNodeText"> Device's label node text, if null the default label node </param>
        /// <returns> The adress of the object node</returns>
        public XmlNode SetSlotContents(XmlNode slotNode, LanverexObjectData objectData, string sDataPropNodeText, string sDataSlotNodeText, string sDataLabelNodeText)
        {
            // if the object has never been assigned, tries to get the properties table with default values
            XmlNode objectNode = slotNode.SelectSingleNode("Object");
            // The slot must already hold an Object element; its attributes and children are
            // cleared before the new content is added.
            objectNode.RemoveAll();

            ((XmlElement)objectNode).SetAttribute("name", objectData.Name);

            // if the properties list is given as argument
            XmlNode propertyListDataNode = null;
            if (sDataPropNodeText != null)
            {
                propertyListDataNode = slotNode.OwnerDocument.CreateElement("PropertyList");
                // Setting InnerXml parses the text, so malformed text throws XmlException with the
                // object already cleared.
                propertyListDataNode.InnerXml = sDataPropNodeText;
                objectNode.AppendChild(propertyListDataNode);
            }
            else
            {
                // else get the list in the template
                propertyListDataNode = objectManager.CreatePropertyListNode(objectData.Name, objectNode);
            }
            // the slot's own values, such as the port number it stands for
            objectManager.ApplySlotSettings(slotNode, (XmlElement)objectNode);


            // the label
            if (sDataLabelNodeText != null)
            {
                XmlNode xLabel = slotNode.OwnerDocument.CreateElement("Label");
                xLabel.InnerXml = sDataLabelNodeText;
                objectNode.AppendChild(xLabel);
            }
            else
            {
                // else get the list in the template
                if (objectManager.HasLabel(objectData.Name) == true)
                {
                    // An empty Label element is added before the template fills the label
                    // properties of this object node.
                    XmlElement xLabel = slotNode.OwnerDocument.CreateElement("Label");
                    objectNode.AppendChild(xLabel);
                    objectManager.CreateLabelPropertyListNode(objectData.Name, objectNode);
                }
            }

            // the slot list
            if (sDataSlotNodeText != null)
            {
                XmlNode slotListDataNode = slotNode.OwnerDocument.CreateElement("SlotList");
                slotListDataNode.InnerXml = sDataSlotNodeText;
                objectNode.AppendChild(slotListDataNode);
            }
            else
            {
                // else get the list in the template
                objectManager.CreateSlotListNode(objectData.Name, objectNode);
            }

            // Any change of content shifts the addresses of every following slot, so the whole
            // device is renumbered from 0.
            nextAddress = UpdateBaseAddresses(xmlDoc.DocumentElement.SelectSingleNode("Object"), 0);
            return objectNode;

        }
        #endregion

        #region Generators

        /// <summary>
		/// Generates the addresses inside the device tree according to the number of IO slots.
		/// </summary>
		/// <param name="objectNode"> The Xml device node </param>
		/// <param name="baseAdds"> The parent base address</param>
		/// <returns> Return the address for the base element of the device (the next number in the IO list) </returns>
		public int UpdateBaseAddresses(XmlNode objectNode, int baseAdds)
		{
			// The name is used to look up each slot's I/O count in the parent's template.
			string parentObjectName = GetNameAttribute(objectNode);

			// for each slot category
			XmlNodeList slotCategoryNodes = objectNode.SelectNodes("SlotList/Category");
			foreach (XmlNode categoryNode in slotCategoryNodes)
			{
				// get category name
				string categoryName = GetNameAttribute(categoryNode);

				// exception: the device expansion reference itself
				if (categoryName == "this")
                    continue;

				// queries slot tags
				XmlNodeList slotNodes = categoryNode.SelectNodes("Slot");
				foreach (XmlNode slotNode in slotNodes)
				{
					// get slot name
					string slotName = categoryName + '.' + GetNameAttribute(slotNode);
					
					// get the definition 
					int nInputOutput = objectManager.GetNumberOfIOs(parentObjectName, slotName);

					// get the object node
					XmlNode child = slotNode.SelectSingleNode("Object");

					if (child != null)
					{
                        // get the child object name attribute
                        string childObjectName = GetNameAttribute(child);

                        // set the baseAddresses attribute in the child object node:
                        XmlNode baseAddNode = child.SelectSingleNode("PropertyList/Category/Item[@name='baseaddress']");
						if (baseAddNode != null)
						{
							// Every slot object gets the address reached before its slot; e.g.
							// with slots of 16 and 8 I/Os from base 0, the objects get 0 and 16
							// and the call returns 24.
							baseAddNode.InnerText = baseAdds.ToString();
						}
						// process the labels (refer to the baseaddress)
						UpdateLabelsTexts(child, baseAdds);

						// update of the data of the child
                        if (objectManager.HasSlots(childObjectName) == true)
						{
							// call recursively
							baseAdds = UpdateBaseAddresses(child, baseAdds);
						}
					}
					baseAdds += nInputOutput;
				}
			}

			// return the next base address that the parent can use for its own outputs and inputs  
			return  baseAdds;
		}

        /// <summary>
		/// Replaces the label string with new values depending on the base address of the node parameter.
		/// </summary>
		/// <param name="objectNode"> The Xml containing the label(s) should start with an object node (parent of the 'slotList' node and the 'propertyList' node'</param>
		/// <param name="iBaseAddress">The parent base address attribute</param>
		private void UpdateLabelsTexts(XmlNode objectNode, int iBaseAddress)
		{
            // gets the label parameters values (documentation helper only, label text is gererated via the template)
            string queryString = "Label";
            XmlNode xLabel = objectNode.SelectSingleNode(queryString);
            if (xLabel == null)
                return;     // no label in this node.

            // fill each label value with the given address
            ElveRo.PG5.XMLTools.LabelTool.xLabel = (XmlElement) xLabel;
            ElveRo.PG5.XMLTools.LabelTool.UpdateLabelText(iBaseAddress);
		}

		#endregion

        #region Slot methods
        /// <summary>
		/// Saves device expansion properties in a given slot (if the expansion type correspond)
		/// this metod must be used for expansion replacement management
		/// </summary>
		/// <param name="objectName"> The source object data </param>
		/// <param name="slotNode"> The parent slot node destination </param>
		/// <param name="fullPropNode"> The list of all properties, the method splits the nodes depending on them object data paramters and 
		/// disagregates device expansion extra properties each item are added to the in the destination node only if they are
		/// a property of the source device expansion.</param>
        /// <returns>The new property list node is returned otherwise null if failed.</returns>
        public XmlNode SaveSlotProperties(XmlNode slotNode, string objectName, XmlNode fullPropNode)
		{
			// Queries the expansion property trees
			string queryString = String.Format("Object[@name='{0}']", objectName);
			// Returns null when the slot holds another type of object, so properties are never
			// written to a different expansion.
			XmlNode xDestObject = slotNode.SelectSingleNode(queryString);
			if (xDestObject == null)
				return null;				// object not exist in this slot

			XmlNode xDestProp = xDestObject.SelectSingleNode("PropertyList");
			if (xDestProp == null)
				return null;				// the expansion property tree is not present?

			// the source object and values
			XmlNode xPropertyList = objectManager.SplitPropertiesAndData(xmlDoc, objectName, fullPropNode);

			// save data into the property node
			if (xPropertyList.OwnerDocument == xDestProp.OwnerDocument)
			{
                xDestObject.ReplaceChild(xPropertyList, xDestProp);
			}
            return xPropertyList;
		}

		/// <summary>
		/// Deletes an expansion in a device
		/// </summary>
		public void DeleteSlotContents(XmlNode slotNode)
		{
			// The Object element is kept with an empty name, so SetSlotContents can fill the slot
			// again later.
			XmlNode objectNode = slotNode.SelectSingleNode("Object");
			((XmlElement)objectNode).SetAttribute("name", String.Empty);

			// delete data: the child node are added by default when the designer follows the template
			XmlNode xProperties = objectNode.SelectSingleNode("PropertyList");
			if (xProperties != null)
				objectNode.RemoveChild(xProperties);

            XmlNode xLabel = objectNode.SelectSingleNode("Label");
            if (xLabel != null)
                objectNode.RemoveChild(xLabel);

			XmlNode xSlots = objectNode.SelectSingleNode("SlotList");
			if (xSlots != null)
				objectNode.RemoveChild(xSlots);

			// Recalculates addresses
            nextAddress = UpdateBaseAddresses(xmlDoc.DocumentElement.SelectSingleNode("Object"), 0);
		}

        /// <summary>
        /// Carries over all slot contents, including onboard and communication objects.
        /// </summary>
        public void UpdateNewDeviceType(DevDocument oldDoc)
        {
            UpdateNewDeviceType(oldDoc, false);
        }
        #endregion

        #region Device Migration method
		/// <summary>
		/// 
		/// Used after switching from a controller type to another one, the method scans all the slots on all the 
		/// devices expansion, and compares them to the old configuration.
		/// Scanning is done depending on the new device structure :
		/// 
		/// - slot empty => no action
		///
		/// - when the new slot is empty and the old object is allowed in it, or when it holds the same object, the old object is copied to the new device
		/// - the device slot gets the old 'sbus' and 'password' settings
		/// 
		/// </summary>
		/// <param name="oldDoc"> The old configuration File</param>
        public void UpdateNewDeviceType(DevDocument oldDoc, bool bDoNotCopyOnboardAndCommunicationObject)
		{
            Trace.WriteLineIf(DevDocTraceSwitch.TraceVerbose, "Verbose : UpdateNewDeviceType : =>");

			// retrieve new configuration data
            XmlNode objectNode = GetDeviceElement();

            // for each slot category
			XmlNodeList slotCategoryNodes = GetSlotCategories(objectNode);
			if (slotCategoryNodes == null)
				return;

			foreach (XmlNode categoryNode in slotCategoryNodes)
			{
				// get category name
				string categoryName = GetNameAttribute(categoryNode);
				if (String.IsNullOrEmpty(categoryName))
					continue;
				
				// queries all slot tags in category
				string queryString = "Slot";
				XmlNodeList slotNodes= categoryNode.SelectNodes(queryString);
				if (slotNodes != null)
				{
					foreach (XmlNode slotNode in slotNodes)
					{
						// get slotname
						string slotName = GetNameAttribute(slotNode);
						if (String.IsNullOrEmpty(slotName))
							continue;

						// setting of the device is done here:
						if (slotName == "this")
						{
							// copy all the slot properties from the old expansion
							UpdateDeviceSlotSettings(slotNode, oldDoc);
							continue;
						}

						// for slots get the new selected object name attribute
						XmlNode objSlotNode = slotNode.SelectSingleNode("Object");
						if (objSlotNode == null)
							continue;

						string objSlotName = GetNameAttribute(objSlotNode);

						// and get the corresponding slot in previous controller
						XmlNode objNode = GetObjectInSlot(oldDoc.GetDeviceElement(), categoryName, slotName);
						if (objNode == null)
							continue;

						// queries the object device type name
						string objName = GetNameAttribute(objNode);
						// Reserved markers from the old multi-slot objects are not carried over;
						// the multi-slot step below sets them again.
						if ( (String.IsNullOrEmpty(objName) == true) || (objName == "reserved") )
							continue;

						// copy only into an empty slot that allows the old expansion, or onto the same expansion
						if (!(((String.IsNullOrEmpty(objSlotName) == true) &&
                                   (ObjectManager.IsAllowedInSlot(DeviceName, categoryName + "." + slotName, objName, (XmlElement)objectNode, (XmlElement)objNode) == true)) ||
                                    (objName == objSlotName)
                                  ))
						{
							continue;
						}

                        // exception, the communication or onboard object are skipped
                        if ((bDoNotCopyOnboardAndCommunicationObject == true) && (ObjectManager.IsOnboardOrCommunicationObject(objName) == true))
                            continue;

						// a device is found in the old config: get the old device node from the old xml tree 
						XmlNode newObjNode = ImportObject(oldDoc.xmlDoc, categoryName, slotName, objName);

						// Replace the new slot content node by the device expansion node
						objSlotNode.ParentNode.ReplaceChild(newObjNode, objSlotNode);

                        // delete the reserved slot if the object is a multi-slots
                        if (objectManager.GetNumberOfSlots(objName) > 1)
                        {
                            // A multi-slot object also takes the next sibling slot, which is
                            // marked "reserved"; only one following slot is marked whatever the
                            // slot count.
                            XmlNode reservedSlotNode = slotNode.NextSibling;
                            if (reservedSlotNode == null)
                                Trace.WriteLineIf(DevDocTraceSwitch.TraceError, "Error : Next slot is not defined.");
                            else
                            {
                                XmlNode reservedObject = reservedSlotNode.SelectSingleNode("Object");
                                ((XmlElement)reservedObject).SetAttribute("name", "reserved");
                            }
                        }
					}
				}
			}

            Trace.WriteLineIf(DevDocTraceSwitch.TraceVerbose, "Verbose : UpdateNewDeviceType : <=");
		}

        /// <summary>
        /// Import a device expansion node coming from an external Xml document. 
		/// </summary>
		/// <param name="xOldDoc"> The old device document head node </param>
		/// <param name="sSlotCat"> The slot category name</param>
		/// <param name="sSlot"> The slot name </param>
		/// <param name="sObjectName"> The upwards compatible device expansion </param>
		/// <returns> Returns the imported Xml element in the document</returns>
		private XmlNode ImportObject(XmlDocument xOldDoc, string sSlotCat, string sSlot, string sObjectName)
		{
            // The slot path is the same in both documents; a missing node makes ImportNode throw.
            string xpath = "LanverexObjectData/Object/SlotList/Category[@name='" + sSlotCat + "']/Slot[@name='" + sSlot + "']/Object[@name='" + sObjectName + "']";
			XmlNode node = xOldDoc.SelectSingleNode(xpath);
            return xmlDoc.ImportNode(node, true);
		}

		/// <summary>
		/// The device expansions settings are copied from one expansion to the new configuration
		/// </summary>
		/// <param name="xSlot"> The device expansion</param>
		/// <param name="oldDoc"> The old device file</param>
		private void UpdateDeviceSlotSettings(XmlNode xSlot, DevDocument oldDoc)
		{
			// The values come from the DevTool "this/this" lookup with oldDoc unused, so they
			// depend on which document DevTool is currently working on.
			ElveRo.PG5.XMLTools.DevTool.SetPropertyValueStringOfSlot(xSlot, "sbusenabled", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "sbus", "sbusenabled"));
			ElveRo.PG5.XMLTools.DevTool.SetPropertyValueStringOfSlot(xSlot, "sbusstation", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "sbus", "sbusstation"));

			ElveRo.PG5.XMLTools.DevTool.SetPropertyValueStringOfSlot(xSlot, "passwordenabled", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "password", "passwordenabled"));
			ElveRo.PG5.XMLTools.DevTool.SetPropertyValueStringOfSlot(xSlot, "password", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "password", "password"));
            ElveRo.PG5.XMLTools.DevTool.SetPropertyValueStringOfSlot(xSlot, "passwordtimeout", ElveRo.PG5.XMLTools.DevTool.GetStringProperty("this", "this", "password", "passwordtimeout"));
        }
        #endregion

        #region Templates methods
        /// <summary>
        /// Returns the xml object node from an object name and propery node and slot property node indicated as property
        /// </summary>
        /// <param name="sObjectName">The object name</param>
        /// <param name="sDataPropNodeText">The inner text property node values</param>
        /// <param name="sDataSlotNodeText">The inner text property node slot</param>
        /// <returns>Returns the Xml node of the object</returns>
        public XmlNode GetXmlObjectNode(string sObjectName, string sDataPropNodeText, string sDataSlotNodeText)
        {
            // if the object has never been assigned, tries to get the properties table with default values
            if (String.IsNullOrEmpty(sObjectName))
                return null;

            // create an Xml
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<Object></Object>");
            XmlNode objectNode = xmlDoc.SelectSingleNode("Object");

            ((XmlElement)objectNode).SetAttribute("name", sObjectName);

            // if the properties list is given as argument
            XmlNode propertyListDataNode = null;
            // Unlike SetSlotContents, an empty string here also falls back to the template
            // defaults.
            if (!String.IsNullOrEmpty(sDataPropNodeText))
            {
                propertyListDataNode = objectNode.OwnerDocument.CreateElement("PropertyList");
                propertyListDataNode.InnerXml = sDataPropNodeText;
                objectNode.AppendChild(propertyListDataNode);
            }
            else
            {
                // else get the list in the template
                propertyListDataNode = objectManager.CreatePropertyListNode(sObjectName, objectNode);
            }

            if (!String.IsNullOrEmpty(sDataSlotNodeText))
            {
                XmlNode slotListDataNode = objectNode.OwnerDocument.CreateElement("SlotList");
                slotListDataNode.InnerXml = sDataSlotNodeText;
                objectNode.AppendChild(slotListDataNode);
            }
            else
            {
                // else get the list in the template
                objectManager.CreateSlotListNode(sObjectName, objectNode);
            }

            return objectNode;
        }

        /// <summary>
        /// Returns the number of I0 of an object node
        /// </summary>
        /// <param name="sObjectNode">The object name</param>
        /// <param name="xObjectNode">The Xml node data of the object</param>
        /// <returns>Returns the number of I/O</returns>
        public int GetNumberOfIO(string sObjectNode, XmlNode xObjectNode)
        {
            // if the object if the object doesn't provide slots, it has no I/O
            if (objectManager.HasSlots(sObjectNode) == false)
                return 0;

            // call the expansion getter of the number of I/O (doesn't take in account the additional groups (extension within extension)
            int numOfIO = objectManager.GetNumberOfIOs(sObjectNode, null);

            // get all oblect names which belongs to the object expansion node head.
            // Checks if there are some extensions into the node and add all the I/O.
            System.Collections.ArrayList listExpansions = new System.Collections.ArrayList();
            // Nested expansions are counted once each by their own template count, added to the
            // object's count.
            ElveRo.PG5.XMLTools.DevTool.GetExpansionInExpansion(xObjectNode, ref listExpansions);
            if (listExpansions.Count == 0)
                return numOfIO;

            // Add all extra I/Os
            foreach (string objName in listExpansions)
            {
                numOfIO += objectManager.GetNumberOfIOs(objName, null);
            }
            return numOfIO;
        }
        #endregion

        #endregion
    }

    #endregion

}
