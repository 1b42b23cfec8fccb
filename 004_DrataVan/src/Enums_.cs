/*
 * Defines the shared vocabulary of the program: a callback type for property events, and enums
 * that name value kinds, structured data kinds and the numbered codes for properties, object
 * types, property-state tags and terminal classes. Some enums rely on implicit numbering in
 * declaration order, while others pin every member to an explicit number. Code elsewhere can store
 * or compare these numbers, so the order and the values are part of the contract. No enum is
 * marked as flags, so each value stands for one choice and not a bitwise combination.
 */
using System;
using System.Xml.Serialization;

namespace DrataVan
{
    /// <summary>
    /// Handlers receive the affected ObjectsProperty and return nothing, so the delegate carries no
    /// result back to the code that raises it.
    /// </summary>
    public delegate void PropertyEvent(ObjectsProperty prop);
    /// <summary>
    /// Values are explicit and start at zero, so a field of this type that was never assigned reads
    /// as Any.
    /// </summary>
    public enum AnyType { Any = 0, Real = 1, BinaryPV = 2, Unsigned = 3, Signed = 4, Std = 5 }

    /// <summary>
    /// No member has an explicit number, so numbering follows declaration order from zero.
    /// Inserting or reordering a member shifts every later number, which breaks any stored or
    /// transmitted integer form. Several names come in groups of four: a base name followed by
    /// Analog, Binary and Unsigned forms.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Lowest member, value 0, and therefore the default of an unassigned DataType field.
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
    /// Inside namespace DrataVan an unqualified ValueType resolves to this enum before
    /// System.ValueType from the using directive, so the system type must be written out in full
    /// here. Numbering is implicit: Null is 0 and ObjectIdentifier is 12.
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

