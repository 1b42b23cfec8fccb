/*
 * Builds a fixed-size dialog that lists five version strings from sVerInfo, one label per row, and
 * closes through a single OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Shows the version of the program and of the configuration file that PCD3Config read.
	/// </summary>
	public class ABoutConfig : Form
	{
		public ABoutConfig()
		{
			this.Text = "About Configuration";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(320, 170);
			string[,] lines = {
				{ "Version:", sVerInfo.cVersion },
				{ "Config format expected:", sVerInfo.cConfigFormat },
				{ "Config format found:", sVerInfo.cConfigFormatFound },
				{ "Config subversion:", sVerInfo.cConfigSubersion },
				{ "User version:", sVerInfo.cUserVersion } };
			// Each row joins the caption and the value with a space and sits 24 pixels below the
			// previous one, so rows 0 to 4 land at y 12 to 108, above the button at 136.
			for (int i = 0; i < lines.GetLength(0); i++)
			{
				Label la = new Label();
				la.Text = lines[i, 0] + " " + lines[i, 1];
				la.Name = "la_Info" + i;
				la.Location = new Point(12, 12 + i * 24);
				la.Size = new Size(296, 20);
				this.Controls.Add(la);
			}
			Button bu_OK = new Button();
			bu_OK.Text = "OK";
			bu_OK.DialogResult = DialogResult.OK;
			bu_OK.Location = new Point(124, 136);
			this.Controls.Add(bu_OK);
			this.AcceptButton = bu_OK;
			// Escape presses the same button, so closing with Escape also returns OK.
			this.CancelButton = bu_OK;
			SystemTools.ToFlatStyle(Controls);
		}
	}
}
