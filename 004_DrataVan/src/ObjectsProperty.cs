/*
 * Pairs an ObjectPropertyType with a ValueType and optional string values; the two-argument
 * constructor leaves Values null. ToString reads prop.name, so prop must be non-null.
 */
using System;

namespace DrataVan
{
	public class ObjectsProperty
	{
		public ObjectPropertyType prop;
		public ValueType vType;
		public string[] Values;
		
		public ObjectsProperty(ObjectPropertyType pType, ValueType vtype)
		{
			this.prop = pType;
			this.vType = vtype;
		}

		public ObjectsProperty(ObjectPropertyType pType, ValueType vtype, string[] vals)
		{
			this.prop = pType;
			this.vType = vtype;
			this.Values = vals;
		}

		public override string ToString() 
		{
			return this.prop.name;
		}
	}
}
