using System.Xml.Serialization;
namespace GalraRo
{
	/// <summary>
	/// Summary description for BACnet_PTP_ListRemote.
	/// </summary>
	public class BACnet_PTP_ListRemote
	{
		/// <summary>
		/// One remote station entry for the point-to-point remote list.
		/// </summary>
		public BACnet_PTP_ListRemote()
		{
		}
		public int				nBACnetNo=1;
		public string			sRemoteNo="";
		public string			sPassword="";
	}
}
