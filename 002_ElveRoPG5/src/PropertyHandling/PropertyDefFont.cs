/*
 * Builds a font property definition from an XML property element: after the common parsing step
 * accepts the element, it reads the text of the "Default" and "Value" child nodes as plain
 * strings. A missing child makes SelectSingleNode return null, so reading InnerText throws; the
 * catch only writes an info trace and parsing goes on.
 */
using System;
using System.Xml;

namespace ElveRo.PG5.PropertyHandling
{
    public class PropertyDefFont : PropertyDef
    {
        private string sValue;
        private string sDefaultValue;

        public string Value
        {
            get { return sValue; }
        }

        public string DefaultValue
        {
            get { return sDefaultValue; }
        }

        public static PropertyDefFont Parse(XmlElement xProperty, PropertyCategoryDef category)
        {
            PropertyDefFont propertyDef = new PropertyDefFont();

            propertyDef.CategoryDefinition = category;

            // The caller gets null instead of a partly filled definition.
            if (!propertyDef.ParseCommon(xProperty))
                return null;

            // get the default value...
            try
            {
                propertyDef.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, String.Format("Info: default value not found for property '{0}'.", propertyDef.Name));
            }

            // get the value...
            try
            {
                propertyDef.sValue = xProperty.SelectSingleNode("Value").InnerText;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, String.Format("Info: value not found for property '{0}' (set default).", propertyDef.Name));
                // This relies on the default being read first; without a "Default" node, the value
                // stays null.
                propertyDef.sValue = propertyDef.sDefaultValue;
            }

            return propertyDef;
        }
    }
}
