using System.Xml.Serialization;
namespace GalraRo
{
	/// <summary>
	/// Summary description for BACnet_BBMD_ListFormat.
	/// </summary>
	public class BACnet_BBMD_ListFormat
	{
		public BACnet_BBMD_ListFormat()
		{
		}
		/// <summary>
		/// Default entry for a new broadcast-management list row; nPort 0xBAC0 is 47808.
		/// </summary>
		public string		sAddr="192.168.191.1";
		public string		sMask="255.255.255.255";
		public int		nPort=0xBAC0;
	}
}
