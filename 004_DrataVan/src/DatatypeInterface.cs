using System;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// The entry point of the property dialogs: opens the DrataVan form that edits a DataType,
	/// hands it the property value and reads the edited value back.
	/// </summary>
	public class DatatypeInterface
	{
		/// <summary>
		/// The help file F1 opens in the forms; "" means no help.
		/// </summary>
		public static string sHelpFile = "";
		/// <summary>
		/// Joins the two values of a combined property; it does not occur in a value.
		/// </summary>
		public static string sepString = "||";

		private string sValue = "";
		private string sValue2 = "";

		public DatatypeInterface(string helpFile)
		{
			sHelpFile = (helpFile == null) ? "" : helpFile;
		}

		public void SetPropertyValue(string value)
		{
			this.sValue = value;
			this.sValue2 = "";
		}

		/// <summary>
		/// The two values of a combined property. Only a form that reads both (the action list
		/// with its action text) gets them joined on sepString; any other form edits the first
		/// and the second is handed back as it came.
		/// </summary>
		public void SetCombinedPropertyValues(string value, string value2)
		{
			this.sValue = value;
			this.sValue2 = value2;
		}

		public string GetPropertyValue()
		{
			return sValue;
		}

		public string GetPropertyValue2()
		{
			return sValue2;
		}

		/// <summary>
		/// Shows the form for the type. True when it closed with OK and the value was taken over;
		/// false on Cancel and for a type no form here edits, and the values then stay as they
		/// were.
		/// </summary>
		public bool Edit(DataType type, IWin32Window owner, bool simple)
		{
			DatatypeBaseForm dlg = CreateForm(type, new DTTextCtrl());
			if (dlg == null)
				return false;
			using (dlg)
			{
				bool bJoined = dlg is frmBACnetActionList;
				dlg.bSimple = simple;
				dlg.SetPropertyString(bJoined ? sValue + sepString + sValue2 : sValue);
				if (dlg.ShowDialog(owner) != DialogResult.OK || dlg.GetPropertyString() == null)
					return false;
				string s = dlg.GetPropertyString();
				int i = bJoined ? s.IndexOf(sepString) : -1;
				sValue = (i < 0) ? s : s.Substring(0, i);
				if (i >= 0)
					sValue2 = s.Substring(i + sepString.Length);
				return true;
			}
		}

		/// <summary>
		/// The form that edits a DataType, with the value type set for the Analog, Binary and
		/// Unsigned variants; null where no form edits the type.
		/// </summary>
		private static DatatypeBaseForm CreateForm(DataType type, DTTextCtrl texts)
		{
			DatatypeBaseForm dlg = null;
			AnyType any = AnyType.Any;
			switch (type)
			{
				case DataType.BACnetDateRange:				dlg = new frmBACnetDateRange(texts); break;
				case DataType.BACnetTimeValue:				dlg = new frmBACnetTimeValue(texts); break;
				case DataType.BACnetTimeValueListAnalog:	any = AnyType.Real; goto case DataType.BACnetTimeValueList;
				case DataType.BACnetTimeValueListBinary:	any = AnyType.BinaryPV; goto case DataType.BACnetTimeValueList;
				case DataType.BACnetTimeValueListUnsigned:	any = AnyType.Unsigned; goto case DataType.BACnetTimeValueList;
				case DataType.BACnetTimeValueList:			dlg = new frmBACnetTimeValueList(texts); break;
				case DataType.BACnetSpecialEventAnalog:		any = AnyType.Real; goto case DataType.BACnetSpecialEvent;
				case DataType.BACnetSpecialEventBinary:		any = AnyType.BinaryPV; goto case DataType.BACnetSpecialEvent;
				case DataType.BACnetSpecialEventUnsigned:	any = AnyType.Unsigned; goto case DataType.BACnetSpecialEvent;
				case DataType.BACnetSpecialEvent:			dlg = new frmBACnetSpecialEvent(texts); break;
				case DataType.BACnetStatusFlags:			dlg = new frmBACnetStatusFlags(texts); break;
				case DataType.BACnetObjectTypesSupported:	dlg = new frmBACnetObjectTypesSupported(texts); break;
				case DataType.BACnetDeviceObjectPropRefListAnalog:	any = AnyType.Real; goto case DataType.BACnetDeviceObjectPropRefList;
				case DataType.BACnetDeviceObjectPropRefListBinary:	any = AnyType.BinaryPV; goto case DataType.BACnetDeviceObjectPropRefList;
				case DataType.BACnetDeviceObjectPropRefListUnsigned:	any = AnyType.Unsigned; goto case DataType.BACnetDeviceObjectPropRefList;
				case DataType.BACnetDeviceObjectPropRefList:	dlg = new frmBACnetDeviceObjectPropRefList(texts); break;
				case DataType.BACnetPriorityArray:			dlg = NewPriorityArray(texts, 3); break;
				case DataType.BACnetPriorityArrayAnalog:	dlg = NewPriorityArray(texts, 0); break;
				case DataType.BACnetPriorityArrayBinary:	dlg = NewPriorityArray(texts, 1); break;
				case DataType.BACnetPriorityArrayMulti:		dlg = NewPriorityArray(texts, 2); break;
				case DataType.BACnetObjectIdentifier:		dlg = new frmBACnetObjectIdentifier(texts); break;
				case DataType.BACnetLimitEnable:			dlg = new frmBACnetLimitEnable(texts); break;
				case DataType.BACnetDateTime:				dlg = new frmBACnetDateTime(texts); break;
				case DataType.BACnetEventTimeStamps:		dlg = new frmBACnetEventTimeStamps(texts); break;
				case DataType.BACnetTimeStamp:				dlg = new frmBACnetTimeStamp(texts); break;
				case DataType.BACnetPrescale:				dlg = new frmBACnetPrescale(texts); break;
				case DataType.BACnetEventParameter:			dlg = new frmBACnetEventParameter(texts); break;
				case DataType.BACnetLogRecordList:
				case DataType.TrendlogBuffer:				dlg = new frmBACnetLogRecordList(texts); break;
				case DataType.BACnetDestinationList:		dlg = new frmBACnetDestinationList(texts); break;
				case DataType.BACnetCOVSubscriptionList:	dlg = new frmBACnetCOVSubscriptionList(texts); break;
				case DataType.BACnetPriority:				dlg = new frmBACnetPriority(texts); break;
				case DataType.BACnetWeeklyScheduleAnalog:	any = AnyType.Real; goto case DataType.BACnetWeeklySchedule;
				case DataType.BACnetWeeklyScheduleBinary:	any = AnyType.BinaryPV; goto case DataType.BACnetWeeklySchedule;
				case DataType.BACnetWeeklyScheduleUnsigned:	any = AnyType.Unsigned; goto case DataType.BACnetWeeklySchedule;
				case DataType.BACnetWeeklySchedule:			dlg = new frmBACnetWeeklySchedule(texts); break;
				case DataType.BACnetExceptionScheduleAnalog:	any = AnyType.Real; goto case DataType.BACnetExceptionSchedule;
				case DataType.BACnetExceptionScheduleBinary:	any = AnyType.BinaryPV; goto case DataType.BACnetExceptionSchedule;
				case DataType.BACnetExceptionScheduleUnsigned:	any = AnyType.Unsigned; goto case DataType.BACnetExceptionSchedule;
				case DataType.BACnetExceptionSchedule:		dlg = new frmBACnetExceptionSchedule(texts); break;
				case DataType.BACnetObjPropReference:		dlg = new frmBACnetObjPropReference(texts); break;
				case DataType.BACnetDevObjPropReference:	dlg = new frmBACnetDevObjPropReference(texts); break;
				case DataType.BACnetCharStringArray:
				case DataType.BACnetEventMessageText:		dlg = new frmBACnetCharStringArray(texts); break;
				case DataType.BACnetUIntArray:				dlg = new frmBACnetUIntArray(texts); break;
				case DataType.BACnetActionArray:			dlg = new frmBACnetActionList(texts); break;
				case DataType.BACnetCalendarList:			dlg = new frmBACnetCalendarList(texts); break;
				case DataType.ReadAccessSpecificationList:	dlg = new frmReadAccessSpecificationList(texts); break;
				case DataType.BACnetRecipientList:			dlg = new frmBACnetRecipientList(texts); break;
				case DataType.BACnetAddressBindingList:		dlg = new frmBACnetAddressBindingList(texts); break;
				case DataType.BACnetVtSessionList:			dlg = new frmBACnetVtSessionList(texts); break;
				case DataType.BACnetVtClassList:			dlg = new frmBACnetVtClassList(texts); break;
				case DataType.TimeSyncMode:					dlg = new frmTimeSyncMode(texts); break;
				case DataType.Date:							dlg = new frmBACnetDate(texts); break;
				case DataType.Time:							dlg = new frmBACnetTime(texts); break;
				case DataType.BACnetNullableSchedValueAnalog:	any = AnyType.Real; goto case DataType.BACnetNullableSchedValue;
				case DataType.BACnetNullableSchedValueBinary:	any = AnyType.BinaryPV; goto case DataType.BACnetNullableSchedValue;
				case DataType.BACnetNullableSchedValueUnsigned:	any = AnyType.Unsigned; goto case DataType.BACnetNullableSchedValue;
				case DataType.BACnetNullableSchedValue:		dlg = new frmBACnetNullableSchedValue(texts); break;
			}
			if (dlg != null)
				dlg.TypeAny = any;
			return dlg;
		}

		/// <summary>
		/// The priority array's value type: 0 real, 1 binary, 2 multi-state, 3 any text.
		/// </summary>
		private static DatatypeBaseForm NewPriorityArray(DTTextCtrl texts, uint nType)
		{
			frmBACnetPriorityArray dlg = new frmBACnetPriorityArray(texts);
			dlg.Type = nType;
			return dlg;
		}
	}
}
