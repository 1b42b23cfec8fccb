using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace IpBox
{
	/// <summary>
	/// Input box for an IP address in dotted form.
	/// </summary>
	public class IpBox : UserControl, IpBox_Control
	{
		private TextBox tb_IP = new TextBox();
		private string sValid = "";

		public IpBox()
		{
			tb_IP.Dock = DockStyle.Fill;
			tb_IP.MaxLength = 15;
			this.Controls.Add(tb_IP);
			// On leaving, the box keeps its text only as a valid dotted address, else the last one.
			tb_IP.Leave += delegate
			{
				IPAddress addr = GetIPAddress;
				if (addr != null && addr.AddressFamily == AddressFamily.InterNetwork && addr.ToString() == IP)
					sValid = IP;
				else
					tb_IP.Text = sValid;
			};
		}

		/// <summary>The address as text, for example "192.168.1.1".</summary>
		public string IP
		{
			get { return tb_IP.Text.Trim(); }
			set { tb_IP.Text = sValid = value; }
		}

		/// <summary>The address, or null while the text is no valid address.</summary>
		public IPAddress GetIPAddress
		{
			get
			{
				IPAddress addr;
				return IPAddress.TryParse(IP, out addr) ? addr : null;
			}
			set
			{
				if (value != null)
					IP = value.ToString();
			}
		}
	}
}
