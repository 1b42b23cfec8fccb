using System.Xml.Serialization;
namespace GalraRo
{
	/// <summary>
	/// Summary description for BACnet_PTP_ListPwd.
	/// </summary>
	public class BACnet_PTP_ListPwd
	{
		public BACnet_PTP_ListPwd()
		{
		}
		/// <summary>
		/// One password entry for the point-to-point password list.
		/// </summary>
		public string			sPassword="";
		public string			sIdentification="";
	}
}
