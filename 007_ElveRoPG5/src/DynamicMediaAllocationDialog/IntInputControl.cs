/*
 * A label and a text box edit one IntValueDescription in the media allocation dialog. The Value
 * setter shows the current number. GetValue parses the text back into that same description and
 * lets it validate itself, so Value must be set before SetDefault or GetValue is called.
 */
namespace ElveRo.PG5.DynamicMediaAllocationDialog
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using ElveRo.PG5.DynamicMediaAllocation;

	/// <summary>
	/// Number editor for an int value description.
	/// </summary>
	public class IntInputControl : System.Windows.Forms.UserControl, IMediaControl
	{
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox;

		private IntValueDescription intValue;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.label.Location = new System.Drawing.Point(3, 4);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(180, 17);
			this.textBox.Location = new System.Drawing.Point(186, 1);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(60, 20);
			this.textBox.TabIndex = 1;
			this.Controls.Add(this.label);
			this.Controls.Add(this.textBox);
			this.Name = "IntInputControl";
			this.Size = new System.Drawing.Size(424, 23);
			this.ResumeLayout(false);
		}
		#endregion

		public IntInputControl()
		{
			InitializeComponent();
		}

		public string LabelText
		{
			get { return this.label.Text; }
			set { this.label.Text = value; }
		}

		[Browsable(false)]
		public IntValueDescription Value
		{
			get { return this.intValue; }
			set
			{
				this.intValue = value;
				// The number is copied into the box when Value is assigned, and later changes to
				// the description are not shown until Value is set again.
				this.textBox.Text = value.Value.ToString();
			}
		}

		#region IMediaControl Members

		public void SetDefault()
		{
			this.textBox.Text = this.intValue.DefaultValue.ToString();
		}

		/// <summary>
		/// Reads the shown number into the description and checks it against its limits.
		/// </summary>
		public ValidationResult GetValue(out string sMessage)
		{
			int iValue;
			// Text that is not an int after trimming, including empty text, is an error and leaves
			// the description unchanged.
			if (!int.TryParse(this.textBox.Text.Trim(), out iValue))
			{
				sMessage = "Enter a number.";
				return ValidationResult.Error;
			}
			// The description is written before it is validated, so a value that gets a warning or
			// an error stays stored in it.
			this.intValue.Value = iValue;
			return this.intValue.Validate(out sMessage);
		}

		public void SetReadOnly()
		{
			this.textBox.ReadOnly = true;
		}

		#endregion
	}
}
