/*
 * Lets the user tick network groups for a port's client side and server side, and turns each
 * list's ticks into an int bit mask and back. The constructor fills both lists with 32 items, so
 * set ClientFlags and ServerFlags only after construction. ReadOnly turns off both lists and OK
 * together.
 */
namespace ElveRo.PG5.NetworkGroupsDialog
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog box to choose the network groups of a TCP/IP port: one bit a group, for the groups
	/// the port serves as a client and those it serves as a server.
	/// </summary>
	public class NetworkGroupsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// One group for each bit of the flags.
		/// </summary>
		private const int iGROUPCOUNT = 32;

		private System.Windows.Forms.Label labelClient;
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.CheckedListBox checkedListBoxClient;
		private System.Windows.Forms.CheckedListBox checkedListBoxServer;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public NetworkGroupsDialog()
		{
			InitializeComponent();
			// The loop counts from 1 for the item text, but the items sit at index 0 up, so "Group
			// 1" is bit 0.
			for (int i = 1; i <= iGROUPCOUNT; i++)
			{
				this.checkedListBoxClient.Items.Add("Group " + i.ToString());
				this.checkedListBoxServer.Items.Add("Group " + i.ToString());
			}
		}

		public int ClientFlags
		{
			get { return GetFlags(this.checkedListBoxClient); }
			set { SetFlags(this.checkedListBoxClient, value); }
		}

		public int ServerFlags
		{
			get { return GetFlags(this.checkedListBoxServer); }
			set { SetFlags(this.checkedListBoxServer, value); }
		}

		/// <summary>
		/// A read-only dialog shows the groups and can only be closed with Cancel.
		/// </summary>
		public bool ReadOnly
		{
			get { return !this.buttonOK.Enabled; }
			set
			{
				this.buttonOK.Enabled = !value;
				this.checkedListBoxClient.Enabled = !value;
				this.checkedListBoxServer.Enabled = !value;
			}
		}

		private static int GetFlags(CheckedListBox list)
		{
			int iFlags = 0;
			// Ticking Group 1 and Group 3 gives 1 | 4 = 5; Group 32 sets bit 31, which makes the
			// int negative.
			for (int i = 0; i < list.Items.Count; i++)
				if (list.GetItemChecked(i))
					iFlags |= 1 << i;
			return iFlags;
		}

		private static void SetFlags(CheckedListBox list, int iFlags)
		{
			// Each item is set or cleared from its bit, so earlier ticks are replaced, not kept.
			for (int i = 0; i < list.Items.Count; i++)
				list.SetItemChecked(i, (iFlags & (1 << i)) != 0);
		}

		private void InitializeComponent()
		{
			this.labelClient = new System.Windows.Forms.Label();
			this.labelServer = new System.Windows.Forms.Label();
			this.checkedListBoxClient = new System.Windows.Forms.CheckedListBox();
			this.checkedListBoxServer = new System.Windows.Forms.CheckedListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelClient
			// 
			this.labelClient.Location = new System.Drawing.Point(12, 12);
			this.labelClient.Name = "labelClient";
			this.labelClient.Size = new System.Drawing.Size(150, 16);
			this.labelClient.Text = "&Client groups:";
			// 
			// checkedListBoxClient
			// 
			this.checkedListBoxClient.CheckOnClick = true;
			this.checkedListBoxClient.Location = new System.Drawing.Point(12, 32);
			this.checkedListBoxClient.Name = "checkedListBoxClient";
			this.checkedListBoxClient.Size = new System.Drawing.Size(150, 214);
			this.checkedListBoxClient.TabIndex = 1;
			// 
			// labelServer
			// 
			this.labelServer.Location = new System.Drawing.Point(176, 12);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(150, 16);
			this.labelServer.Text = "&Server groups:";
			// 
			// checkedListBoxServer
			// 
			this.checkedListBoxServer.CheckOnClick = true;
			this.checkedListBoxServer.Location = new System.Drawing.Point(176, 32);
			this.checkedListBoxServer.Name = "checkedListBoxServer";
			this.checkedListBoxServer.Size = new System.Drawing.Size(150, 214);
			this.checkedListBoxServer.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(170, 258);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(251, 258);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// NetworkGroupsDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(340, 293);
			this.Controls.Add(this.labelClient);
			this.Controls.Add(this.checkedListBoxClient);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.checkedListBoxServer);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkGroupsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Network Groups";
			this.ResumeLayout(false);
		}
	}
}
