using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml;

using ElveRo.PG5.CustomDataType;
using ElveRo.PG5.Serialization;
using ElveRo.PG5.Messages;

namespace ElveRo.PG5.PropertyHandling
{
	/// <summary>
	/// Represents a property category definition.
	/// </summary>
	public class PropertyCategoryDef
	{
		/// <summary>
		/// Category name.
		/// </summary>
		private string sCategoryName;

		/// <summary>
		/// Category properties read-only or not.
		/// </summary>
		private bool bReadOnly;

		/// <summary>
		/// Property visible or not.
		/// </summary>
		private bool bVisible;

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		/// <param name="sCategoryName">The category name</param>
		public PropertyCategoryDef(string sCategoryName)
		{
			this.sCategoryName = sCategoryName;
		}

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		/// <param name="sCategoryName">The category name</param>
		/// <param name="bReadOnly">The category ready only flag</param>
		/// <param name="bVisible">The category visible flag</param>
		public PropertyCategoryDef(string sCategoryName, bool bReadOnly, bool bVisible)
		{
			this.sCategoryName = sCategoryName;
			this.bReadOnly = bReadOnly;
			this.bVisible = bVisible;
		}

		/// <summary>
		/// Name of the category.
		/// </summary>
		public string CategoryName
		{
			get { return sCategoryName; }
		}

		/// <summary>
		/// Property read-only or not.
		/// </summary>
		public bool ReadOnly
		{
			get { return bReadOnly; }
		}

		/// <summary>
		/// Property visible or not.
		/// </summary>
		public bool Visible
		{
			get { return bVisible; }
		}


		/// <summary>
		/// Parse the read-only flag.
		/// </summary>
		/// <param name="sReadOnly">The "ro" attribute</param>
		private void SetReadOnly(string sReadOnly)
		{

			bReadOnly = false;

			// Only the exact strings "True", "true" and "1" make the category read-only. Any other
			// text, such as "TRUE" or "yes", leaves it writable because the flag is reset to false
			// first.
			if (sReadOnly.Equals("True") || sReadOnly.Equals("true") || sReadOnly.Equals("1"))
				bReadOnly = true;

		}

		/// <summary>
		/// Parse the visible flag.
		/// </summary>
		/// <param name="sVisible">The "visible" attribute</param>
		private void SetVisible(string sVisible)
		{

			bVisible = true;

			// Only the exact strings "False", "false" and "0" hide the category. Any other text
			// keeps it visible, so visibility defaults to on and read-only defaults to off.
			if (sVisible.Equals("False") || sVisible.Equals("false") || sVisible.Equals("0"))
				bVisible = false;

		}

		/// <summary>
		/// Parse a property category XML node.
		/// </summary>
		/// <param name="xCategory">The property's XML node</param>
		public static PropertyCategoryDef Parse(XmlElement xCategory)
		{

			// Get the category name
			string sCategoryName = string.Empty;
			// A missing "name" attribute makes the indexer return null, and reading Value then
			// throws. The catch keeps the name as an empty string, so a category is still built
			// and returned even without a name.
			try { sCategoryName = xCategory.Attributes["name"].Value; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, "Info: Category name not defined"); }

			// Instanciate a new object
			PropertyCategoryDef cat = new PropertyCategoryDef(sCategoryName);

			// Get the settings
			try { cat.SetReadOnly(xCategory.Attributes["ro"].Value); }
			catch { cat.bReadOnly = false; }

			// Flags are parsed one at a time in separate try blocks, so a missing "ro" attribute
			// does not stop "visible" from being read. A missing attribute gives the defaults:
			// writable and visible.
			try { cat.SetVisible(xCategory.Attributes["visible"].Value); }
			catch { cat.bVisible = true; }

