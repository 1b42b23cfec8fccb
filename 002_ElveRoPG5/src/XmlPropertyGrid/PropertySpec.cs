namespace ElveRo.PG5.XmlPropertyGrid {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing.Design;
	using System.Xml;

	/// <summary>
	/// Trace switch of the property grid.
	/// </summary>
	public sealed class XPG_Global {
		public static TraceSwitch XPG_Switch = new TraceSwitch("XPG_Switch", "Xml property grid trace switch");
	}

	/// <summary>
	/// Read-only state of a callback property: General (whole panel read-only, passed to the
	/// dialog) or CategoryOrProperty (the item or its category is read-only, no dialog).
	/// </summary>
	public enum CallBackReadOnlyType { No, General, CategoryOrProperty }

	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>
	/// One property of the grid, read from an Item node of the property XML. Name is the text shown
	/// in the grid (the item's description); the spec classes derived from it set the .NET type,
	/// converter, editor and attributes in RegisterProperty.
	/// </summary>
	public class PropertySpec {
		public string Name;
		public string Category;
		public string Description;
		public string sDotNetType = typeof(string).AssemblyQualifiedName;
		public string sValue = string.Empty;
		public string sDefaultValue = string.Empty;
		public object defaultValue;
		public bool bReadOnly;
		public bool bVisible = true;
		public bool bValueDefined;
		public Attribute[] attributes;
		public string EditorTypeName;
		public string ConverterTypeName;
		/// <summary>The Item node the property is read from and written back to.</summary>
		public XmlElement xProperty;

		public object DefaultValue {
			get { return this.defaultValue; }
			set { this.defaultValue = value; }
		}

		public string GetValue() {
			return this.sValue;
		}

		public virtual void SetValue(string sValue) {
			this.sValue = sValue;
		}

		public virtual void SetDefaultValue(string sDefaultValue) {
			this.sDefaultValue = sDefaultValue;
		}

		public virtual void RegisterProperty() {
			this.defaultValue = this.sDefaultValue;
			if (!this.bVisible)
				this.attributes = new Attribute[] { BrowsableAttribute.No };
			else if (this.bReadOnly)
				this.attributes = new Attribute[] { ReadOnlyAttribute.Yes };
		}

		/// <summary>The value shown in the grid, of the spec's .NET type.</summary>
		public virtual object GetGridValue() {
			Type type = Type.GetType(this.sDotNetType);
			try {
				return TypeDescriptor.GetConverter(type).ConvertFromString(this.sValue);
			}
			catch {
				Trace.WriteLineIf(XPG_Global.XPG_Switch.TraceWarning, string.Format("Warning: '{0}' value is not valid.", this.Name));
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
		}

		/// <summary>The text written in the Value node for a value set in the grid.</summary>
		public virtual string GetXmlText(object value) {
			return TypeDescriptor.GetConverter(Type.GetType(this.sDotNetType)).ConvertToString(value);
		}
	}

	/// <summary>
	/// The properties of a bag, found by the name shown in the grid.
	/// </summary>
	public class PropertySpecCollection : List<PropertySpec> {
		public int IndexOf(string sName) {
			return this.FindIndex(delegate(PropertySpec p) { return p.Name == sName; });
		}
	}

	/// <summary>
	/// An object whose properties are the PropertySpecs of its collection; the grid reads and writes
	/// them through OnGetValue and OnSetValue.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor {
		private PropertySpecCollection properties = new PropertySpecCollection();

		public event PropertySpecEventHandler GetValue;
		public event PropertySpecEventHandler SetValue;

		public PropertySpecCollection Properties {
			get { return properties; }
		}

		protected virtual void OnGetValue(PropertySpecEventArgs e) {
			if (GetValue != null)
				GetValue(this, e);
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e) {
			if (SetValue != null)
				SetValue(this, e);
		}

		private class PropertySpecDescriptor : PropertyDescriptor, ITypeDescriptorContext {
			private PropertyBag bag;
			private PropertySpec item;

			public PropertySpecDescriptor(PropertySpec item, PropertyBag bag, Attribute[] attrs) : base(item.Name, attrs) {
				this.bag = bag;
				this.item = item;
			}

			public override Type ComponentType { get { return bag.GetType(); } }
			public override bool IsReadOnly { get { return Attributes.Contains(ReadOnlyAttribute.Yes); } }
			public override Type PropertyType { get { return Type.GetType(item.sDotNetType); } }

			public override TypeConverter Converter {
				get {
					if (string.IsNullOrEmpty(item.ConverterTypeName))
						return base.Converter;
					return (TypeConverter)Activator.CreateInstance(Type.GetType(item.ConverterTypeName));
				}
			}

			public override object GetEditor(Type editorBaseType) {
				if (editorBaseType == typeof(UITypeEditor) && !string.IsNullOrEmpty(item.EditorTypeName))
					return Activator.CreateInstance(Type.GetType(item.EditorTypeName));
				return base.GetEditor(editorBaseType);
			}

			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }

			public override bool ShouldSerializeValue(object component) {
				// Values other than the default show in bold.
				return item.DefaultValue == null || item.GetXmlText(GetValue(component)) != item.DefaultValue.ToString();
			}

			public override object GetValue(object component) {
				PropertySpecEventArgs e = new PropertySpecEventArgs(item, null);
				bag.OnGetValue(e);
				return e.Value;
			}

			public override void SetValue(object component, object value) {
				// Some grids (Mono's) hand the text of a string property over unconverted and refuse
				// it silently when this throws: the property's converter checks it and tells why.
				if (value is string && PropertyType == typeof(string) && !string.IsNullOrEmpty(item.ConverterTypeName)) {
					try {
						value = Converter.ConvertFrom(this, System.Globalization.CultureInfo.CurrentCulture, value);
					}
					catch (Exception ex) {
						System.Windows.Forms.MessageBox.Show(ex.Message, item.Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						throw;
					}
				}
				bag.OnSetValue(new PropertySpecEventArgs(item, value));
				OnValueChanged(component, EventArgs.Empty);
			}

			IContainer ITypeDescriptorContext.Container { get { return null; } }
			object ITypeDescriptorContext.Instance { get { return bag; } }
			PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return this; } }
			bool ITypeDescriptorContext.OnComponentChanging() { return true; }
			void ITypeDescriptorContext.OnComponentChanged() { }
			object IServiceProvider.GetService(Type serviceType) { return null; }
		}

		#region ICustomTypeDescriptor
		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]); }
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
			ArrayList props = new ArrayList();
			foreach (PropertySpec property in properties) {
				ArrayList attrs = new ArrayList();
				if (property.Category != null)
					attrs.Add(new CategoryAttribute(property.Category));
				if (property.Description != null)
					attrs.Add(new DescriptionAttribute(property.Description));
				if (property.attributes != null)
					attrs.AddRange(property.attributes);
				PropertySpecDescriptor pd = new PropertySpecDescriptor(property, this, (Attribute[])attrs.ToArray(typeof(Attribute)));
				// Only the descriptors that carry every requested attribute (e.g. Browsable) are shown.
				bool bMatch = true;
				if (attributes != null)
					foreach (Attribute a in attributes)
						bMatch &= pd.Attributes.Contains(a);
				if (bMatch)
					props.Add(pd);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor)));
		}
		#endregion
	}
}
