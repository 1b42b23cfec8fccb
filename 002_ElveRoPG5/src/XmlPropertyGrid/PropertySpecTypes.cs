namespace ElveRo.PG5.XmlPropertyGrid {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// List property: the Value node holds an item's key (its "value" attribute), the grid shows the
	/// item's text and offers the visible items only.
	/// </summary>
	public class PropertySpecStringList : PropertySpec {
		public List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

		public void AddItem(string sKey, string sText) {
			items.Add(new KeyValuePair<string, string>(sKey, sText));
		}

		public override void RegisterProperty() {
			base.RegisterProperty();
			this.ConverterTypeName = typeof(StringListConverter).AssemblyQualifiedName;
		}

		public override object GetGridValue() {
			foreach (KeyValuePair<string, string> item in items)
				if (item.Key == this.sValue)
					return item.Value;
			return this.sValue;
		}

		public override string GetXmlText(object value) {
			foreach (KeyValuePair<string, string> item in items)
				if (item.Value == (string)value)
					return item.Key;
			return (string)value;
		}
	}

	/// <summary>Offers the texts of the property's list and accepts no other.</summary>
	public class StringListConverter : System.ComponentModel.StringConverter {
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			PropertyTable propTable = (PropertyTable)context.Instance;
			PropertySpecStringList property = (PropertySpecStringList)propTable.Properties[propTable.Properties.IndexOf(context.PropertyDescriptor.DisplayName)];
			List<string> texts = new List<string>();
			foreach (KeyValuePair<string, string> item in property.items)
				texts.Add(item.Value);
			return new StandardValuesCollection(texts);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (context != null && context.Instance is PropertyTable) {
				bool bFound = false;
				foreach (object text in GetStandardValues(context))
					bFound |= text.Equals(value);
				if (!bFound)
					throw new System.Exception(string.Format("'{0}' is not in the list.", value));
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>Password property, shown masked; it has no default.</summary>
	public class PropertySpecPassword : PropertySpec {
		public override void RegisterProperty() {
			base.RegisterProperty();
			if (this.bVisible)
				this.attributes = new Attribute[] { new PasswordPropertyTextAttribute(true), this.bReadOnly ? ReadOnlyAttribute.Yes : ReadOnlyAttribute.No };
		}
	}

	/// <summary>IP address property (four numbers from 0 to 255 separated by dots).</summary>
	public class PropertySpecIPAddress : PropertySpec {
		public override void RegisterProperty() {
			base.RegisterProperty();
			this.ConverterTypeName = typeof(IPAddressConverter).AssemblyQualifiedName;
		}
	}

	public class IPAddressConverter : System.ComponentModel.StringConverter {
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			string sValue = (string)base.ConvertFrom(context, culture, value);
			string[] parts = sValue.Split('.');
			byte b;
			bool bValid = parts.Length == 4;
			foreach (string part in parts)
				bValid &= part.Length > 0 && part.Length <= 3 && byte.TryParse(part, System.Globalization.NumberStyles.None, null, out b);
			if (!bValid)
				throw new System.Exception(string.Format("'{0}' is not a valid IP address (n.n.n.n, 0 <= n <= 255).", sValue));
			return sValue;
		}
	}

	/// <summary>Colour property; the XML holds the colour's name or its "r, g, b" text.</summary>
	public class PropertySpecColor : PropertySpec {
		public override void RegisterProperty() {
			this.sDotNetType = typeof(Color).AssemblyQualifiedName;
			base.RegisterProperty();
			this.ConverterTypeName = typeof(ColorPropConverter).AssemblyQualifiedName;
		}

		public override object GetGridValue() {
			return ColorPropConverter.ColorFromXmlText(this.sValue, Color.Black);
		}

		public override string GetXmlText(object value) {
			return new ColorConverter().ConvertToInvariantString(value);
		}
	}

	public class ColorPropConverter : System.Drawing.ColorConverter {
		/// <summary>The colour written in a property's XML text, or the given default.</summary>
		public static Color ColorFromXmlText(string sText, Color defaultColor) {
			try {
				return (Color)new ColorConverter().ConvertFromInvariantString(sText.Trim());
			}
			catch {
				return defaultColor;
			}
		}
	}

	/// <summary>Font property; the XML holds the font's text, e.g. "Tahoma, 8.25pt, style=Bold".</summary>
	public class PropertySpecFont : PropertySpec {
		public override void RegisterProperty() {
			this.sDotNetType = typeof(Font).AssemblyQualifiedName;
			base.RegisterProperty();
			this.ConverterTypeName = typeof(FontPropConverter).AssemblyQualifiedName;
		}

		public override object GetGridValue() {
			try {
				return FontPropConverter.FontObjectFromString(this.sValue);
			}
			catch {
				return System.Windows.Forms.Control.DefaultFont;
			}
		}

		public override string GetXmlText(object value) {
			return new FontConverter().ConvertToInvariantString(value);
		}
	}

	public class FontPropConverter : System.Drawing.FontConverter {
		/// <summary>The font written in a property's XML text; throws when the text is no font.</summary>
		public static Font FontObjectFromString(string sText) {
			return (Font)new FontConverter().ConvertFromInvariantString(sText.Trim());
		}
	}

	/// <summary>File property edited through FileNameEditor.</summary>
	public class PropertySpecFile : PropertySpec {
		public FileDialogParameters dialogParameters = new FileDialogParameters();

		public override void RegisterProperty() {
			base.RegisterProperty();
			if (!this.bReadOnly)
				this.EditorTypeName = typeof(FileNameEditor).AssemblyQualifiedName;
		}
	}

	public class FileDialogParameters {
		public string WindowTitle = string.Empty;
		public string Filter = string.Empty;
		public bool CheckFileExists;
	}

	/// <summary>Folder property edited through the folder browser.</summary>
	public class PropertySpecFolder : PropertySpec {
		public override void RegisterProperty() {
			base.RegisterProperty();
			if (!this.bReadOnly)
				this.EditorTypeName = typeof(System.Windows.Forms.Design.FolderNameEditor).AssemblyQualifiedName;
		}
	}
}
