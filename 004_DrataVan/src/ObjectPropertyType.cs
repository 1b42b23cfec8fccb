/*
 * Holds a property's name, integer type code and array flag. ToString returns the name, so the
 * object displays by name wherever ToString is used.
 */
namespace DrataVan
{
	public class ObjectPropertyType
	{
		public string name;
		public int type;
		public bool isArray;

		public ObjectPropertyType(string sName, int nType)
		{
			this.name = sName;
			this.type = nType;
			this.isArray = false;
		}

		public ObjectPropertyType(string sName, int nType, bool array)
		{
			this.name = sName;
			this.type = nType;
			this.isArray = array;
		}

		public override string ToString() 
		{
			return this.name;
		}
	}
}
