/*
 * Names nine event types, each paired with its numeric code.
 */
namespace DrataVan
{
	internal struct BACnetEventTypes
	{
		/// <summary>
		/// Codes 6 to 8 have no entry, so from extended onward the array index differs from the
		/// code: extended, code 9, sits at index 6.
		/// </summary>
		public static ObjectPropertyType[] EventTypes = new ObjectPropertyType[] {
			new ObjectPropertyType("change-of-bitstring",0),
			new ObjectPropertyType("change-of-state",1),
			new ObjectPropertyType("change-of-value",2),
			new ObjectPropertyType("command-failure",3),
			new ObjectPropertyType("floating-limit",4),
			new ObjectPropertyType("out-of-range",5),
			new ObjectPropertyType("extended",9),
			new ObjectPropertyType("buffer-ready",10),
			new ObjectPropertyType("unsigned-range",11),
		};
	}
}
