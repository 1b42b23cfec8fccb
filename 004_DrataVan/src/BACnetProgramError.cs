/*
 * Names five program error conditions with codes 0 to 4, each stored at the array index equal to
 * its code.
 */
namespace DrataVan
{
	internal struct BACnetProgramError
	{
		public static ObjectPropertyType[] Error = new ObjectPropertyType[] {
			new ObjectPropertyType("normal",0),
			new ObjectPropertyType("load-failed",1),
			new ObjectPropertyType("internal",2),
			new ObjectPropertyType("program",3),
			new ObjectPropertyType("other",4)	
		};
	}
}
