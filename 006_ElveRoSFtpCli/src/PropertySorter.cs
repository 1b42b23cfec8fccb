using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ElveRo.SFtpCli
{
	/// <summary>
	/// Gives the property grid the properties ordered by their PropertyOrder, then by name.
	/// Properties without one come last.
	/// </summary>
	internal class PropertySorter : TypeConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(value, attributes, true);
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor pd in props) list.Add(pd);
			list.Sort(delegate(PropertyDescriptor a, PropertyDescriptor b) {
				int n = Order(a).CompareTo(Order(b));
				return n != 0 ? n : String.Compare(a.Name, b.Name);
			});
			string[] names = list.ConvertAll(pd => pd.Name).ToArray();
			return props.Sort(names);
		}

		private static int Order(PropertyDescriptor pd)
		{
			PropertyOrderAttribute a = (PropertyOrderAttribute)pd.Attributes[typeof(PropertyOrderAttribute)];
			return a == null ? Int32.MaxValue : a.Order;
		}
	}

	/// <summary>
	/// Position of a property within its category in the property grid.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal class PropertyOrderAttribute : Attribute
	{
		private readonly int m_order;
		public PropertyOrderAttribute(int order) { m_order = order; }
		public int Order { get { return m_order; } }
	}
}
