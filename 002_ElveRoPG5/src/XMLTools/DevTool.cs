using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Diagnostics;
using System.Drawing;

using ElveRo.PG5.Messages;

namespace ElveRo.PG5.XMLTools
{
	/// <summary>
	/// XML tools for Device XML editing in PG5 (version 2.0).
	/// </summary>
	public sealed class DevTool
	{
		/// <summary>
		/// Trace Switch used to indicate the trace level for Device XML editing in PG5.
		/// </summary>
		public static TraceSwitch DevToolSwitch = new TraceSwitch("DevToolSwitch", "XML device tools trace switch");

		/// <summary>
		/// Xml element of the device root node.
		/// </summary>
		public static XmlElement xDeviceRoot;

		/// <summary>
		/// Get the Device XmlElement.
		/// </summary>
		/// <param name="sXMLDeviceDataFilePath"></param>
		/// <returns>The device XmlElement or null if the XmlElement has not been found.</returns>
		public static XmlElement GetDeviceElement(string sXMLDeviceDataFilePath)
		{
			// The loaded document is not kept; callers keep only the returned element, which still
			// belongs to this document. Nothing here assigns xDeviceRoot, so callers must store
			// the result there before using the other methods.
			XmlDocument doc = new XmlDocument();
			// Load the XML document which contains the device data
			//############################################################
			try
			{
				doc.Load(sXMLDeviceDataFilePath);
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, string.Format("Error : unable to open XML document '{0}' file ('{1}').", sXMLDeviceDataFilePath, ex.Message));
				return null;
			}

