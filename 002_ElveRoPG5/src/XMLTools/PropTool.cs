using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ElveRo.PG5.CustomDataType;

namespace ElveRo.PG5.XMLTools
{
    /// <summary>
    /// Common property access methods
    /// </summary>
    public sealed class PropTool
    {
        /// <summary>
        /// Properties root (PG5 document).
        /// </summary>
        public static XmlElement xPropertiesRoot;

        /// <summary>
        /// The trace switch used for to report messages in the Output window (VS IDE).
        /// </summary>
        static public TraceSwitch PropToolSwitch = new TraceSwitch("PropToolSwitch", "XML Property tools trace switch");

        #region Interface
        /// <summary>
        /// Get category name from category description.
        /// </summary>
        /// <param name="sCategoryDesc">Category description</param>
        /// <returns>Category name</returns>
        public static string GetCategoryNameFromDescription(string sCategoryDesc)
        {
            // Compose Xpath expression to select the category
            string sExpression = string.Format("Category[child::Desc='{0}']", sCategoryDesc);

            // Find the category
            XmlNodeList cListNode = xPropertiesRoot.SelectNodes(sExpression);
            if (cListNode.Count == 0)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceError, string.Format("Error: no category found with '{0}' as description.", sCategoryDesc));
                return string.Empty;
            }

