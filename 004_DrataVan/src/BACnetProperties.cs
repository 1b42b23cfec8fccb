/*
 * Translates between BACnet property-identifier names such as "present-value" and their
 * BACnetPropertyIdentifier codes held as int. The static properties table serves both directions:
 * GetProperty(int) scans it for a matching code and GetProperty(string) for a matching name. Each
 * returns the first hit or null. The lookups only read the table at call time, so they need no
 * setup and no particular call order. Unlike the object-type lookup, this struct has no method
 * that lists every name.
 */
using System;

namespace DrataVan
{
    /// <summary>
    /// All members are static; the struct keeps no per-instance state and is used only through its
    /// type name.
    /// </summary>
    struct BACnetProperties
    {


        /// <summary>
        /// Twelve entries pass a third argument of true: action, action-text, auto-slave-discovery,
        /// configuration-files, event-time-stamps, exception-schedule, object-list, priority,
        /// priority-array, slave-proxy-enable, state-text and weekly-schedule. The rest use the
        /// two-argument constructor, so whatever ObjectPropertyType does with that flag applies
        /// only to those twelve. Names are lowercase and hyphenated except
        /// "number-of-APDU-retries", which pairs with PROP_APDU_RETRIES and must be looked up with
        /// that exact casing. Entries such as "all", "required" and "optional" are listed and found
        /// like any other property.
        /// </summary>
        public static ObjectPropertyType[] properties =
        {
            new ObjectPropertyType("accepted-modes", (int)BACnetPropertyIdentifier.PROP_ACCEPTED_MODES),
            new ObjectPropertyType("acked-transitions", (int)BACnetPropertyIdentifier.PROP_ACKED_TRANSITIONS),
            new ObjectPropertyType("ack-required", (int)BACnetPropertyIdentifier.PROP_ACK_REQUIRED),
            new ObjectPropertyType("action", (int)BACnetPropertyIdentifier.PROP_ACTION, true),
            new ObjectPropertyType("action-text", (int)BACnetPropertyIdentifier.PROP_ACTION_TEXT, true),
            new ObjectPropertyType("active-text", (int)BACnetPropertyIdentifier.PROP_ACTIVE_TEXT),
            new ObjectPropertyType("active-vt-sessions", (int)BACnetPropertyIdentifier.PROP_ACTIVE_VT_SESSIONS),
            new ObjectPropertyType("active-cov-subscriptions", (int)BACnetPropertyIdentifier.PROP_ACTIVE_COV_SUBSCRIPTIONS),
            new ObjectPropertyType("adjust-value", (int)BACnetPropertyIdentifier.PROP_ADJUST_VALUE),
            new ObjectPropertyType("alarm-value", (int)BACnetPropertyIdentifier.PROP_ALARM_VALUE),
            new ObjectPropertyType("alarm-values", (int)BACnetPropertyIdentifier.PROP_ALARM_VALUES),
            new ObjectPropertyType("all", (int)BACnetPropertyIdentifier.PROP_ALL),
            new ObjectPropertyType("all-writes-successful", (int)BACnetPropertyIdentifier.PROP_ALL_WRITES_SUCCESSFUL),
            new ObjectPropertyType("apdu-segment-timeout", (int)BACnetPropertyIdentifier.PROP_APDU_SEGMENT_TIMEOUT),
            new ObjectPropertyType("apdu-timeout", (int)BACnetPropertyIdentifier.PROP_APDU_TIMEOUT),
            new ObjectPropertyType("application-software-version", (int)BACnetPropertyIdentifier.PROP_APPLICATION_SOFTWARE_VERSION),
            new ObjectPropertyType("archive", (int)BACnetPropertyIdentifier.PROP_ARCHIVE),
            new ObjectPropertyType("attempted-samples", (int)BACnetPropertyIdentifier.PROP_ATTEMPTED_SAMPLES),
            new ObjectPropertyType("auto-slave-discovery", (int)BACnetPropertyIdentifier.PROP_AUTO_SLAVE_DISCOVERY, true),
            new ObjectPropertyType("average-value", (int)BACnetPropertyIdentifier.PROP_AVERAGE_VALUE),
            new ObjectPropertyType("backup-failure-timeout", (int)BACnetPropertyIdentifier.PROP_BACKUP_FAILURE_TIMEOUT),
            new ObjectPropertyType("bias", (int)BACnetPropertyIdentifier.PROP_BIAS),
            new ObjectPropertyType("buffer-size", (int)BACnetPropertyIdentifier.PROP_BUFFER_SIZE),
            new ObjectPropertyType("change-of-state-count", (int)BACnetPropertyIdentifier.PROP_CHANGE_OF_STATE_COUNT),
            new ObjectPropertyType("change-of-state-time", (int)BACnetPropertyIdentifier.PROP_CHANGE_OF_STATE_TIME),
            new ObjectPropertyType("client-cov-increment", (int)BACnetPropertyIdentifier.PROP_CLIENT_COV_INCREMENT),
            new ObjectPropertyType("configuration-files", (int)BACnetPropertyIdentifier.PROP_CONFIGURATION_FILES, true),
            new ObjectPropertyType("controlled-variable-reference", (int)BACnetPropertyIdentifier.PROP_CONTROLLED_VARIABLE_REFERENCE),
            new ObjectPropertyType("controlled-variable-units", (int)BACnetPropertyIdentifier.PROP_CONTROLLED_VARIABLE_UNITS),
            new ObjectPropertyType("controlled-variable-value", (int)BACnetPropertyIdentifier.PROP_CONTROLLED_VARIABLE_VALUE),
            new ObjectPropertyType("count", (int)BACnetPropertyIdentifier.PROP_COUNT),
            new ObjectPropertyType("count-before-change", (int)BACnetPropertyIdentifier.PROP_COUNT_BEFORE_CHANGE),
            new ObjectPropertyType("count-change-time", (int)BACnetPropertyIdentifier.PROP_COUNT_CHANGE_TIME),
            new ObjectPropertyType("cov-increment", (int)BACnetPropertyIdentifier.PROP_COV_INCREMENT),
            new ObjectPropertyType("cov-period", (int)BACnetPropertyIdentifier.PROP_COV_PERIOD),
            new ObjectPropertyType("cov-resubscription-interval", (int)BACnetPropertyIdentifier.PROP_COV_RESUBSCRIPTION_INTERVAL),
            new ObjectPropertyType("database-revision", (int)BACnetPropertyIdentifier.PROP_DATABASE_REVISION),
            new ObjectPropertyType("date-list", (int)BACnetPropertyIdentifier.PROP_DATE_LIST),
            new ObjectPropertyType("daylight-savings-status", (int)BACnetPropertyIdentifier.PROP_DAYLIGHT_SAVINGS_STATUS),
            new ObjectPropertyType("deadband", (int)BACnetPropertyIdentifier.PROP_DEADBAND),
            new ObjectPropertyType("derivative-constant", (int)BACnetPropertyIdentifier.PROP_DERIVATIVE_CONSTANT),
            new ObjectPropertyType("derivative-constant-units", (int)BACnetPropertyIdentifier.PROP_DERIVATIVE_CONSTANT_UNITS),
            new ObjectPropertyType("description", (int)BACnetPropertyIdentifier.PROP_DESCRIPTION),
            new ObjectPropertyType("description-of-halt", (int)BACnetPropertyIdentifier.PROP_DESCRIPTION_OF_HALT),
            new ObjectPropertyType("device-address-binding", (int)BACnetPropertyIdentifier.PROP_DEVICE_ADDRESS_BINDING),
            new ObjectPropertyType("device-type", (int)BACnetPropertyIdentifier.PROP_DEVICE_TYPE),
            new ObjectPropertyType("direct-reading", (int)BACnetPropertyIdentifier.PROP_DIRECT_READING),
            new ObjectPropertyType("effective-period", (int)BACnetPropertyIdentifier.PROP_EFFECTIVE_PERIOD),
            new ObjectPropertyType("elapsed-active-time", (int)BACnetPropertyIdentifier.PROP_ELAPSED_ACTIVE_TIME),
            new ObjectPropertyType("error-limit", (int)BACnetPropertyIdentifier.PROP_ERROR_LIMIT),
            new ObjectPropertyType("event-enable", (int)BACnetPropertyIdentifier.PROP_EVENT_ENABLE),
            new ObjectPropertyType("event-state", (int)BACnetPropertyIdentifier.PROP_EVENT_STATE),
            new ObjectPropertyType("event-time-stamps", (int)BACnetPropertyIdentifier.PROP_EVENT_TIME_STAMPS, true),
            new ObjectPropertyType("event-type", (int)BACnetPropertyIdentifier.PROP_EVENT_TYPE),
            new ObjectPropertyType("event-parameters", (int)BACnetPropertyIdentifier.PROP_EVENT_PARAMETERS),
            new ObjectPropertyType("exception-schedule", (int)BACnetPropertyIdentifier.PROP_EXCEPTION_SCHEDULE, true),
            new ObjectPropertyType("fault-values", (int)BACnetPropertyIdentifier.PROP_FAULT_VALUES),
            new ObjectPropertyType("feedback-value", (int)BACnetPropertyIdentifier.PROP_FEEDBACK_VALUE),
            new ObjectPropertyType("file-access-method", (int)BACnetPropertyIdentifier.PROP_FILE_ACCESS_METHOD),
            new ObjectPropertyType("file-size", (int)BACnetPropertyIdentifier.PROP_FILE_SIZE),
            new ObjectPropertyType("file-type", (int)BACnetPropertyIdentifier.PROP_FILE_TYPE),
            new ObjectPropertyType("firmware-revision", (int)BACnetPropertyIdentifier.PROP_FIRMWARE_REVISION),
            new ObjectPropertyType("high-limit", (int)BACnetPropertyIdentifier.PROP_HIGH_LIMIT),
            new ObjectPropertyType("inactive-text", (int)BACnetPropertyIdentifier.PROP_INACTIVE_TEXT),
            new ObjectPropertyType("in-process", (int)BACnetPropertyIdentifier.PROP_IN_PROCESS),
            new ObjectPropertyType("input-reference", (int)BACnetPropertyIdentifier.PROP_INPUT_REFERENCE),
            new ObjectPropertyType("instance-of", (int)BACnetPropertyIdentifier.PROP_INSTANCE_OF),
            new ObjectPropertyType("integral-constant", (int)BACnetPropertyIdentifier.PROP_INTEGRAL_CONSTANT),
            new ObjectPropertyType("integral-constant-units", (int)BACnetPropertyIdentifier.PROP_INTEGRAL_CONSTANT_UNITS),
            new ObjectPropertyType("last-notify-record", (int)BACnetPropertyIdentifier.PROP_LAST_NOTIFY_RECORD),
            new ObjectPropertyType("last-restore-time", (int)BACnetPropertyIdentifier.PROP_LAST_RESTORE_TIME),
            new ObjectPropertyType("life-safety-alarm-values", (int)BACnetPropertyIdentifier.PROP_LIFE_SAFETY_ALARM_VALUES),
            new ObjectPropertyType("limit-enable", (int)BACnetPropertyIdentifier.PROP_LIMIT_ENABLE),
            new ObjectPropertyType("limit-monitoring-interval", (int)BACnetPropertyIdentifier.PROP_LIMIT_MONITORING_INTERVAL),
            new ObjectPropertyType("list-of-group-members", (int)BACnetPropertyIdentifier.PROP_LIST_OF_GROUP_MEMBERS),
            new ObjectPropertyType("list-of-object-property-references", (int)BACnetPropertyIdentifier.PROP_LIST_OF_OBJECT_PROPERTY_REFERENCES),
            new ObjectPropertyType("list-of-session-keys", (int)BACnetPropertyIdentifier.PROP_LIST_OF_SESSION_KEYS),
            new ObjectPropertyType("local-date", (int)BACnetPropertyIdentifier.PROP_LOCAL_DATE),
            new ObjectPropertyType("local-time", (int)BACnetPropertyIdentifier.PROP_LOCAL_TIME),
            new ObjectPropertyType("location", (int)BACnetPropertyIdentifier.PROP_LOCATION),
            new ObjectPropertyType("log-buffer", (int)BACnetPropertyIdentifier.PROP_LOG_BUFFER),
            new ObjectPropertyType("log-device-object-property", (int)BACnetPropertyIdentifier.PROP_LOG_DEVICE_OBJECT_PROPERTY),
            new ObjectPropertyType("log-enable", (int)BACnetPropertyIdentifier.PROP_LOG_ENABLE),
            new ObjectPropertyType("log-interval", (int)BACnetPropertyIdentifier.PROP_LOG_INTERVAL),
            new ObjectPropertyType("logging-object", (int)BACnetPropertyIdentifier.PROP_LOGGING_OBJECT),
            new ObjectPropertyType("logging-record", (int)BACnetPropertyIdentifier.PROP_LOGGING_RECORD),
            new ObjectPropertyType("low-limit", (int)BACnetPropertyIdentifier.PROP_LOW_LIMIT),
            new ObjectPropertyType("maintenance-required", (int)BACnetPropertyIdentifier.PROP_MAINTENANCE_REQUIRED),
            new ObjectPropertyType("manipulated-variable-reference", (int)BACnetPropertyIdentifier.PROP_MANIPULATED_VARIABLE_REFERENCE),
            new ObjectPropertyType("manual-slave-address-binding", (int)BACnetPropertyIdentifier.PROP_MANUAL_SLAVE_ADDRESS_BINDING),
            new ObjectPropertyType("maximum-output", (int)BACnetPropertyIdentifier.PROP_MAXIMUM_OUTPUT),
            new ObjectPropertyType("maximum-value", (int)BACnetPropertyIdentifier.PROP_MAXIMUM_VALUE),
            new ObjectPropertyType("maximum-value-timestamp", (int)BACnetPropertyIdentifier.PROP_MAXIMUM_VALUE_TIMESTAMP),
            new ObjectPropertyType("max-apdu-length-accepted", (int)BACnetPropertyIdentifier.PROP_MAX_APDU_LENGTH_ACCEPTED),
            new ObjectPropertyType("max-info-frames", (int)BACnetPropertyIdentifier.PROP_MAX_INFO_FRAMES),
            new ObjectPropertyType("max-master", (int)BACnetPropertyIdentifier.PROP_MAX_MASTER),
            new ObjectPropertyType("max-pres-value", (int)BACnetPropertyIdentifier.PROP_MAX_PRES_VALUE),
            new ObjectPropertyType("max-segments-accepted", (int)BACnetPropertyIdentifier.PROP_MAX_SEGMENTS_ACCEPTED),
            new ObjectPropertyType("member-of", (int)BACnetPropertyIdentifier.PROP_MEMBER_OF),
            new ObjectPropertyType("minimum-off-time", (int)BACnetPropertyIdentifier.PROP_MINIMUM_OFF_TIME),
            new ObjectPropertyType("minimum-on-time", (int)BACnetPropertyIdentifier.PROP_MINIMUM_ON_TIME),
            new ObjectPropertyType("minimum-output", (int)BACnetPropertyIdentifier.PROP_MINIMUM_OUTPUT),
            new ObjectPropertyType("minimum-value", (int)BACnetPropertyIdentifier.PROP_MINIMUM_VALUE),
            new ObjectPropertyType("minimum-value-timestamp", (int)BACnetPropertyIdentifier.PROP_MINIMUM_VALUE_TIMESTAMP),
            new ObjectPropertyType("min-pres-value", (int)BACnetPropertyIdentifier.PROP_MIN_PRES_VALUE),
            new ObjectPropertyType("mode", (int)BACnetPropertyIdentifier.PROP_MODE),
            new ObjectPropertyType("model-name", (int)BACnetPropertyIdentifier.PROP_MODEL_NAME),
            new ObjectPropertyType("modification-date", (int)BACnetPropertyIdentifier.PROP_MODIFICATION_DATE),
            new ObjectPropertyType("notification-class", (int)BACnetPropertyIdentifier.PROP_NOTIFICATION_CLASS),
            new ObjectPropertyType("notification-threshold", (int)BACnetPropertyIdentifier.PROP_NOTIFICATION_THRESHOLD),
            new ObjectPropertyType("notify-type", (int)BACnetPropertyIdentifier.PROP_NOTIFY_TYPE),
            new ObjectPropertyType("number-of-APDU-retries", (int)BACnetPropertyIdentifier.PROP_APDU_RETRIES),
            new ObjectPropertyType("number-of-states", (int)BACnetPropertyIdentifier.PROP_NUMBER_OF_STATES),
            new ObjectPropertyType("object-identifier", (int)BACnetPropertyIdentifier.PROP_OBJECT_IDENTIFIER),
            new ObjectPropertyType("object-list", (int)BACnetPropertyIdentifier.PROP_OBJECT_LIST, true),
            new ObjectPropertyType("object-name", (int)BACnetPropertyIdentifier.PROP_OBJECT_NAME),
            new ObjectPropertyType("object-property-reference", (int)BACnetPropertyIdentifier.PROP_OBJECT_PROPERTY_REFERENCE),
            new ObjectPropertyType("object-type", (int)BACnetPropertyIdentifier.PROP_OBJECT_TYPE),
            new ObjectPropertyType("operation-expected", (int)BACnetPropertyIdentifier.PROP_OPERATION_EXPECTED),
            new ObjectPropertyType("optional", (int)BACnetPropertyIdentifier.PROP_OPTIONAL),
            new ObjectPropertyType("out-of-service", (int)BACnetPropertyIdentifier.PROP_OUT_OF_SERVICE),
            new ObjectPropertyType("output-units", (int)BACnetPropertyIdentifier.PROP_OUTPUT_UNITS),
            new ObjectPropertyType("polarity", (int)BACnetPropertyIdentifier.PROP_POLARITY),
            new ObjectPropertyType("prescale", (int)BACnetPropertyIdentifier.PROP_PRESCALE),
            new ObjectPropertyType("present-value", (int)BACnetPropertyIdentifier.PROP_PRESENT_VALUE),
            new ObjectPropertyType("priority", (int)BACnetPropertyIdentifier.PROP_PRIORITY, true),
            new ObjectPropertyType("pulse-rate", (int)BACnetPropertyIdentifier.PROP_PULSE_RATE),
            new ObjectPropertyType("priority-array", (int)BACnetPropertyIdentifier.PROP_PRIORITY_ARRAY, true),
            new ObjectPropertyType("priority-for-writing", (int)BACnetPropertyIdentifier.PROP_PRIORITY_FOR_WRITING),
            new ObjectPropertyType("process-identifier", (int)BACnetPropertyIdentifier.PROP_PROCESS_IDENTIFIER),
            new ObjectPropertyType("profile-name", (int)BACnetPropertyIdentifier.PROP_PROFILE_NAME),
            new ObjectPropertyType("program-change", (int)BACnetPropertyIdentifier.PROP_PROGRAM_CHANGE),
            new ObjectPropertyType("program-location", (int)BACnetPropertyIdentifier.PROP_PROGRAM_LOCATION),
            new ObjectPropertyType("program-state", (int)BACnetPropertyIdentifier.PROP_PROGRAM_STATE),
            new ObjectPropertyType("proportional-constant", (int)BACnetPropertyIdentifier.PROP_PROPORTIONAL_CONSTANT),
            new ObjectPropertyType("proportional-constant-units", (int)BACnetPropertyIdentifier.PROP_PROPORTIONAL_CONSTANT_UNITS),
            new ObjectPropertyType("protocol-object-types-supported", (int)BACnetPropertyIdentifier.PROP_PROTOCOL_OBJECT_TYPES_SUPPORTED),
            new ObjectPropertyType("protocol-revision", (int)BACnetPropertyIdentifier.PROP_PROTOCOL_REVISION),
            new ObjectPropertyType("protocol-services-supported", (int)BACnetPropertyIdentifier.PROP_PROTOCOL_SERVICES_SUPPORTED),
            new ObjectPropertyType("protocol-version", (int)BACnetPropertyIdentifier.PROP_PROTOCOL_VERSION),
            new ObjectPropertyType("read-only", (int)BACnetPropertyIdentifier.PROP_READ_ONLY),
            new ObjectPropertyType("reason-for-halt", (int)BACnetPropertyIdentifier.PROP_REASON_FOR_HALT),
            new ObjectPropertyType("recipient-list", (int)BACnetPropertyIdentifier.PROP_RECIPIENT_LIST),
            new ObjectPropertyType("records-since-notification", (int)BACnetPropertyIdentifier.PROP_RECORDS_SINCE_NOTIFICATION),
            new ObjectPropertyType("record-count", (int)BACnetPropertyIdentifier.PROP_RECORD_COUNT),
            new ObjectPropertyType("reliability", (int)BACnetPropertyIdentifier.PROP_RELIABILITY),
            new ObjectPropertyType("relinquish-default", (int)BACnetPropertyIdentifier.PROP_RELINQUISH_DEFAULT),
            new ObjectPropertyType("required", (int)BACnetPropertyIdentifier.PROP_REQUIRED),
            new ObjectPropertyType("resolution", (int)BACnetPropertyIdentifier.PROP_RESOLUTION),
            new ObjectPropertyType("scale", (int)BACnetPropertyIdentifier.PROP_SCALE),
            new ObjectPropertyType("scale-factor", (int)BACnetPropertyIdentifier.PROP_SCALE_FACTOR),
            new ObjectPropertyType("schedule-default", (int)BACnetPropertyIdentifier.PROP_SCHEDULE_DEFAULT),
            new ObjectPropertyType("segmentation-supported", (int)BACnetPropertyIdentifier.PROP_SEGMENTATION_SUPPORTED),
            new ObjectPropertyType("setpoint", (int)BACnetPropertyIdentifier.PROP_SETPOINT),
            new ObjectPropertyType("setpoint-reference", (int)BACnetPropertyIdentifier.PROP_SETPOINT_REFERENCE),
            new ObjectPropertyType("slave-address-binding", (int)BACnetPropertyIdentifier.PROP_SLAVE_ADDRESS_BINDING),
            new ObjectPropertyType("slave-proxy-enable", (int)BACnetPropertyIdentifier.PROP_SLAVE_PROXY_ENABLE, true),
            new ObjectPropertyType("setting", (int)BACnetPropertyIdentifier.PROP_SETTING),
            new ObjectPropertyType("silenced", (int)BACnetPropertyIdentifier.PROP_SILENCED),
            new ObjectPropertyType("start-time", (int)BACnetPropertyIdentifier.PROP_START_TIME),
            new ObjectPropertyType("state-text", (int)BACnetPropertyIdentifier.PROP_STATE_TEXT, true),
            new ObjectPropertyType("status-flags", (int)BACnetPropertyIdentifier.PROP_STATUS_FLAGS),
            new ObjectPropertyType("stop-time", (int)BACnetPropertyIdentifier.PROP_STOP_TIME),
            new ObjectPropertyType("stop-when-full", (int)BACnetPropertyIdentifier.PROP_STOP_WHEN_FULL),
            new ObjectPropertyType("system-status", (int)BACnetPropertyIdentifier.PROP_SYSTEM_STATUS),
            new ObjectPropertyType("time-delay", (int)BACnetPropertyIdentifier.PROP_TIME_DELAY),
            new ObjectPropertyType("time-of-active-time-reset", (int)BACnetPropertyIdentifier.PROP_TIME_OF_ACTIVE_TIME_RESET),
            new ObjectPropertyType("time-of-state-count-reset", (int)BACnetPropertyIdentifier.PROP_TIME_OF_STATE_COUNT_RESET),
            new ObjectPropertyType("time-synchronization-recipients", (int)BACnetPropertyIdentifier.PROP_TIME_SYNCHRONIZATION_RECIPIENTS),
            new ObjectPropertyType("total-record-count", (int)BACnetPropertyIdentifier.PROP_TOTAL_RECORD_COUNT),
            new ObjectPropertyType("tracking-value", (int)BACnetPropertyIdentifier.PROP_TRACKING_VALUE),
            new ObjectPropertyType("units", (int)BACnetPropertyIdentifier.PROP_UNITS),
            new ObjectPropertyType("update-interval", (int)BACnetPropertyIdentifier.PROP_UPDATE_INTERVAL),
            new ObjectPropertyType("update-time", (int)BACnetPropertyIdentifier.PROP_UPDATE_TIME),
            new ObjectPropertyType("utc-offset", (int)BACnetPropertyIdentifier.PROP_UTC_OFFSET),
            new ObjectPropertyType("valid-samples", (int)BACnetPropertyIdentifier.PROP_VALID_SAMPLES),
            new ObjectPropertyType("value-before-change", (int)BACnetPropertyIdentifier.PROP_VALUE_BEFORE_CHANGE),
            new ObjectPropertyType("value-set", (int)BACnetPropertyIdentifier.PROP_VALUE_SET),
            new ObjectPropertyType("value-change-time", (int)BACnetPropertyIdentifier.PROP_VALUE_CHANGE_TIME),
            new ObjectPropertyType("variance-value", (int)BACnetPropertyIdentifier.PROP_VARIANCE_VALUE),
            new ObjectPropertyType("vendor-identifier", (int)BACnetPropertyIdentifier.PROP_VENDOR_IDENTIFIER),
            new ObjectPropertyType("vendor-name", (int)BACnetPropertyIdentifier.PROP_VENDOR_NAME),
            new ObjectPropertyType("vt-classes-supported", (int)BACnetPropertyIdentifier.PROP_VT_CLASSES_SUPPORTED),
            new ObjectPropertyType("weekly-schedule", (int)BACnetPropertyIdentifier.PROP_WEEKLY_SCHEDULE, true),
            new ObjectPropertyType("window-interval", (int)BACnetPropertyIdentifier.PROP_WINDOW_INTERVAL),
            new ObjectPropertyType("window-samples", (int)BACnetPropertyIdentifier.PROP_WINDOW_SAMPLES),
            new ObjectPropertyType("zone-members", (int)BACnetPropertyIdentifier.PROP_ZONE_MEMBERS),
        };

