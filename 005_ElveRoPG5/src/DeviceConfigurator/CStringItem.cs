using System;
using System.Collections.Generic;
using System.Xml;
namespace ElveRo.PG5.DeviceConfigurator
{
    public sealed class CStringItem
    {
        public string key;
        public string value;
        public CStringItem(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
        // Return list of string items for a <stringlist> node
        public static IEnumerable<CStringItem> List(XmlNode root)
        {
            // Yields lazily, so the XPath runs only when enumerated; a StringItem without a
            // "value" attribute throws there.
            foreach (XmlNode node in root.SelectNodes("StringItem"))
            {				// for each StringItem
                string skey = node.Attributes["value"].Value;
                string svalue = node.InnerText.Trim();
                yield return new CStringItem(skey, svalue);
            }
        }
        // Return item value for given item key
        public static string Find(string key, XmlNode root)
        {
            string svalue;
            foreach (CStringItem item in List(root))
            {	// for each item in string-list
                if (item.key.Equals(key))
                {
                    svalue = item.value;
                    return svalue;
                }
            }
            // Unknown keys fall back to the key itself, so a caller always gets a displayable
            // string, never null.
            return key;			// not found - return key as value
        }
    }
}
