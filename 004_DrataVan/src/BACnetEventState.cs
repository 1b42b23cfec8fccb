/*
 * Names the five event states with codes 0 to 4, each stored at the array index equal to its code.
 */
namespace DrataVan
{
	internal struct BACnetEventState
	{
		public static ObjectPropertyType[] State = new ObjectPropertyType[] {
			new ObjectPropertyType("normal",0),
			new ObjectPropertyType("fault",1),
			new ObjectPropertyType("offnormal",2),
			new ObjectPropertyType("high-limit",3),
			new ObjectPropertyType("low-limit",4)
		};
	}
}