    /// <summary>
    /// BACnet property identifiers with their standard numbers, as far as the tables here name them.
    /// </summary>
    public enum BACnetPropertyIdentifier
    {
        /// <summary>
        /// Every member has an explicit number, so reordering lines changes nothing. The sequence
        /// has gaps, though. Casting a gap number such as 18 yields a value with no name, for which
        /// Enum.IsDefined returns false and ToString returns only the digits.
        /// </summary>
        PROP_ACKED_TRANSITIONS = 0,
        PROP_ACK_REQUIRED = 1,
        PROP_ACTION = 2,
        PROP_ACTION_TEXT = 3,
        PROP_ACTIVE_TEXT = 4,
        PROP_ACTIVE_VT_SESSIONS = 5,
        PROP_ALARM_VALUE = 6,
        PROP_ALARM_VALUES = 7,
        PROP_ALL = 8,
        PROP_ALL_WRITES_SUCCESSFUL = 9,
        PROP_APDU_SEGMENT_TIMEOUT = 10,
        PROP_APDU_TIMEOUT = 11,
        PROP_APPLICATION_SOFTWARE_VERSION = 12,
        PROP_ARCHIVE = 13,
        PROP_BIAS = 14,
        PROP_CHANGE_OF_STATE_COUNT = 15,
        PROP_CHANGE_OF_STATE_TIME = 16,
        /// <summary>
        /// Number 18 is skipped between this member and the next.
        /// </summary>
        PROP_NOTIFICATION_CLASS = 17,
        PROP_CONTROLLED_VARIABLE_REFERENCE = 19,
        PROP_CONTROLLED_VARIABLE_UNITS = 20,
        PROP_CONTROLLED_VARIABLE_VALUE = 21,
        PROP_COV_INCREMENT = 22,
        PROP_DATE_LIST = 23,
        PROP_DAYLIGHT_SAVINGS_STATUS = 24,
        PROP_DEADBAND = 25,
        PROP_DERIVATIVE_CONSTANT = 26,
        PROP_DERIVATIVE_CONSTANT_UNITS = 27,
        PROP_DESCRIPTION = 28,
        PROP_DESCRIPTION_OF_HALT = 29,
        PROP_DEVICE_ADDRESS_BINDING = 30,
        PROP_DEVICE_TYPE = 31,
        PROP_EFFECTIVE_PERIOD = 32,
        PROP_ELAPSED_ACTIVE_TIME = 33,
        PROP_ERROR_LIMIT = 34,
        PROP_EVENT_ENABLE = 35,
        PROP_EVENT_STATE = 36,
        PROP_EVENT_TYPE = 37,
        PROP_EXCEPTION_SCHEDULE = 38,
        PROP_FAULT_VALUES = 39,
        PROP_FEEDBACK_VALUE = 40,
        PROP_FILE_ACCESS_METHOD = 41,
        PROP_FILE_SIZE = 42,
        PROP_FILE_TYPE = 43,
        PROP_FIRMWARE_REVISION = 44,
        PROP_HIGH_LIMIT = 45,
        PROP_INACTIVE_TEXT = 46,
        PROP_IN_PROCESS = 47,
        PROP_INSTANCE_OF = 48,
        PROP_INTEGRAL_CONSTANT = 49,
        PROP_INTEGRAL_CONSTANT_UNITS = 50,
        /// <summary>
        /// Number 51 is skipped just before this member.
        /// </summary>
        PROP_LIMIT_ENABLE = 52,
        PROP_LIST_OF_GROUP_MEMBERS = 53,
        PROP_LIST_OF_OBJECT_PROPERTY_REFERENCES = 54,
        PROP_LIST_OF_SESSION_KEYS = 55,
        PROP_LOCAL_DATE = 56,
        PROP_LOCAL_TIME = 57,
        PROP_LOCATION = 58,
        PROP_LOW_LIMIT = 59,
        PROP_MANIPULATED_VARIABLE_REFERENCE = 60,
        PROP_MAXIMUM_OUTPUT = 61,
        PROP_MAX_APDU_LENGTH_ACCEPTED = 62,
        PROP_MAX_INFO_FRAMES = 63,
        PROP_MAX_MASTER = 64,
        PROP_MAX_PRES_VALUE = 65,
        PROP_MINIMUM_OFF_TIME = 66,
        PROP_MINIMUM_ON_TIME = 67,
        PROP_MINIMUM_OUTPUT = 68,
        PROP_MIN_PRES_VALUE = 69,
        PROP_MODEL_NAME = 70,
        PROP_MODIFICATION_DATE = 71,
        PROP_NOTIFY_TYPE = 72,
        PROP_APDU_RETRIES = 73,
        PROP_NUMBER_OF_STATES = 74,
        PROP_OBJECT_IDENTIFIER = 75,
        PROP_OBJECT_LIST = 76,
        PROP_OBJECT_NAME = 77,
        PROP_OBJECT_PROPERTY_REFERENCE = 78,
        PROP_OBJECT_TYPE = 79,
        PROP_OPTIONAL = 80,
        PROP_OUT_OF_SERVICE = 81,
        PROP_OUTPUT_UNITS = 82,
        PROP_EVENT_PARAMETERS = 83,
        PROP_POLARITY = 84,
        PROP_PRESENT_VALUE = 85,
        PROP_PRIORITY = 86,
        PROP_PRIORITY_ARRAY = 87,
        PROP_PRIORITY_FOR_WRITING = 88,
        PROP_PROCESS_IDENTIFIER = 89,
        PROP_PROGRAM_CHANGE = 90,
        PROP_PROGRAM_LOCATION = 91,
        PROP_PROGRAM_STATE = 92,
        PROP_PROPORTIONAL_CONSTANT = 93,
        PROP_PROPORTIONAL_CONSTANT_UNITS = 94,
        /// <summary>
        /// Number 95 is skipped just before this member.
        /// </summary>
        PROP_PROTOCOL_OBJECT_TYPES_SUPPORTED = 96,
        PROP_PROTOCOL_SERVICES_SUPPORTED = 97,
        PROP_PROTOCOL_VERSION = 98,
        PROP_READ_ONLY = 99,
        PROP_REASON_FOR_HALT = 100,
        /// <summary>
        /// Number 101 is skipped just before this member.
        /// </summary>
        PROP_RECIPIENT_LIST = 102,
        PROP_RELIABILITY = 103,
        PROP_RELINQUISH_DEFAULT = 104,
        PROP_REQUIRED = 105,
        PROP_RESOLUTION = 106,
        PROP_SEGMENTATION_SUPPORTED = 107,
        PROP_SETPOINT = 108,
        PROP_SETPOINT_REFERENCE = 109,
        PROP_STATE_TEXT = 110,
        PROP_STATUS_FLAGS = 111,
        PROP_SYSTEM_STATUS = 112,
        PROP_TIME_DELAY = 113,
        PROP_TIME_OF_ACTIVE_TIME_RESET = 114,
        PROP_TIME_OF_STATE_COUNT_RESET = 115,
        PROP_TIME_SYNCHRONIZATION_RECIPIENTS = 116,
        PROP_UNITS = 117,
        PROP_UPDATE_INTERVAL = 118,
        PROP_UTC_OFFSET = 119,
        PROP_VENDOR_IDENTIFIER = 120,
        PROP_VENDOR_NAME = 121,
        PROP_VT_CLASSES_SUPPORTED = 122,
        PROP_WEEKLY_SCHEDULE = 123,
        PROP_ATTEMPTED_SAMPLES = 124,
        PROP_AVERAGE_VALUE = 125,
        PROP_BUFFER_SIZE = 126,
        PROP_CLIENT_COV_INCREMENT = 127,
        PROP_COV_RESUBSCRIPTION_INTERVAL = 128,
        /// <summary>
        /// Number 129 is skipped just before this member.
        /// </summary>
        PROP_EVENT_TIME_STAMPS = 130,
        PROP_LOG_BUFFER = 131,
        PROP_LOG_DEVICE_OBJECT_PROPERTY = 132,
        PROP_LOG_ENABLE = 133,
        PROP_LOG_INTERVAL = 134,
        PROP_MAXIMUM_VALUE = 135,
        PROP_MINIMUM_VALUE = 136,
        PROP_NOTIFICATION_THRESHOLD = 137,
        /// <summary>
        /// Number 139 follows 137, so 138 has no name.
        /// </summary>
        PROP_PROTOCOL_REVISION = 139,
        PROP_RECORDS_SINCE_NOTIFICATION = 140,
        PROP_RECORD_COUNT = 141,
        PROP_START_TIME = 142,
        PROP_STOP_TIME = 143,
        PROP_STOP_WHEN_FULL = 144,
        PROP_TOTAL_RECORD_COUNT = 145,
        PROP_VALID_SAMPLES = 146,
        PROP_WINDOW_INTERVAL = 147,
        PROP_WINDOW_SAMPLES = 148,
        PROP_MAXIMUM_VALUE_TIMESTAMP = 149,
        PROP_MINIMUM_VALUE_TIMESTAMP = 150,
        PROP_VARIANCE_VALUE = 151,
        PROP_ACTIVE_COV_SUBSCRIPTIONS = 152,
        PROP_BACKUP_FAILURE_TIMEOUT = 153,
        PROP_CONFIGURATION_FILES = 154,
        PROP_DATABASE_REVISION = 155,
        PROP_DIRECT_READING = 156,
        PROP_LAST_RESTORE_TIME = 157,
        PROP_MAINTENANCE_REQUIRED = 158,
        PROP_MEMBER_OF = 159,
        PROP_MODE = 160,
        PROP_OPERATION_EXPECTED = 161,
        PROP_SETTING = 162,
        PROP_SILENCED = 163,
        PROP_TRACKING_VALUE = 164,
        PROP_ZONE_MEMBERS = 165,
        PROP_LIFE_SAFETY_ALARM_VALUES = 166,
        PROP_MAX_SEGMENTS_ACCEPTED = 167,
        PROP_PROFILE_NAME = 168,
        PROP_AUTO_SLAVE_DISCOVERY = 169,
        PROP_MANUAL_SLAVE_ADDRESS_BINDING = 170,
        PROP_SLAVE_ADDRESS_BINDING = 171,
        PROP_SLAVE_PROXY_ENABLE = 172,
        PROP_LAST_NOTIFY_RECORD = 173,
        PROP_SCHEDULE_DEFAULT = 174,
        PROP_ACCEPTED_MODES = 175,
        PROP_ADJUST_VALUE = 176,
        PROP_COUNT = 177,
        PROP_COUNT_BEFORE_CHANGE = 178,
        PROP_COUNT_CHANGE_TIME = 179,
        PROP_COV_PERIOD = 180,
        PROP_INPUT_REFERENCE = 181,
        PROP_LIMIT_MONITORING_INTERVAL = 182,
        PROP_LOGGING_OBJECT = 183,
        PROP_LOGGING_RECORD = 184,
        PROP_PRESCALE = 185,
        PROP_PULSE_RATE = 186,
        PROP_SCALE = 187,
        PROP_SCALE_FACTOR = 188,
        PROP_UPDATE_TIME = 189,
        PROP_VALUE_BEFORE_CHANGE = 190,
        PROP_VALUE_SET = 191,
        /// <summary>
        /// Highest property number named here; any larger number cast to this enum has no name.
        /// </summary>
        PROP_VALUE_CHANGE_TIME = 192
    }

