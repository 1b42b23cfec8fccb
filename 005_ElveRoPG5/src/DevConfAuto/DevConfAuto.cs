using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Diagnostics;

using ElveRo.PG5.Messages;
using ElveRo.PG5.UpDownloadManagement;
using ElveRo.PG5.ConfigurationConversion;
using ElveRo.PG5.DeviceConfigurator;
using ElveRo.PG5.PropertyHandling;
using ElveRo.PG5.XmlTemplateManager;
using ElveRo.PG5.XMLTools;
using ElveRo.PG5.PropertyScript;

namespace ElveRo.PG5.DevConfAuto
{
	/// <summary>
	/// Device configurator automation API.
	/// </summary>
    public class DevConfAuto : IDevConfAuto
	{
		#region Member variables

		/// <summary>
		/// Trace switch object for device configurator automation trace debugging management.
		/// </summary>
		public static TraceSwitch DevConfAutoSwitch = new TraceSwitch("DevConfAutoSwitch", "Device configuration automation trace switch");

		/// <summary>
		/// Reference to the LanverexObjectManager object.
		/// </summary>
		private LanverexObjectManager objectManager;

		#endregion

		/// <summary>
		/// Retrieves the list of all controller object names available in the Lanverex object library.
		/// </summary>
		/// <returns>the list of all controller object names available</returns>
        public string[] GetDeviceList()
        {
            InitializeObjectManager();
            	//retrieves the controllers list
            List<string> devices = new List<string>();
            ArrayList controllerList = this.objectManager.GetMultipleObjectsData(String.Empty, "controller");
            foreach (LanverexObjectData controller in controllerList)
            {
                devices.Add(controller.Name);
            }
            return devices.ToArray();
        }

		/// <summary>
		/// Creates a device document with using the specified controller type name.
		/// </summary>
		/// <param name="sDeviceTypeName">
		/// Controller type name for creating a device document.
		/// Values examples : PCD3.M6160 or PCD2.M5540 or PCD1.M2
		/// See GetDeviceList() method for valid controller type name list.
		/// </param>
		/// <returns>a new device document if creation is a success, else a null reference</returns>
        public DevDocument CreateDevice(string sDeviceTypeName)
        {
            if (string.IsNullOrEmpty(sDeviceTypeName))
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : device type name not set !");
                return null;
            }

