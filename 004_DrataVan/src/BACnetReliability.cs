/*
 * Names eleven reliability conditions with codes 0 to 10, each stored at the array index equal to
 * its code, so the first entry, code 0, is no-fault-detected and every later entry names a fault.
 */
namespace DrataVan
{
	internal struct BACnetReliability
	{
		public static ObjectPropertyType[] Reliability = new ObjectPropertyType[] {
			new ObjectPropertyType("no-fault-detected",0),
			new ObjectPropertyType("no-sensor",1),
			new ObjectPropertyType("over-range",2),
			new ObjectPropertyType("under-range",3),
			new ObjectPropertyType("open-loop",4),
			new ObjectPropertyType("shorted-loop",5),
			new ObjectPropertyType("no-output",6),
			new ObjectPropertyType("unreliable-other",7),
			new ObjectPropertyType("process-error",8),
			new ObjectPropertyType("multi-state-fault",9),
			new ObjectPropertyType("configuration-error",10)
		};
	}
}
