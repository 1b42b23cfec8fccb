/*
 * Helpers shared by the forms. One extension method restyles buttons and group boxes to the system
 * flat style, but only when the DoFlat switch is on. Another pins a resizable dialog's current
 * size as its minimum.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Globalization;

namespace GalraRo
{
	/// <summary>
	/// SystemTools has a few methods as helper, for convenience reasons
	/// </summary>
	public static class SystemTools
	{
		/// <summary>
		/// Read once when the type initializes, so a later change of the current culture is not
		/// reflected here.
		/// </summary>
		public static String decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		public static bool DoFlat = false;

		public static void ToFlatStyle(this System.Windows.Forms.Control.ControlCollection coll)
		{
			// DoFlat defaults to false, which makes every call a no-op until something sets it.
			if (!DoFlat)
				return;
			foreach (Control ctl in coll)
			{
				if (ctl is ButtonBase)
					(ctl as ButtonBase).FlatStyle = FlatStyle.System;
				else
					if (ctl is GroupBox)
					(ctl as GroupBox).FlatStyle = FlatStyle.System;

				// Recursion reaches nested containers, for example a button inside a group box.
				SystemTools.ToFlatStyle(ctl.Controls);
			}
		}

		public static void ResizeDialogToDPI(Form Dlg)
		{
			if (Dlg.FormBorderStyle == FormBorderStyle.Sizable || Dlg.FormBorderStyle == FormBorderStyle.SizableToolWindow)
			{
				try
				{
					// A zero maximum means there is no upper limit; with the current size as the
					// minimum, the dialog can grow but not shrink. Fixed-border dialogs are left
					// untouched.
					Dlg.MaximumSize = new Size(0, 0);
					Dlg.MinimumSize = Dlg.Size;
				}
				catch (Exception exc) { Trace.WriteLine("ResizeDialogToDPI(...) failed", exc.Message); }
			}
		}
	}
}