    /// <summary>
    /// BACnet object types with their standard numbers; ObjectProps indexes its rows by these.
    /// </summary>
    public enum BACnetObjectType
    {
        /// <summary>
        /// Numbers are explicit and not contiguous, so a table indexed directly by the numeric
        /// value needs 25 slots. Slots 16, 21 and 22 have no member in this enum.
        /// </summary>
        OBJECT_ANALOG_INPUT = 0,
        OBJECT_ANALOG_OUTPUT = 1,
        OBJECT_ANALOG_VALUE = 2,
        OBJECT_BINARY_INPUT = 3,
        OBJECT_BINARY_OUTPUT = 4,
        OBJECT_BINARY_VALUE = 5,
        OBJECT_CALENDAR = 6,
        OBJECT_COMMAND = 7,
        OBJECT_DEVICE = 8,
        OBJECT_EVENT_ENROLLMENT = 9,
        OBJECT_FILE = 10,
        OBJECT_GROUP = 11,
        OBJECT_LOOP = 12,
        OBJECT_MULTI_STATE_INPUT = 13,
        OBJECT_MULTI_STATE_OUTPUT = 14,
        OBJECT_NOTIFICATION_CLASS = 15,
        /// <summary>
        /// Number 17 follows 15, so 16 has no name.
        /// </summary>
        OBJECT_SCHEDULE = 17,
        OBJECT_AVERAGING = 18,
        OBJECT_MULTI_STATE_VALUE = 19,
        OBJECT_TREND_LOG = 20,
        /// <summary>
        /// Number 23 follows 20, so 21 and 22 have no name.
        /// </summary>
        OBJECT_ACCUMULATOR = 23,
        /// <summary>
        /// At 24 this is the largest object type number, so a table indexed by these values needs
        /// 25 slots, positions 0 through 24.
        /// </summary>
        OBJECT_PULSE_CONVERTER = 24
    }

