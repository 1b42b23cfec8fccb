/*
 * Maps names of BACnet property-state choices, such as "boolean-value" or "units", to
 * BACnetLogicalValue codes and back. GetState(int) and GetState(string) each scan the states table
 * in order and return the first match or null. Several names, like "polarity" and "reliability",
 * also appear among property names, but this table is searched on its own, so "polarity" here
 * resolves only to the entry built from BACnetLogicalValue.POLARTIY.
 */
using System;

namespace DrataVan
{
    struct BACnetPropertyStates
    {
        public static ObjectPropertyType[] states =
        {
            new ObjectPropertyType("boolean-value", (int)BACnetLogicalValue.BOOLEAN_VALUE),
            new ObjectPropertyType("binary-value", (int)BACnetLogicalValue.BINARY_VALUE),
            new ObjectPropertyType("event-type", (int)BACnetLogicalValue.EVENT_TYPE),
            new ObjectPropertyType("polarity", (int)BACnetLogicalValue.POLARTIY),
            new ObjectPropertyType("program-change", (int)BACnetLogicalValue.PROGRAM_CHANGE),
            new ObjectPropertyType("program-state", (int)BACnetLogicalValue.PROGRAM_STATE),
            new ObjectPropertyType("reason-for-halt", (int)BACnetLogicalValue.REASON_FOR_HALT),
            new ObjectPropertyType("reliability", (int)BACnetLogicalValue.RELIABILITY),
            new ObjectPropertyType("state", (int)BACnetLogicalValue.STATE),
            new ObjectPropertyType("system-status", (int)BACnetLogicalValue.SYSTEM_STATUS),
            new ObjectPropertyType("units", (int)BACnetLogicalValue.UNITS),
            new ObjectPropertyType("unsigned-value", (int)BACnetLogicalValue.UNSIGNED_VALUE)
        };

        /// <summary>
        /// An id carried by none of the twelve entries returns null.
        /// </summary>
        public static ObjectPropertyType GetState(int id)
        {
            foreach (ObjectPropertyType p in states)
            {
                if (p.type == id)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// The comparison is case-sensitive and culture-aware, so "units" matches but "Units"
        /// returns null.
        /// </summary>
        public static ObjectPropertyType GetState(string str)
        {
            foreach (ObjectPropertyType p in states)
            {
                if (String.Compare(p.name, str) == 0)
                    return p;
            }
            return null;
        }
    }

}
