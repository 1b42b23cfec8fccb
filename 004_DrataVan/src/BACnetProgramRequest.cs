/*
 * Names six program requests, ready through unload, with codes 0 to 5 that match their array
 * positions.
 */
namespace DrataVan
{
	internal struct BACnetProgramRequest
	{
		public static ObjectPropertyType[] Request = new ObjectPropertyType[] {
			new ObjectPropertyType("ready",0),
			new ObjectPropertyType("load",1),
			new ObjectPropertyType("run",2),
			new ObjectPropertyType("halt",3),
			new ObjectPropertyType("restart",4),
			new ObjectPropertyType("unload",5)
		};
	}
}
