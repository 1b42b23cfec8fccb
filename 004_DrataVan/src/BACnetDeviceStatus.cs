/*
 * Holds six device status labels with codes 0 to 5, each stored at the array index equal to its
 * code.
 */
namespace DrataVan
{
	internal struct BACnetDeviceStatus
	{
		public static ObjectPropertyType[] Status = new ObjectPropertyType[] {
			new ObjectPropertyType("operational",0),
			new ObjectPropertyType("operational-read-only",1),
			new ObjectPropertyType("download-required",2),
			new ObjectPropertyType("download-in-progress",3),
			new ObjectPropertyType("non-operational",4),
			new ObjectPropertyType("backup-in-progress",5)
		};
	}
}
