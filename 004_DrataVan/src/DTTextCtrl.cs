/*
 * Keeps user-facing message and caption strings as the Text of hidden-in-code Label controls on a
 * UserControl, so the wording can be edited in the designer instead of in code.
 * InitializeComponent creates every label, gives each a Name equal to a TextId member name and
 * adds it to Controls. GetText and the indexer find a label by that Name and return its text with
 * each '@' turned into a line break. The labels' positions and sizes only matter for design-time
 * layout, not for lookup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrataVan {
    public class DTTextCtrl : UserControl {
        /// <summary>
        /// Lookup uses the member name through id.ToString(), not the numeric value, so renaming a
        /// member without renaming its label makes GetText return an empty string.
        /// </summary>
        public enum TextId {
            ERR_PARSE_ACCUMULATOR = 0,
            WARNING_HEAD = 1,
            DEL_ELEMENT = 2,
            ERR_PARSE_DEVICE_ENTRY = 3,
            ERR_PARSE_EVENT_TRANSITION_BITS = 4,
            ERR_PARSE_LIMIT_ENABLE = 5,
            ERR_PARSE_OBJ_ID = 6,
            ERR_OBJTYPE_NOT_SUPPORTED = 7,
            ERR_PARSE_STATUS_FLAGS = 8,
            ERR_PARSE_PRIORITY_VALUES = 9,
            ERR_PARSE_PRIORITY_ARRAY = 10,
            ERR_PARSE_SERV_SUPPORTED = 11,
            ERR_PARSE_SPEC_EVENT = 12,
            ERR_PARSE_CALENDAR_REF = 13,
            ERR_PARSE_OBJ_TYPES_SUPP = 14,
            ERR_PARSE_TIMESTAMP = 15,
            ERR_PARSE_WEEKLY_SCHEDULE = 16,
            ERR_BUILD_WEEKLY_SCHEDULE = 17,
            ERR_PARSE_CAL_ENTRY = 18,
            ERR_PARSE_OBJPROPREF = 19,
            ERR_PROP_NOT_SUPP = 20,
            ERR_PROP_NOT_SUPP_OBJ = 21,
            ERR_PARSE_TIME_STRING = 22,
            ERR_PARSE_READ_ACC_SPEC = 23,
            ASK_OBJ_CHANGE_DEL_LIST = 24,
            OBJ_CHANGED_HEAD = 25,
            ERR_PARSE_DATETIME = 26,
            HELPKEY_EDIT_PROP = 27,
            EVTMESSAGE_ERR = 28,
            ERROR_HEAD = 29
        }

        /// <summary>
        /// Each label's Text is one message; its Name, set in InitializeComponent, is the key
        /// GetText matches.
        /// </summary>
        private Label WARNING_HEAD;
        private Label ERR_PARSE_ACCUMULATOR;
        private Label DEL_ELEMENT;
        private Label ERR_PARSE_DEVICE_ENTRY;
        private Label ERR_PARSE_EVENT_TRANSITION_BITS;
        private Label ERR_PARSE_LIMIT_ENABLE;
        private Label ERR_PARSE_OBJ_ID;
        private Label ERR_OBJTYPE_NOT_SUPPORTED;
        private Label ERR_PARSE_STATUS_FLAGS;
        private Label ERR_PARSE_PRIORITY_VALUES;
        private Label ERR_PARSE_PRIORITY_ARRAY;
        private Label ERR_PARSE_SERV_SUPPORTED;
        private Label ERR_PARSE_SPEC_EVENT;
        private Label ERR_PARSE_CALENDAR_REF;
        private Label ERR_PARSE_OBJ_TYPES_SUPP;
        private Label ERR_PARSE_TIMESTAMP;
        private Label ERR_PARSE_WEEKLY_SCHEDULE;
        private Label ERR_BUILD_WEEKLY_SCHEDULE;
        private Label ERR_PARSE_CAL_ENTRY;
        private Label ERR_PARSE_OBJPROPREF;
        private Label ERR_PROP_NOT_SUPP;
        private Label ERR_PROP_NOT_SUPP_OBJ;
        private Label ERR_PARSE_TIME_STRING;
        private Label ERR_PARSE_READ_ACC_SPEC;
        private Label ASK_OBJ_CHANGE_DEL_LIST;
        private Label OBJ_CHANGED_HEAD;
        private Label ERR_PARSE_DATETIME;
        private Label HELPKEY_EDIT_PROP;
        private Label EVTMESSAGE_ERR;
        private Label ERROR_HEAD;

        private System.ComponentModel.Container components = null;

        public DTTextCtrl() {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is never assigned in this class, so only the base disposal
            // does work here.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.ERR_PARSE_ACCUMULATOR = new Label();
            this.DEL_ELEMENT = new Label();
            this.ERR_PARSE_DEVICE_ENTRY = new Label();
            this.ERR_PARSE_EVENT_TRANSITION_BITS = new Label();
            this.ERR_PARSE_LIMIT_ENABLE = new Label();
            this.ERR_PARSE_OBJ_ID = new Label();
            this.ERR_OBJTYPE_NOT_SUPPORTED = new Label();
            this.ERR_PARSE_STATUS_FLAGS = new Label();
            this.ERR_PARSE_PRIORITY_VALUES = new Label();
            this.ERR_PARSE_PRIORITY_ARRAY = new Label();
            this.ERR_PARSE_SERV_SUPPORTED = new Label();
            this.ERR_PARSE_SPEC_EVENT = new Label();
            this.ERR_PARSE_CALENDAR_REF = new Label();
            this.ERR_PARSE_OBJ_TYPES_SUPP = new Label();
            this.ERR_PARSE_TIMESTAMP = new Label();
            this.ERR_PARSE_WEEKLY_SCHEDULE = new Label();
            this.WARNING_HEAD = new Label();
            this.ERR_BUILD_WEEKLY_SCHEDULE = new Label();
            this.ERR_PARSE_CAL_ENTRY = new Label();
            this.ERR_PARSE_OBJPROPREF = new Label();
            this.ERR_PROP_NOT_SUPP = new Label();
            this.ERR_PROP_NOT_SUPP_OBJ = new Label();
            this.ERR_PARSE_TIME_STRING = new Label();
            this.ERR_PARSE_READ_ACC_SPEC = new Label();
            this.ASK_OBJ_CHANGE_DEL_LIST = new Label();
            this.OBJ_CHANGED_HEAD = new Label();
            this.ERR_PARSE_DATETIME = new Label();
            this.HELPKEY_EDIT_PROP = new Label();
            this.EVTMESSAGE_ERR = new Label();
            this.ERROR_HEAD = new Label();
            this.SuspendLayout();
            // 
            // ERR_PARSE_ACCUMULATOR
            // 
            this.ERR_PARSE_ACCUMULATOR.Location = new Point(16, 0);
            this.ERR_PARSE_ACCUMULATOR.Name = "ERR_PARSE_ACCUMULATOR";
            this.ERR_PARSE_ACCUMULATOR.Size = new Size(912, 23);
            this.ERR_PARSE_ACCUMULATOR.TabIndex = 0;
            this.ERR_PARSE_ACCUMULATOR.Text = "Cannot parse Accumulator Record!";
            this.ERR_PARSE_ACCUMULATOR.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // DEL_ELEMENT
            // 
            this.DEL_ELEMENT.Location = new Point(16, 26);
            this.DEL_ELEMENT.Name = "DEL_ELEMENT";
            this.DEL_ELEMENT.Size = new Size(912, 23);
            this.DEL_ELEMENT.TabIndex = 1;
            this.DEL_ELEMENT.Text = "Delete Element:@";
            this.DEL_ELEMENT.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_DEVICE_ENTRY
            // 
            this.ERR_PARSE_DEVICE_ENTRY.Location = new Point(16, 52);
            this.ERR_PARSE_DEVICE_ENTRY.Name = "ERR_PARSE_DEVICE_ENTRY";
            this.ERR_PARSE_DEVICE_ENTRY.Size = new Size(912, 23);
            this.ERR_PARSE_DEVICE_ENTRY.TabIndex = 2;
            this.ERR_PARSE_DEVICE_ENTRY.Text = "Cannot parse Device Entry!";
            this.ERR_PARSE_DEVICE_ENTRY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_EVENT_TRANSITION_BITS
            // 
            this.ERR_PARSE_EVENT_TRANSITION_BITS.Location = new Point(16, 78);
            this.ERR_PARSE_EVENT_TRANSITION_BITS.Name = "ERR_PARSE_EVENT_TRANSITION_BITS";
            this.ERR_PARSE_EVENT_TRANSITION_BITS.Size = new Size(912, 23);
            this.ERR_PARSE_EVENT_TRANSITION_BITS.TabIndex = 3;
            this.ERR_PARSE_EVENT_TRANSITION_BITS.Text = "Cannot parse Event Transition Bits!";
            this.ERR_PARSE_EVENT_TRANSITION_BITS.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_LIMIT_ENABLE
            // 
            this.ERR_PARSE_LIMIT_ENABLE.Location = new Point(16, 104);
            this.ERR_PARSE_LIMIT_ENABLE.Name = "ERR_PARSE_LIMIT_ENABLE";
            this.ERR_PARSE_LIMIT_ENABLE.Size = new Size(912, 23);
            this.ERR_PARSE_LIMIT_ENABLE.TabIndex = 4;
            this.ERR_PARSE_LIMIT_ENABLE.Text = "Cannot parse Limit Enable!";
            this.ERR_PARSE_LIMIT_ENABLE.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_OBJ_ID
            // 
            this.ERR_PARSE_OBJ_ID.Location = new Point(16, 130);
            this.ERR_PARSE_OBJ_ID.Name = "ERR_PARSE_OBJ_ID";
            this.ERR_PARSE_OBJ_ID.Size = new Size(912, 23);
            this.ERR_PARSE_OBJ_ID.TabIndex = 5;
            this.ERR_PARSE_OBJ_ID.Text = "Cannot parse BACnetObjectIdentifier!";
            this.ERR_PARSE_OBJ_ID.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_OBJTYPE_NOT_SUPPORTED
            // 
            this.ERR_OBJTYPE_NOT_SUPPORTED.Location = new Point(16, 156);
            this.ERR_OBJTYPE_NOT_SUPPORTED.Name = "ERR_OBJTYPE_NOT_SUPPORTED";
            this.ERR_OBJTYPE_NOT_SUPPORTED.Size = new Size(912, 23);
            this.ERR_OBJTYPE_NOT_SUPPORTED.TabIndex = 6;
            this.ERR_OBJTYPE_NOT_SUPPORTED.Text = "Object Type not supported!";
            this.ERR_OBJTYPE_NOT_SUPPORTED.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_STATUS_FLAGS
            // 
            this.ERR_PARSE_STATUS_FLAGS.Location = new Point(16, 182);
            this.ERR_PARSE_STATUS_FLAGS.Name = "ERR_PARSE_STATUS_FLAGS";
            this.ERR_PARSE_STATUS_FLAGS.Size = new Size(912, 23);
            this.ERR_PARSE_STATUS_FLAGS.TabIndex = 7;
            this.ERR_PARSE_STATUS_FLAGS.Text = "Cannot parse Status Flags!";
            this.ERR_PARSE_STATUS_FLAGS.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_PRIORITY_VALUES
            // 
            this.ERR_PARSE_PRIORITY_VALUES.Location = new Point(16, 208);
            this.ERR_PARSE_PRIORITY_VALUES.Name = "ERR_PARSE_PRIORITY_VALUES";
            this.ERR_PARSE_PRIORITY_VALUES.Size = new Size(912, 23);
            this.ERR_PARSE_PRIORITY_VALUES.TabIndex = 8;
            this.ERR_PARSE_PRIORITY_VALUES.Text = "Cannot parse Priority Values!";
            this.ERR_PARSE_PRIORITY_VALUES.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_PRIORITY_ARRAY
            // 
            this.ERR_PARSE_PRIORITY_ARRAY.Location = new Point(16, 234);
            this.ERR_PARSE_PRIORITY_ARRAY.Name = "ERR_PARSE_PRIORITY_ARRAY";
            this.ERR_PARSE_PRIORITY_ARRAY.Size = new Size(912, 23);
            this.ERR_PARSE_PRIORITY_ARRAY.TabIndex = 9;
            this.ERR_PARSE_PRIORITY_ARRAY.Text = "Cannot parse Priority Array!";
            this.ERR_PARSE_PRIORITY_ARRAY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_SERV_SUPPORTED
            // 
            this.ERR_PARSE_SERV_SUPPORTED.Location = new Point(16, 260);
            this.ERR_PARSE_SERV_SUPPORTED.Name = "ERR_PARSE_SERV_SUPPORTED";
            this.ERR_PARSE_SERV_SUPPORTED.Size = new Size(912, 23);
            this.ERR_PARSE_SERV_SUPPORTED.TabIndex = 10;
            this.ERR_PARSE_SERV_SUPPORTED.Text = "Cannot parse Services Supported!";
            this.ERR_PARSE_SERV_SUPPORTED.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_SPEC_EVENT
            // 
            this.ERR_PARSE_SPEC_EVENT.Location = new Point(16, 286);
            this.ERR_PARSE_SPEC_EVENT.Name = "ERR_PARSE_SPEC_EVENT";
            this.ERR_PARSE_SPEC_EVENT.Size = new Size(912, 23);
            this.ERR_PARSE_SPEC_EVENT.TabIndex = 11;
            this.ERR_PARSE_SPEC_EVENT.Text = "Cannot parse Special Event!";
            this.ERR_PARSE_SPEC_EVENT.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_CALENDAR_REF
            // 
            this.ERR_PARSE_CALENDAR_REF.Location = new Point(16, 312);
            this.ERR_PARSE_CALENDAR_REF.Name = "ERR_PARSE_CALENDAR_REF";
            this.ERR_PARSE_CALENDAR_REF.Size = new Size(912, 23);
            this.ERR_PARSE_CALENDAR_REF.TabIndex = 12;
            this.ERR_PARSE_CALENDAR_REF.Text = "Cannot not parse Calendar Reference!";
            this.ERR_PARSE_CALENDAR_REF.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_OBJ_TYPES_SUPP
            // 
            this.ERR_PARSE_OBJ_TYPES_SUPP.Location = new Point(16, 338);
            this.ERR_PARSE_OBJ_TYPES_SUPP.Name = "ERR_PARSE_OBJ_TYPES_SUPP";
            this.ERR_PARSE_OBJ_TYPES_SUPP.Size = new Size(912, 23);
            this.ERR_PARSE_OBJ_TYPES_SUPP.TabIndex = 13;
            this.ERR_PARSE_OBJ_TYPES_SUPP.Text = "Cannot parse Object Types Supported!";
            this.ERR_PARSE_OBJ_TYPES_SUPP.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_TIMESTAMP
            // 
            this.ERR_PARSE_TIMESTAMP.Location = new Point(16, 364);
            this.ERR_PARSE_TIMESTAMP.Name = "ERR_PARSE_TIMESTAMP";
            this.ERR_PARSE_TIMESTAMP.Size = new Size(912, 23);
            this.ERR_PARSE_TIMESTAMP.TabIndex = 14;
            this.ERR_PARSE_TIMESTAMP.Text = "Cannot parse Timestamp!";
            this.ERR_PARSE_TIMESTAMP.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_WEEKLY_SCHEDULE
            // 
            this.ERR_PARSE_WEEKLY_SCHEDULE.Location = new Point(16, 390);
            this.ERR_PARSE_WEEKLY_SCHEDULE.Name = "ERR_PARSE_WEEKLY_SCHEDULE";
            this.ERR_PARSE_WEEKLY_SCHEDULE.Size = new Size(912, 23);
            this.ERR_PARSE_WEEKLY_SCHEDULE.TabIndex = 15;
            this.ERR_PARSE_WEEKLY_SCHEDULE.Text = "Cannot parse Weekly Schedule!";
            this.ERR_PARSE_WEEKLY_SCHEDULE.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // WARNING_HEAD
            // 
            this.WARNING_HEAD.Location = new Point(16, 416);
            this.WARNING_HEAD.Name = "WARNING_HEAD";
            this.WARNING_HEAD.Size = new Size(912, 23);
            this.WARNING_HEAD.TabIndex = 16;
            this.WARNING_HEAD.Text = "Warning";
            this.WARNING_HEAD.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_BUILD_WEEKLY_SCHEDULE
            // 
            this.ERR_BUILD_WEEKLY_SCHEDULE.Location = new Point(16, 442);
            this.ERR_BUILD_WEEKLY_SCHEDULE.Name = "ERR_BUILD_WEEKLY_SCHEDULE";
            this.ERR_BUILD_WEEKLY_SCHEDULE.Size = new Size(912, 23);
            this.ERR_BUILD_WEEKLY_SCHEDULE.TabIndex = 17;
            this.ERR_BUILD_WEEKLY_SCHEDULE.Text = "Cannot build WeeklySchedule!";
            this.ERR_BUILD_WEEKLY_SCHEDULE.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_CAL_ENTRY
            // 
            this.ERR_PARSE_CAL_ENTRY.Location = new Point(16, 468);
            this.ERR_PARSE_CAL_ENTRY.Name = "ERR_PARSE_CAL_ENTRY";
            this.ERR_PARSE_CAL_ENTRY.Size = new Size(912, 23);
            this.ERR_PARSE_CAL_ENTRY.TabIndex = 18;
            this.ERR_PARSE_CAL_ENTRY.Text = "Cannot parse Calendar Entry!";
            this.ERR_PARSE_CAL_ENTRY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_OBJPROPREF
            // 
            this.ERR_PARSE_OBJPROPREF.Location = new Point(16, 494);
            this.ERR_PARSE_OBJPROPREF.Name = "ERR_PARSE_OBJPROPREF";
            this.ERR_PARSE_OBJPROPREF.Size = new Size(912, 23);
            this.ERR_PARSE_OBJPROPREF.TabIndex = 19;
            this.ERR_PARSE_OBJPROPREF.Text = "Cannot parse BACnetObjectPropertyReference!";
            this.ERR_PARSE_OBJPROPREF.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PROP_NOT_SUPP
            // 
            this.ERR_PROP_NOT_SUPP.Location = new Point(16, 520);
            this.ERR_PROP_NOT_SUPP.Name = "ERR_PROP_NOT_SUPP";
            this.ERR_PROP_NOT_SUPP.Size = new Size(912, 23);
            this.ERR_PROP_NOT_SUPP.TabIndex = 20;
            this.ERR_PROP_NOT_SUPP.Text = "Property Type not supported!";
            this.ERR_PROP_NOT_SUPP.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PROP_NOT_SUPP_OBJ
            // 
            this.ERR_PROP_NOT_SUPP_OBJ.Location = new Point(16, 546);
            this.ERR_PROP_NOT_SUPP_OBJ.Name = "ERR_PROP_NOT_SUPP_OBJ";
            this.ERR_PROP_NOT_SUPP_OBJ.Size = new Size(912, 23);
            this.ERR_PROP_NOT_SUPP_OBJ.TabIndex = 21;
            this.ERR_PROP_NOT_SUPP_OBJ.Text = "Property Type not supported by this Object!";
            this.ERR_PROP_NOT_SUPP_OBJ.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_TIME_STRING
            // 
            this.ERR_PARSE_TIME_STRING.Location = new Point(16, 572);
            this.ERR_PARSE_TIME_STRING.Name = "ERR_PARSE_TIME_STRING";
            this.ERR_PARSE_TIME_STRING.Size = new Size(912, 23);
            this.ERR_PARSE_TIME_STRING.TabIndex = 22;
            this.ERR_PARSE_TIME_STRING.Text = "Cannot parse Time String!";
            this.ERR_PARSE_TIME_STRING.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_READ_ACC_SPEC
            // 
            this.ERR_PARSE_READ_ACC_SPEC.Location = new Point(16, 598);
            this.ERR_PARSE_READ_ACC_SPEC.Name = "ERR_PARSE_READ_ACC_SPEC";
            this.ERR_PARSE_READ_ACC_SPEC.Size = new Size(912, 23);
            this.ERR_PARSE_READ_ACC_SPEC.TabIndex = 23;
            this.ERR_PARSE_READ_ACC_SPEC.Text = "Cannot parse Read Access Specification!";
            this.ERR_PARSE_READ_ACC_SPEC.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ASK_OBJ_CHANGE_DEL_LIST
            // 
            this.ASK_OBJ_CHANGE_DEL_LIST.Location = new Point(16, 624);
            this.ASK_OBJ_CHANGE_DEL_LIST.Name = "ASK_OBJ_CHANGE_DEL_LIST";
            this.ASK_OBJ_CHANGE_DEL_LIST.Size = new Size(912, 23);
            this.ASK_OBJ_CHANGE_DEL_LIST.TabIndex = 24;
            this.ASK_OBJ_CHANGE_DEL_LIST.Text = "The current property list does not fit the selected object.@Do you want to clear " +
                "the list?";
            this.ASK_OBJ_CHANGE_DEL_LIST.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // OBJ_CHANGED_HEAD
            // 
            this.OBJ_CHANGED_HEAD.Location = new Point(16, 650);
            this.OBJ_CHANGED_HEAD.Name = "OBJ_CHANGED_HEAD";
            this.OBJ_CHANGED_HEAD.Size = new Size(912, 23);
            this.OBJ_CHANGED_HEAD.TabIndex = 25;
            this.OBJ_CHANGED_HEAD.Text = "Object changed!";
            this.OBJ_CHANGED_HEAD.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERR_PARSE_DATETIME
            // 
            this.ERR_PARSE_DATETIME.Location = new Point(16, 676);
            this.ERR_PARSE_DATETIME.Name = "ERR_PARSE_DATETIME";
            this.ERR_PARSE_DATETIME.Size = new Size(912, 23);
            this.ERR_PARSE_DATETIME.TabIndex = 26;
            this.ERR_PARSE_DATETIME.Text = "Cannot parse DateTime!";
            this.ERR_PARSE_DATETIME.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // HELPKEY_EDIT_PROP
            // 
            this.HELPKEY_EDIT_PROP.Location = new Point(16, 699);
            this.HELPKEY_EDIT_PROP.Name = "HELPKEY_EDIT_PROP";
            this.HELPKEY_EDIT_PROP.Size = new Size(210, 23);
            this.HELPKEY_EDIT_PROP.TabIndex = 58;
            this.HELPKEY_EDIT_PROP.Text = "Connecting PCD resources to properties";
            this.HELPKEY_EDIT_PROP.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // EVTMESSAGE_ERR
            // 
            this.EVTMESSAGE_ERR.Location = new Point(509, 142);
            this.EVTMESSAGE_ERR.Name = "EVTMESSAGE_ERR";
            this.EVTMESSAGE_ERR.Size = new Size(210, 23);
            this.EVTMESSAGE_ERR.TabIndex = 59;
            this.EVTMESSAGE_ERR.Text = "\"{0}\"@Invalid %-Tag!";
            this.EVTMESSAGE_ERR.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ERROR_HEAD
            // 
            this.ERROR_HEAD.Location = new Point(509, 165);
            this.ERROR_HEAD.Name = "ERROR_HEAD";
            this.ERROR_HEAD.Size = new Size(297, 23);
            this.ERROR_HEAD.TabIndex = 60;
            this.ERROR_HEAD.Text = "Error!";
            this.ERROR_HEAD.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Controls
            // 
            this.Controls.Add(this.ERROR_HEAD);
            this.Controls.Add(this.EVTMESSAGE_ERR);
            this.Controls.Add(this.HELPKEY_EDIT_PROP);
            this.Controls.Add(this.ERR_PARSE_DATETIME);
            this.Controls.Add(this.OBJ_CHANGED_HEAD);
            this.Controls.Add(this.ASK_OBJ_CHANGE_DEL_LIST);
            this.Controls.Add(this.ERR_PARSE_READ_ACC_SPEC);
            this.Controls.Add(this.ERR_PARSE_TIME_STRING);
            this.Controls.Add(this.ERR_PROP_NOT_SUPP_OBJ);
            this.Controls.Add(this.ERR_PROP_NOT_SUPP);
            this.Controls.Add(this.ERR_PARSE_OBJPROPREF);
            this.Controls.Add(this.ERR_PARSE_CAL_ENTRY);
            this.Controls.Add(this.ERR_BUILD_WEEKLY_SCHEDULE);
            this.Controls.Add(this.WARNING_HEAD);
            this.Controls.Add(this.ERR_PARSE_WEEKLY_SCHEDULE);
            this.Controls.Add(this.ERR_PARSE_TIMESTAMP);
            this.Controls.Add(this.ERR_PARSE_OBJ_TYPES_SUPP);
            this.Controls.Add(this.ERR_PARSE_CALENDAR_REF);
            this.Controls.Add(this.ERR_PARSE_SPEC_EVENT);
            this.Controls.Add(this.ERR_PARSE_SERV_SUPPORTED);
            this.Controls.Add(this.ERR_PARSE_PRIORITY_ARRAY);
            this.Controls.Add(this.ERR_PARSE_PRIORITY_VALUES);
            this.Controls.Add(this.ERR_PARSE_STATUS_FLAGS);
            this.Controls.Add(this.ERR_OBJTYPE_NOT_SUPPORTED);
            this.Controls.Add(this.ERR_PARSE_OBJ_ID);
            this.Controls.Add(this.ERR_PARSE_LIMIT_ENABLE);
            this.Controls.Add(this.ERR_PARSE_EVENT_TRANSITION_BITS);
            this.Controls.Add(this.ERR_PARSE_DEVICE_ENTRY);
            this.Controls.Add(this.DEL_ELEMENT);
            this.Controls.Add(this.ERR_PARSE_ACCUMULATOR);
            this.Name = "DTTextCtrl";
            this.Size = new Size(944, 764);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Read-only shorthand for GetText, e.g. ctrl[TextId.ERROR_HEAD] gives "Error!".
        /// </summary>
        public string this[TextId id] {
            get { return GetText(id); }
        }

        public string GetText(TextId id)
        {
            // Linear scan over the child controls, e.g. TextId.DEL_ELEMENT matches the label named
            // "DEL_ELEMENT" and yields "Delete Element:\n"; placeholders such as {0} in
            // EVTMESSAGE_ERR are returned unfilled for the caller to format.
            foreach (Control c in Controls)
                if (c.Name == id.ToString())
                    return c.Text.Replace("@", "\n");

            // Returned when no child control has a matching Name.
            return "";
        }
    }
}
