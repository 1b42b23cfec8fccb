/*
 * Pairs virtual-terminal class names such as "dec-vt100" with BACnetVTClassValue codes.
 * GetClass(int) and GetClass(string) each scan vtclass in order and return the first match or
 * null.
 */
using System;

namespace DrataVan
{
    struct BACnetVTClass
    {
        public static ObjectPropertyType[] vtclass =
        {
            new ObjectPropertyType("default-terminal", (int)BACnetVTClassValue.VT_DEFAULT),
            new ObjectPropertyType("ansi-x3-64", (int)BACnetVTClassValue.VT_ANSI_X3_64),
            new ObjectPropertyType("dec-vt52", (int)BACnetVTClassValue.VT_DEC_VT52),
            new ObjectPropertyType("dec-vt100", (int)BACnetVTClassValue.VT_DEC_VT100),
            new ObjectPropertyType("dec-vt220", (int)BACnetVTClassValue.VT_DEC_VT220),
            new ObjectPropertyType("hp-700-94", (int)BACnetVTClassValue.VT_HP_700_94),
            new ObjectPropertyType("ibm-3130", (int)BACnetVTClassValue.VT_IBM_3130)
        };

        /// <summary>
        /// For example, the int of VT_DEC_VT220 matches "dec-vt220", the fifth entry. A code that
        /// no entry carries returns null.
        /// </summary>
        public static ObjectPropertyType GetClass(int id)
        {
            foreach (ObjectPropertyType p in vtclass)
            {
                if (p.type == id)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// The name must match exactly, including case, so "DEC-VT100" returns null.
        /// </summary>
        public static ObjectPropertyType GetClass(string str)
        {
            foreach (ObjectPropertyType p in vtclass)
            {
                if (String.Compare(p.name, str) == 0)
                    return p;
            }
            return null;
        }
    }

}