            // Return the name of the first found node (just in case)
            try
            {
                // A category without a "name" attribute causes a null access, which is caught and
                // returns an empty string.
                return (cListNode[0].Attributes["name"].Value);
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceError, string.Format("Error: category name not found with '{0}' as description.", sCategoryDesc));
            }

            return string.Empty;
        }

        /// <summary>
        /// Get category name from property name.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Category name to which the property name belong to</returns>
        public static string GetCategoryNameFromPropertyName(string sPropertyName)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: '{0}' property not found.", sPropertyName));
                return string.Empty;
            }

            // The parent of an Item found by GetPropertyNode is always its Category element.
            XmlNode xCategory = xProperty.ParentNode;
            if (xCategory == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: category item for '{0}' property not found.", sPropertyName));
                return string.Empty;
            }

            XmlAttribute xName = xCategory.Attributes["name"];
            if (xName == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: category name for '{0}' property not found.", sPropertyName));
                return string.Empty;
            }

            return xName.Value;
        }

        /// <summary>
        /// Get property node.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property node</returns>
        public static XmlNode GetPropertyNode(string sPropertyName)
        {
            // Compose Xpath expression to select the property
            string sExpression = string.Format("Category/Item[@name='{0}']", sPropertyName);

            // Find the property
            XmlNodeList cListItem = xPropertiesRoot.SelectNodes(sExpression);
            if (cListItem.Count == 0)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: property node with the name '{0}' not found.", sPropertyName));
                return null;
            }

            // Return the node of the first found item (just in case)
            return cListItem[0];
        }

        /// <summary>
        /// Get property string from node name.
        /// </summary>
        /// <param name="sPropertyName">Name of the property</param>
        /// <param name="sNodeName">Node name</param>
        /// <returns>Specifed string</returns>
        public static string GetPropertyString(string sPropertyName, string sNodeName)
        {
            // Find the property
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: property string not found (property node with the name '{0}' not found).", sPropertyName));
                return string.Empty;
            }

            // Find the specifed node
            XmlNode xNode = xProperty.SelectSingleNode(sNodeName);
            if (xNode == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: property string not found (node with the name '{0}' not found).", sNodeName));
                return string.Empty;
            }

            return xNode.InnerText;
        }

        /// <summary>
        /// Get property name from node.
        /// </summary>
        /// <param name="xProperty">Property node</param>
        /// <returns>Property name</returns>
        public static string GetPropertyName(XmlNode xProperty)
        {
            try
            {
                // A null node throws here and is caught, returning an empty string.
                XmlAttribute xName = xProperty.Attributes["name"];
                if (xName == null)
                {
                    Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: property name not found");
                    return string.Empty;
                }

                return xName.Value;
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: property name (attribute) not found");
            }

            return string.Empty;
        }

        /// <summary>
        /// Get property description.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property description</returns>
        public static string GetPropertyDescription(string sPropertyName)
        {
            return GetPropertyString(sPropertyName, "Desc");
        }

        /// <summary>
        /// Get property name from property description.
        /// </summary>
        /// <param name="sPropertyDesc">Property description</param>
        /// <returns>Property name</returns>
        public static string GetPropertyNameFromDescription(string sPropertyDesc)
        {
            XmlNodeList cListItem = xPropertiesRoot.SelectNodes("Category/Item");

            foreach (XmlNode xItem in cListItem)
            {
                XmlNode xProperty = xItem.SelectSingleNode("Desc");

                if (xProperty != null)
                {
                    if (xProperty.InnerText == sPropertyDesc)
                    {
                        return GetPropertyName(xItem);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Get property value node.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property value node</returns>
        public static XmlNode GetPropertyValueNode(string sPropertyName)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: property node with the name '{0}' not found.", sPropertyName));
                return null;
            }

            // This returns null when the item has no Value child.
            return xProperty.SelectSingleNode("Value");
        }

        /// <summary>
        /// Get property info.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property info</returns>
        public static string GetPropertyInfo(string sPropertyName)
        {
            return GetPropertyString(sPropertyName, "Info");
        }

        /// <summary>
        /// Determine if property is already defined.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>True if the properly is defined</returns>
        public static bool IsPropertyDefined(string sPropertyName)
        {
            string sExpression = string.Format("Category/Item[@name='{0}']", sPropertyName);

            XmlNode xProperty = xPropertiesRoot.SelectSingleNode(sExpression);

            return xProperty == null ? false : true;
        }

        /// <summary>
        /// Determine if property category is already defined.
        /// </summary>
        /// <param name="sPropertyCategoryName">Category name</param>
        /// <returns>True if the category was found</returns>
        public static bool IsPropertyCategoryDefined(string sPropertyCategoryName)
        {
            string sExpression = string.Format("Category[@name='{0}']", sPropertyCategoryName);

            XmlNode xCategory = xPropertiesRoot.SelectSingleNode(sExpression);

            return xCategory == null ? false : true;
        }

        /// <summary>
        /// Get property default string value.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property default string</returns>
        public static string GetPropertyDefaultString(string sPropertyName)
        {
            return GetPropertyString(sPropertyName, "Default");
        }

        /// <summary>
        /// Get property value string.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property value</returns>
        public static string GetPropertyValueString(string sPropertyName)
        {
            return GetPropertyString(sPropertyName, "Value");
        }

        /// <summary>
        /// Get property value as int.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property int value</returns>
        public static int GetPropertyValueInt(string sPropertyName)
        {
            try
            {
                // A missing or unparsable value gives 0. A stored 0 looks the same to the caller.
                return Convert.ToInt32(GetPropertyValueString(sPropertyName));
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: int value of property '{0}' not found.", sPropertyName));
            }
            return 0;
        }

        /// <summary>
        /// Get property value as uint.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property uint value</returns>
         public static uint GetPropertyValueUint(string sPropertyName)
        {
            try
            {
                // A negative or oversized value fails the conversion and gives 0.
                return Convert.ToUInt32(GetPropertyValueString(sPropertyName));
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: uint value of property '{0}' not found.", sPropertyName));
            }
            return 0;
        }

        /// <summary>
        /// Get property value as float.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property float value</returns>
        public static float GetPropertyValueFloat(string sPropertyName)
        {
            try
            {
                // Values are parsed with the fixed LanverexLib.CultureInfoGB culture, not the
                // user's culture, so the decimal separator written to the file does not depend on
                // the machine.
                return Convert.ToSingle(GetPropertyValueString(sPropertyName), LanverexLib.CultureInfoGB);
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: float value of property '{0}' not found.", sPropertyName));
            }
            return 0;
        }

        /// <summary>
        /// Get property value as uint pair.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Property value as uint pair</returns>
        public static uint[] GetPropertyValueUintPair(string sPropertyName)
        {
            try
            {
                char[] cSeparator = null;

                // Get string value of the property
                string sPropertyValue = GetPropertyValueString(sPropertyName);

                // Get separator for the uint pair
                string sExpression = string.Format("Category/Item[@name='{0}']/Settings", sPropertyName);

                // Find the property
                XmlNode xSetting = xPropertiesRoot.SelectSingleNode(sExpression);

                XmlAttribute xSeparator = xSetting.Attributes["separator"];

                cSeparator = xSeparator.Value.ToCharArray();

                // The separator is taken from the Settings node's "separator" attribute. A missing
                // Settings node or attribute throws and ends in the outer catch, which returns
                // null.
                if (!string.IsNullOrEmpty(sPropertyValue) && (cSeparator != null))
                {

                    // Construct a uint pair with the specified separator
                    UintPair cUintPair = new UintPair(cSeparator);
                    try
                    {
                        return cUintPair.GetValuesFromString(sPropertyValue);
                    }
                    catch
                    {
                        Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: uint pair value of property '{0}' not found (get value from string).",
                                                                                     sPropertyName));
                        return null;
                    }
                }

                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: uint pair value of property '{0}' not found (value or separator not found).",
                                                                             sPropertyName));
                return null;
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: int value of property '{0}' not found.", sPropertyName));

                return null;
            }
        }

        /// <summary>
        /// Get property value for float array.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>Array of float values</returns>
        public static float[] GetPropertyValuesFloatArray(string sPropertyName)
        {
            string[] sValues;

            try
            {
                // Get string value of the property
                string sPropertyValue = GetPropertyValueString(sPropertyName);

                // Parse the string
                char[] cSeparator = new char[1] {';'}; 
                // A missing property reads as an empty string, so Split returns one empty element.
                // Converting it fails, and null is returned.
                sValues = sPropertyValue.Split(cSeparator);
            }
            catch(Exception e)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: Unable to get the float array '{0}' ({1}).", sPropertyName, e.ToString()));
                return null;
            }

            // Create the float array container
            List<float> fArray = new List<float>();

            // Parse each element of the array
            for( int index = 0; index < sValues.Length; index++)
            {
                try
                {
                    // A single bad element makes the whole array null. No partial result is
                    // returned.
                    float fValue = Convert.ToSingle(sValues[index], LanverexLib.CultureInfoGB);
                    fArray.Add(fValue);
                }
                catch (Exception e)
                {
                    Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: Unable to get the float array '{0}' ({1}).", sPropertyName, e.ToString()));
                    return null;
                }
            }

            // Return result
            return fArray.ToArray();
        }

        /// <summary>
        /// Get the list of values associated with a list content.
        /// </summary>
        /// <param name="sPropertyName">List name</param>
        /// <returns>List values</returns>
        public static string[] GetStringListValues(string sPropertyName)
        {
            List<string> sListValues = new List<string>();

            // Compose a string for the expression
            string sExpression = string.Format("Category/Item[@name='{0}']/StringList/StringItem",
                                                sPropertyName);

            XmlNodeList cNodeList = xPropertiesRoot.SelectNodes(sExpression);

            foreach (XmlNode xStringItem in cNodeList)
            {
                try
                {
                    // A StringItem without a "value" attribute is skipped, and the remaining items
                    // are still collected.
                    sListValues.Add(xStringItem.Attributes["value"].Value);
                }
                catch
                {
                    Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: string list item value not found for '{0}'.", sPropertyName));
                }
            }

            return sListValues.ToArray();
        }

        /// <summary>
        /// Determine if string value is in the content of a list of value.
        /// </summary>
        /// <param name="sPropertyName">List name</param>
        /// <param name="sValue">Value</param>
        /// <returns>True if the value was found</returns>
        public static bool IsInStringListValues(string sPropertyName, string sValue)
        {
            string[] sListValues = GetStringListValues(sPropertyName);

            foreach (string sListValue in sListValues)
            {
                if (sListValue == sValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determine if int value is in a range of values.
        /// </summary>
        /// <param name="sPropertyName">Name of the property possessing the range</param>
        /// <param name="iValue">The value</param>
        /// <returns>True if the specified value is in range with the property's range of defined values</returns>
        public static bool IsIntValueInRange(string sPropertyName, int iValue)
        {
            // Compose and Xpath expression
            string sExpression = string.Format("Category/Item[@name='{0}']/Range",
                                                sPropertyName);

            // Find the range
            XmlNode xRange = xPropertiesRoot.SelectSingleNode(sExpression);
            if (xRange == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info : range not found for property '{0}'.", sPropertyName));
                // A property with no Range node accepts every value.
                return true;
            }

            int iMin = 0;
            bool bMin = false;
            // A missing or unparsable bound is ignored, so a Range that has only "min" or only
            // "max" is checked against that side alone.
            try
            {
                iMin = int.Parse(xRange.Attributes["min"].Value);
                bMin = true;
            }
            catch(Exception ex)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info : minimum value not available for property '{0}' ({1}).", sPropertyName, ex.Message));
            }

            int iMax = 0;
            bool bMax = false;
            try
            {
                iMax = int.Parse(xRange.Attributes["max"].Value);
                bMax = true;
            }
            catch(Exception ex)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info : maximum value not available for property '{0}' ({1}).", sPropertyName, ex.Message));
            }

            bool bIsInRange = true;

            if (bMin)
            {
                // Both bounds are inclusive.
                bIsInRange = (iValue >= iMin);
            }

            if (bMax)
            {
                bIsInRange &= (iValue <= iMax);
            }              

            return bIsInRange;
        }

        /// <summary>
        /// Determine if uint value is in a range of values.
        /// </summary>
        /// <param name="sPropertyName">Name of the property possessing the range</param>
        /// <param name="iValue">The value</param>
        /// <returns>True if the specified value is in range with the property's range of defined values</returns>
        public static bool IsUintValueInRange(string sPropertyName, uint iValue)
        {
            // Final result gotten from a cast to int
            return IsIntValueInRange(sPropertyName, (int)iValue);
        }

        /// <summary>
        /// Compare property value string.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="sValue">String value to compare</param>
        /// <returns>Less than zero if this instance precedes sValue in the sort order. Zero if this instance occurs in the same position in the sort order as sValue. Grater than zero if this instance follows sValue in the sort order.</returns>
        public static int CompareProperty(string sPropertyName, string sValue)
        {
            // An unreadable property compares as the empty string.
            return GetPropertyValueString(sPropertyName).CompareTo(sValue);
        }

        /// <summary>
        /// Compare property value int.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="iValue">Int value to compare</param>
        /// <returns>Difference between iValue and the property value.</returns>
        public static int CompareProperty(string sPropertyName, int iValue)
        {
            // This returns the argument minus the property value, which is the reverse sign of the
            // other overloads. It can overflow for values far apart. A property that cannot be
            // read counts as 0.
            return (iValue - GetPropertyValueInt(sPropertyName));
        }

        /// <summary>
        /// Compare property value uint.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="iValue">uint value to compare</param>
        /// <returns>Less than zero if this instance precedes iValue in the sort order. Zero if this instance occurs in the same position in the sort order as iValue. Grater than zero if this instance follows iValue in the sort order.</returns>
        public static int CompareProperty(string sPropertyName, uint uValue)
        {
            uint uPropValue = GetPropertyValueUint(sPropertyName);

            // A property that cannot be read counts as 0.
            if (uPropValue < uValue)
            {
                return -1;
            }
            else if (uPropValue > uValue)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Compare property value float.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="fValue">float value to compare</param>
        /// <returns>Less than zero if this instance precedes fValue in the sort order. Zero if this instance occurs in the same position in the sort order as fValue. Grater than zero if this instance follows fValue in the sort order.</returns>
        public static int CompareProperty(string sPropertyName, float fValue)
        {
            float fPropValue = GetPropertyValueFloat(sPropertyName);
            if (fPropValue < fValue)
            {
                return -1;
            }
            else if (fPropValue > fValue)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Get readonly tag of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>True if the property in marked readonly</returns>
        public static bool GetReadOnlyProperty(string sPropertyName)
        {
            XmlNode cProperty = GetPropertyNode(sPropertyName);
            if (cProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: readonly attribute for the property '{0}' not found (property node not found).", sPropertyName));
                return false;
            }

            // Test if there are any attributes
            if (cProperty.Attributes.Count == 0)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: readonly attribute for the property '{0}' not found (no attribute defined).", sPropertyName));
                return false;
            }

            XmlAttribute cReadOnly = cProperty.Attributes["ro"];
            if (cReadOnly == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: readonly attribute for the property '{0}' not found (attribute not found).", sPropertyName));
                return false;   
            }

            // Only the exact lowercase text "true" counts as readonly. The visible getters also
            // accept "True".
            return cReadOnly.Value == "true";
        }

        /// <summary>
        /// Get readonly tag of a property.
        /// </summary>
        /// <param name="propNode">XML node of the property</param>
        /// <returns>True if the property in marked readonly</returns>
        public static bool GetReadOnlyProperty(XmlNode propNode)
        {
           if (propNode != null)
            {
                // Test if there are any attributes
                if (propNode.Attributes.Count == 0)
                {
                    Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: readonly attribute for specified property node not found (no attribute defined).");
                    return false;
                }

                XmlAttribute xReadOnly = propNode.Attributes["ro"];
                if (xReadOnly == null)
                {
                    Trace.WriteLineIf(PropToolSwitch.TraceInfo, "Info: readonly attribute for specified property node not found ('ro' attribute not defined).");
                    return false;
                }

                return xReadOnly.Value == "true";
            }

            return false;
        }

        /// <summary>
        /// Get readonly tag of a property category.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <returns>True if the property  category is marked readonly</returns>
        public static bool GetReadOnlyPopertyCategory(string sCategoryName)
        {
            string sExpression = string.Format("Category[@name='{0}']", sCategoryName);

            XmlNode xCategory = xPropertiesRoot.SelectSingleNode(sExpression);
            if (xCategory == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: readonly attribute for the category '{0}' not found (category not found).", sCategoryName));
                return false;
            }

            XmlAttribute xReadOnly = xCategory.Attributes["ro"];
            if (xReadOnly == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: readonly attribute for the category '{0}' not found (no attribute defined).", sCategoryName));
                return false;
            }

            return xReadOnly.Value == "true";
        }

        /// <summary>
        /// Get readonly tag of a property from its description.
        /// </summary>
        /// <param name="sPropertyDesc">Property name</param>
        /// <returns>True if the property in marked readonly</returns>
        public static bool GetReadOnlyPropertyFromDescription(string sPropertyDesc)
        {
            // The description is matched by exact text on the first item found in document order.
            string sPropertyName = GetPropertyNameFromDescription(sPropertyDesc);

            if (string.IsNullOrEmpty(sPropertyName))
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: Readonly attribute for the property description '{0}' not found (property node not found).", 
                                                                             sPropertyDesc));
                // When the property or its category cannot be resolved, this returns true, so an
                // unknown description is treated as readonly.
                return true;
            }
            
            string sCategoryName = GetCategoryNameFromPropertyName(sPropertyName);
            if (string.IsNullOrEmpty(sCategoryName))
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: Readonly attribute for the property description '{0}' not found (category not found).",
                                                                             sPropertyDesc));
                return true;
            }

            // A readonly category makes all of its properties readonly, whatever their own flags
            // are.
            if (GetReadOnlyPopertyCategory(sCategoryName))
            {
                return true;
            }

            return GetReadOnlyProperty(sPropertyName);
        }

        /// <summary>
        /// Get readonly tag of a propery category from its description.
        /// </summary>
        /// <param name="sCategoryDesc">Category description</param>
        /// <returns>True if the property  category is marked readonly</returns>
        public static bool GetReadOnlyCategoryFromDescription(string sCategoryDesc)
        {
            // An unknown category description is treated as readonly.
            bool bIsReadOnly = true;

            string sCategoryName = GetCategoryNameFromDescription(sCategoryDesc);
            if (!string.IsNullOrEmpty(sCategoryName))
            {
                bIsReadOnly = GetReadOnlyPopertyCategory(sCategoryName);
                if (!bIsReadOnly)
                {
                    // Check if all properties of the category are readonly
                    bIsReadOnly = GetReadOnlyAllPropertiesOfCategory(sCategoryName);
                }
            }

            return bIsReadOnly;
        }

        /// <summary>
        /// Determine if all properties of a category are readonly.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <returns>True if all the properties of the category are readonly</returns>
        public static bool GetReadOnlyAllPropertiesOfCategory(string sCategoryName)
        {
            // Construct an Xpath expression to select all the properties of the category
            string sExpression = string.Format("Category[@name='{0}']/Item", sCategoryName);

            XmlNodeList cPropertyList = xPropertiesRoot.SelectNodes(sExpression);
            if (cPropertyList == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: Readonly of all property of the '{0}' category not possible (node list is empty).",
                                                                             sCategoryName));
                return false;
            }

            // When the category does not exist, the list is empty, so the loop does not run and
            // the method returns true.
            foreach (XmlNode cProperty in cPropertyList)
            {
                // Test if the property is readonly or not. If one property is not readonly,
                // the function fail the test
                if (GetReadOnlyProperty(cProperty) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Set readonly tag of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="bReadOnly">True to inidcate that the property should be sets as readonly</param>
        public static void SetReadOnlyProperty(string sPropertyName, bool bReadOnly)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty != null)
            {
                SetReadOnly(xProperty, bReadOnly);
            }
            else
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: readonly attribute for the '{0}' property not set (property node not found).",
                                                                             sPropertyName));
            }
        }

        /// <summary>
        /// Set readonly tag to a property node.
        /// </summary>
        /// <param name="xPropNode">XML property node</param>
        private static void SetReadOnly(XmlNode xPropNode, bool bReadOnly)
        {
            ((XmlElement)xPropNode).SetAttribute("ro", bReadOnly == true ? "true" : 
                                                                           "false");
        }

        /// <summary>
        /// Set readonly tag of a property category.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <param name="bReadOnly">True to set readonly</param>
        public static void SetReadOnlyPropertyCategory(string sCategoryName, bool bReadOnly)
        {
            string sExpression = string.Format("Category[@name='{0}']", sCategoryName);

            XmlNode xCategory = xPropertiesRoot.SelectSingleNode(sExpression);
            if (xCategory == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: set readonly of the '{0}' category not possible (category not found).", sCategoryName));
                return;
            }

            SetReadOnly(xCategory, bReadOnly);

        }

        /// <summary>
        /// Set readonly of all properties of the specified category.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <param name="bReadOnly">True to set readonly</param>
        public static void SetReadOnlyAllPropertiesOfCategory(string sCategoryName, bool bReadOnly)
        {
            // The category's own flag is set first, so it is changed even if the category has no
            // items.
            SetReadOnlyPropertyCategory(sCategoryName, bReadOnly);

            // Construct an Xpath expression to select all the properties of the category
            string sExpression = string.Format("Category[@name='{0}']/Item", sCategoryName);

            XmlNodeList cPropertyList = xPropertiesRoot.SelectNodes(sExpression);
            if (cPropertyList == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: set readonly of all the properties of the '{0}' category not possible (node list is empty).", 
                                                                             sCategoryName));
                return;
            }

            foreach (XmlNode cProperty in cPropertyList)
            {
                SetReadOnly(cProperty, bReadOnly);
            }
        }

        /// <summary>
        /// Set readonly tag of all properties.
        /// </summary>
        /// <param name="bReadOnly">True to set readonly</param>
        public static void SetReadOnlyPropertyList(bool bReadOnly)
        {
            // Construct Xpath expression to select all properties
            string sExpression = "Category/Item";

            XmlNodeList cListItem = xPropertiesRoot.SelectNodes(sExpression);
            if (cListItem == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: set readonly of all the properties not possible (node list is empty).");
                return;
            }

            foreach (XmlNode xItem in cListItem)
            {
                SetReadOnly(xItem, bReadOnly);
            }
        }

        /// <summary>
        /// Set readonly tag of all categories.
        /// </summary>
        /// <param name="bReadOnly">True to set readonly</param>
        public static void SetReadOnlyCategoryList(bool bReadOnly)
        {
            XmlNodeList cListItem = xPropertiesRoot.SelectNodes("Category");
            if (cListItem == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: set readonly of all the categories not possible (node list is empty).");
                return;
            }

            foreach (XmlNode xItem in cListItem)
            {
                SetReadOnly(xItem, bReadOnly);
            }
        }


        /// <summary>
        /// Get visible tag of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <returns>True if the property in marked visible</returns>
        public static bool GetVisibleProperty(string sPropertyName)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: visible attribute for the '{0}' property not found (property node not found).", sPropertyName));
                // The visibility getters default to visible whenever the node or attribute is
                // missing, while the readonly getters default to not readonly.
                return true;
            }

            // Test if there are any attributes
            if (xProperty.Attributes.Count == 0)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: visible attribute for the '{0}' property not found (no attributes defined).", sPropertyName));
                return true;
            }

            XmlAttribute xVisible = xProperty.Attributes["visible"];
            if (xVisible == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: visible attribute for the property '{0}' not found (attribute not defined).", sPropertyName));
                return true;
            }

            // Only "true" and "True" count as visible. Any other text, such as "TRUE" or "1",
            // counts as hidden.
            return (xVisible.Value == "True") || (xVisible.Value == "true");
        }

        /// <summary>
        /// Get visible tag of a property category.
        /// </summary>
        /// <param name="sCategoryName">Property name</param>
        /// <returns>True if the property category is marked visible</returns>
        public static bool GetVisiblePopertyCategory(string sCategoryName)
        {
            string sExpression = string.Format("Category[@name='{0}']", sCategoryName);

            XmlNode xCategory = xPropertiesRoot.SelectSingleNode(sExpression);
            if (xCategory == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: visible attribute for the category '{0}' not found (node not found).", sCategoryName));
                return true;
            }

            XmlAttribute xVisible = xCategory.Attributes["visible"];
            if (xVisible == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceInfo, string.Format("Info: visible attribute for the category '{0}' not found (attribute not defined).", sCategoryName));
                return true;
            }

            return (xVisible.Value == "true") || (xVisible.Value == "True");
        }

        /// <summary>
        /// Set visible tag of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="bVisible">True to set visible</param>
        public static void SetVisibleProperty(string sPropertyName, bool bVisible)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty != null)
            {
                SetVisible(xProperty, bVisible);
            }
            else
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: visible attribute for the property '{0}' not set (property node not found).", sPropertyName));
            }
        }

        /// <summary>
        /// Set visible tag to a property node.
        /// </summary>
        /// <param name="xProperty">XML property node</param>
        private static void SetVisible(XmlNode xProperty, bool bVisible)
        {
            ((XmlElement)xProperty).SetAttribute("visible", bVisible == true ? "true" : "false");
        }

        /// <summary>
        /// Set visible tag of a category.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <param name="bVisible">True to set visible</param>
        public static void SetVisiblePropertyCategory(string sCategoryName, bool bVisible)
        {
            string sExpression = string.Format("Category[@name='{0}']", sCategoryName);

            XmlNode xCategory = xPropertiesRoot.SelectSingleNode(sExpression);
            if (xCategory == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: visible attribute for the category '{0}' not set (category node not found).", sCategoryName));
                return;
            }

            SetVisible(xCategory, bVisible);
        }

        /// <summary>
        /// Set visible tag of all the properties of a category.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <param name="bVisible">True to set visible</param>
        public static void SetVisibleAllPropertiesOfCategory(string sCategoryName, bool bVisible)
        {
            SetVisiblePropertyCategory(sCategoryName, bVisible);

            // Construct an Xpath expression to select all the properties of the category
            string sExpression = string.Format("Category[@name='{0}']/Item", sCategoryName);

            XmlNodeList cPropertyList = xPropertiesRoot.SelectNodes(sExpression);
            if (cPropertyList == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: visible attribute for the category '{0}' not set (node list is empty).", sCategoryName));
                return;
            }

            foreach (XmlNode cProperty in cPropertyList)
            {
                SetVisible(cProperty, bVisible);
            }
        }

        /// <summary>
        /// Set visible tag of the property category list.
        /// </summary>
        /// <param name="bVisible">True to set visible</param>
        public static void SetVisibleCategoryList(bool bVisible)
        {
            XmlNodeList cListItem = xPropertiesRoot.SelectNodes("Category");
            if (cListItem == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: visible attribute for all categories not set (category list is empty).");
                return;
            }

            foreach (XmlNode xItem in cListItem)
            {
                SetVisible(xItem, bVisible);
            }
        }

        /// <summary>
        /// Set visible tag for item list in a string list property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="sItemValue">Item value</param>
        /// <param name="bVisible">True to set visible</param>
        public static void SetVisibleListItem(string sPropertyName, string sItemValue, bool bVisible)
        {
            // A missing property returns without a message of its own. GetPropertyNode has already
            // logged a warning.
            XmlNode xProperty = PropTool.GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                return;
            }

            // The value is inserted into a single-quoted XPath literal, so a value that contains
            // an apostrophe breaks the expression.
            string sExpression = string.Format("StringList/StringItem[@value='{0}']", sItemValue);

            XmlNode xItem = xProperty.SelectSingleNode(sExpression);
            if (xItem == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: visible attribute for string list item not set (item not found).");
                return;
            }

            ((XmlElement)xItem).SetAttribute("visible", bVisible == true ? "true" : "false");
        }

        /// <summary>
        /// Set visible tag of all the properties.
        /// </summary>
        /// <param name="bVisible">True to set visible</param>
        public static void SetVisiblePropertyList(bool bVisible)
        {
            // This also changes every category's visible flag, not only the items.
            SetVisibleCategoryList(bVisible);

            // Construct Xpath expression to select all properties
            string sExpression = "Category/Item";

            XmlNodeList cListItem = xPropertiesRoot.SelectNodes(sExpression);
            if (cListItem == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: visible attribute for all properties not set (property list is empty).");
                return;
            }

            foreach (XmlNode xProperty in cListItem)
            {
                SetVisible(xProperty, bVisible);
            }
        }

        /// <summary>
        /// Set property value string.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="sValue">String value</param>
        public static bool SetPropertyValueString(string sPropertyName, string sValue)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: '{0}' property value value not set (property node not found).", sPropertyName));          
                return false;
            }

            return SetPropertyValueString(xProperty, sValue);
        }

        /// <summary>
        /// Set property value string.
        /// </summary>
        /// <param name="xProperty">Property node</param>
        /// <param name="sValue">String value</param>
        public static bool SetPropertyValueString(XmlNode xProperty, string sValue)
        {
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: property value value not set (property node is null).");
                return false;
            }

            XmlNode xValue = xProperty.SelectSingleNode("Value");
            if (xValue == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: property value value not set (value node not found).");
                return false;
            }

            // Overwrite the property value only if it's necessary
            if (xValue.InnerText != sValue) 
            {
                xValue.InnerText = sValue;
                return true; 
            }

            // No change made
            return false;
        }

        /// <summary>
        /// Set the default value of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="bNoChangeIfReadonly">True to leave a readonly property unchanged</param>
        public static bool SetDefaultPropertyValue(string sPropertyName, bool bNoChangeIfReadonly)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);

            return SetDefaultPropertyValue(xProperty, bNoChangeIfReadonly);
        }

        /// <summary>
        /// Set the default value of a property.
        /// </summary>
        /// <param name="xProperty">Property node</param>
        /// <param name="bNoChangeIfReadonly">True to leave a readonly property unchanged</param>
        public static bool SetDefaultPropertyValue(XmlNode xProperty, bool bNoChangeIfReadonly)
        {
            if (xProperty == null)
            {
                return false;
            }

            // When readonly properties are to be left alone, a readonly property returns false
            // before its value is touched.
            if ((bNoChangeIfReadonly == true) && (GetReadOnlyProperty(xProperty)))
            {
                return false;
            }

            XmlNode xDefault = xProperty.SelectSingleNode("Default");
            // A property with no Default node gets an empty value.
            return SetPropertyValueString(xProperty, xDefault == null ? "" : xDefault.InnerText);
        }

        /// <summary>
        /// Set the default values of all properties in a category.
        /// </summary>
        /// <param name="sCategoryName">Category name</param>
        /// <param name="bNoChangeIfReadonly">True to leave readonly properties unchanged</param>
        public static bool SetDefaultPropertyValueToCategory(string sCategoryName, bool bNoChangeIfReadonly)
        {
            // Construct an Xpath expression to select all the properties of the category
            string sExpression = string.Format("Category[@name='{0}']/Item", sCategoryName);

            XmlNodeList cPropertyList = xPropertiesRoot.SelectNodes(sExpression);
            if (cPropertyList == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: default value can not be set for the '{0}' category (node list is empty).", sCategoryName));
                return false;
            }

            foreach (XmlNode cProperty in cPropertyList)
            {
                // Results for single properties are ignored. This returns true as soon as the node
                // list exists, even when the category has no items.
                SetDefaultPropertyValue(cProperty, bNoChangeIfReadonly);
            }

            return true;
        }

        /// <summary>
        /// Set the description of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="sDesc">description value</param>
        public static void SetPropertyDescription(string sPropertyName, string sDesc)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: property description of '{0}' not set (property node not found).", sPropertyName));
                return;
            }

            XmlNode xDescription = xProperty.SelectSingleNode("Desc");
            if (xDescription == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: property description of '{0}' not set (description node not found).", sPropertyName));
                return;
            }

            // Check if the specified description is already in use, to prevent duplicates
            string sExpression = string.Format("Category/Item[child::Desc={0}]",
                                                ToXPathLiteral(sDesc));

            XmlNodeList cListSameDescNode = xPropertiesRoot.SelectNodes(sExpression);
            // The new description is rejected when any other property already uses it.
            if (cListSameDescNode != null && cListSameDescNode.Count > 0)
            {
                if (cListSameDescNode.Count > 1 || cListSameDescNode[0].SelectSingleNode("Desc") != xDescription)
                {
                    Trace.WriteLineIf(PropToolSwitch.TraceWarning,
                                      string.Format("Warning: property description of '{0}' not set (multi-defined description '{1}').",
                                                    sPropertyName, sDesc));

                    return;
                }
                else
                {
                    // There is only one property with this label and it is "this" property. There is nothing to do
                    return;
                }
            }

            // Overwrite the description
            xDescription.InnerText = sDesc;
        }

        /// <summary>
        /// Build an XPath string literal for the given text.
        /// </summary>
        /// <param name="sValue">Text value</param>
        /// <returns>XPath literal expression</returns>
        private static string ToXPathLiteral(string sValue)
        {
            string s = sValue ?? string.Empty;
            if (!s.Contains("'"))
            {
                return "'" + s + "'";
            }
            if (!s.Contains("\""))
            {
                return "\"" + s + "\"";
            }
            return "concat('" + s.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Set the default value of a property.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="sDefaultValue">default value string</param>
        public static void SetPropertyDefaultValue(string sPropertyName, string sDefaultValue)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: default value can not be modified for the '{0}' property (property not found).", sPropertyName));
                return;
            }

            XmlNode xDefault = xProperty.SelectSingleNode("Default");
            if (xDefault == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: default value can not be modified for the '{0}' property (default node not found).", sPropertyName));
                return;
            }

            xDefault.InnerText = sDefaultValue;
        }

        /// <summary>
        /// Set min range.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="iMinRange">Range value</param>
        public static void SetMinRange(string sPropertyName, int iMinRange)
        {
            SetPropertyRange(sPropertyName, true, iMinRange.ToString());
        }

        /// <summary>
        /// Set max range.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="iMaxRange">Range value</param>
        public static void SetMaxRange(string sPropertyName, int iMaxRange)
        {
            SetPropertyRange(sPropertyName, false, iMaxRange.ToString());
        }

        /// <summary>
        /// Set min range.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="iMinRange">Range value</param>
        public static void SetMinRange(string sPropertyName, uint iMinRange)
        {
            SetPropertyRange(sPropertyName, true, iMinRange.ToString());
        }

        /// <summary>
        /// Set max range.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="iMaxRange">Range value</param>
        public static void SetMaxRange(string sPropertyName, uint iMaxRange)
        {
            SetPropertyRange(sPropertyName, false, iMaxRange.ToString());
        }

        /// <summary>
        /// Set property range.
        /// </summary>
        /// <param name="sPropertyName">Property name</param>
        /// <param name="bSetMinRange">True to set min range</param>
        /// <param name="sRangeValue">Range value</param>
        private static void SetPropertyRange(string sPropertyName, bool bSetMinRange, string sRangeValue)
        {
            XmlNode xProperty = GetPropertyNode(sPropertyName);
            if (xProperty == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: range can not be modified for the '{0}' property (property not found).", sPropertyName));
                return;
            }

            XmlNode xRange = xProperty.SelectSingleNode("Range");
            if (xRange == null)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: range can not be modified for the '{0}' property (range node not found).", sPropertyName));
                return;
            }

            string sRangeType = "max";

            if (bSetMinRange)
            {
                sRangeType = "min";
            }

            try
            {
                // Only an existing min or max attribute can be updated. When the attribute is
                // missing, the indexer returns null, the exception is caught, and the attribute is
                // not created.
                xRange.Attributes[sRangeType].Value = sRangeValue;
            }
            catch
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, string.Format("Warning: range can not be modified for the '{0}' property (min or max range attribute not found).", sPropertyName));
            }
        }

        /// <summary>
        /// Update the EPROM size from the code text memory size.
        /// </summary>
        /// <returns>True if the EPROM size was updated,otherwise false</returns>
        public static bool UpdateEPROMSize()
        {
            int iCodeTextMemory = PropTool.GetPropertyValueInt("codetextmemory");

            // The code text memory size is given in K and only the listed sizes are recognised.
            // For example, 0x1C0 (448) and 0x200 (512) both give an EPROM size of "512".
            switch(iCodeTextMemory)
            {
                case 0x00000011: // 17K
                case 0x00000020: // 32K
                    // This returns true only when the stored value actually changed. An EPROM size
                    // that is already correct also returns false.
                    return PropTool.SetPropertyValueString("epromsize", "0");

                case 0x00000040: // 64K                    
                    return PropTool.SetPropertyValueString("epromsize", "64");

                case 0x00000070: // 112K
                case 0x00000080: // 128K                    
                    return PropTool.SetPropertyValueString("epromsize", "128");

                case 0x000001C0: // 448K
                case 0x00000200: // 512K
                    return PropTool.SetPropertyValueString("epromsize", "512");

                // An unrecognised size, including 0 from a failed parse, still resets epromsize to
                // "0" but returns false, so the caller sees no update.
                default:
                    Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: Code text memory size not found.");                    
                    PropTool.SetPropertyValueString("epromsize", "0");
                    return false;
            }
        }

        /// <summary>
        /// Baudrate timing value of DP.
        /// </summary>
        private static readonly int[][] iTIMING_DP = new int[][]{
             new int[]{ 100,	60,	 11,   1, 0,   10, 1, 35},	// 9.6	kBaud
	         new int[]{ 100,	60,	 11,   1, 0,   10, 1, 20},	// 19.2  kBaud
	         new int[]{ 100,	60,	 11,   1, 0,   10, 1, 15},  // 93.75 kBaud
	         new int[]{ 100,	60,	 11,   1, 0,   10, 1, 10},	// 187.5 kBaud
	         new int[]{ 200,   100, 11,   1, 0,   10, 1,  5},	// 500 kBaud
	         new int[]{ 300,   150, 11,   1, 0,   10, 1,  2},	// 1.5 MBaud
	         new int[]{ 400,   250, 11,   4, 3,   10, 2,  1},	// 3 MBaud
	         new int[]{ 600,   450, 11,   8, 6,   10, 3,  1},	// 6 MBaud
	         new int[]{1000,   800, 11,  16, 9,   10, 4,  1} };	// 12 MBaud

        /// <summary>
        /// Baudrate timing value of S-Net.
        /// </summary>
        private static readonly int[][] iTIMING_SNET = new int[][]{
            new int[]{ 100,    55,  11, 10, 0, 2, 1, 200},	// 9.6	kBaud
            new int[]{ 120,    65,  15, 15, 0, 4, 1, 143},	// 19.2 kBaud
            new int[]{ 240,   200,  45, 45, 0,20, 1, 123},	// 93.75 kBaud
            new int[]{ 400,   360,  80, 80, 0,20, 1,  75},	// 187.5 kBaud
            new int[]{1000,   360,  80, 80, 0,30, 1,  46},	// 500 kBaud
            new int[]{3000,   980, 150,240, 0,50, 1,  37},	// 1.5 MBaud
            new int[]{5000,  1600, 200,240, 3,100,2,  30},	// 3 MBaud
            new int[]{8000,  3000, 300,240, 6,100,3,  20},	// 6 MBaud
            new int[]{12000, 5000, 500,240, 9,100,4,  15} };// 12 MBaud

        /// <summary>
        /// Baudrate table.
        /// </summary>
        private static readonly int[] iBAUDRATES = new int[]{9600,19200,93750,187500,500000,1500000,3000000,6000000,12000000};

        /// <summary>
        /// Update Profi parameters for the given baudrate.
        /// </summary>
        public static bool UpdateProfiParameters()
        {
            int iSelectedBaudrate = PropTool.GetPropertyValueInt("baudrateprofisbus");

            // Search the baudrate in the table array
            int iBaudIndex;
            bool bBaudrateFound = false;
            // The loop index is kept after the search and used as the row into the timing tables.
            // Those tables must keep the same row order as iBAUDRATES, one row per baud rate.
            for (iBaudIndex = 0; iBaudIndex < iBAUDRATES.Length; iBaudIndex++)
            {
                if (iSelectedBaudrate == iBAUDRATES[iBaudIndex])
                {
                    bBaudrateFound = true;
                    break;
                }
            }
            // The value must match one of the table entries exactly. For example, 9600 maps to row
            // 0 and 12000000 maps to row 8. Any other value, including 0 from a failed parse,
            // leaves every timing property unchanged.
            if(!bBaudrateFound)
            {
                Trace.WriteLineIf(PropToolSwitch.TraceWarning, "Warning: Baudrate index not found.");
                return false;
            }

            string sBusProfile = PropTool.GetPropertyValueString("busprofile");

            // Select the timing array to use
            int[][] iTimingArray = null;            
            // The profile names are compared case-sensitively. Any other profile returns false
            // without writing anything.
            if (sBusProfile == "DP")
            {
                iTimingArray = iTIMING_DP;
            }
            else if (sBusProfile == "s-net")
            {
                iTimingArray = iTIMING_SNET;
            }    
            
            if(iTimingArray != null)
            {                
                // Update the fields
                PropTool.SetPropertyValueString("slottime", iTimingArray[iBaudIndex][0].ToString());
                // Only columns 0 to 6 are written. The eighth column of each row is not used here.
                PropTool.SetPropertyValueString("maxtsdr", iTimingArray[iBaudIndex][1].ToString());
                PropTool.SetPropertyValueString("mintsdr", iTimingArray[iBaudIndex][2].ToString());
                PropTool.SetPropertyValueString("setuptime", iTimingArray[iBaudIndex][3].ToString());
                PropTool.SetPropertyValueString("quiettime", iTimingArray[iBaudIndex][4].ToString());
                PropTool.SetPropertyValueString("gap", iTimingArray[iBaudIndex][5].ToString());
                // The return values of the individual writes are ignored, so true means a table
                // was applied even if some properties are missing or already held these values.
                PropTool.SetPropertyValueString("retries", iTimingArray[iBaudIndex][6].ToString());
                
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Determine if the user's memory image fits into the defined threshold value in the context of MMS.
        /// </summary>
        /// <param name="iThresholdValue">Threshold value</param>
        /// <param name="bWarning">output parameter. Mediamapper uses bytes enabled but not mapped. A warning has to be issued</param>
        /// <returns>If TRUE the memory image is OK, otherwise FALSE</returns>
        public static bool MemoryImageRangeFittsWithMediaMappingState(int iThresholdValue, out bool bWarning)
        {
            const string sPERIPHERAL_TO_MEDIA = "peripheraltomedia";
            int iAddress, iRange;
            int iSecondAddress = 0;
            int iSecondRange = 0;
            bWarning = false;

            // At most four mappings are checked, named with the suffixes 0 to 3. The loop stops at
            // the first missing category, so any numbered mapping after a gap is skipped.
            for (int i = 0; i < 4; i++)
            {
                // Reach max defined mediamapping number, exit
                if (!PropTool.IsPropertyCategoryDefined("mediamapping" + i.ToString()))
                    break;

                // Any direction value other than "peripheraltomedia" is handled as the output
                // direction. The chosen direction supplies the first range, and the opposite
                // direction, when defined, supplies the second range.
                bool bPeripheralToMedia = PropTool.GetPropertyValueString("directionmediamapping" + i.ToString()) == sPERIPHERAL_TO_MEDIA;
                if (bPeripheralToMedia)
                {
                    iAddress = PropTool.GetPropertyValueInt("addressinputperipheral" + i.ToString());
                    iRange = PropTool.GetPropertyValueInt("rangeinputperipheral" + i.ToString());
                    
                    if (PropTool.IsPropertyDefined("addressoutputperipheral" + i.ToString()))
                    {
                        iSecondAddress = PropTool.GetPropertyValueInt("addressoutputperipheral" + i.ToString());
                        iSecondRange = PropTool.GetPropertyValueInt("rangeoutputperipheral" + i.ToString());
                    }
                }
                else 
                {
                    iAddress = PropTool.GetPropertyValueInt("addressoutputperipheral" + i.ToString());
                    iRange = PropTool.GetPropertyValueInt("rangeoutputperipheral" + i.ToString());
                    
                    if (PropTool.IsPropertyDefined("addressinputperipheral" + i.ToString()))
                    {
                        iSecondAddress = PropTool.GetPropertyValueInt("addressinputperipheral" + i.ToString());
                        iSecondRange = PropTool.GetPropertyValueInt("rangeinputperipheral" + i.ToString());
                    }
                }

                // Verify each associate Mediamapping
                bool bMediamappingEnabled = PropTool.GetPropertyValueString("enabledmediamapping" + i.ToString()) == "1";

                // An enabled mapping fails when its end address passes the threshold. For example,
                // address 100 with range 50 ends at 150, which fails against a threshold of 140
                // but passes against 150. The check uses address + range, not the last byte.
                if (bMediamappingEnabled == true && (iAddress + iRange > iThresholdValue))
                {
                    // Bytes are mapped, so apply standard rules checking if the address range is overlapped
                    return false; 
                }

                // iSecondAddress and iSecondRange are declared outside the loop and are only
                // assigned when the opposite peripheral property exists. A later mapping without
                // that property therefore reuses the values from an earlier mapping.
                if (iSecondRange != 0 && iSecondAddress <= iThresholdValue)
                {
                    // The second address range overlaps the threshold
                    return false;
                }

                // A disabled mapping that starts at or below the threshold does not fail the
                // check. It only raises bWarning, and the loop goes on to the remaining mappings.
                if (!bMediamappingEnabled && iAddress <= iThresholdValue)
                {
                    // Some bytes are not mapped but an incorrect mediamapping, so issue a warnings
                    bWarning = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Determine if a given address range for an IO light control setting overlap an address range defined by the IO mediamapping settings. 
        /// Usually, those ranges switch with the blinking and CS state to determine the access status.
        /// </summary>
        /// <param name="iFirstAddress">Start byte address of the mediamapping control</param>
        /// <param name="iFirstRange">Range of addresss of the mediamapping control</param>
        /// <param name="iSecondAddress">Start byte address of the LED IO control setting</param>
        /// <param name="iSecondRange">Range of addresss of the LED IO control setting</param>
        /// <returns>If TRUE, they are overlap</returns>
        public static bool MemoryImageRangeOverlap(int iFirstAddress, int iFirstRange, int iSecondAddress, int iSecondRange)
        {
            // Create rectangle 
            Rectangle recFirstBounds = new Rectangle(iFirstAddress, 0, iFirstRange, 1);
            // Each range becomes a one-pixel-high rectangle, so IntersectsWith acts as a strict
            // one-dimensional overlap test on [address, address + range). Ranges that only touch
            // do not overlap. For example, 0..10 and 10..20 return false, and 0..10 and 9..20
            // return true. A range of zero or less never intersects anything.
            Rectangle recSecondBounds = new Rectangle(iSecondAddress, 0, iSecondRange, 1);

            // Check if they intersect
            return recFirstBounds.IntersectsWith(recSecondBounds);
        }
        #endregion
    }
}
