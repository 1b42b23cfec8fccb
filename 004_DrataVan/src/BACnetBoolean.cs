/*
 * Maps the boolean labels F and T to codes 0 and 1.
 */
using System;
namespace DrataVan
{
	internal struct BACnetBoolean
	{
		public static ObjectPropertyType[] Boolean = new ObjectPropertyType[] {
			new ObjectPropertyType("F",0),
			new ObjectPropertyType("T",1)
		};
	}
}
