using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;

using ElveRo.PG5.XMLTools;
using ElveRo.PG5.Messages;

namespace ElveRo.PG5.PropertyScript
{
	/// <summary>
	/// Global object for property script.
	/// </summary>
	public sealed class PS_Global
	{
		/// <summary>
		/// The C# script references.
		/// </summary>
		public const string sSCRIPT_REFERENCES =
			"using System;\r\n" +
			"using System.Xml;\r\n" +
			"using System.Collections;\r\n" +
			"using ElveRo.PG5;\r\n" +
			"using ElveRo.PG5.XMLTools;\r\n" +
			"using ElveRo.PG5.Messages;\r\n" +
			"using ElveRo.PG5.DynamicMediaAllocation;\r\n";

		/// <summary>
		/// The C# namespace header.
		/// </summary>
		public const string sSCRIPT_NAMESPACE = "namespace Script\r\n{\r\n";

		/// <summary>
		/// The C# class for the device's property script.
		/// </summary>
		public const string sSCRIPT_CLASSHEADER = "public class PropertyScript\r\n{\r\n";

		/// <summary>
		/// The code header for each device's notification script.
		/// </summary>
		public const string sSCRIPT_NOTIFICATION =
			"public static bool PropertyNotification(XmlElement xPropertyListRoot, string sModifiedPropertyName, XmlElement xDeviceRoot, string sCurrentSlotCat, string sCurrentSlot, string sCurrentSlotFullPath)\r\n" +
			"{\r\n" +
			"PropTool.xPropertiesRoot = xPropertyListRoot;\r\n" +
			"DevTool.xDeviceRoot = xDeviceRoot;\r\n" +
			"bool bPropertyModified = false;\r\n";

		/// <summary>
		/// The code return value for each device's notification script.
		/// </summary>
		public const string sSCRIPT_NOTIFICATION_RET = "\r\nreturn bPropertyModified;\r\n";

		/// <summary>
		/// The code header for each device's validation script.
		/// </summary>
		public const string sSCRIPT_VALIDATION =
			"public static MessageList PropertyValidation(XmlElement xPropertyListRoot, string sItem, string sItemLocation, string sCurrentSlotFullPath)\r\n" +
			"{\r\n" +
			"PropTool.xPropertiesRoot = xPropertyListRoot;\r\n" +
			"MessageList messageList = new MessageList();\r\n";

		/// <summary>
		/// The code return value for each device's validation script.
		/// </summary>
		public const string sSCRIPT_VALIDATION_RET = "\r\nif (messageList.Count == 0)\r\nmessageList.AddMessage(\"OK_0000\", sItem, sItemLocation);\r\nreturn messageList;\r\n";

		/// <summary>
		/// Property script type.
		/// </summary>
		public const string sTYPE_SCRIPT = "Script.PropertyScript";

		/// <summary>
		/// Validation method definition.
		/// </summary>
		public const string sMETHOD_VALIDATION = "PropertyValidation";

		/// <summary>
		/// Notifyication method definition.
		/// </summary>
		public const string sMETHOD_NOTIFICATION = "PropertyNotification";

		/// <summary>
		/// Custom validation script tag.
		/// </summary>
		public const string sTAG_VALIDATIONSCRIPT = "PropertyValidationScript";

		/// <summary>
		/// Custom notification script tag.
		/// </summary>
		public const string sTAG_NOTIFICATIONSCRIPT = "PropertyNotificationScript";

		/// <summary>
		/// Trace switch for the property script handler.
		/// </summary>
		public static TraceSwitch PS_Switch = new TraceSwitch("PS_Switch", "Property script handler trace switch");

	}
}
