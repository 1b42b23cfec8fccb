/*
 * Pairs the two polarity labels, normal and reverse, with codes 0 and 1.
 */
namespace DrataVan
{
	internal struct BACnetPolarity
	{
		public static ObjectPropertyType[] Polarity = new ObjectPropertyType[] {
			new ObjectPropertyType("normal",0),
			new ObjectPropertyType("reverse",1)
		};
	}
}
