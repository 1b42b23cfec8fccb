/*
 * Lets a string property of a PropertyTable be edited through a modal open-file dialog. EditValue
 * finds the property's PropertySpecFile by display name, fills the dialog from its
 * dialogParameters and returns the dialog's file name; non-string values and other spec types come
 * back unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace ElveRo.PG5.XmlPropertyGrid
{
	/// <summary>
	/// Editor that lets a file name be picked through an open file dialog.
	/// </summary>
	public class FileNameEditor : UITypeEditor 
	{
		/// <summary>
		/// Static, so one owner window is shared by every instance and passed to each dialog's
		/// ShowDialog.
		/// </summary>
		public static IWin32Window parent;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{
			return false;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			if (value.GetType()!=typeof(string))
				return value;

			PropertyTable table = (PropertyTable)context.Instance;
			// The spec is found by the grid row's display name, so it must match the name
			// registered in table.Properties.
			int i = table.Properties.IndexOf(context.PropertyDescriptor.DisplayName);
			PropertySpecFile propertySpecString =table.Properties[i] as PropertySpecFile;
			if (propertySpecString!=null)
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Title = propertySpecString.dialogParameters.WindowTitle;
				openFileDialog.FileName = (string)value;
				openFileDialog.Filter = propertySpecString.dialogParameters.Filter;
				openFileDialog.CheckFileExists = (bool) propertySpecString.dialogParameters.CheckFileExists;
				openFileDialog.ShowDialog(parent);

				return openFileDialog.FileName;
			}
			return value;
		}
	}
}