        /// <summary>
        /// Returns the entry whose type equals id. For example, the int of PROP_PRESENT_VALUE
        /// yields the "present-value" entry and the int of PROP_OBJECT_LIST yields "object-list".
        /// Any code that no entry carries, such as a PROP_ value absent from the table or any other
        /// number, returns null, so code turning a decoded identifier into text must handle the
        /// null case.
        /// </summary>
        public static ObjectPropertyType GetProperty(int id)
        {
            // This is a linear scan in table order. A hit on an early entry like "accepted-modes"
            // costs one comparison, while a miss compares every entry before giving up, so the
            // cost grows with each entry added.
            foreach (ObjectPropertyType p in properties)
            {
                // Equality on the int code alone. If two entries ever carried the same code, only
                // the earlier one could be reached this way; the later one would still be
                // reachable by name.
                if (p.type == id)
                    return p;
            }
            // An unknown code gives null rather than an exception.
            return null;
        }

        /// <summary>
        /// Looks up by exact name text. "object-list" returns that entry, while "Object-List" or
        /// "number-of-apdu-retries" return null, because the comparison below is case-sensitive.
        /// Entries are not strictly alphabetical: "pulse-rate" sits between "priority" and
        /// "priority-array", "slave-proxy-enable" comes before "setting", and "event-parameters"
        /// follows "event-type". Because of that, a new entry can go anywhere without breaking
        /// either lookup, but its position decides which entry wins if a name is ever repeated.
        /// </summary>
        public static ObjectPropertyType GetProperty(string str)
        {
            // This scan runs in the same order as the code lookup, so the first entry with a
            // matching name is the one returned.
            foreach (ObjectPropertyType p in properties)
            {
                // String.Compare(string, string) compares under the current culture and is
                // case-sensitive; a result of 0 means the two strings are equal under those rules.
                // A null str sorts before every non-null name, so it never yields 0 here, and the
                // loop ends with the null return below.
                if (String.Compare(p.name, str) == 0)
                    return p;
            }
            // Returns null for any text that matches no entry's name, including a null str.
            return null;
        }
    }

}
