using System.Windows.Forms;

namespace GalraRo
{
	/// <summary>
	/// Base class of the dialogs: F1 opens the help of the main form at the keyword sHelpKey.
	/// </summary>
	public class CallHelpForm : Form
	{
		public string sHelpKey = null;

		public CallHelpForm()
		{
			this.KeyPreview = true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				// The dialogs are shown with the main form (or another dialog) as owner.
				Form frm = this.Owner;
				while (frm != null && !(frm is frmPCD3Main))
					frm = frm.Owner;
				if (frm == null)
					foreach (Form f in Application.OpenForms)
						if (f is frmPCD3Main)
							frm = f;
				if (frm != null)
				{
					((frmPCD3Main)frm).ShowHelp(sHelpKey);
					e.Handled = true;
				}
			}
			base.OnKeyDown(e);
		}
	}
}
