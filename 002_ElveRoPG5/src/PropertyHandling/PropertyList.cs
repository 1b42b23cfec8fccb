using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace ElveRo.PG5.PropertyHandling
{
	/// <summary>
	/// The categories and property definitions of a property list (PropertyList node: Category
	/// nodes holding Item nodes whose "type" attribute names the definition).
	/// </summary>
	public class PropertyList
	{
		/// <summary>
		/// Trace switch for property list parsing.
		/// </summary>
		public static TraceSwitch PropListSwitch = new TraceSwitch("PropListSwitch", "Property list trace switch");

		private List<PropertyCategoryDef> categories = new List<PropertyCategoryDef>();
		private List<PropertyDef> properties = new List<PropertyDef>();

		public List<PropertyCategoryDef> Categories
		{
			get { return categories; }
		}

		public List<PropertyDef> Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Parse a property list node; items of an unknown type or without a name are left out.
		/// Returns null for a null node.
		/// </summary>
		public static PropertyList Parse(XmlNode xPropertyList)
		{
			if (xPropertyList == null)
				return null;

			PropertyList list = new PropertyList();
			foreach (XmlElement xCategory in xPropertyList.SelectNodes("Category"))
			{
				PropertyCategoryDef category = PropertyCategoryDef.Parse(xCategory);
				list.categories.Add(category);
				foreach (XmlElement xItem in xCategory.SelectNodes("Item"))
				{
					PropertyDef property = ParseProperty(xItem, category);
					if (property != null)
						list.properties.Add(property);
					else
						Trace.WriteLineIf(PropListSwitch.TraceInfo, string.Format("Info: item '{0}' of type '{1}' not read.", xItem.GetAttribute("name"), xItem.GetAttribute("type")));
				}
			}
			return list;
		}

		private static PropertyDef ParseProperty(XmlElement xItem, PropertyCategoryDef category)
		{
			switch (xItem.GetAttribute("type"))
			{
				case "int": return PropertyDefInt.Parse(xItem, category);
				case "uint": return PropertyDefUint.Parse(xItem, category);
				case "float": return PropertyDefFloat.Parse(xItem, category);
				case "string": return PropertyDefText.Parse(xItem, category);
				case "stringlist": return PropertyDefStringList.Parse(xItem, category);
				case "file": return PropertyDefFile.Parse(xItem, category);
				case "folder": return PropertyDefFolder.Parse(xItem, category);
				case "callback": return PropertyDefCallback.Parse(xItem, category);
				case "uintpair": return PropertyDefUintPair.Parse(xItem, category);
				case "ipaddress": return PropertyDefIPAddress.Parse(xItem, category);
				case "saiapassword": return PropertyDefPassword.Parse(xItem, category);
				case "color": return PropertyDefColor.Parse(xItem, category);
				case "font": return PropertyDefFont.Parse(xItem, category);
				default: return null;
			}
		}
	}
}