            InitializeObjectManager();
            DevDocument deviceDocument = new DevDocument(objectManager);
            if (deviceDocument.New(sDeviceTypeName))
            {
                return deviceDocument;
            }
            else
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : unable to create the device document !");
                return null;
            }
        }

		/// <summary>
		/// Opens an existing device document.
		/// </summary>
		/// <param name="sDeviceFilePath">The full file path of the device document (.Xml).</param>
		/// <returns>the device document is a success, else a null reference</returns>
        public DevDocument Open(string sDeviceFilePath)
        {
            if (string.IsNullOrEmpty(sDeviceFilePath))
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : device file path not set !");
                return null;
            }

            // The file is checked for existence up front so a missing file gives a trace message
            // and null instead of an open error.
            FileInfo fi = new FileInfo(sDeviceFilePath);
            if (!fi.Exists)
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : device file '{0}' don't exist.", sDeviceFilePath));
                return null;
            }

            InitializeObjectManager();
            DevDocument deviceDocument = new DevDocument(objectManager);
            string sErrorMessage;
            if (deviceDocument.Open(sDeviceFilePath, out sErrorMessage))
            {
                return deviceDocument;
            }
            else
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to open the device document '{0}' !", sDeviceFilePath));
                return null;
            }
        }

		/// <summary>
		/// Opens an existing 5hw file. A conversion to the new PG5 file format occurs.
		/// </summary>
		/// <param name="sDeviceIniFilePath">The full file path of the device ini document (.5hw).</param>
		/// <param name="bPCDTypeNotSupported">The boolean value indicates if the PCD type is supported.</param>
		/// <returns>the device document is a success, else a null reference</returns>
        public DevDocument OpenFromDeviceIni(string sDeviceIniFilePath, out bool bPCDTypeNotSupported)
        {
            // The out flag starts false and is set true only when no PCD type is returned at all.
            bPCDTypeNotSupported = false;
            InitializeObjectManager();
            SPM5hwToLanverexXml spmConversion = new SPM5hwToLanverexXml(this.objectManager);
            string sPCDType = spmConversion.GetPCDType(sDeviceIniFilePath);
            // An empty type is reported through bPCDTypeNotSupported; the sentinel cases below
            // return null with the flag left false.
            if (string.IsNullOrEmpty(sPCDType))
            {
                bPCDTypeNotSupported = true;
                return null;
            }

            // Three sentinel results from the conversion mean the PCD type could not be read: two
            // fixed text markers and the name mapped to type number -1.
            if (sPCDType == "unknow pcd type" || sPCDType == "5HW file not found!" || sPCDType == this.objectManager.controllerTypeList.GetXmlPCDTypeFromNumber(-1, false))
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to retrieve the PCD type ('{0}').", sPCDType));
                return null;
            }

            DevDocument deviceDocument = new DevDocument(this.objectManager);
            if (!deviceDocument.New(sPCDType))
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceWarning, string.Format("Warning : unable to create Xml document for the PCD type '{0}'.", sPCDType));
                return null;
            }
            else
            {
                // The converted settings are written into the device element of the fresh
                // document, so the new document has to be created first.
                spmConversion.SetDeviceConfiguration(deviceDocument.GetDeviceElement());
            }

            return deviceDocument;
        }

		/// <summary>
		/// Saves a device document to disk, enabling choosing if it's useful to generate the PG5.INI and/or sources files.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sDeviceFilePath">The new full file path of the device document (.Xml).</param>
		/// <param name="bGeneratesIni">If true, the PG5.INI file for downloading configuration will be generate.</param>
		/// <param name="bGeneratesSourceFiles">If true, the sources files (global.cfg, object.cfg, hardware.inc,..) will be generate.</param>
		/// <returns>True if save is a success.</returns>
        public bool Save(DevDocument deviceDocument, string sDeviceFilePath, bool bGeneratesIni, bool bGeneratesSourceFiles)
        {
            if (!LanverexLib.IsValidPath(sDeviceFilePath, false))
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to save the device document; the file path is not valid '{0}' !", sDeviceFilePath));
                return false;
            }

            return deviceDocument.SaveAs(sDeviceFilePath, bGeneratesIni, bGeneratesSourceFiles, true);
        }

		/// <summary>
		/// Saves a device document to disk.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sDeviceFilePath">The new full file path of the device document (.Xml).</param>
		/// <returns></returns>
        public bool Save(DevDocument deviceDocument, string sDeviceFilePath)
        {
            if (!LanverexLib.IsValidPath(sDeviceFilePath, false))
            {
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to save the device document; the file path is not valid '{0}' !", sDeviceFilePath));
                return false;
            }

            return deviceDocument.SaveAs(sDeviceFilePath);
        }

		/// <summary>
		/// Saves the device document in the default folder (projects folder) and under its original name.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <returns></returns>
        public bool SaveAsDefault(DevDocument deviceDocument)
        {
            return deviceDocument.SaveAsDefault();
        }

		/// <summary>
		/// Returns the xml element for a PCD station in a device document.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <returns></returns>
        public XmlElement GetXmlDeviceElement(DevDocument deviceDocument)
        {
            return deviceDocument.GetDeviceElement();
        }

		/// <summary>
		/// Returns the device controller type name.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <returns>the device controller type name</returns>
        public string GetDeviceType(DevDocument deviceDocument)
        {
            return deviceDocument.DeviceName;
        }

		/// <summary>
		/// Puts the specified object in a complete slot path.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sObjectName">The object name to put it in the slot</param>
		/// <param name="sCompleteSlotPath">The complete slot name with path - in a standard notation 'slotcategory.slot'.</param>
		/// <returns>True if success</returns>
        public bool PutObjectInSlot(DevDocument deviceDocument, string sObjectName, string sCompleteSlotPath)
        {
			XmlElement xDevice = deviceDocument.GetDeviceElement();

			//gets associations with complete path
            XmlNode xObjectContainerNode;
			XmlNode xSlotNode;
			string sObjectContainerName;
			string sSlotCategory;
			string sSlot;
			if (!GetContainerObjectAndSlotNodes(xDevice, sCompleteSlotPath, out xObjectContainerNode, out xSlotNode, out sObjectContainerName, out sSlotCategory, out sSlot))
			{
				return false;
			}

			//checks if the specified object can be inserted in the slot
			if (!objectManager.IsAllowedInSlot(sObjectContainerName, string.Format("{0}.{1}", sSlotCategory, sSlot), sObjectName, deviceDocument.GetDeviceElement(), null))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : object '{0}' can not be inserted in slot '{1}'.", sObjectName, sCompleteSlotPath));
				return false; //INFO : object not allowed
			}

			LanverexObjectData objectDataToInsert = objectManager.GetObjectData(sObjectName);
			if (objectDataToInsert == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : object '{0}' not found in object template library.", sObjectName));
				return false; //INFO : object template not found
			}

			//replace the old slot with the new slot and load property list with default values
			deviceDocument.SetSlotContents(xSlotNode, objectDataToInsert, null, null, null);

			//run notification script for update object properties (user interface switching)
			RunNotificationScriptForUpdatingObjectProperties(deviceDocument, xSlotNode, sSlotCategory, sSlot);

			//check power consumption
			DevTool.CheckPowerConsumption(xDevice);

			return true;
        }

		/// <summary>
		/// Removes the object in the specified slot path.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sCompleteSlotPath">The complete slot name with path - in a standard notation 'slotcategory.slot'.</param>
		/// <returns>True if success</returns>
        public bool RemoveObjectFromSlot(DevDocument deviceDocument, string sCompleteSlotPath)
        {
            XmlElement xDevice = deviceDocument.GetDeviceElement();

			//gets associations with complete path
			XmlNode xObjectContainerNode;
			XmlNode xSlotNode;
			string sObjectContainerName;
			string sSlotCategory;
			string sSlot;
			if (!GetContainerObjectAndSlotNodes(xDevice, sCompleteSlotPath, out xObjectContainerNode, out xSlotNode, out sObjectContainerName, out sSlotCategory, out sSlot))
			{
				return false;
			}

			//checks that the object slot is not a fixed slot
			if (objectManager.IsFixedSlot(sObjectContainerName, string.Format("{0}.{1}", sSlotCategory, sSlot)))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Unable to remove the object because it is in a fixed slot ('{0}').", sCompleteSlotPath));
				return false; //INFO : unable to remove because in a fixed slot
			}

			//deletes slot contents
			deviceDocument.DeleteSlotContents(xSlotNode);

			return true;
        }

		/// <summary>
		/// Returns true if the specified object can be inserted in the specified slot path.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sObjectName">The object name to check if it can be inserted in the slot</param>
		/// <param name="sCompleteSlotPath">The complete slot name with path - in a standard notation 'slotcategory.slot'.</param>
		/// <returns>True if object can be put in the slot</returns>
        public bool IsObjectAllowedInSlot(DevDocument deviceDocument, string sObjectName, string sCompleteSlotPath)
        {
			XmlElement xDevice = deviceDocument.GetDeviceElement();

			//gets associations with complete path
			XmlNode xObjectContainerNode;
			XmlNode xSlotNode;
			string sObjectContainerName;
			string sSlotCategory;
			string sSlot;
			if (!GetContainerObjectAndSlotNodes(xDevice, sCompleteSlotPath, out xObjectContainerNode, out xSlotNode, out sObjectContainerName, out sSlotCategory, out sSlot))
			{
				return false;
			}

			//checks if the specified object can be inserted in the slot
			return objectManager.IsAllowedInSlot(sObjectContainerName, string.Format("{0}.{1}", sSlotCategory, sSlot), sObjectName, deviceDocument.GetDeviceElement(), null);
        }

		/// <summary>
		/// Gets xml node associations from a slot complete path.
		/// </summary>
		/// <param name="xDeviceElement">The reference to the xml field device element.</param>
		/// <param name="sCompleteSlotPath">The complete slot path eg complslotlibfield.slotlibfield for multiple parent object.</param>
		/// <param name="xObjectContainerNode">Contains reference to the parent object xml node that contains slot xml node.</param>
		/// <param name="xSlotNode">Contains reference to the slot xml node.</param>
		/// <param name="sObjectContainerName">Contains slot name.</param>
		/// <param name="sSlotCategory">Contains slot category eg expansionbus or complexmoduleslots.</param>
		/// <param name="sSlot">Contains slot field eg exp.0 or slot.1.</param>
		/// <returns>True if success.</returns>
		private bool GetContainerObjectAndSlotNodes(XmlElement xDeviceElement, string sCompleteSlotPath, out XmlNode xObjectContainerNode, out XmlNode xSlotNode, out string sObjectContainerName, out string sSlotCategory, out string sSlot)
		{
			// Every out parameter is set before the first early return, so callers on the failure
			// path get empty values instead of unassigned ones.
			xObjectContainerNode = null;
			xSlotNode = null;
			sObjectContainerName = string.Empty;
			sSlotCategory = string.Empty;
			sSlot = string.Empty;

			InitializeObjectManager();

			//checks complete slot path convention
			string[] sPath = sCompleteSlotPath.Split('.');
			int iMax = sPath.Length;
			if (iMax < 2) //at minimum onboardslots.slotx
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : complete slot path not valid : the minimum path is 'onboardslots.slotx.");
				return false; //INFO : complete slot path not valid
			}
			// A two-segment path addresses a slot on the device itself, so the container is the
			// device element and the container name comes from the full device name, not from a
			// "name" attribute.
			if (iMax == 2) //implicit this.this.slotcategory.slot combination
			{
				//gets infos for the xml parent object and his slot
				xObjectContainerNode = xDeviceElement; //get device element : parent object for 'this' -> 'this.slotcategory.slot'
				sSlotCategory = sPath[0];
				sSlot = sPath[1];
				// DevTool lookups work on the shared static root, so it has to point at this
				// device before GetSlotObject and GetFullDeviceName run.
				DevTool.xDeviceRoot = xDeviceElement;
				xSlotNode = DevTool.GetSlotObject(sSlotCategory, sSlot);
				if (xSlotNode == null)
				{
					System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : slot node '{0}' not found.", sCompleteSlotPath));
					return false; //INFO : slot not found
				}

				//gets the object container name
				sObjectContainerName = DevTool.GetFullDeviceName(); //get device name for check slot template validity -> PCD7.M104J, PCD3.M6160, etc...
				if (string.IsNullOrEmpty(sObjectContainerName))
				{
					System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : device name not found.");
					return false; //INFO : device name not found
				}

				return true;
			}
			// Only even segment counts pass: two-segment paths already returned above, and an odd
			// count leaves a category without its slot, which would make sPath[n + 1] run past the
			// array.
			if (iMax % 2 != 0) //complete slot path need always combinaison of 'slotcategory.slot'
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : complete slot path not valid : the path has always 'slotcategory.slot' combinations.");
				return false; //INFO : complete slot path not valid
			}

			//gets slot infos specific to complete slot path		
			sSlotCategory = sPath[iMax - 2];
			sSlot = sPath[iMax - 1];

			//builds xml path to search the specified slot
			string sXmlPath = string.Empty;
			string sXmlPathForObject = string.Empty;
			// Each pass consumes one 'slotcategory.slot' pair, so n steps by 2; a path of 4
			// segments runs n = 0 and n = 2 and yields two nested Category/Slot steps.
			for (int n = 0; n < iMax; n += 2)
			{
				if (n == 0) //first -> device/SlotList/Category[@name='slotcategory']/Slot[@name='slot']
				{
					// The first pair is resolved relative to the device element, so no leading
					// "/Object" is added here.
					sXmlPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']", sPath[n], sPath[n + 1]);
				}
				else //complete -> device/SlotList/Category[@name='slotcategory']/Slot[@name='slot']/Object/SlotList/Category[@name='slotcategory']/Slot[@name='slot']
				{
					sXmlPath += "/Object";
					// Captured before the last pair is appended, so after the loop it points at
					// the Object that owns the target slot, one level above it. For four segments
					// it is "SlotList/Category[@name='a']/Slot[@name='b']/Object".
					sXmlPathForObject = sXmlPath; //gets xml path for parent object -> device/SlotList/Category[@name='slotcategory']/Slot[@name='slot']/Object
					sXmlPath += string.Format("/SlotList/Category[@name='{0}']/Slot[@name='{1}']", sPath[n], sPath[n + 1]);;
				}
			}

			//gets slot node
			xSlotNode = xDeviceElement.SelectSingleNode(sXmlPath);
			if (xSlotNode == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to find the specified slot node '{0}'.", sCompleteSlotPath));
				return false; //INFO : slot not found
			}

			//gets object container node
			xObjectContainerNode = xDeviceElement.SelectSingleNode(sXmlPathForObject);
			if (xObjectContainerNode == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to find object node that contain the slot node '{0}'.", sCompleteSlotPath));
				return false; //INFO : object container not found
			}

			//gets object container name attribute
			sObjectContainerName = string.Empty;
			// A container without a "name" attribute makes the indexer return null and .Value
			// throw; the catch turns that into a plain failure.
			try
			{
				sObjectContainerName = xObjectContainerNode.Attributes["name"].Value;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to find object name that contain the slot node '{0}'.", sCompleteSlotPath));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets the list of all occupated slots and objects name.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <returns>all occupated slots and objects name in a dictionary (slot path as key and object name as value)</returns>
        public Dictionary<string, string> GetSlotOccupationList(DevDocument deviceDocument)
        {
            Dictionary<string, string> slotOccupationList = new Dictionary<string, string>();

    		//selects depth slot category XmlNode list (lastest slot category child)
			DevTool.xDeviceRoot = deviceDocument.GetDeviceElement();
			XmlNodeList slotCategoryDepthList = DevTool.GetSlotCategoryList();
			foreach (XmlNode slotCategoryNode in slotCategoryDepthList)
			{
				//selects slot node
				string sSlotCategory = DevTool.GetSlotCategoryNameFromSlotCategory(slotCategoryNode);
				GetSlotCategoryOccupation(sSlotCategory, slotOccupationList);
			}

			return slotOccupationList;
        }

		/// <summary>
		/// Adds all occupated slots in a complete slot category with path and objects name to the list.
		/// </summary>
		/// <param name="sSlotCategory"></param>
		/// <param name="slotOccupationList"></param>
		private void GetSlotCategoryOccupation(string sSlotCategory, Dictionary<string, string> slotOccupationList)
		{
    		//selects slot XmlNode list
			XmlNodeList slotList = DevTool.GetSlotList(sSlotCategory);
			foreach (XmlNode slotNode in slotList)
			{
				string sObjectName = DevTool.GetObjectNameFromSlot(slotNode);
                // Keys are 'category.slot'; a category and slot name pair that appears twice makes
                // Dictionary.Add throw.
                slotOccupationList.Add(string.Format("{0}.{1}", sSlotCategory, DevTool.GetSlotNameFromSlot(slotNode)), sObjectName);
			}
		}

		/// <summary>
		/// Retrieves the list of all objects allowed in the specified slot path.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sCompleteSlotPath">The complete slot name with path - in a standard notation 'slotcategory.slot'.</param>
		/// <returns>the list of all objects allowed in the specified slot path, else a null reference</returns>
        public string[] GetObjectListForSlot(DevDocument deviceDocument, string sCompleteSlotPath)
        {
			XmlElement xDevice = deviceDocument.GetDeviceElement();

			//gets associations with complete path
			XmlNode xObjectContainerNode;
			XmlNode xSlotNode;
			string sObjectName;
			string sSlotCategory;
			string sSlot;
			if (!GetContainerObjectAndSlotNodes(xDevice, sCompleteSlotPath, out xObjectContainerNode, out xSlotNode, out sObjectName, out sSlotCategory, out sSlot))
			{
				return null;
			}

			//gets the objects allowed in the slot
			return objectManager.GetObjectsAllowedInSlot(sObjectName, sSlotCategory, sSlot);
        }

		/// <summary>
		/// Retrieves the PropertyList for the specified slot path.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sCompleteSlotPath">The specified slot path</param>
		/// <returns>the property list of the specified slot, else null if not found</returns>
        public PropertyList GetPropertyList(DevDocument deviceDocument, string sCompleteSlotPath)
        {
			XmlElement xDevice = deviceDocument.GetDeviceElement();

			//gets associations with complete path
			XmlNode xObjectContainerNode;
			XmlNode xSlotNode;
			string sObjectName;
			string sSlotCategory;
			string sSlot;
			if (!GetContainerObjectAndSlotNodes(xDevice, sCompleteSlotPath, out xObjectContainerNode, out xSlotNode, out sObjectName, out sSlotCategory, out sSlot))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to find the slot '{0}'.", sCompleteSlotPath));
				return null;
			}

			//gets object name from the slot node
			string sObjectNameFromSlot = DevTool.GetObjectNameFromSlot(xSlotNode);
			// An empty slot has no object name, so there is no property list to build and null is
			// returned.
			if (string.IsNullOrEmpty(sObjectNameFromSlot))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : object name not found in slot '{0}'.", sCompleteSlotPath));
				return null;
			}

			return GetPropertyList(xDevice, xSlotNode, sObjectNameFromSlot, sSlotCategory, sSlot);
        }

		/// <summary>
		/// Builds the property list and selects or activates associated child objects in a slot.
		/// </summary>
		/// <param name="xDevice"></param>
		/// <param name="xObjectNode"></param>
		/// <param name="sObjectName"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <returns></returns>
		private PropertyList GetPropertyList(XmlElement xDevice, XmlNode xObjectNode, string sObjectName, string sSlotCategory, string sSlot)
		{
			//gets slot property list xml node for getting property list
			XmlNode xSlotPropertyNode = DevTool.GetPropertyListFromSlot(xObjectNode);
			if (xSlotPropertyNode == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : property list not found in slot node !");
				return null;
			}

			//defines full property list with template merges
			XmlNode xFullPropertyNode = objectManager.MergePropertiesAndData(sObjectName, xSlotPropertyNode);
			PropertyScriptManager propertyScriptManager = new PropertyScriptManager();
			propertyScriptManager.SetScript((XmlElement)xFullPropertyNode);

			string sSlotPath = DevTool.GetSlotFullPathFromSlotNode(xObjectNode);
			// A failed script is only traced; the list is still parsed from the merged node, so
			// warnings do not block reading properties.
			if (!propertyScriptManager.RunNotification((XmlElement)xFullPropertyNode, String.Empty, xDevice, sSlotCategory, sSlot, sSlotPath))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : notification script not successfully terminated !");
				//continues properties processing, no exit because warnings not blocking !!!
			}
            PropertyList propertyList = PropertyList.Parse(xFullPropertyNode);

			return propertyList;
		}

		/// <summary>
		/// Retrieves the name and property name-value list for the specified slot path.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sCompleteSlotPath">The complete slot path</param>
		/// <param name="sObjectName">Object name for specified slot path</param>
		/// <returns>the object name and property name-value list of the specified slot, else a null reference</returns>
        public Dictionary<string, string> GetPropertyNameValueList(DevDocument deviceDocument, string sCompleteSlotPath, out string sObjectName)
        {
			sObjectName = string.Empty;

			XmlElement xDevice = deviceDocument.GetDeviceElement();

			//gets associations with complete path
			XmlNode xObjectContainerNode;
			XmlNode xSlotNode;
			string sSlotCategory;
			string sSlot;
			if (!GetContainerObjectAndSlotNodes(xDevice, sCompleteSlotPath, out xObjectContainerNode, out xSlotNode, out sObjectName, out sSlotCategory, out sSlot))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to find the slot '{0}'.", sCompleteSlotPath));
				return null;
			}

			//Gets the property name-value list
			return GetPropertyList(xObjectContainerNode, sSlotCategory, sSlot, out sObjectName);
        }

		/// <summary>
		/// Builds the name-value list for a specified slot in parent object.
		/// </summary>
		/// <param name="xObjectNode"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <returns></returns>
		private Dictionary<string, string> GetPropertyList(XmlNode xObjectNode, string sSlotCategory, string sSlot, out string sObjectName)
		{
			sObjectName = string.Empty;

			//gets slot xml node for getting property list
			string sXmlPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object", sSlotCategory, sSlot);
			XmlNode xSlotNode = xObjectNode.SelectSingleNode(sXmlPath);
			if (xSlotNode == null)
			{
				return null;
			}

			//gets name attribute for getting the object name
			try
			{
				sObjectName = xSlotNode.Attributes["name"].Value;
			}
			catch
			{
				return null;
			}

			//selects all PropertyList category XmlNode list
			Dictionary<string, string> nameValueList = new Dictionary<string, string>();
			sXmlPath = "PropertyList/Category";
			XmlNodeList propertyCatNodeList = xSlotNode.SelectNodes(sXmlPath);
			foreach (XmlNode xPropCatNode in propertyCatNodeList)
			{
				//gets property cat name
				string sPropCatName;
				try
				{
					sPropCatName = xPropCatNode.Attributes["name"].Value;
				}
				catch
				{
					// Categories without a "name" attribute are skipped instead of failing the
					// whole list.
					continue; //INFO : property category not found
				}

				//selects all traslatable properties and add it in the list of name-value
				XmlNodeList tranlatablePropNodeList = xPropCatNode.ChildNodes;
				foreach (XmlNode xPropNode in tranlatablePropNodeList)
				{
					//gets property name
					string sPropName;
					try
					{
						sPropName = xPropNode.Attributes["name"].Value;
					}
					catch
					{
						continue; //INFO : property name not found
					}

					//stores Name-Value in the list
					nameValueList.Add(string.Format("{0}.{1}", sPropCatName, sPropName), xPropNode.InnerText);
				}
			}

			return nameValueList;
		}

		/// <summary>
		/// Gets all messages raised by the validity check in the device.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <returns>all messages in the device, else a null reference</returns>
        public MessageList ValidateConfiguration(DevDocument deviceDocument)
        {
            InitializeObjectManager();
		    return this.objectManager.ScriptValidateDevice(deviceDocument.GetDeviceElement());
        }

		/// <summary>
		/// Checks the power consumption and gets informations messages.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <returns>all messages in the device, else a null reference</returns>
		public MessageList CheckPowerConsumption(DevDocument deviceDocument)
		{
			DevTool.xDeviceRoot = deviceDocument.GetDeviceElement();
            return DevTool.CheckPowerConsumption(deviceDocument.GetDeviceElement());
		}

		/// <summary>
		/// Sets the S-Bus station and state variables.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="bEnabled">S-Bus enabled state</param>
		/// <param name="iStation">S-PG station</param>
		/// <returns>True if parameters states are valids</returns>
        public bool SetSBusSettings(DevDocument deviceDocument, bool bEnabled, int iStation)
        {
            InitializeObjectManager();

			//checks if S-Bus station is valid
			DevTool.xDeviceRoot = deviceDocument.GetDeviceElement();
			// "this.this" resolves to the device's own object, whose template gives the valid
			// S-Bus station range.
			string sObjectName = DevTool.GetSlotContents("this.this");
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			// PropTool validates against the shared static root, which must point at this object's
			// template property list before any range check.
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			// The station is only range checked and written when S-Bus is being enabled; disabling
			// leaves the stored station untouched.
			if (bEnabled && !PropTool.IsIntValueInRange("sbusstation", iStation))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : S-Bus station '{0}' not valid.", iStation.ToString()));
				return false;
			}

			//enables S-Bus and sets station
			bool bResult = DevTool.SetBoolProperty("this", "this", "sbus", "sbusenabled", bEnabled);
			if (bEnabled)
			{
				bResult &= DevTool.SetStringProperty("this", "this", "sbus", "sbusstation", iStation.ToString());
			}

			return bResult;
        }

		/// <summary>
		/// Sets the PGU serial function to on or off.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="bEnabled">Serial link enabled state</param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetSerialPGU(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "serialsbus", "enabledserialsbus", bEnabled);
			return bResult;
		}

		/// <summary>
		/// Sets the PGU serial function to on or off on a specified serial port.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iPortNumber"></param>
		/// <param name="bEnabled">Serial link enabled state</param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetSerialPGU(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			int iPortNumberFromTemplate;

			//checks if it is the first port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus", "port");
			// The slot template holds the numbers of its first and second ports; a port number is
			// matched against the first, then the second, and any other number is refused.
			if (iPortNumber == iPortNumberFromTemplate)
			{
				// The first port uses the unsuffixed property set, so this call goes through the
				// single-port overload.
				return SetSerialPGU(devDocument, sSlotCategory, sSlot, bEnabled);
			}

			//checks if it is the second port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus2", "port2");
			if (iPortNumber != iPortNumberFromTemplate)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial port '{0}' not found in slot '{1}.{2}'.", iPortNumber.ToString(), sSlotCategory, sSlot));
				return false; //INFO : port number not found
			}

			//set PGU port
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "serialsbus2", "enabledserialsbus2", bEnabled);
			return bResult;
		}

		/// <summary>
		/// Returns all modems available names in the PCDModem.INI file.
		/// </summary>
		/// <returns>an array list of modems names.</returns>
		public string[] GetAvailableModem()
		{
            string sPcdModemFilePath = LanverexLib.GetPcdModemFilePath();
            ArrayList modems = LanverexLib.ReadPcdModemFile(sPcdModemFilePath);
			List<string> modemNameList = new List<string>();
			foreach(LanverexLib.PcdModemData pcdModemData in modems)
			{
				modemNameList.Add(pcdModemData.ModemName);
			}
			return modemNameList.ToArray();
		}

		/// <summary>
		/// Sets the PGU modem function to on or off.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="bEnabled">Modem link enabled state</param>
		/// <param name="sModemName">Modem name</param>
		/// <returns>True if the parameter state is valid.</returns>
		public bool SetModemPGU(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled, string sModemName)
		{
			//checks if the modem is in the modem list
			if (bEnabled && !LanverexLib.IsModemValid(sModemName))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : modem '{0}' not found in modem list.", sModemName));
				return false; //INFO : modem name not found
			}

			bool bResult = true;
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			// The name is written before the enable flag; if writing the name fails, the flag is
			// left as it was.
			if (bEnabled)
			{
				bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "modem", "modemname", sModemName);
			}

			//enables serial modem link and sets the name
			return bResult && DevTool.SetBoolProperty(sSlotCategory, sSlot, "modem", "enabledmodem", bEnabled);
		}

		/// <summary>
		/// Sets the PGU modem function to on or off on a specified serial port.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iPortNumber"></param>
		/// <param name="bEnabled"></param>
		/// <param name="sModemName"></param>
		/// <returns></returns>
		public bool SetModemPGU(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, bool bEnabled, string sModemName)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			int iPortNumberFromTemplate;

			//checks if it is the first port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus", "port");
			if (iPortNumber == iPortNumberFromTemplate)
			{
				return SetModemPGU(devDocument, sSlotCategory, sSlot, bEnabled, sModemName);
			}

			//checks if the modem is in the modem list
			if (bEnabled && !LanverexLib.IsModemValid(sModemName))
			{
				return false; //INFO : modem name not found
			}

			//checks if it is the second port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus2", "port2");
			if (iPortNumber != iPortNumberFromTemplate)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial modem port '{0}' not found in slot '{1}.{2}'.", iPortNumber.ToString(), sSlotCategory, sSlot));
				return false; //INFO : port number not found
			}

			bool bResult = true;

			if (bEnabled)
			{
				bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "modem2", "modemname2", sModemName);
			}

			//enables serial modem link and sets the name
			return bResult && DevTool.SetBoolProperty(sSlotCategory, sSlot, "modem2", "enabledmodem2", bEnabled);
		}

		/// <summary>
		/// Sets the PGU serial gateway function to on or off.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="bEnabled">Serial gateway link enabled state</param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetSerialGateway(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "gatewayserialsbus", "enabledgatewayserialsbus", bEnabled);

			return bResult;
		}

		/// <summary>
		/// Sets the PGU serial gateway function to on or off on a specified serial port.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iPortNumber"></param>
		/// <param name="bEnabled">Serial gateway link enabled state</param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetSerialGateway(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			int iPortNumberFromTemplate;

			//checks if it is the first port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus", "port");
			if (iPortNumber == iPortNumberFromTemplate)
			{
				return SetSerialGateway(devDocument, sSlotCategory, sSlot, bEnabled);
			}

			//checks if it is the second port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus2", "port2");
			if (iPortNumber != iPortNumberFromTemplate)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial gateway port number '{0}' not found in slot '{1}.{2}'.", iPortNumber.ToString(), sSlotCategory, sSlot));
				return false; //INFO : port number not found
			}

			//set PGU port
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "gatewayserialsbus2", "enabledgatewayserialsbus2", bEnabled);
			return bResult;
		}

		/// <summary>
		/// Sets the PGU serial gateway settings.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iFirstStation"></param>
		/// <param name="iLastStation"></param>
		/// <returns>True if the parameter states are valids.</returns>
		public bool SetSerialGatewaySettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iFirstStation, int iLastStation)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//gets object path and object name
			string sObjectFullPath = string.Format("{0}.{1}", sSlotCategory, sSlot);
			string sObjectName = DevTool.GetSlotContents(sObjectFullPath);
			InitializeObjectManager();
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;

            //check if serial gateway stations are valid
			if (!PropTool.IsIntValueInRange("firststnserialsbus", iFirstStation)
				|| !PropTool.IsIntValueInRange("laststnserialsbus", iLastStation)
				|| iFirstStation >= iLastStation)
			{
				//INFO : serial gateway stations property not found
				//       serial gateway stations property value not valid
                //       serial gateway stations not ascending
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial gateway station range '{0} - {1}' not valid.", iFirstStation, iLastStation));
				return false;
			}

			//sets all property for managing the serial link
			bool bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayserialsbus", "firststnserialsbus", iFirstStation.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayserialsbus", "laststnserialsbus", iLastStation.ToString());

			return bResult;
		}

		/// <summary>
		/// Sets the PGU serial gateway settings on a specified serial port.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iPortNumber"></param>
		/// <param name="iFirstStation"></param>
		/// <param name="iLastStation"></param>
		/// <returns>True if the parameter states are valids.</returns>
		public bool SetSerialGatewaySettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, int iFirstStation, int iLastStation)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			int iPortNumberFromTemplate;

			//checks if it is the first port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus", "port");
			if (iPortNumber == iPortNumberFromTemplate)
			{
				return SetSerialGatewaySettings(devDocument, sSlotCategory, sSlot, iFirstStation, iLastStation);
			}

			//checks if it is the second port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus2", "port2");
			if (iPortNumber != iPortNumberFromTemplate)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial gateway port number '{0}' not found in slot '{1}.{2}'.", iPortNumber.ToString(), sSlotCategory, sSlot));
				return false; //INFO : port number not found
			}

			//gets object path and object name
			string sObjectFullPath = string.Format("{0}.{1}", sSlotCategory, sSlot);
			string sObjectName = DevTool.GetSlotContents(sObjectFullPath);
			InitializeObjectManager();
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;

            //check if serial gateway stations are valid
            if (!PropTool.IsIntValueInRange("firststnserialsbus2", iFirstStation)
				|| !PropTool.IsIntValueInRange("laststnserialsbus2", iLastStation)
				|| iFirstStation >= iLastStation)
			{
				//INFO : serial gateway stations property not found
				//       serial gateway stations property value not valid
                //       serial gateway stations not ascending
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial gateway station range '{0} - {1}' not valid.", iFirstStation, iLastStation));
				return false;
			}

			//sets all property for managing the serial link
			bool bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayserialsbus2", "firststnserialsbus2", iFirstStation.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayserialsbus2", "laststnserialsbus2", iLastStation.ToString());

			return bResult;
		}

		/// <summary>
		/// Sets the PGU serial communication timing properties.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="sMode">Mode : 'DT901' or 'T902' or 'ASCII'</param>
		/// <param name="iBaudRate">Baudrate : 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200</param>
		/// <param name="iTimeout">Timeout ms : 1-65535</param>
		/// <param name="iTsDelay">TS a: 0-65535</param>
		/// <param name="iTnDelay">TN ms : 0-65535</param>
		/// <returns>True if the parameter states are valid</returns>
		public bool SetSerialCommunicationTiming(DevDocument devDocument, string sSlotCategory, string sSlot, string sMode, int iBaudRate, int iTimeout, int iTsDelay, int iTnDelay)
		{
			InitializeObjectManager();

			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//gets S-Bus object/parent
			string sObjectFullPath = string.Format("{0}.{1}", sSlotCategory, sSlot);
			string sObjectName = DevTool.GetSlotContents(sObjectFullPath);
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			bool bResult = true;

			//checks if the serial mode is valid
			if (!PropTool.IsInStringListValues("mode", sMode))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication mode = '{0}' on slot '{1}.{2}' is not valid.", sMode, sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the baud rate is valid
			if (!PropTool.IsInStringListValues("baudrateserialsbus", iBaudRate.ToString()))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication baudrate = '{0}' on slot '{1}.{2}' is not valid.", iBaudRate.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the timeout is valid
			if (!PropTool.IsIntValueInRange("timeoutserialsbus", iTimeout))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication timeout = '{0}' on slot '{1}.{2}' is not valid.", iTimeout.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the TS delay is valid
			if (!PropTool.IsIntValueInRange("tsdelay", iTsDelay))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication tsdelay = '{0}' on slot '{1}.{2}' is not valid.", iTsDelay.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the TN delay is valid
			if (!PropTool.IsIntValueInRange("tndelay", iTnDelay))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication tndelay = '{0}' on slot '{1}.{2}' is not valid.", iTnDelay.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			if (!bResult)
			{
				return false;
			}

			//sets all property for managing the S-Bus link
			bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus", "mode", sMode);
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus", "baudrateserialsbus", iBaudRate.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus", "timeoutserialsbus", iTimeout.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus", "tsdelay", iTsDelay.ToString());

			return bResult && DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus", "tndelay", iTnDelay.ToString());
		}

		/// <summary>
		/// Sets the PGU serial communication timing properties, on a specified serial port.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iPortNumber"></param>
		/// <param name="sMode">Mode : 'DT901' or 'T902' or 'ASCII'</param>
		/// <param name="iBaudRate">Baudrate : 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200</param>
		/// <param name="iTimeout">Timeout ms : 1-65535</param>
		/// <param name="iTsDelay">TS a: 0-65535</param>
		/// <param name="iTnDelay">TN ms : 0-65535</param>
		/// <returns>True if the parameter states are valid</returns>
		public bool SetSerialCommunicationTiming(DevDocument devDocument, string sSlotCategory, string sSlot, int iPortNumber, string sMode, int iBaudRate, int iTimeout, int iTsDelay, int iTnDelay)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			int iPortNumberFromTemplate;

			//checks if it is the first port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus", "port");
			if (iPortNumber == iPortNumberFromTemplate)
			{
				return SetSerialCommunicationTiming(devDocument, sSlotCategory, sSlot, sMode, iBaudRate, iTimeout, iTsDelay, iTnDelay);
			}

			//checks if it is the second port number
			iPortNumberFromTemplate = DevTool.GetIntProperty(sSlotCategory, sSlot, "serialsbus2", "port2");
			if (iPortNumber != iPortNumberFromTemplate)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial port number '{0}' not found in slot '{1}.{2}'.", iPortNumber.ToString(), sSlotCategory, sSlot));
				return false; //INFO : port number not found
			}

			//gets S-Bus object/parent
			string sObjectFullPath = string.Format("{0}.{1}", sSlotCategory, sSlot);
			string sObjectName = DevTool.GetSlotContents(sObjectFullPath);
			InitializeObjectManager();
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			bool bResult = true;

			//checks if the serial mode is valid
			if (!PropTool.IsInStringListValues("mode2", sMode))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication mode = '{0}' for port '{1}' on slot '{2}.{3}' is not valid.", sMode, iPortNumber.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the baud rate is valid
			if (!PropTool.IsInStringListValues("baudrateserialsbus2", iBaudRate.ToString()))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication baudrate = '{0}' for port '{1}' on slot '{2}.{3}' is not valid.", iBaudRate.ToString(), iPortNumber.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the timeout is valid
			if (!PropTool.IsIntValueInRange("timeoutserialsbus2", iTimeout))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication timeout = '{0}' for port '{1}' on slot '{2}.{3}' is not valid.", iTimeout.ToString(), iPortNumber.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the TS delay is valid
			if (!PropTool.IsIntValueInRange("tsdelay2", iTsDelay))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication tsdelay = '{0}' for port '{1}' on slot '{2}.{3}' is not valid.", iTsDelay.ToString(), iPortNumber.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			//checks if the TN delay is valid
			if (!PropTool.IsIntValueInRange("tndelay2", iTnDelay))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : serial communication tndelay = '{0}' for port '{1}' on slot '{2}.{3}' is not valid.", iTnDelay.ToString(), iPortNumber.ToString(), sSlotCategory, sSlot));
				bResult = false;
			}

			if (!bResult)
			{
				return false;
			}

			//sets all property for managing the S-Bus link
			bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus2", "mode2", sMode);
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus2", "baudrateserialsbus2", iBaudRate.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus2", "timeoutserialsbus2", iTimeout.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus2", "tsdelay2", iTsDelay.ToString());

			return bResult && DevTool.SetStringProperty(sSlotCategory, sSlot, "timingserialsbus2", "tndelay2", iTnDelay.ToString());
		}

		/// <summary>
		/// Sets the PGU TCP/IP function to on or off.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="bEnabled">TCP/IP link enabled state.</param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetTCPIP(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "tcpip", "enabledtcpip", bEnabled); //tcpip;enabledtcpip
			return bResult;
		}

		/// <summary>
		/// Sets the PGU TCP/IP settings.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iIPNode">IPNode : 1-254</param>
		/// <param name="bEnabledDHCP">DHCP mode</param>
		/// <param name="sIPAddress">IP Address : 0-255.0-255.0-255.0-255</param>
		/// <param name="sSubnetMask">SubnetMask : 0-255.0-255.0-255.0-255</param>
		/// <param name="sDefaultRouter">Default router : 0-255.0-255.0-255.0-255</param>
		/// <param name="bPGU">If true PGU link will be enabled in TCP/IP.</param>
		/// <returns>True if the parameter states are valids</returns>
		public bool SetTCPIPSettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iIPNode, bool bEnabledDHCP, string sIPAddress, string sSubnetMask, string sDefaultRouter, bool bPGU)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//gets S-Bus object/parent
			string sObjectFullPath = string.Format("{0}.{1}", sSlotCategory, sSlot);
			string sObjectName = DevTool.GetSlotContents(sObjectFullPath);
			InitializeObjectManager();
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;

			//if DHCP
			bool bResult;
			// With DHCP on, only the node number, the DHCP flag and the PGU flag are written; the
			// address, mask and router arguments are neither checked nor stored.
			if (bEnabledDHCP)
			{
				//checks if the IPNode number is in the range
				if (!PropTool.IsIntValueInRange("ipnode", iIPNode))
				{
					System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : IP node number '{0}' not valid.", iIPNode.ToString()));
					return false; //INFO : ip node value not in valid range
				}

				//sets all properties
				bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "ipnode", iIPNode.ToString());
				bResult &= DevTool.SetBoolProperty(sSlotCategory, sSlot, "tcpip", "enableddhcp", true);
				bResult &= DevTool.SetBoolProperty(sSlotCategory, sSlot, "tcpip", "pgutcpip", bPGU);
				return bResult;
			}

			//checks if the IPNode number is in the range
			//checks if IP settings are valid
			if (!PropTool.IsIntValueInRange("ipnode", iIPNode)
				|| !IsIPAddressValid(sIPAddress)
				|| !IsIPAddressValid(sSubnetMask)
				|| !IsIPAddressValid(sDefaultRouter))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : IP settings not valid.");
				return false;
			}

			//sets all properties
			bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "ipnode", iIPNode.ToString());
			bResult &= DevTool.SetBoolProperty(sSlotCategory, sSlot, "tcpip", "enableddhcp", false);
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "ipaddress", sIPAddress);
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "subnetmask", sSubnetMask);
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "defaultrouter", sDefaultRouter);
			bResult &= DevTool.SetBoolProperty(sSlotCategory, sSlot, "tcpip", "pgutcpip", bPGU);

			return bResult;
		}

		/// <summary>
		/// Sets the PGU TCP/IP gateway function to on or off.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="bEnabled">TCP/IP gateway enabled state</param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetTCPIPGateway(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//checks TCP/IP is enabled
			if (bEnabled && !DevTool.GetBoolProperty(sSlotCategory, sSlot, "tcpip", "enabledtcpip"))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to set TCP/IP gateway on slot '{0}.{1}' because TCP/IP is disabled.", sSlotCategory, sSlot));
				return false; //INFO : TCPIP not enabled
			}

			//sets TCP/IP gateway
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "gatewaytcpip", "enabledgatewaytcpip", bEnabled);
			return bResult;
		}

		/// <summary>
		/// Sets the PGU TCP/IP gateway settings.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iFirstStation"></param>
		/// <param name="iLastStation"></param>
		/// <param name="iTimeout"></param>
		/// <returns>True if the parameter states are valids.</returns>
		public bool SetTCPIPGatewaySettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iFirstStation, int iLastStation, int iTimeout)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//gets object path and object name
			string sObjectFullPath = string.Format("{0}.{1}", sSlotCategory, sSlot);
			string sObjectName = DevTool.GetSlotContents(sObjectFullPath);
			InitializeObjectManager();
			LanverexObjectData objectData = objectManager.GetObjectData(sObjectName);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectName, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			bool bResult = true;

            //check if first tcp/ip gateway station range and dependant properties are valid
            if (!PropTool.IsIntValueInRange("firststntcpip", iFirstStation)
                || !PropTool.IsIntValueInRange("laststntcpip", iLastStation)
				|| iFirstStation >= iLastStation)
			{
				//INFO : firststntcpip property not found or not in range
				//       laststntcpip property not found or not in range
                //       firststntcpip and laststntcpip not ascending
                System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : TCP/IP gateway station range '{0} - {1}' or timeout '{2}' not valid.", iFirstStation.ToString(), iLastStation.ToString(), iTimeout.ToString()));
				bResult = false;
			}

			//check if tcpip gateway timeout is valid
			if (!PropTool.IsIntValueInRange("timeouttcpip", iTimeout))
			{
				//INFO : timeouttcpip property not found
				//       timeouttcpip property not in range
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : TCP/IP gateway timeout '{0}' not valid.", iTimeout.ToString()));
				bResult = false;
			}

			if (!bResult)
			{
				return false;
			}

			//sets property for managing the TCP/IP gateway
			bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewaytcpip", "firststntcpip", iFirstStation.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "laststntcpip", iLastStation.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "tcpip", "timeouttcpip", iTimeout.ToString());

			return bResult;
		}

		/// <summary>
		/// Sets the PGU Profi-S-Bus properties.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="bEnabled">Profi-S-Bus enabled state</param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="bPGU">PGU enabled state</param>
		/// <param name="iAddress">Profi-S-Bus slave station : 0-125, BusProfile dependant if only one slave allowed</param>
		/// <param name="iBaudRate">Profi-S-Bus baud rate</param>
		/// <param name="sBusProfile">Profi-S-Bus profile : 'proficpu' or 'standard4.8' or 'slowest' or 'slow' or 'medium' or 'fast' or 'faster' or 'fastest' or 'userdef'</param>
		/// <returns>True if the parameter states are valids.</returns>
		public bool SetProfiSBus(DevDocument deviceDocument, string sSlotCategory, string sSlot, bool bEnabled, bool bPGU, uint iAddress, int iBaudRate, string sBusProfile)
		{
			//checks if it is enabled
			XmlElement xDeviceElement = deviceDocument.GetDeviceElement();
			DevTool.xDeviceRoot = xDeviceElement;
			// Disabling only clears the enable flag; address, baud rate and profile keep their
			// stored values.
			if (!bEnabled)
			{
				return DevTool.SetBoolProperty(sSlotCategory, sSlot, "profisbus", "enabledprofisbus", false);
			}
	
			//gets Profi-S-Bus property list
			InitializeObjectManager();
			string sObjectNameFromSlot = DevTool.GetSlotContents(string.Format("{0}.{1}", sSlotCategory, sSlot));
			objectManager.GetObjectData(sObjectNameFromSlot);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectNameFromSlot, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			bool bResult = true;

			//checks if the address value is in the range
			if (!PropTool.IsUintValueInRange("address", iAddress))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'address = {0}' not valid.", iAddress.ToString()));
				bResult = false;
			}

			//checks if the baud rate is valid
			if (!PropTool.IsInStringListValues("baudrateprofisbus", iBaudRate.ToString()))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'BaudRate = {0}' not valid.", iBaudRate.ToString()));
				bResult = false;
			}

			//checks if the bus profile is valid
			if (!PropTool.IsInStringListValues("busprofile", sBusProfile))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'bus profile = {0}' not valid.", sBusProfile));
				bResult = false;
			}

			if (!bResult)
			{
				return false;
			}

			//sets all property for managing the Profi-S-Bus
			bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "profisbus", "enabledprofisbus", true);
			bResult &= DevTool.SetBoolProperty(sSlotCategory, sSlot, "profisbus", "pguprofisbus", bPGU);
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "profisbus", "address", iAddress.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "profisbus", "baudrateprofisbus", iBaudRate.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "profisbus", "busprofile", sBusProfile);
			// The 'userdef' profile skips the notification script, so the timing values stay as
			// set through SetProfiSBusTiming; any other profile runs the script, which refreshes
			// the object's dependent properties.
			if (sBusProfile == "userdef")
			{
				return bResult;
			}

			XmlNode xSlotNode = DevTool.GetSlotObject(sSlotCategory, sSlot);
			return RunNotificationScriptForUpdatingObjectProperties(deviceDocument, xSlotNode, sSlotCategory, sSlot);
		}

		/// <summary>
		/// Sets the Profi-S-Bus timing properties.
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iSlotTime">Max podolling delay (1-65535), value multited by 1.22 µs.</param>
		/// <param name="iMinTSDR">Minimum delay time in the slave responding (11-1022 bits)</param>
		/// <param name="iMaxTSDR">Maximum delay time in the slave respond (11-65535 bits)</param>
		/// <param name="iQuietTime">Time of inactivity (pause) in bit times (0-127), if zero 1 bit, if 127 128 bits</param>
		/// <param name="iSetupTime">Time between activation of the transmitter and the transmission of the first bit (1-65535 bits)</param>
		/// <param name="iGap">Next station skipping parameter (2-253)</param>
		/// <param name="iHSA">Highest station address (2-253)</param>
		/// <param name="iRetries">Maximum number of retries (0-1023)</param>
		/// <returns>True if the parameter states are valids</returns>
		public bool SetProfiSBusTiming(DevDocument deviceDocument, string sSlotCategory, string sSlot, uint iSlotTime, uint iMinTSDR, uint iMaxTSDR, uint iQuietTime, uint iSetupTime, uint iGap, uint iHSA, uint iRetries)
		{
			//checks if the bus profile is set to 'userdef'
			XmlElement xDeviceElement = deviceDocument.GetDeviceElement();
			DevTool.xDeviceRoot = xDeviceElement;
			// The timing values can only be changed while the profile is 'userdef', so
			// SetProfiSBus has to set that profile first.
			if (DevTool.GetStringProperty(sSlotCategory, sSlot, "profisbus", "busprofile") != "userdef")
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : unable to set the Profi-S-Bus timing parameters, the bus profile is not 'userdef'.");
				return false;
			}

			//gets Profi-S-Bus property list
			InitializeObjectManager();
			string sObjectNameFromSlot = DevTool.GetSlotContents(string.Format("{0}.{1}", sSlotCategory, sSlot));
			objectManager.GetObjectData(sObjectNameFromSlot);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectNameFromSlot, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			bool bResult = true;

			//checks if all the timing values are in their ranges
			if (!PropTool.IsUintValueInRange("slottime", iSlotTime))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iSlotTime.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("mintsdr", iMinTSDR))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iMinTSDR.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("maxtsdr", iMaxTSDR))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iMaxTSDR.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("quiettime", iQuietTime))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iQuietTime.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("setuptime", iSetupTime))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iSetupTime.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("gap", iGap))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iGap.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("hsa", iHSA))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iHSA.ToString()));
				bResult = false;
			}
			if (!PropTool.IsUintValueInRange("retries", iRetries))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus 'slottime = {0}' not valid", iRetries.ToString()));
				bResult = false;
			}

			if (!bResult)
			{
				return false;
			}

			//sets all the property for managing the Profi-S-Bus
			bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "slottime", iSlotTime.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "mintsdr", iMinTSDR.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "maxtsdr", iMaxTSDR.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "quiettime", iQuietTime.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "setuptime", iSetupTime.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "gap", iGap.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "hsa", iHSA.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "parametersprofisbus", "retries", iRetries.ToString());

			return bResult;
		}

		/// <summary>
		/// Sets the PGU Profi-S-Bus gateway function to on or off.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="bEnabled">Profi-S-Bus gateway enabled state</param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <returns>True if the parameter state are valid.</returns>
		public bool SetProfiSBusGateway(DevDocument devDocument, string sSlotCategory, string sSlot, bool bEnabled)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//checks Profi-S-Bus is enabled
			if (bEnabled && !DevTool.GetBoolProperty(sSlotCategory, sSlot, "profisbus", "enabledprofisbus"))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : unable to set Profi-S-Bus gateway on slot '{0}.{1}' because Profi-S-Bus is disabled.", sSlotCategory, sSlot));
				return false; //INFO : Profi-S-Bus not enabled
			}

			//sets Profi-S-Bus gateway
			bool bResult = DevTool.SetBoolProperty(sSlotCategory, sSlot, "gatewayprofisbus", "enabledgatewayprofisbus", bEnabled);
			return bResult;
		}

		/// <summary>
		/// Sets the PGU Profi-S-Bus gateway settings.
		/// </summary>
		/// <param name="devDocument"></param>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot"></param>
		/// <param name="iFirstStation"></param>
		/// <param name="iLastStation"></param>
		/// <param name="iTimeout"></param>
		/// <returns>True if the parameter states are valids.</returns>
        public bool SetProfiSBusGatewaySettings(DevDocument devDocument, string sSlotCategory, string sSlot, int iFirstStation, int iLastStation, int iTimeout)
		{
			DevTool.xDeviceRoot = devDocument.GetDeviceElement();

			//gets Profi-S-Bus property list
			string sObjectNameFromSlot = DevTool.GetSlotContents(string.Format("{0}.{1}", sSlotCategory, sSlot));
			InitializeObjectManager();
			objectManager.GetObjectData(sObjectNameFromSlot);
			XmlNode xPropertyList = objectManager.GetTemplateNode(sObjectNameFromSlot, "PropertyList");
			PropTool.xPropertiesRoot = (XmlElement)xPropertyList;
			bool bResult = true;

			//checks if the first gateway station value is in the range
			//checks if the last gateway station value is in the range
			//checks if both values are ascending
			if (!PropTool.IsIntValueInRange("firststnprofisbus", iFirstStation)
				|| !PropTool.IsIntValueInRange("laststnprofisbus", iLastStation)
				|| iFirstStation >= iLastStation)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : Profi-S-Bus gateway station range '{0} - {1}' or timeout '{2}' not valid.", iFirstStation.ToString(), iLastStation.ToString(), iTimeout.ToString()));
				bResult = false;
			}

			//checks if the timeout value of the gateway is in the range
			if (!PropTool.IsIntValueInRange("timeoutprofisbus", iTimeout))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, string.Format("Info : TCP/IP gateway timeout '{0}' not valid.", iTimeout.ToString()));
				bResult = false;
			}

			if (!bResult)
			{
				return false; //INFO : Profi-S-Bus gateway settings not valid
			}

			//sets all property for managing the Profi-S-Bus
			bResult = DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayprofisbus", "firststnprofisbus", iFirstStation.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayprofisbus", "laststnprofisbus", iLastStation.ToString());
			bResult &= DevTool.SetStringProperty(sSlotCategory, sSlot, "gatewayprofisbus", "timeoutprofisbus", iTimeout.ToString());

			return bResult;
		}

		/// <summary>
		/// Download all PGU related parameters.
		/// </summary>
		/// <param name="sDeviceFilePath">The full file path of the device document (.Xml).</param>
		/// <param name="downloadOptions">Download option flags.</param>
		/// <param name="iErrorNumber">Error number if download error occurs</param>
		/// <returns>True if download is a success</returns>
        public bool DownloadDeviceSettings(string sDeviceFilePath, UpDownloader.DownloadOptions downloadOptions, out int iErrorNumber)
        {
			iErrorNumber = 0;
			// The XML document is opened and saved again with INI and source generation switched
			// on, so the ".5hw" file checked next exists and reflects the current XML before the
			// transfer starts.
			DevDocument deviceDocument = Open(sDeviceFilePath);//loads the device document
			if (deviceDocument == null)
			{
				// -2 marks local file failures (open, save, missing INI), kept apart from the
				// nonzero codes the transfer manager returns.
				iErrorNumber = -2;
				return false;
			}

			if (!Save(deviceDocument, sDeviceFilePath, true, true))//saves the device document
			{
				iErrorNumber = -2;
				return false;
			}

			string sIniFilePath = GetIniFilePathFromXmlPath(sDeviceFilePath);
			FileInfo fi = new FileInfo(sIniFilePath);
			if (!fi.Exists)
			{
				iErrorNumber = -2;
				return false;
			}

			UpDownloadManager upDownloadManager = new UpDownloadManager();
            // Any nonzero code from the manager means failure and is handed to the caller as it
            // came.
            iErrorNumber = upDownloadManager.DownloadDeviceSettings(sIniFilePath, downloadOptions);

			if (iErrorNumber != 0)
			{
				return false;
			}

			return true;
        }

		/// <summary>
		/// Uploads the PGU parameters from the PCD and saves them in the device document.
		/// </summary>
		/// <param name="sDeviceFilePath">The full file path of the device document (.Xml).</param>
		/// <param name="deviceDocument">The device document field with uploaded PGU parameter if upload success.</param>
		/// <param name="iErrorNumber">Error number if upload error occurs</param>
		/// <returns>True if upload is a success</returns>
        public bool UploadDeviceSettings(string sDeviceFilePath, out DevDocument deviceDocument, out int iErrorNumber)
        {
            InitializeObjectManager();
			iErrorNumber = 0;
			string sIniFilePath = GetIniFilePathFromXmlPath(sDeviceFilePath);
			FileInfo fi = new FileInfo(sIniFilePath);
			if (!fi.Exists)
			{
				// The out document has to be assigned on every return path; it stays null when no
				// INI file is found.
				deviceDocument = null;
				iErrorNumber = -2;
				return false;
			}
            UpDownloadManager upDownloadManager = new UpDownloadManager();
			// The uploaded settings come back as a new document built by the manager with this
			// object manager; it is saved only when the upload code is zero.
			iErrorNumber = upDownloadManager.UploadDeviceSettings(sIniFilePath, objectManager, out deviceDocument);
			if (iErrorNumber != 0)
			{
				return false;
			}

			// The upload is written over the XML path given, so the file at that path is replaced
			// by the uploaded configuration.
			if (!Save(deviceDocument, sDeviceFilePath))//saves the device document
			{
				iErrorNumber = -2;
				return false;
			}

			return true;
        }

		/// <summary>
		/// Initializes object manager.
		/// </summary>
		private void InitializeObjectManager()
		{
			if (objectManager == null)
			{
				objectManager = new LanverexObjectManager();
				objectManager.LoadIndex("en");
			}
		}

		/// <summary>
		/// Checks if the parameter value has the format of an IP address (for example, 192.168.1.2).
		/// </summary>
		/// <param name="sAddress">The candidate string to check.</param>
		/// <returns>True if the string value is an IP Address, else false</returns>
		private bool IsIPAddressValid(string sAddress)
		{
			IPAddress aIPAddress;
			// TryParse accepts more than dotted quads; a string such as "1" also parses, so this
			// is a loose format check.
			return IPAddress.TryParse(sAddress, out aIPAddress);
		}

		/// <summary>
		/// Runs the notification script for updating object properties (user interface switching).
		/// </summary>
		/// <param name="deviceDocument"></param>
		/// <param name="xSlotNode">slot xml node where is the object where will be updated</param>
		/// <param name="sSlotCategory">slot category</param>
		/// <param name="sSlot">slot number</param>
		/// <returns>True if notifications are all success</returns>
		private bool RunNotificationScriptForUpdatingObjectProperties(DevDocument deviceDocument, XmlNode xSlotNode, string sSlotCategory, string sSlot)
		{
			XmlElement xDevice = deviceDocument.GetDeviceElement();

			//checks slot node
			if (xSlotNode == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : slot node not set !");
				return false;
			}

			//gets object name
			string sObjectNameFromSlot = DevTool.GetObjectNameFromSlot(xSlotNode);
			if (string.IsNullOrEmpty(sObjectNameFromSlot))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : object name not found in slot node !");
				return false;
			}

			//gets slot property list
			XmlNode xSlotPropertyNode = DevTool.GetPropertyListFromSlot(xSlotNode);
			if (xSlotPropertyNode == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : property list not found in slot node !");
				return false;
			}

			//defines full property list with template merges
			XmlNode xFullPropertyNode = objectManager.MergePropertiesAndData(sObjectNameFromSlot, xSlotPropertyNode);
			// Checked before the cast to XmlElement and the script run, which would otherwise
			// throw on null.
			if (xFullPropertyNode == null)
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : full property list not found in object manager !");
				return false;
			}
			PropertyScriptManager propertyScriptManager = new PropertyScriptManager();
			propertyScriptManager.SetScript((XmlElement)xFullPropertyNode);

			string sSlotPath = DevTool.GetSlotFullPathFromSlotNode(xSlotNode);
			// A failed notification is only traced: processing goes on and the method still
			// returns true, so the return value does not reflect script warnings.
			if (!propertyScriptManager.RunNotification((XmlElement)xFullPropertyNode, String.Empty, xDevice, sSlotCategory, sSlot, sSlotPath))
			{
				System.Diagnostics.Trace.WriteLineIf(DevConfAutoSwitch.TraceInfo, "Info : notification script not successfully terminated !");
				//continues properties processing, no exit because warnings not blocking !!!
			}

			//update xml DOM with controlled and complete properties
			XmlNode xTruncatedPropertyNode = objectManager.SplitPropertiesAndData(deviceDocument.XmlDoc, sObjectNameFromSlot, xFullPropertyNode);
			string sXPath = @"Object";
			// The property list is replaced under the slot's first Object child, which is expected
			// to be the parent of xSlotPropertyNode.
			XmlNode xObject = xSlotNode.SelectSingleNode(sXPath);
			// ReplaceChild needs xSlotPropertyNode to be a direct child of the slot's Object node;
			// the reduced property list takes its place in the document.
			xObject.ReplaceChild(xTruncatedPropertyNode, xSlotPropertyNode);
			return true;
		}

		/// <summary>
		/// Converts 'sPath.xml' to 'sPath.5hw'
		/// </summary>
		/// <param name="sXmlFilePath"></param>
		/// <returns></returns>
		private static string GetIniFilePathFromXmlPath(string sXmlFilePath)
		{
			return LanverexLib.ChangeFileExtension(sXmlFilePath, ".5hw");
		}
	}
}
