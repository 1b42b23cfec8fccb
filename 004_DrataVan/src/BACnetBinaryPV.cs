/*
 * Pairs the two binary present-value labels with codes 0 and 1.
 */
namespace DrataVan
{
	internal struct BACnetBinaryPV
	{
		public static ObjectPropertyType[] Binary = new ObjectPropertyType[] {
			new ObjectPropertyType("inactive",0),
			new ObjectPropertyType("active",1)
		};
	}
}