			// return the device ROOT in document
			//############################################################
			try
			{
				// Returns null when the root has no "LanverexObjectData/Object" path. The catch
				// only covers a failed query or cast, not a missing node.
				return (XmlElement)doc.SelectSingleNode("LanverexObjectData/Object");
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, string.Format("Error : unable to retrieve the Xml device element from '{0}' file ('{1}').", sXMLDeviceDataFilePath, ex.Message));
				return null;
			}
		}

		// ======================================================================
		//	Basic Device element
		// ======================================================================

		/// <summary>
		/// Get the device name (ex : airlinkii).
		/// </summary>
		/// <returns>Returns an empty string if not found.</returns>
		public static string GetDeviceName()
		{
			// xDeviceRoot must be set before this is called. GetAttribute returns an empty string,
			// not null, when "name" is absent.
			string sFullDeviceName = xDeviceRoot.GetAttribute ( "name" );

			// The name must have at least three dot-separated parts. For
			// "lanverex.pcd.airlinkii.translat" the result is "airlinkii". With fewer parts,
			// indexing [2] throws instead of returning an empty string.
			string[] sFullDeviceTable = sFullDeviceName.Split('.');
			return sFullDeviceTable[2];
		}

		/// <summary>
		/// Get the full device name (ex : lanverex.pcd.airlinkii.translat).
		/// </summary>
		/// <returns>Returns an empty string if not found.</returns>
		public static string GetFullDeviceName()
		{
			string sFullDeviceName = xDeviceRoot.GetAttribute ( "name" );
			return sFullDeviceName;
		}

		// ======================================================================
		//	Generic methods
		// ======================================================================

		/// <summary>
		/// Test if a Slot exists in device.
		/// </summary>
		/// <param name="sSlotFullName"></param>
		/// <returns></returns>
		public static bool IsSlotDefined(string sSlotFullName)
		{
			// A path with the wrong number of parts also reports false, because GetSlotObject then
			// returns null.
			return GetSlotObject(sSlotFullName) == null ? false : true;
		}

		/// <summary>
		/// Get the slot object contents.
		/// </summary>
		/// <param name="sSlotFullName"></param>
		/// <returns></returns>
		public static string GetSlotContents(string sSlotFullName)
		{
			XmlNode slotObject = GetSlotObject(sSlotFullName);
			if (slotObject == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, string.Format("Warning : Slot '{0}' not found.", sSlotFullName));
				return string.Empty;
			}

			// The result is the name of the module plugged into the slot, not the slot name. An
			// empty slot (no Object child) gives an empty string.
			XmlNode objectNode = slotObject.SelectSingleNode("Object");
			if (objectNode == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, string.Format("Info: Object not found in slot '{0}'.", sSlotFullName));
				return string.Empty;
			}

			XmlAttribute nameAttribute = objectNode.Attributes["name"];
			if (nameAttribute == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, "Info: Name of object not found.");
				return string.Empty;
			}

			return nameAttribute.Value;
		}

		/// <summary>
		/// Check if a specific object is defined in a specified slot category.
		/// </summary>
		/// <param name="sSlotCategory"></param>
		/// <param name="sObject"></param>
		/// <returns></returns>
		public static bool IsObjectDefinedInSlotCategory(string sSlotCategory, string sObject)
		{
			// Category and object names go straight into XPath literals. A name containing an
			// apostrophe would end the quoted literal and make the query invalid. The same holds
			// for every formatted XPath in this class.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot/Object", sSlotCategory);
			// Only direct slots of the category are searched; objects inside expansion modules are
			// not reached.
			XmlNodeList slotNodes = xDeviceRoot.SelectNodes(sXPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				XmlAttribute nameAttribute = slotNode.Attributes["name"];
				if (nameAttribute == null)
				{
					Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: Slot name not found.");
					continue;
				}

				if (nameAttribute.Value == sObject)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Find the number of times that the same object has been used in one slot category.
		/// </summary>
		/// <param name="sSlotCategory">Slot category to be check.</param>
		/// <param name="sObject">Object to be search.</param>
		/// <returns>Number of times that the same object has been found as a Slot.</returns>
		public static int ObjectNumberInSlotCategory(string sSlotCategory, string sObject)
		{
			int iNbrObject = 0;
			// Counts every slot whose module has this exact name, so a module fitted twice gives
			// 2. The comparison is case-sensitive.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot/Object", sSlotCategory);
			XmlNodeList slotNodes = xDeviceRoot.SelectNodes(sXPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				XmlAttribute nameAttribute = slotNode.Attributes["name"];
				if (nameAttribute == null)
				{
					Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: Slot name not found.");
					continue;
				}

				if (nameAttribute.Value == sObject)
				{
					iNbrObject++;
				}
			}

			return iNbrObject;
		}

		/// <summary>
		/// Ask if a Device Property Category exists
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <returns></returns>
		public static bool IsPropertyCategoryDefined(string sSlotCat, string sSlot, string sPropCat)
		{
			// The whole chain must exist: slot category, slot, the plugged object, its
			// PropertyList and the property category.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object/PropertyList/Category[@name='{2}']"
				, sSlotCat
				, sSlot
				, sPropCat);
			XmlNode PropCatNode = xDeviceRoot.SelectSingleNode(sXPath);
			if (PropCatNode == null)
				return false;
			
			return true;
		}

		/// <summary>
		/// Ask if a Device Property exists
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <returns></returns>
		public static bool IsPropertyDefined(string sSlotCat, string sSlot, string sPropCat, string sProp)
		{
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object/PropertyList/Category[@name='{2}']/Item[@name='{3}']"
				, sSlotCat
				, sSlot
				, sPropCat
				, sProp);
			XmlNode PropNode = xDeviceRoot.SelectSingleNode(sXPath);
			if (PropNode == null)
				return false;
			
			return true;
		}

		/// <summary>
		/// Get the contents of a device property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <returns>The device property of the project device. Returns an empty string if the property is not found.
		/// </returns>
		public static string GetStringProperty(string sSlotCat, string sSlot, string sPropCat, string sProp)
		{
			// The first matching Item is used if the XPath matches several.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object/PropertyList/Category[@name='{2}']/Item[@name='{3}']"
				, sSlotCat
				, sSlot
				, sPropCat
				, sProp);

			return GetStringProperty(sXPath);
		}

		/// <summary>
		/// Get the string contents of a device property item.
		/// </summary>
		/// <param name="sXPath"></param>
		/// <returns>The device property of the project device. Returns an empty string if the property is not found.
		/// </returns>
		private static string GetStringProperty(string sXPath)
		{
			// A missing property and a property with empty text both give an empty string, so
			// callers cannot tell the two apart.
			XmlNode propNode = xDeviceRoot.SelectSingleNode(sXPath);
			if (propNode == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, string.Format("Info: Property '{0}' not found.", sXPath));
				return string.Empty;
			}

			return propNode.InnerText;
		}

		/// <summary>
		/// Get the Bool contents of a device property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <returns>The device property of the project device. Returns false if the property is not found.
		/// </returns>
		public static bool GetBoolProperty(string sSlotCat, string sSlot, string sPropCat, string sProp)
		{
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object/PropertyList/Category[@name='{2}']/Item[@name='{3}']"
				, sSlotCat
				, sSlot
				, sPropCat
				, sProp);

			return GetBoolProperty(sXPath);
		}

		private static bool GetBoolProperty(string sXPath)
		{
			// Only the exact text "1" reads as true. "true", "True" or " 1" read as false,
			// matching how the setters write "1"/"0".
			XmlNode propNode = xDeviceRoot.SelectSingleNode(sXPath);
			if (propNode == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, string.Format("Info: Property '{0}' not found.", sXPath));
				return false;
			}

			// The text must be exactly "1", with no surrounding whitespace.
			return propNode.InnerText == "1" ? true : false;
		}

		/// <summary>
		/// Check whether one of the properties has been set to true. The specified slot is excluded.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sExcludedSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <returns></returns>
		public static bool GetBoolPropertiesEx(string sSlotCat, string sExcludedSlot, string sPropCat, string sProp)
		{
			// Slots are matched by name inequality, so a slot with no name attribute is never
			// examined. The first enabled item found ends the search.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name!='{1}']/Object/PropertyList/Category[@name='{2}']/Item[@name='{3}']"
				, sSlotCat
				, sExcludedSlot
				, sPropCat
				, sProp);
			XmlNodeList propertyItemNodes = xDeviceRoot.SelectNodes(sXPath);
			foreach (XmlNode propertyItemNode in propertyItemNodes)
			{
				// Check whether the property is true
				if (propertyItemNode.InnerText == "1")
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Check whether the same property in more than one slot has been set to true.
		/// </summary>
		/// <param name="sSlotCat">Slot category to check</param>
		/// <param name="sPropCat">Property category to check</param>
		/// <param name="sProp">Property name to check</param>
		/// <param name="sSlot">First slot structure of the name of the device controls the property</param>
		/// <param name="sObject">First object name of the device controls the property</param>
		/// <returns>Returns true if the property is true on at least two slots in the device.</returns>
		public static bool BoolPropertiesActiveMoreThanOnce(string sSlotCat, string sPropCat, string sProp, out string sSlot, out string sObject)
		{
			bool bFirstOccurenceFound = false;
			// Slots are visited in document order. The first enabled slot only sets the flag; the
			// out values describe the second enabled slot found.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot", sSlotCat);
			XmlNodeList slotNodes = xDeviceRoot.SelectNodes(sXPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				sXPath = string.Format("Object/PropertyList/Category[@name='{0}']/Item[@name='{1}']", sPropCat, sProp);
				XmlNode propertyItemNode = slotNode.SelectSingleNode(sXPath);
				if ((propertyItemNode != null) && (propertyItemNode.InnerText == "1"))
				{
					if (bFirstOccurenceFound)
					{
						sSlot = slotNode.Attributes["name"].Value;
						// Assumes the Object element is the first child node of the slot. Any
						// other node placed first, such as a comment or whitespace kept by the
						// loader, would be read instead.
						sObject = slotNode.ChildNodes[0].Attributes["name"].Value;
						return true;
					}

					bFirstOccurenceFound = true;
				}
			}

			// Out values are empty both when no slot and when exactly one slot has the property
			// enabled.
			sSlot = string.Empty;
			sObject = string.Empty;
			return false;
		}

		/// <summary>
		/// Get the int value contents of a device property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <returns>The device property of the project device. Returns 0 if the property is not found or is not numeric.
		/// </returns>
		public static int GetIntProperty(string sSlotCat, string sSlot, string sPropCat, string sProp)
		{
			try
			{
				// A missing property yields an empty string, which int.Parse rejects. Missing and
				// non-numeric values therefore both end in the catch and return 0.
				string sValue = GetStringProperty(sSlotCat, sSlot, sPropCat, sProp);
				return int.Parse(sValue);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, string.Format("Warning: Unable to get int value '{0}'", sProp));
				return 0;
			}
		}

		/// <summary>
		/// Same as GetPropertyValueSymbolsFromSlot, addressed by slot category and slot name. When
		/// the slot is missing, the out arrays stay null and 0 is returned.
		/// </summary>
		public static int GetSymbolsProperty(
			  string sSlotCat
			, string sSlot
			, string sPropCat
			, string sPropertyName
			, out string[] sSymbolName
			, out string[] sSymbolComment
			, out string[] sSymbolTags)
		{
			sSymbolName = null;
			sSymbolComment = null;
			sSymbolTags = null;

			XmlNode oSlotNode = GetSlotObject(sSlotCat, sSlot);
			if (oSlotNode == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, string.Format("Info: Slot {0}.{1} not found.", sSlotCat, sSlot));
				return 0;
			}

			return GetPropertyValueSymbolsFromSlot(oSlotNode, sPropertyName, out sSymbolName, out sSymbolComment, out sSymbolTags);
		}

		/// <summary>
		/// Set a new value in a device property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <param name="sValue"></param>
		/// <returns>True if the property has been found and set, else false.</returns>
		public static bool SetStringProperty(string sSlotCat, string sSlot, string sPropCat, string sProp, string sValue)
		{
			// SlotList/Category[@name='expansionslots']/Slot[@name='slot1']/Object/PropertyList/Category[@name='serialbus1']/Item[@name='baudrateserialbus1']
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object/PropertyList/Category[@name='{2}']/Item[@name='{3}']"
				, sSlotCat
				, sSlot
				, sPropCat
				, sProp);
			// Only an existing Item is changed; a missing property is never created.
			XmlNode propNode = xDeviceRoot.SelectSingleNode(sXPath);
			if (propNode == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, string.Format("Info: Property '{0}' not found.", sXPath));
				return false;
			}

			// Replaces any child content of the Item with a single text node.
			propNode.InnerText = sValue;
			return true;
		}

		/// <summary>
		/// Set a new value in a device bool property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <param name="bValue"></param>
		/// <returns>True if the property has been found and set, else false.</returns>
		public static bool SetBoolProperty(string sSlotCat, string sSlot, string sPropCat, string sProp, bool bValue)
		{
			// Writes "1"/"0" so that GetBoolProperty and GetPropertyValueBoolFromSlot read it back
			// correctly.
			return SetStringProperty(sSlotCat, sSlot, sPropCat, sProp, bValue ? "1" : "0");
		}

		/// <summary>
		/// Set a new value in a device int property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <param name="iValue"></param>
		/// <returns>True if the property has been found and set, else false.</returns>
		public static bool SetIntProperty(string sSlotCat, string sSlot, string sPropCat, string sProp, int iValue)
		{
			// ToString uses the current culture. For int and uint this is plain digits, which
			// int.Parse reads back.
			return SetStringProperty(sSlotCat, sSlot, sPropCat, sProp, iValue.ToString());
		}

		/// <summary>
		/// Set a new value in a device uint property item.
		/// </summary>
		/// <param name="sSlotCat"></param>
		/// <param name="sSlot"></param>
		/// <param name="sPropCat"></param>
		/// <param name="sProp"></param>
		/// <param name="iValue"></param>
		/// <returns>True if the property has been found and set, else false.</returns>
		public static bool SetUIntProperty(string sSlotCat, string sSlot, string sPropCat, string sProp, uint iValue)
		{
			return SetStringProperty(sSlotCat, sSlot, sPropCat, sProp, iValue.ToString());
		}

		// ======================================================================
		//	IO slots.
		// ======================================================================

		public static XmlNode GetSlotObject(string sSlotCat, string sSlot)
		{
			// Looks only at direct slots of the device. Use the dotted-path overload to reach
			// slots inside expansions.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']", sSlotCat, sSlot);
			XmlNode slotNode = xDeviceRoot.SelectSingleNode(sXPath);
			return slotNode;
		}

		/// <summary>
		/// Gives the node of the searched slot.
		/// </summary>
		/// <param name="sCompleteSlotPath">full device slot name (for example : onboardslots.slot0)</param>
		/// <returns>The node of the <paramref name="sCompleteSlotPath"/> slot.</returns>
		/// <remarks>Don't add "Expansion" at the end when searching a module in slot 0,
		/// <br>but add an other "slotY" at the end of the string when searching a module in an expansion.</br>
		/// </remarks>
		public static XmlNode GetSlotObject(string sCompleteSlotPath)
		{
			// The path alternates category and slot names, so its part count must be even.
			// Example: "onboardslots.expansion.slots.slot1" resolves to
			// SlotList/Category[@name='onboardslots']/Slot[@name='expansion']/Object/SlotList/Category[@name='slots']/Slot[@name='slot1'].
			string sSlotPath = sCompleteSlotPath;

			// Table with full name start like : slot.deviceslot0. ... .deviceslotX
			string[] sSlotPathTable = sSlotPath.Split('.');

			// Number of slots
			int iSlotsNumber = sSlotPathTable.Length;

			// Get the number of slots to find
			if (iSlotsNumber < 2)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, "Info : complete slot path not valid : the minimum path is 'onboardslots.slotx.");
				return null;
			}

			// Get the slot directly
			if (iSlotsNumber == 2)
			{
				return GetSlotObject(sSlotPathTable[0], sSlotPathTable[1]);
			}

			// An odd count of three or more cannot be paired, e.g. "onboardslots.expansion.slots".
			if (iSlotsNumber % 2 != 0)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, "Info : complete slot path not valid : the path has always 'slotcategory.slot' combinations.");
				return null;
			}

			string sXPath = string.Empty;

			if (iSlotsNumber > 1)
			{
				for (int i = 0; i < iSlotsNumber; i += 2)
				{
					if (i == 0)
					{
						sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']",
							  sSlotPathTable[i]
							, sSlotPathTable[i + 1]);
					}
					else
					{
						// Each deeper pair descends through the module plugged into the previous
						// slot.
						sXPath += "/Object";
						sXPath += string.Format("/SlotList/Category[@name='{0}']/Slot[@name='{1}']"
							, sSlotPathTable[i]
							, sSlotPathTable[i + 1]);
					}
				}
			}
			return xDeviceRoot.SelectSingleNode(sXPath);
		}

		/// <summary>
		/// Gives the list of slot nodes in the specified slot category
		/// </summary>
		/// <param name="sFullSlotCategoryPath">full device slot category name (for example : expansion.slotx.expansion)</param>
		/// <returns>A Xmlelement with all the nodes of the slot type (example SlotList/Category[@name='expansionslots']/Slot)</returns>
		public static XmlNodeList GetSlotList(string sFullSlotCategoryPath)
		{
			// Unlike GetSlotObject, the part count here must be odd: a category, then zero or more
			// slot/category pairs. The result is every Slot of the last category.
			string sSlotPath = sFullSlotCategoryPath;

			// Table with full name start like : slot.deviceslot0. ... .deviceslotX
			string[] sSlotPathTable = sSlotPath.Split('.');

			// Number of slots
			int iSlotsNumber = sSlotPathTable.Length;

			// Get the number of slots to find
			if (iSlotsNumber % 2 != 1)
			{
				// Returns null rather than an empty list, and callers that iterate the result
				// directly do not guard against it.
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, string.Format("Warning : complete slot category path '{0}' not valid.", sFullSlotCategoryPath));
				return null;
			}
						
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot", sSlotPathTable[0]);
			if (iSlotsNumber > 1)
			{
				for (int i = 1; i < sSlotPathTable.Length; i += 2)
				{
					// Example: "onboardslots.expansion.slots" gives
					// SlotList/Category[@name='onboardslots']/Slot[@name='expansion']/Object/SlotList/Category[@name='slots']/Slot.
					sXPath += string.Format("[@name='{0}']/Object/SlotList/Category[@name='{1}']/Slot"
						, sSlotPathTable[i]
						, sSlotPathTable[i + 1]);
				}
			}
		
			// A path that matches nothing returns an empty list, not null.
			return xDeviceRoot.SelectNodes(sXPath);
		}

		/// <summary>
		/// Gives the slot category node.
		/// </summary>
		/// <param name="sSlotCat">slot category</param>
		/// <returns></returns>
		public static XmlNode GetSlotCategory(string sSlotCat)
		{
			string sXPath = string.Format("SlotList/Category[@name='{0}']", sSlotCat);
			XmlNode xSlotCategory = xDeviceRoot.SelectSingleNode(sXPath);
			return xSlotCategory;
		}

		public static XmlNodeList GetSlotCategoryList()
		{
			string sXPath = "SlotList/Category";
			return xDeviceRoot.SelectNodes(sXPath);
		}

		public static string GetSlotCategoryNameFromSlotCategory(XmlNode xSlotCategoryNode)
		{
			XmlAttribute xName = xSlotCategoryNode.Attributes["name"];
			if (xName == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, "Warning: Unable to get name of slot category.");
				return string.Empty;
			}
			return xName.Value;
		}

		public static string GetSlotNameFromSlot(XmlNode xSlotNode)
		{
			XmlAttribute xName = xSlotNode.Attributes["name"];
			if (xName == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, "Warning: Unable to get name of slot.");
				return string.Empty;
			}
			return xName.Value;
		}

		/// <summary>
		/// Gets the slot full path name for the specified slot element.
		/// </summary>
		/// <param name="xSlotNode">Slot element</param>
		/// <returns>Returns the slot full name or an empty string if not found.</returns>
		public static string GetSlotFullPathFromSlotNode(XmlNode xSlotNode)
		{
			// Init : name of the device node
			string sName = string.Empty;

			// While we are not in the ROOT of the slot
			do
			{
				// Get the name of the node for the slot and the name of the node for the slot where the slot is used
				string sNameSlot;
				string sNameSlotCategory;
				XmlNode parentNode;
				try
				{
					// A missing name attribute throws here, and the catch ends the walk with
					// whatever path has been built so far.
					sNameSlot = xSlotNode.Attributes["name"].Value;
					parentNode = xSlotNode.ParentNode;
					if (parentNode == null)
						break;
					sNameSlotCategory = parentNode.Attributes["name"].Value;
				}
				catch
				{
					break;
				}

				// Format the data for the full slot path
				sName = "." + sNameSlotCategory + "." + sNameSlot + sName;

				// get the path to go to the ROOT of the device
				XmlNode grandParentNode = parentNode.ParentNode;
				if (grandParentNode == null)
					break;

				XmlNode greatGrandParentNode = grandParentNode.ParentNode;
				if (greatGrandParentNode == null)
					break;

				// For a top-level slot this reaches the node above the device Object, which ends
				// the loop by its name or by being null.
				xSlotNode = greatGrandParentNode.ParentNode;

			} while (xSlotNode != null && xSlotNode.Name != "LanverexObjectData");

			if (sName.Length < 1)
				return string.Empty;

			
			// Example: slot1 inside an expansion module gives
			// "onboardslots.expansion.slots.slot1".
			return sName.Substring(1);
		}

		/// <summary>
		/// Get the object name of the slot.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <returns></returns>
		public static string GetObjectNameFromSlot(XmlNode xSlotNode)
		{
			try
			{
				// Assumes the Object is the first child node of the slot. An empty slot or a first
				// child without a name ends in the catch and returns an empty string.
				return xSlotNode.ChildNodes[0].Attributes["name"].Value;
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, "Warning: Unable to get name of the object in the slot.");
				return string.Empty;
			}
		}

		/// <summary>
		/// Get the object element an a specified slot
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <returns></returns>
		public static XmlNode GetObjectFromSlot(XmlNode xSlotNode)
		{
			return xSlotNode.SelectSingleNode("Object");
		}

		/// <summary>
		/// Ask if a Property Category exists in a slot
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyCategoryName"></param>
		/// <returns></returns>
		public static bool IsPropertyCategoryDefinedInSlot(XmlNode xSlotNode, string sPropertyCategoryName)
		{
			string sXPath = string.Format("Object/PropertyList/Category[@name='{0}']", sPropertyCategoryName);
			XmlNode PropCatNode = xSlotNode.SelectSingleNode(sXPath);
			if (PropCatNode == null)
				return false;
			
			return true;
		}

		/// <summary>
		/// Ask if a Property exists in a slot
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <returns></returns>
		public static bool IsPropertyDefinedInSlot(XmlNode xSlotNode, string sPropertyName)
		{
			// Searches every property category of the slot and takes the first Item with that
			// name, whatever category it is in.
			string sXPath = string.Format("Object/PropertyList/Category/Item[@name='{0}']", sPropertyName);
			XmlNode PropNode = xSlotNode.SelectSingleNode(sXPath);
			if (PropNode == null)
				return false;
			
			return true;
		}

		/// <summary>
		/// Check if the node points to an IO slot.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="iSlotNumber"></param>
		/// <returns></returns>
		public static bool IsIOSlot(XmlNode xSlotNode, out int iSlotNumber)
		{
			iSlotNumber = 0;
			string sSlotName = GetSlotNameFromSlot(xSlotNode);
			if (string.IsNullOrEmpty(sSlotName))
				return false;

			// The prefix test is case-sensitive. "slot3" gives 3 and true; "slotx" or "expansion"
			// give false with iSlotNumber left at 0.
			if (sSlotName.StartsWith("slot"))
			{
				if (int.TryParse(sSlotName.Substring(4), out iSlotNumber) == true)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Gets the value property contents.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <returns>Returns the requested property value or if not found an empty string.</returns>
		public static string GetPropertyValueStringFromSlot(XmlNode xSlotNode, string sPropertyName)
		{
			// The Item is matched by name in any property category; the first one in document
			// order wins.
			string sXPath = string.Format("Object/PropertyList/Category/Item[@name='{0}']", sPropertyName);
			XmlNode propNode = xSlotNode.SelectSingleNode(sXPath);
			if (propNode == null)
				return string.Empty;

			return propNode.InnerText;
		}

		/// <summary>
		/// Gets the value property contents.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <returns>The requested property value or 0 if not found or not numeric.</returns>
		public static uint GetPropertyValueUintFromSlot(XmlNode xSlotNode, string sPropertyName)
		{
			try
			{
				string sValue = GetPropertyValueStringFromSlot(xSlotNode, sPropertyName);
				// uint.Parse rejects an empty string and negative values, so both give 0.
				return uint.Parse(sValue);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: Unable to convert Property value to Uint.");
				return 0;
			}
		}

		/// <summary>
		/// Gets the value property contents.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <returns>The requested property value or 0 if not found or not numeric.</returns>
		public static int GetPropertyValueIntFromSlot(XmlNode xSlotNode, string sPropertyName)
		{
			try
			{
				string sValue = GetPropertyValueStringFromSlot(xSlotNode, sPropertyName);
				return int.Parse(sValue);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: Unable to convert Property value to int.");
				return 0;
			}
		}

		/// <summary>
		/// Gets the value property contents.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <returns>The requested property value (false if the property does not exist).</returns>
		public static bool GetPropertyValueBoolFromSlot(XmlNode xSlotNode, string sPropertyName)
		{
			string value = GetPropertyValueStringFromSlot(xSlotNode, sPropertyName);
			// Only "1" counts as true; a missing property reads as false.
			return value == "1";
		}

		/// <summary>
		/// Gets the symbol properties of the specified slot element.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <param name="sSymbolName"></param>
		/// <param name="sSymbolComment"></param>
		/// <param name="sSymbolTags"></param>
		/// <returns>Returns the number of symbols found.</returns>
		public static int GetPropertyValueSymbolsFromSlot(
				  XmlNode xSlotNode
				, string sPropertyName
				, out string[] sSymbolName
				, out string[] sSymbolComment
				, out string[] sSymbolTags)
		{
			sSymbolName = null;
			sSymbolComment = null;
			sSymbolTags = null;

			// The property holds flat tab-separated triples: name, comment, tags.
			string strSymbols = GetPropertyValueStringFromSlot(xSlotNode, sPropertyName);

			if (string.IsNullOrEmpty(strSymbols))
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: No symbol found.");
				// The out arrays stay null on this path and on the invalid-count path below, not
				// empty.
				return 0;
			}

			// Get the table of symols, comments and tags
			string[] strSymbol = strSymbols.Split('\t');
			// Example: "A\tca\tta\tB\tcb\ttb" splits into 6 parts, giving 2 symbols. A trailing
			// tab adds an empty part and can make the count fail the multiple-of-3 test.
			if (strSymbol.Length % 3 != 0)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: Symbols definition not valid.");
				return 0;
			}
			// Get the number of symbols
			int iNumberOfSymbol = strSymbol.Length / 3;

			// Create the three table of names, comments and tags
			List<string> symbolNameList = new List<string>();
			List<string> symbolCommentList = new List<string>();
			List<string> symbolTagList = new List<string>();

			for (int i = 0; i < iNumberOfSymbol; i++)
			{
				symbolNameList.Add(strSymbol[i * 3]);
				symbolCommentList.Add(strSymbol[i * 3 + 1]);
				symbolTagList.Add(strSymbol[i * 3 + 2]);
			}

			sSymbolName = symbolNameList.ToArray();
			sSymbolComment = symbolCommentList.ToArray();
			sSymbolTags = symbolTagList.ToArray();

			return iNumberOfSymbol;
		}

		/// <summary>
		/// Gets the PropertyList element of a slot.
		/// </summary>
		/// <param name="xSlotNode">Slot element</param>
		/// <returns>Returns the requested PropertyList element or null if no PropertyList element has been found.</returns>
		public static XmlNode GetPropertyListFromSlot(XmlNode xSlotNode)
		{
			string sXPath = "Object/PropertyList";
			return xSlotNode.SelectSingleNode(sXPath);
		}

		/// <summary>
		/// Sets the value of a slot property.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <param name="sValue"></param>
		/// <returns>False if the property can not be written.</returns>
		public static bool SetPropertyValueStringOfSlot(XmlNode xSlotNode, string sPropertyName, string sValue)
		{
			// Searches all property categories of the slot. If two categories hold an Item with
			// this name, only the first is written.
			string sXPath = string.Format("Object/PropertyList/Category/Item[@name='{0}']", sPropertyName);
			XmlNode propNode = xSlotNode.SelectSingleNode(sXPath);
			if (propNode == null)
				return false;

			propNode.InnerText = sValue;
			return true;
		}
		/// <summary>
		/// Sets the value of a slot property as Int.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <param name="iValue"></param>
		/// <returns>False if the property can not be written.</returns>
		public static bool SetPropertyValueIntOfSlot(XmlNode xSlotNode, string sPropertyName, int iValue)
		{
			return SetPropertyValueStringOfSlot(xSlotNode, sPropertyName, iValue.ToString());
		}

		/// <summary>
		/// Sets the value of the specified slot property as UInt.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <param name="iValue"></param>
		/// <returns>False if the property can not be written.</returns>
		public static bool SetPropertyValueUIntOfSlot(XmlNode xSlotNode, string sPropertyName, uint iValue)
		{
			return SetPropertyValueStringOfSlot(xSlotNode, sPropertyName, iValue.ToString());
		}

		/// <summary>
		/// Sets the value of a slot property as Bool.
		/// </summary>
		/// <param name="xSlotNode"></param>
		/// <param name="sPropertyName"></param>
		/// <param name="bValue"></param>
		/// <returns>False if the property can not be writen.</returns>
		public static bool SetPropertyValueBoolOfSlot(XmlNode xSlotNode, string sPropertyName, bool bValue)
		{
			return SetPropertyValueStringOfSlot(xSlotNode, sPropertyName, bValue ? "1" : "0");
		}
		
		
		/// <summary>
		/// Gets the object name.
		/// </summary>
		/// <param name="objectNode"></param>
		/// <returns></returns>
		private static string GetObjectName(XmlNode objectNode)
		{
			try
			{
				// A missing name attribute throws, which is turned into an empty string here,
				// never null.
				return objectNode.Attributes["name"].Value;
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Checks if the object node defines one or more Slots.
		/// </summary>
		/// <param name="objectNode"></param>
		/// <returns></returns>
		private static bool HasSlot(XmlNode objectNode)
		{
			string sXPath = "SlotList/Category/Slot";
			// Only direct slot categories of the object are looked at.
			XmlNodeList slotNodes = objectNode.SelectNodes(sXPath);
			return slotNodes.Count > 0 ? true : false;
		}

		/// <summary>
		/// Checks if the object node contains a power supply.
		/// </summary>
		/// <param name="objectNode"></param>
		/// <returns></returns>
		private static bool HasPowerSupply(XmlNode objectNode)
		{
			string sXPath = "PropertyList/Category[@name='powersupply']";
			XmlNode powerSupplyNode = objectNode.SelectSingleNode(sXPath);
			return powerSupplyNode == null ? false : true;
		}

		/// <summary>
		/// Gets the available current of the device module.
		/// </summary>
		/// <param name="objectNode"></param>
		/// <returns></returns>
		private static CurrentLoad GetAvailableCurrent(XmlNode objectNode)
		{
			// Each voltage is read on its own. A missing or non-numeric value leaves that voltage
			// at 0 while the other may still be set.
			CurrentLoad currentAvailable = new CurrentLoad(0, 0);
			if (objectNode == null)
				return currentAvailable;

			string sXPath = "PropertyList/Category[@name='powersupply']/Item[@name='currentavailable5v']";
			try
			{
				// SelectSingleNode returns null for a missing item, and reading InnerText then
				// throws into the catch. The catch handles both the missing and the unparsable
				// case.
				currentAvailable.iLoad5V = int.Parse(objectNode.SelectSingleNode(sXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo, string.Format("Info: power supply 5V not available for '{0}'.", GetObjectName(objectNode)));
			}

			sXPath = "PropertyList/Category[@name='powersupply']/Item[@name='currentavailable24v']";
			try
			{
				currentAvailable.iLoad24V = int.Parse(objectNode.SelectSingleNode(sXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo
					, string.Format("Info: power supply 24V not available for '{0}'."
					, GetObjectName(objectNode)));
			}

			return currentAvailable;
		}

		/// <summary>
		/// Gets the current used load of the device module or all modules.
		/// </summary>
		/// <param name="objectNode">Object node from all affected modules if bDevice = false, 
		/// <br>or from device if bDevice = true. </br></param>
		/// <param name="bDevice">True if objectNode belongs to the complete device.</param>
		/// <returns></returns>
		private static CurrentLoad GetCurrentUsed(XmlNode objectNode, bool bDevice)
		{
			CurrentLoad currentUsed = new CurrentLoad(0, 0);
			if (objectNode == null)
				return currentUsed;

			string sXPath = string.Empty;
			// With bDevice the query starts at the device root and goes through the special "this"
			// slot; without it, objectNode is the module Object itself.
			string sXDevice = "SlotList/Category[@name='this']/Slot[@name='this']/Object/";

			if (bDevice) sXPath = sXDevice;
			sXPath += "PropertyList/Category[@name='powersupply']/Item[@name='currentused5v']";
			try
			{
				// A missing or non-numeric value keeps 0 for this voltage.
				currentUsed.iLoad5V = int.Parse(objectNode.SelectSingleNode(sXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo
					, string.Format("Info: current used 5V not available for '{0}'."
					, GetObjectName(objectNode)));
			}

			sXPath = string.Empty;
			if (bDevice) sXPath = sXDevice;
			sXPath += "PropertyList/Category[@name='powersupply']/Item[@name='currentused24v']";
			try
			{
				currentUsed.iLoad24V = int.Parse(objectNode.SelectSingleNode(sXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo
					, string.Format("Info: current used 24V not available for '{0}'."
					, GetObjectName(objectNode)));
			}

			return currentUsed;
		}
		
		/// <summary>
		/// Gets the required current load of the device module.
		/// </summary>
		/// <param name="objectNode"></param>
		/// <param name="bDevice"></param>
		/// <returns></returns>
		private static CurrentLoad GetConsumption(XmlNode objectNode, bool bDevice)
		{
			CurrentLoad consumption = new CurrentLoad(0, 0);
			if (objectNode == null)
				return consumption;

			string sXPath = string.Empty;
			// Same prefix rule as GetCurrentUsed. Consumption comes from the "powerconsumption"
			// category, not "powersupply".
			string sXDevice = "SlotList/Category[@name='this']/Slot[@name='this']/Object/";

			if (bDevice) sXPath = sXDevice;
			sXPath += "PropertyList/Category[@name='powerconsumption']/Item[@name='load5v']";
			try
			{
				consumption.iLoad5V = int.Parse(objectNode.SelectSingleNode(sXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo
					, string.Format("Info: current consumption 5V not available for '{0}'."
					, GetObjectName(objectNode)));
			}

			sXPath = string.Empty;
			if (bDevice) sXPath = sXDevice;
			sXPath += "PropertyList/Category[@name='powerconsumption']/Item[@name='load24v']";
			try
			{
				consumption.iLoad24V = int.Parse(objectNode.SelectSingleNode(sXPath).InnerText);
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo
					, string.Format("Info: current consumption 24V not available for '{0}'.", GetObjectName(objectNode)));
			}

			return consumption;
		}

		/// <summary>
		/// Tells whether one of serial bus properties is true.
		/// </summary>
		/// <returns></returns>
		/// <remarks>The method retrieves the first serial bus found with the serial bus mode activated. 
		/// The serial line can be on the device onboard (onboard communications or slots) 
		/// or on one of the device expansion modules.</remarks>
		public static bool IsSBusDefined()
		{
			// Only onboard categories are checked, not expansion modules, despite the remarks.
			// Each call uses the same category/property pair convention: bus 1 uses "serialsbus",
			// bus 2 uses "serialsbus2".
			if( GetBoolPropertiesEx( "onboardcomms",  string.Empty, "serialsbus",  "enabledserialsbus")  == true  ||
				GetBoolPropertiesEx( "onboardcomms",  string.Empty, "serialsbus2", "enabledserialsbus2") == true  ||
				GetBoolPropertiesEx( "onboardslots",  string.Empty, "serialsbus",  "enabledserialsbus")  == true  ||
				GetBoolPropertiesEx( "onboardslots",  string.Empty, "serialsbus2", "enabledserialsbus2") == true) 
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Gets the Sbus information: port, baud rate...
		/// </summary>
		/// <param name="iPort">The default value of this parameter is -1</param>
		/// <param name="iBaudRate">The default value of this parameter is 9600</param>
		/// <param name="sMode"></param>
		/// <returns>.</returns>
		/// <remarks>The method retrieves the first serial bus found with the serial bus mode activated. 
		/// <br>The serial line can be on the device onboard (onboard communications or slots) or on one of the device expansion modules.</br></remarks>
		public static bool GetSBusInfo( out int iPort, out uint iBaudRate, out string sMode )
		{
			XmlNodeList slotNodes;
			string sSlotCat = "onboardcomms";
			string sSlotCat2 = "onboardslots";

			// Order decides which bus wins: onboardcomms before onboardslots. Within a slot, bus 1
			// is checked before bus 2.
			slotNodes = DevTool.GetSlotList( sSlotCat );
			foreach( XmlNode slot in slotNodes )
			{
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledserialsbus" ) == "1" )
				{
					// A missing or non-numeric port reads as 0, not -1. Only the no-bus path
					// returns -1.
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port" );
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode" );
					return true;
				}
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledserialsbus2" ) == "1" )
				{
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port2" );
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus2" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode2" );
					return true;
				}
			}

			slotNodes = DevTool.GetSlotList( sSlotCat2 );
			foreach( XmlNode slot in slotNodes )
			{
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledserialsbus" ) == "1" )
				{
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port" );
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode" );
					return true;
				}
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledserialsbus2" ) == "1" )
				{
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port2" );
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus2" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode2" );
					return true;
				}
			}

			iPort = -1;
			// These defaults are returned only when no enabled bus was found.
			iBaudRate = 9600;
			sMode = "data";
			return false;
		}
		
		/// <summary>
		/// Tells whether one of modem properties is true.
		/// </summary>
		/// <returns></returns>
		/// <remarks>The method first check onboard modem, and then modem on expansion module.</remarks>
		public static bool IsModemDefined()
		{
			// onboardcomms is checked only for the first modem; the second modem is looked for
			// only in onboardslots.
			if( GetBoolPropertiesEx( "onboardcomms",  string.Empty, "modem", "enabledmodem" )  == true  ||
				GetBoolPropertiesEx( "onboardslots",  string.Empty, "modem", "enabledmodem" )  == true  ||
				GetBoolPropertiesEx( "onboardslots",  string.Empty, "modem2", "enabledmodem2") == true) 
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Gets the modem information: port, baud rate...
		/// </summary>
		/// <param name="iPort">The default value of this parameter is -1</param>
		/// <param name="iBaudRate">The default value of this parameter is 9600</param>
		/// <param name="sMode"></param>
		/// <returns>.</returns>
		/// <remarks>This method first check onboard modem, and then modem on expansion module.</remarks>
		public static bool GetModemInfo( out int iPort, out uint iBaudRate, out string sMode )
		{
			XmlNodeList slotNodes;
			string sSlotCat = "onboardcomms";
			string sSlotCat2 = "onboardslots";

			// onboardcomms slots are checked for "enabledmodem" only. A second modem there is not
			// reported.
			slotNodes = DevTool.GetSlotList( sSlotCat );
			foreach( XmlNode slot in slotNodes )
			{
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledmodem" ) == "1" )
				{
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port" );
					// The modem reuses the S-Bus baud rate property name of the same slot.
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode" );
					return true;
				}
			}
			slotNodes = DevTool.GetSlotList ( sSlotCat2 );
			foreach (XmlNode slot in slotNodes )
			{
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledmodem" ) == "1" )
				{
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port" );
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode" );
					return true;
				}
				else if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledmodem2" ) == "1" )
				{
					iPort     = (int)DevTool.GetPropertyValueUintFromSlot(slot, "port2" );
					iBaudRate = DevTool.GetPropertyValueUintFromSlot(slot, "baudrateserialsbus2" );
					sMode     = DevTool.GetPropertyValueStringFromSlot(slot, "mode2" );
					return true;
				}
			}

			// Defaults apply only when no modem was found.
			iPort = -1;
			iBaudRate = 9600;
			sMode = "data";
			return false;
		}

		/// <summary>
		/// Gives the number of an S-Bus mode ("break", "parity" or "data", as GetSBusInfo and
		/// GetModemInfo return it) in the CPU source symbols: 0=Break, 1=Parity, 2=Data.
		/// Any other mode gives 2, as "data".
		/// </summary>
		public static int GetSBusMode(string sMode)
		{
			switch (sMode)
			{
				case "break":	return 0;
				case "parity":	return 1;
				default:		return 2;
			}
		}

		/// <summary>
		/// Gets IP information: IP Node...
		/// </summary>
		/// <param name="iIPNode1"></param>
		/// <param name="iIPChannel1"></param>
		/// <param name="bIP2">The default value of this parameter is false</param>
		/// <param name="iIPNode2">The default value of this parameter is 0</param>
		/// <param name="iIPChannel2">The default value of this parameter is 0</param>
		/// <returns>False if no IP has been set.</returns>
		public static bool GetIPInfo( out uint iIPNode1, out uint iIPChannel1, out bool bIP2, out uint iIPNode2, out uint iIPChannel2 )
		{
			iIPNode1   = 0;
			iIPNode2   = 0;
			bIP2       = false;
			iIPChannel1 = 0;
			iIPChannel2 = 0;
			// bIP1 stays true until the first enabled TCP/IP slot is found. It then switches to
			// filling the second set.
			bool bIP1 = true;

			XmlNodeList slotNodes;
			string sSlotCat = "onboardcomms";

			slotNodes = DevTool.GetSlotList( sSlotCat );

			foreach( XmlNode slot in slotNodes )
			{
				// Only onboardcomms slots are scanned. Slots after the second enabled one are
				// ignored because the loop returns.
				if(DevTool.GetPropertyValueStringFromSlot( slot, "enabledtcpip" ) == "1" )
				{
					if(bIP1) 
					{
						iIPNode1     = DevTool.GetPropertyValueUintFromSlot(slot, "ipnode");
						// The "port" property of the slot is reported as the IP channel.
						iIPChannel1  = DevTool.GetPropertyValueUintFromSlot(slot, "port");
						bIP1 = false;
					}
					else
					{
						bIP2       = true;
						iIPNode2    = DevTool.GetPropertyValueUintFromSlot(slot, "ipnode");
						iIPChannel2 = DevTool.GetPropertyValueUintFromSlot(slot, "port");
						return true;
					}
				}
			}
			// tell if we have redefine at least an ip node
			if ( bIP1 )
				return false;
			else 
				return true;
		}

		private static void UpdateObjectIntProperty(XmlNode objectNode, string sXPath, int iValue)
		{
			XmlNode propNode;
			propNode = objectNode.SelectSingleNode(sXPath);
			if (propNode == null)
			{
				Trace.WriteLineIf(DevToolSwitch.TraceWarning, string.Format("Warning: Property node not found ('{0}')", sXPath));
				return;
			}
			// Written with the current culture's integer formatting. Missing properties are only
			// traced, never created.
			propNode.InnerText = iValue.ToString();
		}

		#region Address check
		
		/// <summary>
		/// Check if two sets of addresses overlap.
		/// </summary>
		/// <param name="iSlotType">1 for input, 2 for output.</param>
		/// <param name="iFromStation"></param>
		/// <param name="iToStation"></param>
		/// <returns>False if addresses not overlapped.</returns>
		public static bool GatewayStationRangeOverlap(uint iSlotType, uint iFromStation, uint iToStation)
		{
			string sFirstSlotFullName;
			string sFirstObjectFullName;
			string sSecondSlotFullName;
			string sSecondObjectFullName;
			// The candidate range given by the caller takes the place of the bus of type
			// iSlotType, and that bus is not read from the document. Note that the switch below
			// also accepts 3 (TCP/IP), not only 1 and 2.
			return GatewayStationRangeOverlap(
				iSlotType, iFromStation, iToStation,
				out sFirstSlotFullName, out sFirstObjectFullName,
				out sSecondSlotFullName, out sSecondObjectFullName);
		}
		
		/// <summary>
		/// Test if a gateway address range overlap with another.
		/// </summary>
		/// <param name="sFirstSlotFullName">The full slot name of the first gateway slot. Empty if no range overlap.</param>
		/// <param name="sFirstObjectFullName">The name of the object in first gateway slot. Empty if no range overlap.</param>
		/// <param name="sSecondSlotFullName">The full slot name of the second gateway slot. Empty if no range overlap.</param>
		/// <param name="sSecondObjectFullName">The name of the object in second gateway slot. Empty if no range overlap.</param>
		/// <returns></returns>
		public static bool GatewayStationRangeOverlap(
			out string sFirstSlotFullName,
			out string sFirstObjectFullName,
			out string sSecondSlotFullName,
			out string sSecondObjectFullName)
		{
			// Type 0 jumps straight to the document scan, so all three bus ranges come from the
			// slots.
			return GatewayStationRangeOverlap(
				0, 0, 0,
				out sFirstSlotFullName, out sFirstObjectFullName,
				out sSecondSlotFullName, out sSecondObjectFullName);
		}

		private static bool GatewayStationRangeOverlap(
				uint iSlotType, uint iFromStation, uint iToStation,
				out string sFirstSlotFullName,
				out string sFirstObjectFullName,
				out string sSecondSlotFullName,
				out string sSecondObjectFullName)
		{
			sFirstSlotFullName = string.Empty;
			sSecondSlotFullName = string.Empty;

			Rectangle rangeSBusInput = Rectangle.Empty;
			Rectangle rangeProfibusInput = Rectangle.Empty;
			Rectangle rangeIPInput = Rectangle.Empty;
			string slotNameSBusInput = string.Empty;
			string slotNameProfibusInput = string.Empty;
			string slotNameIPInput = string.Empty;
			string objectNameSBusInput = string.Empty;
			string objectNameProfibusInput = string.Empty;
			string objectNameIPInput = string.Empty;

			// Init output
			sFirstSlotFullName = string.Empty;
			sFirstObjectFullName = string.Empty;
			sSecondSlotFullName = string.Empty;
			sSecondObjectFullName = string.Empty;

			switch (iSlotType)
			{
				case 1:
					// Pre-setting this range makes it non-empty, so the scan below skips reading
					// the S-Bus gateway from the document.
					rangeSBusInput = new Rectangle((int)iFromStation, 0, (int)iToStation - (int)iFromStation + 1, 1);
					// goto case 0 shares the document scan with every caller type.
					goto case 0;

				case 2:
					rangeProfibusInput = new Rectangle((int)iFromStation, 0, (int)iToStation - (int)iFromStation + 1, 1);
					goto case 0;

				case 3:
					rangeIPInput = new Rectangle((int)iFromStation, 0, (int)iToStation - (int)iFromStation + 1, 1);
					goto case 0;
					
				// Any type other than 0–3 returns false, which reads as "no overlap".
				default:
					Trace.WriteLineIf(DevToolSwitch.TraceError, "Error: The slot type is not defined.");
					return false;

				case 0:

					// Check for slots of the device only

					// Get the list of slots
					ArrayList list = new ArrayList();
					// Only onboardcomms and onboardslots are scanned; expansion slots do not take
					// part in gateway checks.
					XmlNodeList slotNodes = GetSlotList("onboardcomms");
					foreach (XmlNode slotNode in slotNodes)
					{
						list.Add(slotNode);
					}
					slotNodes = GetSlotList("onboardslots");
					foreach (XmlNode slotNode in slotNodes)
					{
						list.Add(slotNode);
					}
				
					// Check the range for each slot
					IEnumerator myEnumerator = list.GetEnumerator();
					while (myEnumerator.MoveNext())
					{
						XmlNode slotNode = myEnumerator.Current as XmlNode;
						if (slotNode == null)
							continue;

						// If gateway Sbus module not found
						if (rangeSBusInput == Rectangle.Empty)
						{
							// if Gateway Serial Sbus enabled then
							if (GetPropertyValueStringFromSlot(slotNode, "enabledgatewayserialsbus") == "1")
							{
								int iFirstAddressSBusInput = (int)GetPropertyValueUintFromSlot(slotNode, "firststnserialsbus");
								int iLastAddressSBusInput = (int)GetPropertyValueUintFromSlot(slotNode, "laststnserialsbus");
								// The station range is stored as a 1-high rectangle so that
								// IntersectsWith acts as an interval test. Example: first 10, last
								// 19 gives X=10, width 10, covering 10..19.
								rangeSBusInput = new Rectangle(iFirstAddressSBusInput, 0, iLastAddressSBusInput - iFirstAddressSBusInput + 1, 1);

								string slotName = GetSlotNameFromSlot(slotNode);
								// The slot's category is inferred from its name: names starting
								// with "slot" belong to onboardslots, anything else to
								// onboardcomms.
								if (slotName.StartsWith("slot"))
								{
									slotNameSBusInput = "onboardslots." + slotName;
								}
								else
								{
									slotNameSBusInput = "onboardcomms." + slotName;
								}
								objectNameSBusInput = GetObjectNameFromSlot(slotNode);
							}
						}
						// Bus 2 is considered only when bus 1 of any earlier or current slot was
						// not enabled, so at most one S-Bus gateway range takes part.
						if (rangeSBusInput == Rectangle.Empty)
						{
							// if the gateway serial sbus2 is enabled then
							if (GetPropertyValueStringFromSlot(slotNode, "enabledgatewayserialsbus2") == "1")
							{
								int iFirstAddressSBusInput = (int)GetPropertyValueUintFromSlot(slotNode, "firststnserialsbus2");
								int iLastAddressSBusInput = (int)GetPropertyValueUintFromSlot(slotNode, "laststnserialsbus2");
								rangeSBusInput = new Rectangle(iFirstAddressSBusInput, 0, iLastAddressSBusInput - iFirstAddressSBusInput + 1, 1);

								string slotName = GetSlotNameFromSlot(slotNode);
								if (slotName.StartsWith("slot"))
								{
									slotNameSBusInput = "onboardslots." + slotName;
								}
								else
								{
									slotNameSBusInput = "onboardcomms." + slotName;
								}
								objectNameSBusInput = GetObjectNameFromSlot(slotNode);
							}
						}

						// If gateway Profibus module not found
						if (rangeProfibusInput == Rectangle.Empty)
						{
							// if Gateway Profibus enabled then
							if (GetPropertyValueStringFromSlot(slotNode, "enabledgatewayprofisbus") == "1")
							{
								int iFirstAddressProfibusInput = (int)GetPropertyValueUintFromSlot(slotNode, "firststnprofisbus");
								int iLastAddressProfibusInput = (int)GetPropertyValueUintFromSlot(slotNode, "laststnprofisbus");
								rangeProfibusInput = new Rectangle(iFirstAddressProfibusInput, 0, iLastAddressProfibusInput - iFirstAddressProfibusInput + 1, 1);
								
								string ProfisbusSlotName = GetSlotNameFromSlot(slotNode);
								if (ProfisbusSlotName.StartsWith("slot"))
								{
									slotNameProfibusInput = "onboardslots." + ProfisbusSlotName;
								}
								else
								{
									slotNameProfibusInput = "onboardcomms." + ProfisbusSlotName;
								}
								objectNameProfibusInput = GetObjectNameFromSlot(slotNode);
							}
						}

						// If gateway modbus TCP/IP module not found
						if (rangeIPInput == Rectangle.Empty)
						{
							if (GetPropertyValueStringFromSlot(slotNode, "enabledgatewaytcpip") == "1")
							{
								int iFirstAddressIPInput = (int)GetPropertyValueUintFromSlot(slotNode, "firststntcpip");
								int iLastAddressIPInput = (int)GetPropertyValueUintFromSlot(slotNode, "laststntcpip");
								rangeIPInput = new Rectangle(iFirstAddressIPInput, 0, iLastAddressIPInput - iFirstAddressIPInput + 1, 1);

								string slotName = GetSlotNameFromSlot(slotNode);
								if (slotName.StartsWith("slot"))
								{
									slotNameIPInput = "onboardslots." + slotName;
								}
								else
								{
									slotNameIPInput = "onboardcomms." + slotName;
								}
								objectNameIPInput = GetObjectNameFromSlot(slotNode);
							}
						}
					}

					// Pairs are tested in a fixed order: S-Bus/IP, then S-Bus/Profibus, then
					// IP/Profibus. Only the first overlapping pair is reported.
					if (rangeSBusInput != Rectangle.Empty && rangeIPInput != Rectangle.Empty)
					{
						if (rangeSBusInput.IntersectsWith(rangeIPInput))
						{
							sFirstSlotFullName = slotNameSBusInput;
							sFirstObjectFullName = objectNameSBusInput;
							sSecondSlotFullName = slotNameIPInput;
							sSecondObjectFullName = objectNameIPInput;
							return true;
						}
					}

					if (rangeSBusInput != Rectangle.Empty && rangeProfibusInput != Rectangle.Empty)
					{
						if (rangeSBusInput.IntersectsWith(rangeProfibusInput))
						{
							sFirstSlotFullName = slotNameSBusInput;
							sFirstObjectFullName = objectNameSBusInput;
							sSecondSlotFullName = slotNameProfibusInput;
							sSecondObjectFullName = objectNameProfibusInput;
							return true;
						}
					}

					if (rangeIPInput != Rectangle.Empty && rangeProfibusInput != Rectangle.Empty)
					{
						if (rangeIPInput.IntersectsWith(rangeProfibusInput))
						{
							sFirstSlotFullName = slotNameIPInput;
							sFirstObjectFullName = objectNameIPInput;
							sSecondSlotFullName = slotNameProfibusInput;
							sSecondObjectFullName = objectNameProfibusInput;
							return true;
						}
					}

					return false;
			} // End switch
		}

		/// <summary>
		/// Check if process image ranges are overlapped or process image does not fit with media mapping configuration
		/// for device and expansions and set new addresses if necessary.
		/// </summary>
		/// <returns>True if addresses have been reset.</returns>
		public static bool CheckAndResetPeripheralMemoryAddressRange(int iAddressThreshold)
		{
			string sSlotFullName, sObjectFullName;
			bool bWarning;
			// A mapped range past the threshold, or an unmapped range at or below it (the warning
			// case), triggers a full reset of both input and output. Overlap checks are then
			// skipped.
			if (!MemoryImageRangeFittsWithMediaMappingState(iAddressThreshold, out sSlotFullName, out sObjectFullName, out bWarning) || bWarning)
			{
				ResetInputPeripheralMemoryAddressRange(iAddressThreshold);
				ResetOutputPeripheralMemoryAddressRange(iAddressThreshold);
				return true;
			}
			
			bool bReset = false;
			// Without a media-mapping mismatch, only the direction that overlaps is reassigned.
			if (InputMemoryRangeOverlap(out sSlotFullName, out sObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName))
			{
				ResetInputPeripheralMemoryAddressRange(iAddressThreshold);
				bReset = true;
			}

			// Then check the output memory
			if (OutputMemoryRangeOverlap(out sSlotFullName, out sObjectFullName, out sSecondSlotFullName, out sSecondObjectFullName))
			{
				ResetOutputPeripheralMemoryAddressRange(iAddressThreshold);
				bReset = true;
			}
			return bReset;
		}

		/// <summary>
		/// Resets the peripheral input addresses of the whole device.
		/// </summary>
		public static void ResetInputPeripheralMemoryAddressRange(int iAddressThreshold)
		{
			int iNextFreeAddressMediaMapping = 0;
			// Mapped ranges are packed from address 0; unmapped ranges start just above the
			// threshold. Example with threshold 255: mapped ranges of 8 and 16 get 0 and 8;
			// unmapped ranges of 8 and 16 get 256 and 264.
			int iNextFreeAddressNoMediaMapping = iAddressThreshold + 1;

			// Both counters are passed by ref, so expansions continue numbering where the base
			// slots stopped.
			ResetMemoryImage(true, "onboardslots", ref iNextFreeAddressMediaMapping, ref iNextFreeAddressNoMediaMapping);
		}

		/// <summary>
		/// Resets the peripheral output addresses of the whole device.
		/// </summary>
		public static void ResetOutputPeripheralMemoryAddressRange(int iAddressThreshold)
		{
			int iNextFreeAddressMediaMapping = 0;
			int iNextFreeAddressNoMediaMapping = iAddressThreshold + 1;

			ResetMemoryImage(false, "onboardslots", ref iNextFreeAddressMediaMapping, ref iNextFreeAddressNoMediaMapping);
		}

		private static void ResetMemoryImage(bool bInputMemory, string sSlotListFullPath, ref int iNextFreeAddressMediaMapping, ref int iNextFreeAddressNoMediaMapping)
		{
			XmlNodeList slotNodes = GetSlotList(sSlotListFullPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				// Each slot can carry up to four media mappings, numbered 0 to 3.
				for (int i = 0; i < 4; i++)
				{
					if (IsPropertyCategoryDefinedInSlot(slotNode, String.Format("mediamapping{0}", i.ToString())))
					{
						// Input addresses are assigned only to peripheral-to-media mappings, and
						// output addresses only to media-to-peripheral mappings. Other mappings
						// keep their addresses.
						if (bInputMemory && GetPropertyValueStringFromSlot(slotNode, String.Format("directionmediamapping{0}", i.ToString())) == "peripheraltomedia")
						{
							// A missing or non-numeric range reads as 0. The slot then receives
							// the current address but the counter does not advance, so the next
							// slot gets the same start.
							int iPeripheralRange = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeinputperipheral{0}", i.ToString()));
							if (GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", i.ToString())))
							{
								SetPropertyValueIntOfSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString()), iNextFreeAddressMediaMapping);
								iNextFreeAddressMediaMapping += iPeripheralRange;
							}
							else
							{
								SetPropertyValueIntOfSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString()), iNextFreeAddressNoMediaMapping);
								iNextFreeAddressNoMediaMapping += iPeripheralRange;
							}
						}
						else if (!bInputMemory && GetPropertyValueStringFromSlot(slotNode, String.Format("directionmediamapping{0}", i.ToString())) == "mediatoperipheral")
						{
							int iPeripheralRange = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeoutputperipheral{0}", i.ToString()));
							if (GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", i.ToString())))
							{
								SetPropertyValueIntOfSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString()), iNextFreeAddressMediaMapping);
								iNextFreeAddressMediaMapping += iPeripheralRange;
							}
							else
							{
								SetPropertyValueIntOfSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString()), iNextFreeAddressNoMediaMapping);
								iNextFreeAddressNoMediaMapping += iPeripheralRange;
							}
						}
					}
				}

				// Check for expansion
				XmlNode objectNode = GetObjectFromSlot(slotNode);
				if (objectNode != null)
				{
					if (HasSlot(objectNode))
					{
						// The recursion always descends into the "expansion" slot's "slots"
						// category, whichever slot of this level holds sub-slots.
						ResetMemoryImage(bInputMemory, sSlotListFullPath + ".expansion.slots", ref iNextFreeAddressMediaMapping, ref iNextFreeAddressNoMediaMapping);
					}
				}
			}
		}

		/// <summary>
		/// Gets an address for a specified peripheral memory address and range with media mapping allocation.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="iAddress">Address in the document (may be changed)</param>
		/// <param name="iRange">Address range</param>
		/// <param name="bInputMemory">True if input memory</param>
		/// <param name="bMediaMappingEnabled"></param>
		/// <param name="iAddressThreshold"></param>
		/// <param name="iAddressMax">Maximum address range</param>
		/// <returns>The new address.</returns>
		public static int GetMemoryImageAddress(string sCurrentSlot, int iAddress, int iRange, bool bInputMemory, bool bMediaMappingEnabled, int iAddressThreshold, int iAddressMax)
		{
			// Every address used by other slots, and every address tested below, must be below
			// iAddressMax, or the array index throws.
			bool[] bAddressUsed = new bool[iAddressMax];

			// Only mappings with the same enabled state and direction are marked. The slot being
			// edited is excluded, so its own current range does not block itself.
			GetMemoryImageAddressUsed( "onboardslots", sCurrentSlot, bMediaMappingEnabled, bInputMemory, ref bAddressUsed );

			// Address used flag
			bool adressFree = true;

			// If the state of the Media mapping is OK with selected address then
			if( bMediaMappingEnabled && iAddress < iAddressThreshold ||
				!bMediaMappingEnabled && iAddress >= iAddressThreshold )
			{
				for(int i=iAddress; i<iAddress+iRange; i++ )
				{
					if(bAddressUsed[i] == true)
					{
						adressFree = false;
						break;
                    }
				}
				if(adressFree) 
				{
					return iAddress;
				}
			}

			// -1 is returned when no free block is found. It is also returned when a free run
			// started but ended before reaching iRange. Unmapped ranges are searched from the
			// threshold up to iAddressMax; mapped ranges only below the threshold.
			return GetValidAddress(iRange, bAddressUsed, iAddressThreshold, iAddressMax, bMediaMappingEnabled);
		}

		/// <summary>
		/// Gets two allocated addresses for two specified peripheral memory addressses and ranges with media mapping
		/// allocation.
		/// </summary>
		/// <param name="iFirstAddress">First address in the document (may be changed)</param>
		/// <param name="iFirstRange">First address range</param>
		/// <param name="iSecondAddress">Second address in the document (may be changed)</param>
		/// <param name="iSecondRange">Second address range</param>
		/// <param name="bInputMemory">True if input memory</param>
		/// <param name="bMediaMappingEnabled"></param>
		/// <param name="iAddressMax"></param>
		public static void GetMemoryImageAddresses(string sCurrentSlot, ref int iFirstAddress, int iFirstRange,
			ref int iSecondAddress, int iSecondRange, bool bInputMemory, bool bMediaMappingEnabled
			, int iAddressThreshold, int iAddressMax)
		{
			bool[] bAddressUsed = new bool[iAddressMax];

			GetMemoryImageAddressUsed( "onboardslots", sCurrentSlot, bMediaMappingEnabled, bInputMemory, ref bAddressUsed );

			// the first function works if the space is empty. else it will work for the second address
			bool[] bAddressFree = new bool[2];
			int[] iAddressesToPut = new int[] { iFirstAddress, iSecondAddress };
			int[] iRangesToPut = new int[] { iFirstRange, iSecondRange };
			// Each requested address is checked on its own against the other slots. A range on the
			// wrong side of the threshold stays marked not free.
			for( int k = 0; k < 2; k++)
			{
				// If the state of the Media mapping is OK with selected address then
				if( bMediaMappingEnabled && iAddressesToPut[k] < iAddressThreshold ||
					!bMediaMappingEnabled && iAddressesToPut[k] >= iAddressThreshold )
				{
					bAddressFree[k] = true;
					for (int i = iAddressesToPut[k]; i < iAddressesToPut[k] + iRangesToPut[k]; i++)
					{
						if(bAddressUsed[i] == true)
						{
							bAddressFree[k] = false;
							break;
						}
					}
				}
			}
			if(bAddressFree[0] && bAddressFree[1]) // the two addreses are in the right areas
			{
				// Two valid ranges that overlap each other keep the first one and move the second.
				if(MemoryRangeOverlap(iAddressesToPut[0], iRangesToPut[0], iAddressesToPut[1], iRangesToPut[1])) 
					bAddressFree[1] = false;
				else
					return;
			}
			// The kept range is marked used before searching, so the moved range cannot land on
			// it.
			if(bAddressFree[0]) // the first address is OK
			{
				// register first address as used
				for (int i = iAddressesToPut[0]; i < iAddressesToPut[0] + iRangesToPut[0]; i++) // find in place
					bAddressUsed[i] = true;
				// find second address
				iSecondAddress = GetValidAddress(
					iSecondRange, bAddressUsed, iAddressThreshold, iAddressMax, bMediaMappingEnabled);
			}
			else if(bAddressFree[1]) // the second address is OK
			{
				// register second address as used
				for (int i = iAddressesToPut[1]; i < iAddressesToPut[1] + iRangesToPut[1]; i++) // find in place
					bAddressUsed[i] = true;
				// find first address
				iFirstAddress = GetValidAddress(
					iFirstRange, bAddressUsed, iAddressThreshold, iAddressMax, bMediaMappingEnabled);
			}
			else
			{
				// find first address
				iFirstAddress = GetValidAddress(
					iFirstRange, bAddressUsed, iAddressThreshold, iAddressMax, bMediaMappingEnabled);
				
				// mark all of its use
				if (iFirstAddress >= 0)
					for (int i = iFirstAddress; i < iFirstAddress + iFirstRange; i++)
						bAddressUsed[i] = true;
				
				// and find the second address
				iSecondAddress = GetValidAddress(
					iSecondRange, bAddressUsed, iAddressThreshold, iAddressMax, bMediaMappingEnabled);
			}
		}
		/// <summary>
		/// Get an array of bool with addresses marked as used.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="bInputMemory"></param>
		/// <param name="bMediaMappingEnabled"></param>
		/// <param name="iMaxAddress"></param>
		/// <returns>An array with address used as true else false.</returns>
		public static bool[] GetMemoryImageAddressUsed(string sCurrentSlot, bool bInputMemory, bool bMediaMappingEnabled, int iMaxAddress)
		{
			// The array length bounds every stored address plus range; values beyond it throw
			// while marking.
			bool[] bAddressUsed = new bool[iMaxAddress];
			GetMemoryImageAddressUsed("onboardslots", sCurrentSlot, bMediaMappingEnabled, bInputMemory, ref bAddressUsed);
			return bAddressUsed;
		}

		private static void GetMemoryImageAddressUsed(string sSlotListFullPath, string sCurrentSlot, bool bMediaMappingEnabled, bool bInputMemory, ref bool[] bAddressUsed)
		{
			int iAddressPeripheral;
			int iRangePeripheral;
			XmlNodeList slotNodes = GetSlotList(sSlotListFullPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				// Full names are built as "category.slot" with expansion paths added, and must
				// match sCurrentSlot's form exactly to exclude it.
				string sSlotName = string.Concat(sSlotListFullPath, '.', GetSlotNameFromSlot(slotNode));

				for (int i = 0; i < 4; i++)
				{
                    // The current slot's own mappings are skipped, but its expansion is still
                    // scanned below.
                    if( sCurrentSlot != sSlotName )
					   if( IsPropertyCategoryDefinedInSlot(slotNode, String.Format("mediamapping{0}", i.ToString())) &&
						   bMediaMappingEnabled == GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", i.ToString())) &&
						   bInputMemory == (GetPropertyValueStringFromSlot(slotNode, String.Format("directionmediamapping{0}", i.ToString())) == "peripheraltomedia"))
						{
							if (bInputMemory)
							{
								iAddressPeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString()));
								iRangePeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeinputperipheral{0}", i.ToString()));
							}
							else
							{
								iAddressPeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString()));
								iRangePeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeoutputperipheral{0}", i.ToString()));
							}

							// Negative addresses or ranges ending past the array length throw
							// IndexOutOfRange here.
							for (int iLoop = iAddressPeripheral; iLoop < iAddressPeripheral + iRangePeripheral; iLoop++)
								bAddressUsed[iLoop] = true;
						}
				}

				// Check for expansion
				XmlNode objectNode = GetObjectFromSlot(slotNode);
				if (objectNode != null)
				{
					if (HasSlot(objectNode))
					{
						GetMemoryImageAddressUsed( sSlotListFullPath + ".expansion.slots", sCurrentSlot, bMediaMappingEnabled, bInputMemory, ref bAddressUsed );
					}
				}
			}
		}

		

		/// <summary>
		/// Gets the first free valid address in the function of Media mapping.
		/// </summary>
		/// <param name="iRequiredAddressRange"></param>
		/// <param name="bAddressUsed"></param>
		/// <param name="iAddressThreshold"></param>
		/// <param name="iAddressMax"></param>
		/// <param name="bMediaMappingEnabled"></param>
		/// <returns></returns>
		private static int GetValidAddress(int iRequiredAddressRange, bool[] bAddressUsed, int iAddressThreshold, int iAddressMax, bool bMediaMappingEnabled)
		{
			// The first-fit search of GetMemoryImageAddress and GetMemoryImageAddresses; -1 when
			// nothing fits.
			int iStartFromAddress = iAddressThreshold; // Addresses allocated on Media range by default
			int iCount = iAddressMax;

			//If Media mapping for the slot is @mediatoperipheral
			if( bMediaMappingEnabled == true)
			{
				iStartFromAddress = 0;
				iCount = iAddressThreshold;
			}

			int iNewFreeFrom = -1 ;
			int iNewFreeLength = 0 ;

			for( int i = iStartFromAddress; i < iCount; i++ )
			{
				if(bAddressUsed[i] == true)
				{
					// Reset the free address range
					iNewFreeFrom		= -1 ;
					iNewFreeLength	=  0 ;
				}
				else
				{
					// Update the Free address
					if(iNewFreeFrom == -1)
					{
						// Start a new group of free addresses
						iNewFreeFrom = i;

						// A one-address request returns the first free address directly.
						if(iRequiredAddressRange == 1) break;

						iNewFreeLength = 1;
					}
					else
					{
						// Increment the free range countdown
						iNewFreeLength += 1;

						// Check if found the range of free addresses
						if( iNewFreeLength >= iRequiredAddressRange )
						{
							break;
						}
					}
				}
			}

			if (iNewFreeFrom != -1 && iRequiredAddressRange > 1 && iNewFreeLength < iRequiredAddressRange)
				return -1;

			return iNewFreeFrom;
		}
		
		/// <summary>
		/// Check if memory image address range and peripheral range match with media mapping state.
		/// </summary>
		/// <param name="iThresholdValue"></param>
		/// <param name="sSlotFullName">The slot where the conflict has been found first.</param>
		/// <param name="sObjectFullName"></param>
		/// <returns></returns>
		public static bool MemoryImageRangeFittsWithMediaMappingState(int iThresholdValue, out string sSlotFullName, out string sObjectFullName, out bool bWarning)
		{
			return MemoryImageRangeFittsWithMediaMappingState("onboardslots", iThresholdValue, out sSlotFullName, out sObjectFullName, out bWarning);
		}

		private static bool MemoryImageRangeFittsWithMediaMappingState(string sSlotsPath, int iThresholdValue, out string sSlotFullName, out string sObjectFullName, out bool bWarning)
		{
			// Init
			sSlotFullName = string.Empty;
			sObjectFullName = string.Empty;
			bWarning = false;

			XmlNodeList slotNodes = GetSlotList(sSlotsPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				bool bInputMemory;
				int iAddressPeripheral = 0;
				int iRangePeripheral = 0;
				int iOtherAddress = 0;
				int iOtherRange = 0;
				bool bMediaMappingEnabled;
				for (int i = 0; i < 4; i++)
				{
					if (IsPropertyCategoryDefinedInSlot(slotNode, String.Format("mediamapping{0}", i.ToString())))
					{
						// Any direction other than peripheral-to-media is treated as output.
						bInputMemory = GetPropertyValueStringFromSlot(slotNode, String.Format("directionmediamapping{0}", i.ToString())) == "peripheraltomedia";
						if (bInputMemory)
						{
							iAddressPeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString()));
							iRangePeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeinputperipheral{0}", i.ToString()));
							// A mapping may also define the other direction. That pair is checked
							// against the threshold too.
							if (IsPropertyDefinedInSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString())))
							{
								iOtherAddress = GetPropertyValueIntFromSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString()));
								iOtherRange = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeoutputperipheral{0}", i.ToString()));
							}
						}
						else
						{
							iAddressPeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString()));
							iRangePeripheral = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeoutputperipheral{0}", i.ToString()));
							if (IsPropertyDefinedInSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString())))
							{
								iOtherAddress = GetPropertyValueIntFromSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString()));
								iOtherRange = GetPropertyValueIntFromSlot(slotNode, String.Format("rangeinputperipheral{0}", i.ToString()));
							}
						}

						bMediaMappingEnabled = GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", i.ToString()));
						// A mapped range must end at or below the threshold. Example with
						// threshold 255: address 250, range 8 ends at 258 and fails.
						if(bMediaMappingEnabled && iRangePeripheral > 0 && 
							(iAddressPeripheral + iRangePeripheral) > iThresholdValue)
						{
							sSlotFullName = sSlotsPath + String.Format(".{0}", GetSlotNameFromSlot(slotNode));
							sObjectFullName = GetObjectNameFromSlot(slotNode);
							bWarning = false;
							return false;
						}
						
						// The other-direction range must lie above the threshold whatever the
						// mapping state. Values from an earlier mapping carry over, because
						// iOtherAddress and iOtherRange are not reset per mapping.
						if (iOtherRange != 0 && iOtherAddress <= iThresholdValue) 
						{
							sSlotFullName = sSlotsPath + String.Format(".{0}", GetSlotNameFromSlot(slotNode));
							sObjectFullName = GetObjectNameFromSlot(slotNode);
							bInputMemory = ! bInputMemory;
							bWarning = false;
							return false;
                        }

						// An unmapped range at or below the threshold is only a warning. The scan
						// goes on, and the last such slot found is reported.
						if( !bMediaMappingEnabled && iRangePeripheral > 0 && iAddressPeripheral <= iThresholdValue)
						{
							bWarning = true;
							sSlotFullName = sSlotsPath + String.Format(".{0}", GetSlotNameFromSlot(slotNode));
							sObjectFullName = GetObjectNameFromSlot(slotNode);
						}
					}
				}

				// Check for expansions
				XmlNode objectNode = GetObjectFromSlot(slotNode);
				if (objectNode != null)
				{
					if (HasSlot(objectNode))
					{
						// A conflict in the expansion is returned directly; otherwise the slots of
						// this level after the one holding the expansion are still checked.
						string sSubSlotFullName, sSubObjectFullName;
						bool bSubWarning;
						if (!MemoryImageRangeFittsWithMediaMappingState(sSlotsPath + ".expansion.slots", iThresholdValue, out sSubSlotFullName, out sSubObjectFullName, out bSubWarning))
						{
							sSlotFullName = sSubSlotFullName;
							sObjectFullName = sSubObjectFullName;
							bWarning = bSubWarning;
							return false;
						}
						if (bSubWarning)
						{
							bWarning = true;
							sSlotFullName = sSubSlotFullName;
							sObjectFullName = sSubObjectFullName;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Check if memory image address range and peripheral range match with media mapping state.
		/// </summary>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot">The slot where the conflict has been found first.</param>
		/// <param name="sPropertyCategory"></param>
		/// <param name="sPropertyAddress"></param>
		/// <param name="sPropertyRange"></param>
		/// <param name="sPropertyEnabledMediaMapping"></param>
		/// <param name="iThresholdValue"></param>
		/// <returns></returns>
		public static bool MemoryImageRangeFittsWithMediaMappingState(string sSlotCategory, string sSlot,
			string sPropertyCategory, string sPropertyAddress, string sPropertyRange, string sPropertyEnabledMediaMapping, int iThresholdValue, out bool bWarning)
		{
			// A missing enable property reads as false, so the range is then checked as unmapped.
			bool mediaMappingEnabled = GetBoolProperty(sSlotCategory, sSlot, sPropertyCategory, sPropertyEnabledMediaMapping);

			return MemoryImageRangeFittsWithMediaMappingState(sSlotCategory, sSlot,
				sPropertyCategory, sPropertyAddress, sPropertyRange, mediaMappingEnabled, iThresholdValue, out bWarning);
		}
		
		/// <summary>
		/// Check if memory image address range and peripheral range match with media mapping state.
		/// </summary>
		/// <param name="sSlotCategory"></param>
		/// <param name="sSlot">The slot where the conflict has been found first.</param>
		/// <param name="sPropertyCategory"></param>
		/// <param name="sPropertyAddress"></param>
		/// <param name="sPropertyRange"></param>
		/// <param name="bMediaMappingEnabled"></param>
		/// <param name="iThresholdValue"></param>
		/// <returns></returns>
		public static bool MemoryImageRangeFittsWithMediaMappingState(string sSlotCategory, string sSlot,
			string sPropertyCategory, string sPropertyAddress, string sPropertyRange, bool bMediaMappingEnabled, int iThresholdValue, out bool bWarning)
		{
			bWarning = false;
			int address = GetIntProperty(sSlotCategory, sSlot, sPropertyCategory, sPropertyAddress);
			int range = GetIntProperty(sSlotCategory, sSlot, sPropertyCategory, sPropertyRange);
			if (bMediaMappingEnabled == true)
			{
				// Example with threshold 255: address 248, range 8 ends at 256 and fails; range 7
				// ends at 255 and passes.
				if (address + range > iThresholdValue)
				{
					return false;
				}
			}
			else if(address <= iThresholdValue)
			{
				bWarning = true;
            }

			return true;
		}

		/// <summary>
		/// Tells whether two memory ranges overlaps.
		/// </summary>
		/// <param name="iAddress0"></param>
		/// <param name="iRange0"></param>
		/// <param name="iAddress1"></param>
		/// <param name="iRange1"></param>
		/// <returns></returns>
		public static bool MemoryRangeOverlap(int iAddress0, int iRange0, int iAddress1, int iRange1)
		{
			// Ranges are 1-high rectangles, so IntersectsWith compares only the address intervals
			// [address, address+range).
			Rectangle r0 = new Rectangle(iAddress0, 0, iRange0, 1);
			return r0.IntersectsWith(new Rectangle(iAddress1, 0, iRange1, 1));
		}
		
		/// <summary>
		/// Checks if the specified range overlaps another in the memory image.
		/// </summary>
		/// <param name="iAddress"></param>
		/// <param name="iRange"></param>
		/// <param name="sFullNameOfSlotToExclude"></param>
		/// <returns></returns>
		public static bool InputMemoryRangeOverlap(int iAddress, int iRange, string sFullNameOfSlotToExclude)
		{
			return MemoryRangeOverlap(true, iAddress, iRange, sFullNameOfSlotToExclude);
		}

		/// <summary>
		/// Checks if the specified range overlaps another in the memory image.
		/// </summary>
		/// <param name="iAddress"></param>
		/// <param name="iRange"></param>
		/// <param name="sFullNameOfSlotToExclude"></param>
		/// <returns></returns>
		public static bool OutputMemoryRangeOverlap(int iAddress, int iRange, string sFullNameOfSlotToExclude)
		{
			return MemoryRangeOverlap(false, iAddress, iRange, sFullNameOfSlotToExclude);
		}

		private static bool MemoryRangeOverlap(bool bInputProcessImage, int iAddress, int iRange, string sFullNameOfSlotToExclude)
		{
			List<XmlNode> slotsWithProcessImage = new List<XmlNode>();
			// Slots are gathered recursively through expansions. The excluded name must use the
			// same dotted form built there.
			GetProcessImageSlotList( "onboardslots", sFullNameOfSlotToExclude, bInputProcessImage, ref slotsWithProcessImage );

			// Get the number of slots in the document
			int iNumberOfSlots = slotsWithProcessImage.Count;
			if (iNumberOfSlots < 1)
				return false;

			// Create a friendly version for the spied Range
			Rectangle rangeSlotToAdd = new Rectangle(iAddress, 0, iRange, 1);

			// Check the range for each IO slot 
			for (int i = 0; i < iNumberOfSlots; i++)
			{
				XmlNode slotNode = slotsWithProcessImage[i];

				// Use the proposal addresses only
				Rectangle[] rangeSlot = new Rectangle[] { 
					new Rectangle(-10, 0, 1, 1),
					new Rectangle(-8, 0, 1, 1),
					new Rectangle(-6, 0, 1, 1),
					new Rectangle(-4, 0, 1, 1) };

				// If input memory address defined for the slot
				// Use the addressinputperipheralX and rangeinputperipheralX properties of the slot
				if (bInputProcessImage)
				{
					for (int j = 0; j < 4; j++)
					{
						if (IsPropertyDefinedInSlot(slotNode, String.Format("addressinputperipheral{0}", j.ToString())))
						{
							// A defined address whose range is missing reads as width 0.
							rangeSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotNode, String.Format("addressinputperipheral{0}", j.ToString())), 0,
								GetPropertyValueIntFromSlot(slotNode, String.Format("rangeinputperipheral{0}", j.ToString())), 1);
						}
					}
				}

				// If output memory address defined for the slot
				// Use the addressOutputperipheralX and rangeoutputperipheralX properties of the slot
				else
				{
					for (int j = 0; j < 4; j++)
					{
						if (IsPropertyDefinedInSlot(slotNode, String.Format("addressoutputperipheral{0}", j.ToString())))
						{
							rangeSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotNode, String.Format("addressoutputperipheral{0}", j.ToString())), 0,
								GetPropertyValueIntFromSlot(slotNode, String.Format("rangeoutputperipheral{0}", j.ToString())), 1);
						}
					}
				}

				// Look for spied address collision
				if (rangeSlotToAdd.IntersectsWith(rangeSlot[0])
					|| rangeSlotToAdd.IntersectsWith(rangeSlot[1])
					|| rangeSlotToAdd.IntersectsWith(rangeSlot[2])
					|| rangeSlotToAdd.IntersectsWith(rangeSlot[3]))
				{
					return true;
				}
			}

			return false;
		}

		private static void GetProcessImageSlotList( string sSlotListFullPath, string sFullNameOfSlotToExclude, bool bInputProcessImage, ref List<XmlNode> slotsWithProcessImage )
		{
			XmlNodeList slotNodes = GetSlotList(sSlotListFullPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				string sSlotName = string.Concat(sSlotListFullPath, '.', GetSlotNameFromSlot(slotNode));

				// Only the excluded slot itself is dropped; its expansion slots are still
				// collected below.
				if( sSlotName != sFullNameOfSlotToExclude )
				{
					for (int i = 0; i < 4; i++)
					{
						if( (bInputProcessImage && IsPropertyDefinedInSlot(slotNode, String.Format("addressinputperipheral{0}", i.ToString()))) ||
							(!bInputProcessImage && IsPropertyDefinedInSlot(slotNode, String.Format("addressoutputperipheral{0}", i.ToString())))) 
						{
							// A slot is added once, however many of its four channels define an
							// address.
							slotsWithProcessImage.Add(slotNode);
							// Interrupt & verify the next IO node
							break;
						}
					}
				}

				// Check for expansion
				XmlNode xObjectNode = GetObjectFromSlot( slotNode );
				if ( xObjectNode != null )
				{
					if ( HasSlot ( xObjectNode ) )
					{
						// As in the other walkers, the recursion always follows
						// ".expansion.slots".
						GetProcessImageSlotList( sSlotListFullPath + ".expansion.slots", sFullNameOfSlotToExclude, bInputProcessImage, ref slotsWithProcessImage );
					}
				}
			}
		}

		/// <summary>
		/// Checks if any input memory ranges of peripherals overlap in the memory image
		/// </summary>
		/// <param name="sFirstSlotFullName"></param>
		/// <param name="sFirstObjectFullName"></param>
		/// <param name="sSecondSlotFullName"></param>
		/// <param name="sSecondObjectFullName"></param>
		/// <returns></returns>
		public static bool InputMemoryRangeOverlap(out string sFirstSlotFullName, out string sFirstObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName)
		{
			return MemoryRangeOverlap(true, out sFirstSlotFullName, out sFirstObjectFullName, out sSecondSlotFullName, out sSecondObjectFullName);
		}

		/// <summary>
		/// Checks if any output memory ranges of peripherals overlap in the memory image
		/// </summary>
		/// <param name="sFirstSlotFullName"></param>
		/// <param name="sFirstObjectFullName"></param>
		/// <param name="sSecondSlotFullName"></param>
		/// <param name="sSecondObjectFullName"></param>
		/// <returns></returns>
		public static bool OutputMemoryRangeOverlap(out string sFirstSlotFullName, out string sFirstObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName)
		{
			return MemoryRangeOverlap(false, out sFirstSlotFullName, out sFirstObjectFullName, out sSecondSlotFullName, out sSecondObjectFullName);
		}

		private static bool MemoryRangeOverlap(bool bInputProcessImage, out string sFirstSlotFullName, out string sFirstObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName)
		{
			// Init
			sFirstSlotFullName = string.Empty;
			sFirstObjectFullName = string.Empty;
			sSecondSlotFullName = string.Empty;
			sSecondObjectFullName = string.Empty;

			// Get the list of Onboard Slots
			GetSlotList( "onboardslots" );

			// Check for slots of the device only
			List<XmlNode> slotsWithProcessImage = new List<XmlNode>();
			GetProcessImageSlotList( "onboardslots", string.Empty, bInputProcessImage, ref slotsWithProcessImage );

			// Get the number of slots in the document
			int iNumberOfSlots = slotsWithProcessImage.Count;
			if (iNumberOfSlots < 1)
				return false;

			// Check the range for each slot
			for (int i = 0; i < iNumberOfSlots; i ++)
			{
				// Placeholder ranges which never overlap
				Rectangle[] rangeSlot = new Rectangle[] { 
					new Rectangle(-18, 0, 1, 1),
					new Rectangle(-16, 0, 1, 1),
					new Rectangle(-14, 0, 1, 1),
					new Rectangle(-12, 0, 1, 1) };

				XmlNode slotNode = slotsWithProcessImage[i];

				// If input memory address defined for the slot
				if( bInputProcessImage )
				{
					for (int j = 0; j < 4; j++)
					{
						if (IsPropertyDefinedInSlot(slotNode, String.Format("addressinputperipheral{0}", j.ToString())))
						{
							rangeSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotNode, String.Format("addressinputperipheral{0}", j.ToString())), 0,
								GetPropertyValueIntFromSlot(slotNode, String.Format("rangeinputperipheral{0}", j.ToString())), 1);
						}
					}
				}

				// If output memory address defined for the slot
				else
				{
					for (int j = 0; j < 4; j++)
					{
						if (IsPropertyDefinedInSlot(slotNode, String.Format("addressoutputperipheral{0}", j.ToString())))
						{
							rangeSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotNode, String.Format("addressoutputperipheral{0}", j.ToString())), 0,
								GetPropertyValueIntFromSlot(slotNode, String.Format("rangeoutputperipheral{0}", j.ToString())), 1);
						}
					}
				}

				// First the channels of one slot are checked against each other; a clash there is
				// reported with only the first slot name set.
				if (rangeSlot[0].IntersectsWith(rangeSlot[1])
					|| rangeSlot[0].IntersectsWith(rangeSlot[2])
					|| rangeSlot[0].IntersectsWith(rangeSlot[3])
					|| rangeSlot[1].IntersectsWith(rangeSlot[2])
					|| rangeSlot[1].IntersectsWith(rangeSlot[3])
					|| rangeSlot[2].IntersectsWith(rangeSlot[3]))
				{
					// The name is always built under "onboardslots", even for a slot found in an
					// expansion, so it may not match the slot's real path.
					sFirstSlotFullName = string.Format("onboardslots.{0}", GetSlotNameFromSlot(slotNode));
					sFirstObjectFullName = GetObjectNameFromSlot ( slotNode );
					return true;
				}

				// No other slot to check if only one slot
				if (iNumberOfSlots == 1)
					return false;

				// Each pair of slots is compared once, because k starts after i.
				for (int k = i+1; k < iNumberOfSlots; k++)
				{
					XmlNode slotOtherNode = slotsWithProcessImage[k];

					// Placeholder ranges which never overlap
					Rectangle[] rangeOtherSlot = new Rectangle[] { 
						new Rectangle(-10, 0, 1, 1),
						new Rectangle(-8, 0, 1, 1),
						new Rectangle(-6, 0, 1, 1),
						new Rectangle(-4, 0, 1, 1) };

					// If input memory address defined for the slot
					// Use the addressinputperipheralX and rangeinputperipheralX properties of the slot
					if( bInputProcessImage )
					{
						for (int j = 0; j < 4; j++)
						{
							if (IsPropertyDefinedInSlot(slotOtherNode, String.Format("addressinputperipheral{0}", j.ToString())))
							{
								rangeOtherSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotOtherNode, String.Format("addressinputperipheral{0}", j.ToString())), 0,
									GetPropertyValueIntFromSlot(slotOtherNode, String.Format("rangeinputperipheral{0}", j.ToString())), 1);
							}
						}
					}

					// If output memory address defined for the slot
					// Use the addressOutputperipheralX and rangeoutputperipheralX properties of the slot
					else
					{
						for (int j = 0; j < 4; j++)
						{
							if (IsPropertyDefinedInSlot(slotOtherNode, String.Format("addressoutputperipheral{0}", j.ToString())))
							{
								rangeOtherSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotOtherNode, String.Format("addressoutputperipheral{0}", j.ToString())), 0,
									GetPropertyValueIntFromSlot(slotOtherNode, String.Format("rangeoutputperipheral{0}", j.ToString())), 1);
							}
						}
					}

					for(int n = 0; n < 4; n++)
					{
						for(int m = 0; m < 4; m++)
						{
							if( rangeSlot[n].IntersectsWith( rangeOtherSlot[m] ) )
							{
								sFirstSlotFullName = string.Format("onboardslots.{0}", GetSlotNameFromSlot(slotNode));
								sFirstObjectFullName = GetObjectNameFromSlot ( slotNode );

								sSecondSlotFullName = string.Format("onboardslots.{0}", GetSlotNameFromSlot(slotOtherNode));
								sSecondObjectFullName = GetObjectNameFromSlot ( slotOtherNode );
								return true;
							}
						}
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Gets the register address provided for the whole device and all expansion connected.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="iAddressRegister"></param>
		/// <param name="iNumberRegister"></param>
		/// <param name="iSecondAddressRegister"></param>
		/// <param name="iSecondNumberRegister"></param>
		/// <param name="iThirdAddressRegister"></param>
		/// <param name="iThirdNumberRegister"></param>
		/// <returns></returns>
		public static int GetRegisterAddress(string sCurrentSlot, 
			int iAddressRegister, int iNumberRegister,
			int iSecondAddressRegister, int iSecondNumberRegister,
			int iThirdAddressRegister, int iThirdNumberRegister)
		{
			return GetMediaAddress(sCurrentSlot, true, iAddressRegister, iNumberRegister,
				iSecondAddressRegister, iSecondNumberRegister, iThirdAddressRegister, iThirdNumberRegister);
		}

		/// <summary>
		/// Gets the flag address provided for the whole device and all expansion connected.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="iAddressFlag"></param>
		/// <param name="iNumberFlag"></param>
		/// <param name="iSecondAddressFlag"></param>
		/// <param name="iSecondNumberFlag"></param>
		/// <returns></returns>
		public static int GetFlagAddress(string sCurrentSlot, int iAddressFlag, int iNumberFlag,
			int iSecondAddressFlag, int iSecondNumberFlag)
		{
			return GetMediaAddress(sCurrentSlot, false, iAddressFlag, iNumberFlag,
				iSecondAddressFlag, iSecondNumberFlag,0,0);
		}
		
		/// <summary>
		/// Gets the register address provided for the whole device and all expansion connected.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="iAddressRegister"></param>
		/// <param name="iNumberRegister"></param>
		/// <param name="iSecondAddressRegister"></param>
		/// <param name="iSecondNumberRegister"></param>
		/// <returns></returns>
		public static int GetRegisterAddress(string sCurrentSlot, int iAddressRegister, int iNumberRegister, int iSecondAddressRegister, int iSecondNumberRegister)
		{
			return GetMediaAddress(sCurrentSlot, true, iAddressRegister, iNumberRegister,
				iSecondAddressRegister, iSecondNumberRegister,0,0);
		}
		
		/// <summary>
		/// Gets the flag address provided for the whole device and all expansion connected.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="iAddressFlag"></param>
		/// <param name="iNumberFlag"></param>
		/// <returns></returns>
		public static int GetFlagAddress(string sCurrentSlot, int iAddressFlag, int iNumberFlag)
		{
			return GetMediaAddress(sCurrentSlot, false, iAddressFlag, iNumberFlag,0,0,0,0);
		}

		/// <summary>
		/// Gets the register address provided for the whole device and all expansion connected.
		/// </summary>
		/// <param name="sCurrentSlot"></param>
		/// <param name="iAddressRegister"></param>
		/// <param name="iNumberRegister"></param>
		/// <returns></returns>
		public static int GetRegisterAddress(string sCurrentSlot, int iAddressRegister, int iNumberRegister)
		{
			return GetMediaAddress(sCurrentSlot, true, iAddressRegister, iNumberRegister,0,0,0,0);
		}

		private static int GetMediaAddress(string sCurrentSlot,
			bool bMediaIsRegister,
			int iAddressMedia, int iNumberMedia,
			int iSecondAddressMedia, int iSecondNumberMedia,
			int iThirdAddressMedia, int iThirdNumberMedia)
		{
			// Create a table of bool for register or flag status
			bool[] bMediaAddressUsed;
			if (bMediaIsRegister)
			{
				// Register and flag tables have fixed sizes. Addresses plus counts from the
				// document or the caller that reach past them throw.
				bMediaAddressUsed = new bool[16383];
			}
			else
			{
				bMediaAddressUsed = new bool[8191];
			}

			// Get the media addresses used
			GetMediaAddressUsed("onboardslots", sCurrentSlot, bMediaIsRegister, ref bMediaAddressUsed);

			// Check the provided free addresses to the system
			for (int i = iSecondAddressMedia; i < iSecondAddressMedia + iSecondNumberMedia; i++)
			{
				bMediaAddressUsed[i] = true;
			}
			for (int i = iThirdAddressMedia; i < iThirdAddressMedia + iThirdNumberMedia; i++)
			{
				bMediaAddressUsed[i] = true;
			}

			// Check to see if we can use the proposal address
			bool bIsFreeForMedia = true;
			for (int i = iAddressMedia; i < iAddressMedia + iNumberMedia; i++)
			{
				if (bMediaAddressUsed[i])
				{
					bIsFreeForMedia = false;
					break;
				}
			}

			if(bIsFreeForMedia)
			{
				return iAddressMedia;
			}

			// Find a new valid address
			return GetValidAddress(iNumberMedia, bMediaAddressUsed, 0, bMediaAddressUsed.Length, false);
		}
		
		private static void GetMediaAddressUsed(string sSlotListFullPath, string sCurrentSlot, bool bMediaIsRegister, ref bool[] bMediaAddressUsed)
		{
			XmlNodeList slotNodes = GetSlotList(sSlotListFullPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				string sSlotName = string.Concat(sSlotListFullPath, '.', GetSlotNameFromSlot(slotNode));
				for (int i = 0; i < 4; i++)
				{
					// Only enabled mappings of the requested media type are reserved.
					if (sCurrentSlot != sSlotName && IsPropertyCategoryDefinedInSlot(slotNode, String.Format("mediamapping{0}", i.ToString())))
					{
						if (GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", i.ToString())))
						{
							string mediaType = GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", i.ToString()));
							if((bMediaIsRegister && mediaType == "register") || (!bMediaIsRegister && mediaType == "flag"))
							{
								int iMediaAddress = GetPropertyValueIntFromSlot(slotNode, String.Format("addressmedia{0}", i.ToString()));
								int iMediaNumber = GetPropertyValueIntFromSlot(slotNode, String.Format("numbermedia{0}", i.ToString()));
								for (int j = iMediaAddress; j < iMediaAddress + iMediaNumber; j++)
								{
									bMediaAddressUsed[j] = true;
								}
							}
						}
					}
				}

				// Check for expansion
				XmlNode objectNode = GetObjectFromSlot(slotNode);
				if (objectNode != null)
				{
					if (HasSlot(objectNode))
					{
						GetMediaAddressUsed(sSlotListFullPath + ".expansion.slots", sCurrentSlot,
							bMediaIsRegister, ref bMediaAddressUsed);
					}
				}
			}
		}
		
		/// <summary>
		/// Checks if the address range overlaps a media mapping range for Register.
		/// </summary>
		/// <param name="iRegisterAddress"></param>
		/// <param name="iRegisterRange"></param>
		/// <param name="sFullNameOfSlotToExclude"></param>
		/// <returns></returns>
		public static bool RegisterMappingRangeOverlap(int iRegisterAddress, int iRegisterRange, string sFullNameOfSlotToExclude)
		{
			return MediaMappingRangeOverlap(iRegisterAddress, iRegisterRange, sFullNameOfSlotToExclude, true);
		}

		/// <summary>
		/// Checks if the address range overlaps a media mapping range for Flag.
		/// </summary>
		/// <param name="iFlagAddress"></param>
		/// <param name="iFlagRange"></param>
		/// <param name="sFullNameOfSlotToExclude"></param>
		/// <returns></returns>
		public static bool FlagMappingRangeOverlap(int iFlagAddress, int iFlagRange, string sFullNameOfSlotToExclude)
		{
			return MediaMappingRangeOverlap(iFlagAddress, iFlagRange, sFullNameOfSlotToExclude, false);
		}

		private static bool MediaMappingRangeOverlap(int iAddress, int iRange, string sFullNameOfSlotToExclude, bool bMapToRegister)
		{
			List<XmlNode> slotsWithMediaMapping = new List<XmlNode>();
			GetMediaMappingSlotList( "onboardslots", sFullNameOfSlotToExclude, bMapToRegister, ref slotsWithMediaMapping );

			// Get the number of slots in the document
			int iNumberOfSlots = slotsWithMediaMapping.Count;
			if (iNumberOfSlots < 1)
				return false;

			// Create a friendly version for the spied Range
			Rectangle rangeSlotToAdd = new Rectangle(iAddress, 0, iRange, 1);

			// Check the range for each IO slot 
			for (int i = 0; i < iNumberOfSlots; i ++)
			{
				// Input data : Use the 0 address all the time
				Rectangle[] rangeSlot = new Rectangle[] { 
					new Rectangle(-8, 0, 1, 1),
					new Rectangle(-6, 0, 1, 1),
					new Rectangle(-4, 0, 1, 1),
					new Rectangle(-2, 0, 1, 1) };
				
				XmlNode slotNode = slotsWithMediaMapping[i];

				// If input memory address defined for the slot
				// Use the 0 address in peripheral for spied address
				for (int j = 0; j < 4; j++)
				{
					if( GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", j.ToString())))
					{
						if( (bMapToRegister && GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", j.ToString())) == "register") ||
							(!bMapToRegister && GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", j.ToString())) == "flag") ) 
						{
							rangeSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotNode, String.Format("addressmedia{0}", j.ToString())), 0,
								GetPropertyValueIntFromSlot(slotNode, String.Format("numbermedia{0}", j.ToString())), 1);
						}
					}
				}

				// Look for spied address collision
				if (rangeSlotToAdd.IntersectsWith(rangeSlot[0])
					|| rangeSlotToAdd.IntersectsWith(rangeSlot[1])
					|| rangeSlotToAdd.IntersectsWith(rangeSlot[2])
					|| rangeSlotToAdd.IntersectsWith(rangeSlot[3]))
				{
					return true;
				}
			}

			return false;
		}

		private static void GetMediaMappingSlotList( string sSlotListFullPath, string sFullNameOfSlotToExclude, bool bMapToRegister, ref List<XmlNode> slotsWithMediaMapping )
		{
			XmlNodeList slotNodes = GetSlotList(sSlotListFullPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				string sSlotName = string.Concat(sSlotListFullPath, '.', GetSlotNameFromSlot(slotNode));
				
				if( sSlotName !=  sFullNameOfSlotToExclude)
				{
					for (int i = 0; i < 4; i++)
					{
						if( GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", i.ToString())))
						{
							if( (bMapToRegister && GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", i.ToString())) == "register") ||
								(!bMapToRegister && GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", i.ToString())) == "flag") ) 
							{
								// A slot is added once, as soon as one matching channel is found.
								slotsWithMediaMapping.Add(slotNode);
								// Interrupt & verify the next slot
								break;
							}
						}
					}
				}

				// Check for expansion
				XmlNode xObjectNode = GetObjectFromSlot( slotNode );
				if ( xObjectNode != null )
				{
					if ( HasSlot ( xObjectNode ) )
					{
						GetMediaMappingSlotList( sSlotListFullPath + ".expansion.slots", sFullNameOfSlotToExclude, bMapToRegister, ref slotsWithMediaMapping );
					}
				}
			}
		}

		/// <summary>
		/// Checks if any Register mapped ranges are overlapped
		/// </summary>
		/// <param name="sFirstSlotFullName"></param>
		/// <param name="sFirstObjectFullName"></param>
		/// <param name="sSecondSlotFullName"></param>
		/// <param name="sSecondObjectFullName"></param>
		/// <returns></returns>
		public static bool RegisterMappingRangeOverlap(out string sFirstSlotFullName, out string sFirstObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName)
		{
			return MediaMappingRangeOverlap(true,
				out sFirstSlotFullName, out sFirstObjectFullName, out sSecondSlotFullName, out sSecondObjectFullName);
		}

		/// <summary>
		/// Checks if any Flag mapped ranges are overlapped
		/// </summary>
		/// <param name="sFirstSlotFullName"></param>
		/// <param name="sFirstObjectFullName"></param>
		/// <param name="sSecondSlotFullName"></param>
		/// <param name="sSecondObjectFullName"></param>
		/// <returns></returns>
		public static bool FlagMappingRangeOverlap(out string sFirstSlotFullName, out string sFirstObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName)
		{
			return MediaMappingRangeOverlap(false,
				out sFirstSlotFullName, out sFirstObjectFullName, out sSecondSlotFullName, out sSecondObjectFullName);
		}

		private static bool MediaMappingRangeOverlap(bool bMapToRegister, out string sFirstSlotFullName, out string sFirstObjectFullName, out string sSecondSlotFullName, out string sSecondObjectFullName)
		{
			// Init
			sFirstSlotFullName = string.Empty;
			sFirstObjectFullName = string.Empty;
			sSecondSlotFullName = string.Empty;
			sSecondObjectFullName = string.Empty;

			// Check for slots of the device only
			List<XmlNode> slotsWithMediaMapping = new List<XmlNode>();
			GetMediaMappingSlotList( "onboardslots", string.Empty, bMapToRegister, ref slotsWithMediaMapping );

			// Get the number of slots in the document
			int iNumberOfSlots = slotsWithMediaMapping.Count;
			if (iNumberOfSlots == 0)
				return false;

			// Check the range for each slot
			for (int i = 0; i < iNumberOfSlots; i ++)
			{
				// Input data : Use the 0 address all the time
				Rectangle[] rangeSlot = new Rectangle[] { 
					new Rectangle(-18, 0, 1, 1),
					new Rectangle(-16, 0, 1, 1),
					new Rectangle(-14, 0, 1, 1),
					new Rectangle(-12, 0, 1, 1) };

				XmlNode slotNode = slotsWithMediaMapping[i];

				// If input memory address defined for the slot
				// Use the 0 address in peripheral for spied address
				for (int j = 0; j < 4; j++)
				{
					if( GetPropertyValueBoolFromSlot(slotNode, String.Format("enabledmediamapping{0}", j.ToString())))
					{
						if( (bMapToRegister && GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", j.ToString())) == "register") ||
							(!bMapToRegister && GetPropertyValueStringFromSlot(slotNode, String.Format("typemedia{0}", j.ToString())) == "flag") ) 
						{
							rangeSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotNode, String.Format("addressmedia{0}", j.ToString())), 0,
								GetPropertyValueIntFromSlot(slotNode, String.Format("numbermedia{0}", j.ToString())), 1);
						}
					}
				}

				if (rangeSlot[0].IntersectsWith(rangeSlot[1])
					|| rangeSlot[0].IntersectsWith(rangeSlot[2])
					|| rangeSlot[0].IntersectsWith(rangeSlot[3])
					|| rangeSlot[1].IntersectsWith(rangeSlot[2])
					|| rangeSlot[1].IntersectsWith(rangeSlot[3])
					|| rangeSlot[2].IntersectsWith(rangeSlot[3]))
				{
					sFirstSlotFullName = GetSlotFullPathFromSlotNode ( slotNode );

					sFirstObjectFullName = GetObjectNameFromSlot ( slotNode );
					return true;
				}

				// No other slot to check if only one slot
				if (iNumberOfSlots < 2)
					return false;

				// Check other slots if more than 2 slots
				for (int k = i+1; k < iNumberOfSlots; k++)
				{
					XmlNode slotOtherNode = slotsWithMediaMapping[k];

					// Input data : Use the 0 address all the time
					Rectangle[] rangeOtherSlot = new Rectangle[] { 
						new Rectangle(-10, 0, 1, 1),
						new Rectangle(-8, 0, 1, 1),
						new Rectangle(-6, 0, 1, 1),
						new Rectangle(-4, 0, 1, 1) };
				
					for (int j = 0; j < 4; j++)
					{
						if( GetPropertyValueBoolFromSlot(slotOtherNode, String.Format("enabledmediamapping{0}", j.ToString())))
						{
							if( (bMapToRegister && GetPropertyValueStringFromSlot(slotOtherNode, String.Format("typemedia{0}", j.ToString())) == "register") ||
								(!bMapToRegister && GetPropertyValueStringFromSlot(slotOtherNode, String.Format("typemedia{0}", j.ToString())) == "flag") ) 
							{
								rangeOtherSlot[j] = new Rectangle(GetPropertyValueIntFromSlot(slotOtherNode, String.Format("addressmedia{0}", j.ToString())), 0,
									GetPropertyValueIntFromSlot(slotOtherNode, String.Format("numbermedia{0}", j.ToString())), 1);
							}
						}
					}

					for(int n = 0; n < 4; n++)
					{
						for(int m = 0; m < 4; m++)
						{
							if( rangeSlot[n].IntersectsWith( rangeOtherSlot[m] ) )
							{
								sFirstSlotFullName = GetSlotFullPathFromSlotNode ( slotNode );

								sFirstObjectFullName = GetObjectNameFromSlot ( slotNode );
								sSecondSlotFullName = GetSlotFullPathFromSlotNode ( slotOtherNode );

								sSecondObjectFullName = GetObjectNameFromSlot ( slotOtherNode );
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Checks if the IO slot has always a value out of reset values.
		/// </summary>
		/// <param name="slotAndObjectPair"></param>
		/// <returns></returns>
		public static bool AnalogOutputResetValueOutOfRange(ref Dictionary<string, string> slotAndObjectPair)
		{
			List<XmlNode> slotsWithAnalogueOutput = new List<XmlNode>();
			GetAnalogOutputSlotList("onboardslots", ref slotsWithAnalogueOutput);

			foreach (XmlNode slotNode in slotsWithAnalogueOutput)
			{
				// Channels are numbered from 0 with no fixed upper limit; the first missing
				// resetoutputN ends the slot.
				for (int i = 0; ; i++)
				{
					if (IsPropertyDefinedInSlot(slotNode, String.Format("resetoutput{0}", i.ToString())))
					{
						int iMinOutput = GetPropertyValueIntFromSlot(slotNode, String.Format("minoutput{0}", i.ToString()));
						int iMaxOutput = GetPropertyValueIntFromSlot(slotNode, String.Format("maxoutput{0}", i.ToString()));
						int iDefaultOutput = GetPropertyValueIntFromSlot(slotNode, String.Format("resetoutput{0}", i.ToString()));
						// A range given as min ≥ max is read in reverse. Example: min 10, max 0
						// accepts any reset value from 0 to 10.
						if ((iMinOutput < iMaxOutput && (iDefaultOutput < iMinOutput || iDefaultOutput > iMaxOutput))
							|| (iMinOutput >= iMaxOutput && (iDefaultOutput < iMaxOutput || iDefaultOutput > iMinOutput)))
						{
							string slotFullName = GetSlotFullPathFromSlotNode(slotNode);
							string objectName = GetObjectNameFromSlot(slotNode);
							// Dictionary.Add throws if the caller's dictionary already holds this
							// slot path. Only the first bad channel of a slot is recorded.
							slotAndObjectPair.Add(slotFullName, objectName);
							break;
						}
					}
					else
					{
						break;
					}
				}
			}

			// The result reflects the whole dictionary, including entries the caller put in before
			// the call.
			if (slotAndObjectPair.Count == 0)
				return false;

			return true;
		}

		private static void GetAnalogOutputSlotList(string sSlotListFullPath, ref List<XmlNode> slotsWithAnalogueOutput)
		{
			XmlNodeList slotNodes = GetSlotList(sSlotListFullPath);
			foreach (XmlNode slotNode in slotNodes)
			{
				// A slot counts as analog output only if channel 0 exists; later channels are not
				// looked for on their own.
				if( IsPropertyDefinedInSlot(slotNode, "resetoutput0"))
				{
					slotsWithAnalogueOutput.Add(slotNode);
				}

				// Check for expansion
				XmlNode xObjectNode = GetObjectFromSlot( slotNode );
				if ( xObjectNode != null )
				{
					if ( HasSlot ( xObjectNode ) )
					{
						GetAnalogOutputSlotList( sSlotListFullPath + ".expansion.slots", ref slotsWithAnalogueOutput );
					}
				}
			}
		}
		#endregion // Address Check

		// ======================================================================
		//	Expansion modules.
		// ======================================================================

		/// <summary>
		/// Get the list of first level expansion modules directly connected in the specified device.
		/// </summary>
		/// <returns>Gets the list of the full module names.</returns>
		public static ArrayList GetExpansionsInDevice()
		{
			ArrayList expansionList = new ArrayList();

			// The first-level module sits in the device slot named "expansion"; further modules
			// are chained through each module's own "expansion" slot.
			XmlNode xModuleNode = GetSlotObject("onboardslots", "expansion");
			if (xModuleNode == null)
				return expansionList;

			string sExpansionType = GetObjectNameFromSlot(xModuleNode);
			if (string.IsNullOrEmpty(sExpansionType))
				return expansionList;

			expansionList.Add(sExpansionType);

			GetExpansionInExpansion(xModuleNode, ref expansionList);

			return expansionList;
		}

		/// <summary>
		/// Get in the ArrayList the Expansion Module connected to the expansion node
		/// </summary>
		/// <param name="xExpansionNode"></param>
		/// <param name="expansionList"></param>
		public static void GetExpansionInExpansion(XmlNode xExpansionNode, ref ArrayList expansionList)
		{
			if (xExpansionNode == null)
				return;

			// Accepts either a slot node (look inside its Object) or an object node (its SlotList
			// directly). Recursion passes the slot found.
			string sXPath = "Object/SlotList/Category[@name='slots']/Slot[@name='expansion']";
			XmlNode slotNode = xExpansionNode.SelectSingleNode(sXPath);
			if (slotNode == null)
			{
				sXPath = "SlotList/Category[@name='slots']/Slot[@name='expansion']";
				slotNode = xExpansionNode.SelectSingleNode(sXPath);
				if (slotNode == null)
					return;
			}

			string sExpansionType = GetObjectNameFromSlot(slotNode);
			if (string.IsNullOrEmpty(sExpansionType))
				return;

			expansionList.Add(sExpansionType);

			// The chain ends when a module has no "expansion" slot or the slot is empty.
			GetExpansionInExpansion(slotNode, ref expansionList);
		}

		/// <summary>
		/// Checks the current load of devices and expansion modules.
		/// </summary>
		/// <param name="deviceNode"></param>
		/// <returns></returns>
		public static MessageList CheckPowerConsumption(XmlNode deviceNode)
		{
			MessageList overloadMessages = new MessageList();

			string sDevice = GetObjectName(deviceNode);
			// GetObjectName returns an empty string, never null, so this check never stops the
			// method.
			if (sDevice == null)
				return null;

			string sSlotCategory = "this.this";
			string sSlotObject = sDevice;
			string sPowerSupplySpec = GetStringProperty(
				"this", "this", "powersupply", "powersupplyspec");

			// Init current load for the device
			CurrentLoad currentConsumption = new CurrentLoad(0, 0);

			// Check the power supply of the device and all expansions in the current device
			CheckPowerConsumption(deviceNode, sPowerSupplySpec, ref currentConsumption, ref overloadMessages);

			// Update Used Current
			UpdateUsedCurrentProperty(deviceNode, currentConsumption, true);

			// Update Available Current 24V
			UpdateAvailableCurrent24V(deviceNode, true, sPowerSupplySpec);

			CurrentLoad availableCurrent = GetAvailableCurrent(deviceNode, true);
			// The comparison uses CurrentLoad's own operator. One message is always added: an
			// error or an OK for the device.
			if (currentConsumption > availableCurrent)
			{
				overloadMessages.AddMessage("ER_1001", sSlotObject + "/" + sSlotCategory, deviceNode.SelectSingleNode(
					"SlotList/Category[@name='this']/Slot[@name='this']"), MessageContext.IDAndItemContext);
			}
			else
			{
				overloadMessages.AddMessage("OK_1001", sSlotObject + "/" + sSlotCategory, deviceNode.SelectSingleNode(
					"SlotList/Category[@name='this']/Slot[@name='this']"), MessageContext.IDAndItemContext);
			}

			return overloadMessages;
		}

		private static void CheckPowerConsumption(
			XmlNode objectNode, string sPowerSupplySpec,
			ref CurrentLoad currentConsumption, ref MessageList overloadMessages)
		{
			string sModuleName;
			string sContainerSlot = string.Empty;
			// Throws if the object has no name attribute. Every slot category and slot below must
			// also carry a name.
			string sContainerObject = objectNode.Attributes["name"].Value;

			XmlNodeList slotCategoryNodes = objectNode.SelectNodes("SlotList/Category");
			foreach (XmlNode slotCategory in slotCategoryNodes)
			{
				string sSlotCategory = slotCategory.Attributes["name"].Value;

				XmlNodeList slotNodes = slotCategory.SelectNodes("Slot");
				foreach (XmlNode slotNode in slotNodes)
				{
					// Get the name of the device slot
					string sSlot = slotNode.Attributes["name"].Value;

					// Get the Object node
					XmlNode xObjectNode = slotNode.SelectSingleNode("Object");
					if (xObjectNode != null)
					{
						// Get the name of the expansion module
						sModuleName = xObjectNode.Attributes["name"].Value;

						if (!string.IsNullOrEmpty(sModuleName))
						{
							// If module has slots then it's an expansion module
							if (HasSlot(xObjectNode))
							{
								// Only modules that have slots of their own count as expansions.
								sContainerSlot = sSlotCategory + "." + sSlot;
								// If expansion module has power supply
								if (HasPowerSupply(xObjectNode))
								{
									// An expansion with its own supply gets its own budget and
									// message. Its consumption is not added here, and the
									// remaining slots of this category are still checked.
									CheckPowerConsumptionInExpansionWithPowerSupply(xObjectNode, sContainerSlot, sContainerObject, sPowerSupplySpec, ref overloadMessages);
									continue;
								}
								// An expansion without a supply draws from the current budget, so
								// its children add to the same total.
								CheckPowerConsumption(xObjectNode, sPowerSupplySpec, ref currentConsumption, ref overloadMessages);
							}
							// Each module's own consumption is added after that of its children.
							currentConsumption = currentConsumption + GetConsumption(xObjectNode, false);
						}
					}
				}
			}
		}

		private static void CheckPowerConsumptionInExpansionWithPowerSupply(
			XmlNode objectNode, string sContainerSlot, string sContainerObject,
			string sPowerSupplySpec, ref MessageList overloadMessages)
		{
			string sModuleName = GetObjectName(objectNode);
			if (sModuleName == null)
				return;

			// Init current consumption for the expansion module
			CurrentLoad currentConsumption = new CurrentLoad(0, 0);

			// The budget starts at 0, so only modules behind this supply are counted against it.
			CheckPowerConsumption(objectNode, sPowerSupplySpec, ref currentConsumption, ref overloadMessages);

			// Update Used Current
			UpdateUsedCurrentProperty(objectNode, currentConsumption, false);

			// Update Available Current 24V
			UpdateAvailableCurrent24V(objectNode, false, sPowerSupplySpec);

			CurrentLoad availableCurrent = GetAvailableCurrent(objectNode, false);
			if (currentConsumption > availableCurrent)
			{
				// The message refers to the slot element that holds this expansion.
				overloadMessages.AddMessage("ER_1001", sContainerObject + "/" + sContainerSlot,
					objectNode.ParentNode, MessageContext.IDAndItemContext);
			}
			else
			{
				overloadMessages.AddMessage("OK_1001", sContainerObject + "/" + sContainerSlot,
					objectNode.ParentNode, MessageContext.IDAndItemContext);
			}
		}

		private static CurrentLoad GetAvailableCurrent(XmlNode deviceNode, bool bDevice)
		{
			if (bDevice)
			{
				string sXPath = "SlotList/Category[@name='this']/Slot[@name='this']/Object";
				return GetAvailableCurrent(deviceNode.SelectSingleNode(sXPath));
			}

			return GetAvailableCurrent(deviceNode);
		}

		private static void UpdateUsedCurrentProperty(XmlNode objectNode, CurrentLoad currentUsed, bool bDevice)
		{
			string sXPath = string.Empty;
			if (bDevice) sXPath = "SlotList/Category[@name='this']/Slot[@name='this']/Object/";
			sXPath += "PropertyList/Category[@name='powersupply']/Item[@name='currentused5v']";
			UpdateObjectIntProperty(objectNode, sXPath, currentUsed.iLoad5V);

			sXPath = string.Empty;
			if (bDevice) sXPath = "SlotList/Category[@name='this']/Slot[@name='this']/Object/";
			sXPath += "PropertyList/Category[@name='powersupply']/Item[@name='currentused24v']";
			UpdateObjectIntProperty(objectNode, sXPath, currentUsed.iLoad24V);
		}

		private static void UpdateAvailableCurrent24V(XmlNode objectNode, bool bDevice, string sPowerSupplySpec)
		{
			// Update the Available Current 24V
			string sXPath;
			// Get factors from XML
			string sXDevice = "SlotList/Category[@name='this']/Slot[@name='this']/Object/";
			string sValue = string.Empty;

			if (bDevice) sValue = sXDevice;
			sValue += "PropertyList/Category[@name='powersupply']/Item[@name='current24vfactors']";

			string[] factors;
			float fA;
			float fB;
			try
			{
				// Six semicolon-separated factors, one A;B pair each for "bad", "medium" and
				// "good" supply specs. A missing item makes SelectSingleNode return null and ends
				// in the catch.
				factors = objectNode.SelectSingleNode(sValue).InnerText.Split(new char[] { ';' });
				if (factors.Length != 6)
				{
					Trace.WriteLineIf(DevToolSwitch.TraceInfo
						, string.Format("Info: current consumption factors not valid for '{0}'.", GetObjectName(objectNode)));
					return;
				}
				switch (sPowerSupplySpec)
				{
					case "bad":
						// A fixed culture is used so the factors parse the same whatever the
						// user's regional settings are.
						fA = Convert.ToSingle(factors[0], LanverexLib.CultureInfoGB);
						fB = Convert.ToSingle(factors[1], LanverexLib.CultureInfoGB);
						break;
					case "medium":
						fA = Convert.ToSingle(factors[2], LanverexLib.CultureInfoGB);
						fB = Convert.ToSingle(factors[3], LanverexLib.CultureInfoGB);
						break;
					case "good":
						fA = Convert.ToSingle(factors[4], LanverexLib.CultureInfoGB);
						fB = Convert.ToSingle(factors[5], LanverexLib.CultureInfoGB);
						break;
					default:
						Trace.WriteLineIf(DevToolSwitch.TraceInfo
							, string.Format("Info: power supply spec not valid for '{0}'.", GetObjectName(objectNode)));
						return;
				}
			}
			catch
			{
				Trace.WriteLineIf(DevToolSwitch.TraceInfo
					, string.Format("Info: current consumption factors not available for '{0}'.", GetObjectName(objectNode)));
				return;
			}

			CurrentLoad currentUsed = GetCurrentUsed(objectNode, bDevice);
			// Available 24V = A − used5V × B, rounded. Example: A 1000, B 0.5, used 5V 400 gives
			// 800.
			int iResult = (int)Math.Round(fA - (currentUsed.iLoad5V * fB));

			sXPath = string.Empty;
			if (bDevice) sXPath = sXDevice;
			sXPath += "PropertyList/Category[@name='powersupply']/Item[@name='currentavailable24v']";
			UpdateObjectIntProperty(objectNode, sXPath, iResult);
		}
		#region Base Memory Module Data

		/// <summary>
		/// Get the memory modules in the memory slots in the device if any.
		/// </summary>
		/// <returns>Returns null if no modules has been found, or the list of the paths to memories.</returns>
		public static Dictionary<string, string> GetMemoryModules()
		{
			// Stays null, not empty, when no memory module is found in either category.
			Dictionary<string, string> memoryModules = null;

			// First check the two memory slots
			GetMemoryModules(ref memoryModules, "memoryslots", 2);

			// Then check the four onboard slots in case of PCD3 devices
			GetMemoryModules(ref memoryModules, "onboardslots", 4);
			return memoryModules;
		}

		private static void GetMemoryModules(ref Dictionary<string, string> memoryModules, string sSlotCategory, int iNumberOfSlots)
		{
			for (int i = 0; i < iNumberOfSlots; i++)
			{
				string slotPath = sSlotCategory + string.Format(".slot{0}", i.ToString());
				if (IsSlotDefined(slotPath))
				{
					string sSlotContents = GetSlotContents(slotPath);
					// Matched as a substring of the module name, so any module whose name contains
					// "memorymodule" counts.
					if (sSlotContents.Contains("memorymodule"))
					{
						if (memoryModules == null)
						{
							memoryModules = new Dictionary<string, string>();
						}
						// Keys are distinct per call because each path includes both the category
						// and the slot number.
						memoryModules.Add(slotPath, sSlotContents);
					}
				}
			}
		}
		#endregion

		public static XmlNode GetLabelNode(string sSlotCategory, string sSlot)
		{
			// Returns null when the slot, its module or the Label element is missing.
			string sXPath = string.Format("SlotList/Category[@name='{0}']/Slot[@name='{1}']/Object/Label",
				sSlotCategory, sSlot);
			
			return xDeviceRoot.SelectSingleNode(sXPath);
		}
	}
}
