/*
 * Maps BACnet object-type names, written as lowercase hyphenated text, to their BACnetObjectType
 * codes stored as int, and back again. Each lookup walks the static objects table from its start
 * and returns the first ObjectPropertyType whose code or name matches, or null when none does.
 * GetObjects lists the names in table order.
 */
using System;

namespace DrataVan
{
    /// <summary>
    /// Every member is static, so an instance of this struct holds nothing and callers reach it all
    /// through the type name.
    /// </summary>
    struct BACnetObjects
    {
        /// <summary>
        /// Table order is the order GetObjects reports and the order both lookups search. The 22
        /// entries here are the only object types either lookup can find.
        /// </summary>
        public static ObjectPropertyType[] objects =
        {
            new ObjectPropertyType("accumulator", (int)BACnetObjectType.OBJECT_ACCUMULATOR),
            new ObjectPropertyType("analog-input", (int)BACnetObjectType.OBJECT_ANALOG_INPUT),
            new ObjectPropertyType("analog-output", (int)BACnetObjectType.OBJECT_ANALOG_OUTPUT),
            new ObjectPropertyType("analog-value", (int)BACnetObjectType.OBJECT_ANALOG_VALUE),
            new ObjectPropertyType("averaging", (int)BACnetObjectType.OBJECT_AVERAGING),
            new ObjectPropertyType("binary-input", (int)BACnetObjectType.OBJECT_BINARY_INPUT),
            new ObjectPropertyType("binary-output", (int)BACnetObjectType.OBJECT_BINARY_OUTPUT),
            new ObjectPropertyType("binary-value", (int)BACnetObjectType.OBJECT_BINARY_VALUE),
            new ObjectPropertyType("calendar", (int)BACnetObjectType.OBJECT_CALENDAR),
            new ObjectPropertyType("command", (int)BACnetObjectType.OBJECT_COMMAND),
            new ObjectPropertyType("device", (int)BACnetObjectType.OBJECT_DEVICE),
            new ObjectPropertyType("event-enrollment", (int)BACnetObjectType.OBJECT_EVENT_ENROLLMENT),
            new ObjectPropertyType("file", (int)BACnetObjectType.OBJECT_FILE),
            new ObjectPropertyType("group", (int)BACnetObjectType.OBJECT_GROUP),
            new ObjectPropertyType("loop", (int)BACnetObjectType.OBJECT_LOOP),
            new ObjectPropertyType("multi-state-input", (int)BACnetObjectType.OBJECT_MULTI_STATE_INPUT),
            new ObjectPropertyType("multi-state-output", (int)BACnetObjectType.OBJECT_MULTI_STATE_OUTPUT),
            new ObjectPropertyType("multi-state-value", (int)BACnetObjectType.OBJECT_MULTI_STATE_VALUE),
            new ObjectPropertyType("notification-class", (int)BACnetObjectType.OBJECT_NOTIFICATION_CLASS),
            new ObjectPropertyType("pulse-converter", (int)BACnetObjectType.OBJECT_PULSE_CONVERTER),
            new ObjectPropertyType("schedule", (int)BACnetObjectType.OBJECT_SCHEDULE),
            new ObjectPropertyType("trend-log", (int)BACnetObjectType.OBJECT_TREND_LOG),
        };

        /// <summary>
        /// Compares each entry's type with id. For example, the int of OBJECT_DEVICE matches the
        /// 11th entry, "device". An id that no entry carries returns null, so callers must check
        /// the result before using it.
        /// </summary>
        public static ObjectPropertyType GetObject(int id)
        {
            foreach(ObjectPropertyType p in objects)
            {
                if (p.type == id)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// Uses String.Compare with its default culture-aware, case-sensitive rules, so
        /// "analog-input" finds its entry but "Analog-Input" returns null. A null str never equals
        /// any of the non-null names here, so it also returns null.
        /// </summary>
        public static ObjectPropertyType GetObject(string str)
        {
            foreach (ObjectPropertyType p in objects)
            {
                if (String.Compare(p.name, str) == 0)
                    return p;
            }
            return null;
        }

        public static string[] GetObjects()
        {
            // A fresh array is built on each call and sized to the table, 22 names, in table
            // order. A caller that changes it leaves the table untouched.
            string[] ret = new string[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                ret[i] = objects[i].name;
            }
            return ret;
        }
    }

}
