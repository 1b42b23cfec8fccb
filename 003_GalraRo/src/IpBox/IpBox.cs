using System.Net;
using System.Windows.Forms;

namespace IpBox
{
	/// <summary>
	/// Input box for an IP address in dotted form.
	/// </summary>
	public class IpBox : UserControl, IpBox_Control
	{
		private TextBox tb_IP = new TextBox();

		public IpBox()
		{
			tb_IP.Dock = DockStyle.Fill;
			tb_IP.MaxLength = 15;
			this.Controls.Add(tb_IP);
		}

		/// <summary>The address as text, for example "192.168.1.1".</summary>
		public string IP
		{
			get { return tb_IP.Text.Trim(); }
			set { tb_IP.Text = value; }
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
