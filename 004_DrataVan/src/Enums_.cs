using System;
using System.Xml.Serialization;

namespace DrataVan
{
    /// <summary>
    /// Raised with the property whose value changed, so a handler reads the new state from that
    /// argument.
    /// </summary>
    public delegate void PropertyEvent(ObjectsProperty prop);
    /// <summary>
    /// Any = 0 is the default for an unset field, so a value that was never assigned reads as Any
    /// rather than as one of the specific kinds.
    /// </summary>
    public enum AnyType { Any = 0, Real = 1, BinaryPV = 2, Unsigned = 3, Signed = 4, Std = 5 }

    /// <summary>
    /// none comes first so that a default DataType means no structured type. Existing members keep
    /// their numeric values only if new ones are added at the end.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// The Analog, Binary and Unsigned variants below split one BACnet structure by the kind of
        /// value it carries.
        /// </summary>
        none,
        BACnetEventTransitionBits,
        BACnetDateRange,
        BACnetTimeValue,
        BACnetTimeValueList,
        BACnetTimeValueListAnalog,
        BACnetTimeValueListBinary,
        BACnetTimeValueListUnsigned,
        BACnetSpecialEvent,
        BACnetSpecialEventAnalog,
        BACnetSpecialEventBinary,
        BACnetSpecialEventUnsigned,
        BACnetStatusFlags,
        BACnetServicesSupported,
        BACnetObjectTypesSupported,
        BACnetDeviceObjectPropRefList,
        BACnetDeviceObjectPropRefListAnalog,
        BACnetDeviceObjectPropRefListBinary,
        BACnetDeviceObjectPropRefListUnsigned,
        BACnetPriorityArray,
        BACnetObjectIdentifier,
        BACnetLimitEnable,
        BACnetDateTime,
        BACnetEventTimeStamps,
        BACnetTimeStamp,
        BACnetPrescale,
        BACnetAccumulatorRecord,
        BACnetEventParameter,
        BACnetLogRecordList,
        BACnetDestinationList,
        BACnetCOVSubscriptionList,
        BACnetPriority,
        BACnetWeeklySchedule,
        BACnetWeeklyScheduleAnalog,
        BACnetWeeklyScheduleBinary,
        BACnetWeeklyScheduleUnsigned,
        BACnetExceptionSchedule,
        BACnetExceptionScheduleAnalog,
        BACnetExceptionScheduleBinary,
        BACnetExceptionScheduleUnsigned,
        BACnetObjPropReference,
        BACnetDevObjPropReference,
        BACnetCharStringArray,
        BACnetUIntArray,
        BACnetActionArray,
        BACnetCalendarList,
        ReadAccessSpecificationList,
        BACnetRecipientList,
        BACnetAddressBindingList,
        BACnetVtSessionList,
        BACnetVtClassList,
        BACnetPriorityArrayAnalog,
        BACnetPriorityArrayBinary,
        BACnetPriorityArrayMulti,
        BACnetEventMessageText,
        TimeSyncMode,
        TrendlogBuffer,
        Date,
        Time,
        BACnetNullableSchedValue,
        BACnetNullableSchedValueAnalog,
        BACnetNullableSchedValueBinary,
        BACnetNullableSchedValueUnsigned

    };

    /// <summary>
    /// Member order matches the primitive application tag numbers of BACnet encoding, Null = 0
    /// through ObjectIdentifier = 12, so casting a tag number to this enum depends on the order
    /// staying as it is.
    /// </summary>
    public enum ValueType
    {
        /// <summary>an empty value</summary>
        Null,
        /// <summary>a boolean value. true or false</summary>
        Boolean,
        /// <summary>unsigned integer</summary>
        Unsigned,
        /// <summary>signed integer</summary>
        Signed,
        /// <summary>32bit real</summary>
        Real,
        /// <summary>64bit real</summary>
        Double,
        /// <summary>byte array</summary>
        OctetString,
        /// <summary>string</summary>
        CharString,
        /// <summary>bit array</summary>
        BitString,
        /// <summary>enumerated unsigned integer</summary>
        Enumerated,
        /// <summary>a calendar day</summary>
        Date,
        /// <summary>time of day</summary>
        Time,
        /// <summary>object identifier</summary>
        ObjectIdentifier
    };
}