    /// <summary>
    /// The context tags of the BACnetPropertyStates choice.
    /// </summary>
    public enum BACnetLogicalValue
    {
        /// <summary>
        /// Tags run contiguously from 0 to 11, so any tag in that range casts to a named member and
        /// 12 or more does not.
        /// </summary>
        BOOLEAN_VALUE = 0,
        BINARY_VALUE = 1,
        EVENT_TYPE = 2,
        /// <summary>
        /// Used as spelled; code that looks members up by name must match this exact spelling.
        /// </summary>
        POLARTIY = 3,
        PROGRAM_CHANGE = 4,
        PROGRAM_STATE = 5,
        REASON_FOR_HALT = 6,
        RELIABILITY = 7,
        STATE = 8,
        SYSTEM_STATUS = 9,
        UNITS = 10,
        UNSIGNED_VALUE = 11
    }

    /// <summary>
    /// The standard values of BACnetVTClass.
    /// </summary>
    public enum BACnetVTClassValue
    {
        /// <summary>
        /// Values run contiguously from 0 to 6 with no gaps, so a plain range check of 0 through 6
        /// matches exactly the named members.
        /// </summary>
        VT_DEFAULT = 0,
        VT_ANSI_X3_64 = 1,
        VT_DEC_VT52 = 2,
        VT_DEC_VT100 = 3,
        VT_DEC_VT220 = 4,
        VT_HP_700_94 = 5,
        VT_IBM_3130 = 6
    }
}
