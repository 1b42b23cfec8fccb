/*
 * Names six program states, idle through unloading, with codes 0 to 5 that match their array
 * positions.
 */
namespace DrataVan
{
	internal struct BACnetProgramState
	{
		public static ObjectPropertyType[] State = new ObjectPropertyType[] {
			new ObjectPropertyType("idle",0),
			new ObjectPropertyType("loading",1),
			new ObjectPropertyType("running",2),
			new ObjectPropertyType("waiting",3),
			new ObjectPropertyType("halted",4),
			new ObjectPropertyType("unloading",5)
		};
	}
}
