/*
 * Declares an internal interface with one read-write IPAddress property.
 */
using System.Net;
using System.ComponentModel;

namespace IpBox
{
  [ToolboxItem(true)]
	internal interface IpBox_Control
	{
    IPAddress GetIPAddress {get; set;}
	}
}