			// Return the object
			return cat;

		}

	}



	/// <summary>
	/// Represents a property definition. A property needs to be defined under a Property Category
	/// node from the device's XML definition file.
	/// </summary>
	public abstract class PropertyDef
	{
		/// <summary>
		/// This stays null until CategoryDefinition is set. Reading Category before then throws a
		/// NullReferenceException, which is why every Parse method assigns the category before
		/// doing anything else.
		/// </summary>
		private PropertyCategoryDef category;

		/// <summary>
		/// Name of the device or slot properties.
		/// </summary>
		private string sName;

		/// <summary>
		/// Property read-only or not.
		/// </summary>
		private bool bReadOnly;

		/// <summary>
		/// Property visible or not.
		/// </summary>
		private bool bVisible;

		/// <summary>
		/// Name of the category the property belongs to.
		/// </summary>
		public string Category
		{
			// Returns only the name. The category's own read-only and visible flags are not merged
			// into this property's flags.
			get { return category.CategoryName; }
		}

		/// <summary>
		/// Set the category definition.
		/// </summary>
		public PropertyCategoryDef CategoryDefinition
		{
			set { this.category = value; }
		}

		/// <summary>
		/// Protected, so an instance only comes from a derived type's static Parse, which fills the
		/// fields through ParseCommon.
		/// </summary>
		protected PropertyDef()
		{
		}

		/// <summary>
		/// Name of the property.
		/// </summary>
		public string Name
		{
			get { return sName; }
		}

		/// <summary>
		/// Property read-only or not.
		/// </summary>
		public bool ReadOnly
		{
			get { return bReadOnly; }
		}

		/// <summary>
		/// Property visible or not.
		/// </summary>
		public bool Visible
		{
			get { return bVisible; }
		}

		/// <summary>
		/// Parse the read-only flag.
		/// </summary>
		/// <param name="sReadOnly">The "ro" attribute</param>
		protected void SetReadOnly(string sReadOnly)
		{

			bReadOnly = false;

			if (sReadOnly.Equals("True") || sReadOnly.Equals("true") || sReadOnly.Equals("1"))
				bReadOnly = true;

		}

		/// <summary>
		/// Parse the visible flag.
		/// </summary>
		/// <param name="sVisible">The "visible" attribute</param>
		protected void SetVisible(string sVisible)
		{

			bVisible = true;

			if (sVisible.Equals("False") || sVisible.Equals("false") || sVisible.Equals("0"))
				bVisible = false;

		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		public bool ParseCommon(XmlElement xProperty)
		{

			// Get the property's name (mandatory)
			try { sName = xProperty.Attributes["name"].Value; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, "Info: Property name not defined"); }

			// A missing or empty name rejects the whole property. Every derived Parse then returns
			// null, so callers must expect null for a nameless node.
			if (string.IsNullOrEmpty(sName))
				return false;

			// Get the settings
			try { SetReadOnly(xProperty.Attributes["ro"].Value); }
			catch { bReadOnly = false; }

			// The same string rules as the category apply here. Only "True", "true" or "1" mean
			// read-only, and only "False", "false" or "0" mean hidden.
			try { SetVisible(xProperty.Attributes["visible"].Value); }
			catch { bVisible = true; }

			// True only means a non-empty name was found. Missing flag attributes never cause a
			// false result.
			return true;

		}

	}



	/// <summary>
	/// Defined an integer property.
	/// </summary>
	public class PropertyDefInt : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private int iValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private int iDefaultValue;

		/// <summary>
		/// Min value.
		/// </summary>
		private int iMinValue;

		/// <summary>
		/// Max value.
		/// </summary>
		private int iMaxValue;


		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefInt()
		{
			// The full int range is the default bound, so a property without a Range node accepts
			// any int. A Range node that has only "min" or only "max" changes just that one side.
			this.iMinValue = int.MinValue;
			this.iMaxValue = int.MaxValue;
		}

		/// <summary>
		/// Value of the integer property.
		/// </summary>
		public int Value
		{
			get { return iValue; }
		}

		/// <summary>
		/// Default value of the integer property.
		/// </summary>
		public int DefaultValue
		{
			get { return iDefaultValue; }
		}

		/// <summary>
		/// Minimum value of the integer property.
		/// </summary>
		public int Min
		{
			get { return iMinValue; }
		}

		/// <summary>
		/// Maximum value of the integer property.
		/// </summary>
		public int Max
		{
			get { return iMaxValue; }
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefInt Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefInt prop = new PropertyDefInt();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.iDefaultValue = int.Parse(xProperty.SelectSingleNode("Default").InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.iValue = int.Parse(xProperty.SelectSingleNode("Value").InnerText); }
			catch
			{
				// Default is read before Value on purpose, so that a missing or unparsable Value
				// can fall back to it. For example, with <Default>5</Default> and no Value node,
				// the value becomes 5. With neither node present, both stay 0. Text that does not
				// parse, such as "abc" or a number beyond int range, is treated the same as a
				// missing node.
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property value not found for property '{0}' (set to default).", prop.Name));
				prop.iValue = prop.iDefaultValue;
			}

			// Get range
			try { prop.iMinValue = int.Parse(xProperty.SelectSingleNode("Range").Attributes["min"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property min range not found for property '{0}' (set to default).", prop.Name)); }

			// Min and max are read independently and are not compared with each other. The current
			// value is not checked against them here either.
			try { prop.iMaxValue = int.Parse(xProperty.SelectSingleNode("Range").Attributes["max"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property max range not found for property '{0}' (set to default).", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// Represents an uint property.
	/// </summary>
	public class PropertyDefUint : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private uint iValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private uint iDefaultValue;

		/// <summary>
		/// Min value.
		/// </summary>
		private uint iMinValue;

		/// <summary>
		/// Max value.
		/// </summary>
		private uint iMaxValue;


		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefUint()
		{
			// With no Range node the bounds run from 0 to uint.MaxValue. Negative text such as
			// "-1" fails uint.Parse and falls back like a missing node.
			this.iMinValue = uint.MinValue;
			this.iMaxValue = uint.MaxValue;
		}

		/// <summary>
		/// Value of the integer property.
		/// </summary>
		public uint Value
		{
			get { return iValue; }
		}

		/// <summary>
		/// Default value of the integer property.
		/// </summary>
		public uint DefaultValue
		{
			get { return iDefaultValue; }
		}

		/// <summary>
		/// Minimum value of the integer property.
		/// </summary>
		public uint Min
		{
			get { return iMinValue; }
		}

		/// <summary>
		/// Maximum value of the integer property.
		/// </summary>
		public uint Max
		{
			get { return iMaxValue; }
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefUint Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefUint prop = new PropertyDefUint();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.iDefaultValue = uint.Parse(xProperty.SelectSingleNode("Default").InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.iValue = uint.Parse(xProperty.SelectSingleNode("Value").InnerText); }
			catch
			{
				// A missing or unparsable Value falls back to the default read just above. If the
				// default was also missing, both stay 0.
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property value not found for property '{0}' (set to default).", prop.Name));
				prop.iValue = prop.iDefaultValue;
			}

			// Get range
			try { prop.iMinValue = uint.Parse(xProperty.SelectSingleNode("Range").Attributes["min"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property min range not found for property '{0}' (set to default).", prop.Name)); }

			// The range is kept only as metadata. The value is not clamped to it while parsing.
			try { prop.iMaxValue = uint.Parse(xProperty.SelectSingleNode("Range").Attributes["max"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property max range not found for property '{0}' (set to default).", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// Represents a float property.
	/// </summary>
	public class PropertyDefFloat : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private float fValue;
		
		/// <summary>
		/// Default value.
		/// </summary>
		private float fDefaultValue;
		
		/// <summary>
		/// Min value.
		/// </summary>
		private float fMinValue;
		
		/// <summary>
		/// Max value.
		/// </summary>
		private float fMaxValue;


		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefFloat()
		{
			// float.MinValue is the most negative finite float, not the smallest positive one, so
			// the default range covers all finite values.
			this.fMinValue = float.MinValue;
			this.fMaxValue = float.MaxValue;
		}

		/// <summary>
		/// Value of the integer property.
		/// </summary>
		public float Value
		{
			get { return fValue; }
		}

		/// <summary>
		/// Default value of the integer property.
		/// </summary>
		public float DefaultValue
		{
			get { return fDefaultValue; }
		}

		/// <summary>
		/// Minimum value of the integer property.
		/// </summary>
		public float Min
		{
			get { return fMinValue; }
		}

		/// <summary>
		/// Maximum value of the integer property.
		/// </summary>
		public float Max
		{
			get { return fMaxValue; }
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefFloat Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefFloat prop = new PropertyDefFloat();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.fDefaultValue = float.Parse(xProperty.SelectSingleNode("Default").InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.fValue = float.Parse(xProperty.SelectSingleNode("Value").InnerText); }
			catch
			{
				// float.Parse uses the current thread culture, so the decimal separator accepted
				// in Default, Value and Range depends on that culture. Text that fails to parse
				// falls back to the default, or to 0 if there is no default.
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property value not found for property '{0}' (set to default).", prop.Name));
				prop.fValue = prop.fDefaultValue;
			}

			// Get range
			try { prop.fMinValue = float.Parse(xProperty.SelectSingleNode("Range").Attributes["min"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property min range not found for property '{0}' (set to default).", prop.Name)); }

			// Each bound falls back on its own to the full finite float range when absent.
			try { prop.fMaxValue = float.Parse(xProperty.SelectSingleNode("Range").Attributes["max"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property max range not found for property '{0}' (set to default).", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// Text property.
	/// </summary>
	public class PropertyDefText : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// Min length.
		/// </summary>
		private int iMinLength;

		/// <summary>
		/// Max length.
		/// </summary>
		private int iMaxLength;


		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefText()
		{
			// Without a Length node, text is limited to 0 through 80 characters. A Length node
			// with only one attribute overrides only that limit.
			this.iMinLength = 0;
			this.iMaxLength = 80;
		}

		/// <summary>
		/// Value of the text property.
		/// </summary>
		public string Value
		{
			get { return sValue; }
		}

		/// <summary>
		/// Default value of the text property.
		/// </summary>
		public string DefaultValue
		{
			get { return sDefaultValue; }
		}

		/// <summary>
		/// Tell the min length of the text.
		/// </summary>
		public int MinTextLength
		{
			get { return iMinLength; }
		}

		/// <summary>
		/// Tell the max length of the text
		/// </summary>
		public int MaxTextLength
		{
			get { return iMaxLength; }
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefText Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefText prop = new PropertyDefText();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property value not found for property '{0}' (set default).", prop.Name));
				// An empty <Value/> element gives an empty string and is not treated as missing.
				// Only an absent node falls back to the default, which itself may be null if there
				// is no Default node.
				prop.sValue = prop.sDefaultValue;
			}

			// Get the text settings
			try { prop.iMinLength = int.Parse(xProperty.SelectSingleNode("Length").Attributes["min"].Value); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Min text length not found for property '{0}' (set default).", prop.Name)); }
			
			// The limits are read through Attributes[...].Value, and a missing attribute throws
			// inside the try, which leaves the constructor's limit in place.
			try	{ prop.iMaxLength = int.Parse(xProperty.SelectSingleNode("Length").Attributes["max"].Value); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Max text length not found for property '{0}' (set default).", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// A property's string list item. Implements a visibility definition (for fieldbus manager).
	/// </summary>
	public class StringListItem
	{
		/// <summary>
		/// String item.
		/// </summary>
		private string sItem;

		/// <summary>
		/// String item visible or not.
		/// </summary>
		private bool bVisible;


		/// <summary>
		/// String item.
		/// </summary>
		public string Item
		{
			get { return sItem; }
		}

		/// <summary>
		/// String item visible or not.
		/// </summary>
		public bool Visible
		{
			get { return bVisible; }
		}


		/// <summary>
		/// Constructor used for analyzing a string list item's definition.
		/// </summary>
		public StringListItem(string sItem, bool bVisible)
		{
			this.sItem = sItem;
			this.bVisible = bVisible;
		}

		/// <summary>
		/// Parse a string list item's XML node.
		/// </summary>
		/// <param name="xItem">The item's XML node</param>
		public static StringListItem Parse(XmlNode xItem, string sPropertyName)
		{

			// Returns null for an empty item, so callers must skip null results.
			string sItem;

			// Get list item
			sItem = xItem.InnerText;

			// Get visibility
			bool bVisible;

			try
			{
				// Only the exact lowercase "false" hides an item. "False" or "0" keep it visible,
				// unlike the property-level visible flag, which also accepts those forms.
				bVisible = !xItem.Attributes["visible"].Value.Equals("false");
			}
			catch
			{
				bVisible = true;
			}

			// An empty or whitespace-free blank entry is dropped after visibility has already been
			// read. Visibility alone never keeps an item in the list.
			if (string.IsNullOrEmpty(sItem))
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: string list item not found for property '{0}'.", sPropertyName));
				return null;
			}

			return new StringListItem(sItem, bVisible);

		}

	}



	/// <summary>
	/// String list property.
	/// </summary>
	public class PropertyDefStringList : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// The string list.
		/// </summary>
		private List<StringListItem> stringList;

		/// <summary>
		/// Value of the string property.
		/// </summary>
		public string Value
		{
			get { return sValue; }
		}

		/// <summary>
		/// Default value of the string property.
		/// </summary>
		public string DefaultValue
		{
			get { return sDefaultValue; }
		}

		public List<StringListItem> StringListItems
		{
			get { return stringList; }
		}

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefStringList()
		{
			this.stringList = new List<StringListItem>();
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefStringList Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefStringList prop = new PropertyDefStringList();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try
			{
				prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText;
			}
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Default value not found for property '{0}'.", prop.Name));
			}

			// Get Value
			try
			{
				prop.sValue = xProperty.SelectSingleNode("Value").InnerText;
			}
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}' (set default).", prop.Name));
				// An absent Value node falls back to Default. The chosen value is not checked
				// against the string list entries.
				prop.sValue = prop.sDefaultValue;
			}

			// Get all item of the string list
			XmlNodeList xlist = xProperty.SelectNodes("StringList/StringItem");
			// Replaces the list built by the constructor. If there are no StringList/StringItem
			// nodes, the result is an empty list and never null.
			prop.stringList = new List<StringListItem>();

			StringListItem item;

			foreach (XmlNode xi in xlist)
			{
				item = StringListItem.Parse(xi, prop.Name);

				// Empty items are skipped, so list positions can differ from the order of
				// StringItem nodes in the XML. For example, items "A", "", "B" give a two-entry
				// list of A and B.
				if (item != null)
					prop.stringList.Add(item);
			}

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// File property.
	/// </summary>
	public class PropertyDefFile : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// Mask for file dialog.
		/// </summary>
		private string sMask;

		/// <summary>
		/// Title for file dialog.
		/// </summary>
		private string sTitle;

		/// <summary>
		/// Indicates if the file must exist when selected.
		/// </summary>
		private bool bFileExist;

		/// <summary>
		/// Value of the file property.
		/// </summary>
		public string Value
		{
			get { return this.sValue; }
		}

		/// <summary>
		/// Default value of the file property.
		/// </summary>
		public string DefaultValue
		{
			get { return this.sDefaultValue; }
		}

		/// <summary>
		/// Mask for file dialog box.
		/// </summary>
		public string Mask
		{
			get { return this.sMask; }
		}

		/// <summary>
		/// Title for file dialog box.
		/// </summary>
		public string DialogTitle
		{
			get { return this.sTitle; }
		}

		/// <summary>
		/// Flag indicates if the file must exist when selected.
		/// </summary>
		public bool FileExist
		{
			get { return this.bFileExist; }
		}

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefFile()
		{
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefFile Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefFile prop = new PropertyDefFile();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try	{ prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}' (set default).", prop.Name));
				// An absent Value node gives the Default text. An empty <Value/> stays an empty
				// string.
				prop.sValue = prop.sDefaultValue;
			}

			// Get settings
			try { prop.sMask = xProperty.SelectSingleNode("Settings").Attributes["mask"].Value; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: mask not found for property '{0}'.", prop.Name)); }

			// Mask and title are read separately, so one missing attribute does not clear the
			// other. A missing Settings node leaves both null.
			try { prop.sTitle = xProperty.SelectSingleNode("Settings").Attributes["title"].Value; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: title not found for property '{0}'.", prop.Name)); }

			try { prop.bFileExist = xProperty.SelectSingleNode("Settings").Attributes["fileexist"].Value.Equals("true"); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: file exist flag not found for property '{0}'.", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// Folder property.
	/// </summary>
	public class PropertyDefFolder : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// Indicates if the folder can be created when selected.
		/// </summary>
		private bool bAddNew;


		/// <summary>
		/// Value of the folder property.
		/// </summary>
		public string Value
		{
			get { return this.sValue; }
		}

		/// <summary>
		/// Default value of the folder property.
		/// </summary>
		public string DefaultValue
		{
			get { return this.sDefaultValue; }
		}

		/// <summary>
		/// Flag indicates if the folder can be created when selected.
		/// </summary>
		public bool AddNew
		{
			get { return this.bAddNew; }
		}

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefFolder()
		{
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefFolder Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefFolder prop = new PropertyDefFolder();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}' (set default).", prop.Name));
				// As with the other string types, only an absent Value node falls back to the
				// default.
				prop.sValue = prop.sDefaultValue;
			}

			// Get settings
			try { prop.bAddNew = xProperty.SelectSingleNode("Settings").Attributes["addnew"].Value.Equals("true"); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: add new flag not found for property '{0}' (set default).", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// Property definition for a callback to the device's property handler.
	/// </summary>
	public class PropertyDefCallback : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// Callback method.
		/// </summary>
		private string sMethod;

		/// <summary>
		/// Property a direct edit flag.
		/// </summary>
		private bool bDirectEdit;

		/// <summary>
		/// Flag indicates if editor must set a fixed text instead of the callback method parameter.
		/// </summary>
		private bool bFixedText;

		/// <summary>
		/// Default fixed text.
		/// </summary>
		private string sDefaultFixedText;

		/// <summary>
		/// Custom fixed text.
		/// </summary>
		private string sCustomFixedText;

		/// <summary>
		/// Value of the path property.
		/// </summary>
		public string Value
		{
			get { return this.sValue; }
		}

		/// <summary>
		/// Default value of the path property.
		/// </summary>
		public string DefaultValue
		{
			get { return this.sDefaultValue; }
		}

		/// <summary>
		/// Callback method.
		/// </summary>
		public string Method
		{
			get { return this.sMethod; }
		}

		/// <summary>
		/// Property a direct edit flag.
		/// </summary>
		public bool DirectEdit
		{
			get { return this.bDirectEdit; }
		}

		/// <summary>
		/// Flag indicates if editor must set a fixed text instead of the callback method parameter.
		/// </summary>
		public bool FixedText
		{
			get { return this.bFixedText; }
		}

		/// <summary>
		/// Default fixed text.
		/// </summary>
		public string DefaultFixedText
		{
			get { return this.sDefaultFixedText; }
		}

		/// <summary>
		/// Custom fixed text.
		/// </summary>
		public string CustomFixedText
		{
			get { return this.sCustomFixedText; }
		}

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefCallback()
		{
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefCallback Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefCallback prop = new PropertyDefCallback();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try	{ prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo,string.Format("Info: Default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}' (set default).", prop.Name));
				// A missing Value node takes the Default text, which is null when Default is also
				// absent.
				prop.sValue = prop.sDefaultValue;
			}

			// Get settings
			try { prop.sMethod = xProperty.SelectSingleNode("Settings").Attributes["method"].Value; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: callback method not found for property '{0}'.", prop.Name)); }

			// Only the exact lowercase "true" turns the flag on. Any other text or a missing
			// attribute leaves it false.
			try	{ prop.bDirectEdit = xProperty.SelectSingleNode("Settings").Attributes["directedit"].Value.Equals("true"); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: direct edit flag not found for property '{0}'.", prop.Name)); }

			// This flag controls the block below. DefaultText and CustomText are only read when it
			// is exactly "true", and otherwise both stay null.
			try { prop.bFixedText = xProperty.SelectSingleNode("Settings").Attributes["fixedtext"].Value.Equals("true"); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: fixed text flag not found for property '{0}'.", prop.Name)); }

			// If FixedText is true, we should find in the definition file: DefaultText and CustomText
			if (prop.FixedText)
			{
				// Get the default text (on the specific path)
				try { prop.sDefaultFixedText = xProperty.SelectSingleNode("Settings").SelectSingleNode("DefaultText").InnerText; }
				catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: default fixed text not found for property '{0}'.", prop.Name)); }

				// Get the custom text (on the specific path)
				try { prop.sCustomFixedText = xProperty.SelectSingleNode("Settings").SelectSingleNode("CustomText").InnerText; }
				catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: custom fixed text not found for property '{0}'.", prop.Name)); }
			}

			// Return the object
			return prop;

		}
	}



	/// <summary>
	/// An UINT pair property.
	/// </summary>
	public class PropertyDefUintPair : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private uint[] uiValues;

		/// <summary>
		/// Default value.
		/// </summary>
		private uint[] uiDefaultValues;

		/// <summary>
		/// Min value.
		/// </summary>
		private uint uiMinValue;

		/// <summary>
		/// Max value.
		/// </summary>
		private uint uiMaxValue;

		/// <summary>
		/// Separator char
		/// </summary>
		private char[] cSeparator;


		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefUintPair()
		{
			// Both numbers of the pair share this single range. The default covers the full uint
			// range.
			this.uiMinValue = uint.MinValue;
			this.uiMaxValue = uint.MaxValue;
		}

		/// <summary>
		/// Value of the uint pair property.
		/// </summary>
		public uint[] Value
		{
			get { return uiValues; }
		}

		/// <summary>
		/// Default value of the uint pair property.
		/// </summary>
		public uint[] DefaultValue
		{
			get { return uiDefaultValues; }
		}

		/// <summary>
		/// Get the separator char.
		/// </summary>
		public char[] Separator
		{
			get { return this.cSeparator; }
		}

		/// <summary>
		/// Minimum value of the uint pair property.
		/// </summary>
		public uint Min
		{
			get { return uiMinValue; }
		}

		/// <summary>
		/// Maximum value of the uint pair property.
		/// </summary>
		public uint Max
		{
			get { return uiMaxValue; }
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefUintPair Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefUintPair prop = new PropertyDefUintPair();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Null marks "no separator given", which selects the UintPair constructor without
			// arguments below.
			prop.cSeparator = null;

			try
			{
				// Every character of the attribute becomes a separator. For example,
				// separator="/-" splits on both '/' and '-'.
				prop.cSeparator = xProperty.SelectSingleNode("Settings").Attributes["separator"].Value.ToCharArray();
			}
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: separator not found for property '{0}'.", prop.Name));
			}

			// The same parser is used for Default and Value, so both must use the same separators.
			UintPair uip = prop.cSeparator == null ? new UintPair() : new UintPair(prop.cSeparator);

			// Get Default
			try { prop.uiDefaultValues = uip.GetValuesFromString(xProperty.SelectSingleNode("Default").InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Default values not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.uiValues = uip.GetValuesFromString(xProperty.SelectSingleNode("Value").InnerText); }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: values not found for property '{0}' (set default).", prop.Name));
				// The current value falls back to the same array object as the default, not a
				// copy. Changing an element through Value also changes DefaultValue. If Default
				// was missing too, both are null.
				prop.uiValues = prop.uiDefaultValues;
			}

			// Get range
			try { prop.uiMinValue = uint.Parse(xProperty.SelectSingleNode("Range").Attributes["min"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property min range not found for property '{0}' (set to default).", prop.Name)); }

			// The range is read as plain uint text, not through the pair separator. An absent
			// Range keeps the full uint range.
			try { prop.uiMaxValue = uint.Parse(xProperty.SelectSingleNode("Range").Attributes["max"].InnerText); }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Property max range not found for property '{0}' (set to default).", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// IP address property.
	/// </summary>
	public class PropertyDefIPAddress : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// Value of the IP address property.
		/// </summary>
		public string Value
		{
			get { return this.sValue; }
		}

		/// <summary>
		/// Default value of the IP address property.
		/// </summary>
		public string DefaultValue
		{
			get { return this.sDefaultValue; }
		}
		
		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefIPAddress()
		{
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefIPAddress Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefIPAddress prop = new PropertyDefIPAddress();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}' (set default).", prop.Name));
				// The address is kept as raw text. Its format is not checked while parsing, and an
				// absent Value falls back to the Default text.
				prop.sValue = prop.sDefaultValue;
			}

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// A password.
	/// </summary>
	public class PropertyDefPassword : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Value of the password property.
		/// </summary>
		public string Value
		{
			// A password has no default. A missing Value node leaves this null.
			get { return this.sValue; }
		}

		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefPassword()
		{
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefPassword Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefPassword prop = new PropertyDefPassword();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}'.", prop.Name)); }

			// Return the object
			return prop;

		}

	}



	/// <summary>
	/// Color property.
	/// </summary>
	public class PropertyDefColor : PropertyDef
	{
		/// <summary>
		/// Current value.
		/// </summary>
		private string sValue;

		/// <summary>
		/// Default value.
		/// </summary>
		private string sDefaultValue;

		/// <summary>
		/// Value of the color property.
		/// </summary>
		public string Value
		{
			get { return this.sValue; }
		}

		/// <summary>
		/// Default value of the color property.
		/// </summary>
		public string DefaultValue
		{
			get { return this.sDefaultValue; }
		}
		
		/// <summary>
		/// Constructor used for analyzing a property's definition.
		/// </summary>
		public PropertyDefColor()
		{
		}

		/// <summary>
		/// Parse a property's XML node.
		/// </summary>
		/// <param name="xProperty">The property's XML node</param>
		/// <param name="category">The category in which the property is defined</param>
		public static PropertyDefColor Parse(XmlElement xProperty, PropertyCategoryDef category)
		{

			// Instanciate a new object
			PropertyDefColor prop = new PropertyDefColor();

			// Set the category definition
			prop.CategoryDefinition = category;

			// Parse the common properties
			if (!prop.ParseCommon(xProperty))
				return null;

			// Get Default
			try { prop.sDefaultValue = xProperty.SelectSingleNode("Default").InnerText; }
			catch { Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: Default value not found for property '{0}'.", prop.Name)); }

			// Get Value
			try { prop.sValue = xProperty.SelectSingleNode("Value").InnerText; }
			catch
			{
				Trace.WriteLineIf(PropertyList.PropListSwitch.TraceInfo, string.Format("Info: value not found for property '{0}' (set default).", prop.Name));
				// The colour is kept as raw text with no conversion. An absent Value falls back to
				// Default, which is null when that node is missing.
				prop.sValue = prop.sDefaultValue;
			}

			// Return the object
			return prop;

		}

	}

}
