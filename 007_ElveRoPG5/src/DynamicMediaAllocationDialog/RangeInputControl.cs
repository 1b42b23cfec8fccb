/*
 * Two text boxes edit the first and last address of one RangeValueDescription, and a label shows
 * its Used count. As with the int control, the Value setter fills the boxes and GetValue writes a
 * parsed Range back into the same description before validating it.
 */
namespace ElveRo.PG5.DynamicMediaAllocationDialog
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using ElveRo.PG5.DynamicMediaAllocation;

	/// <summary>
	/// First and last address editor for a range value description, with the count the program
	/// uses.
	/// </summary>
	public class RangeInputControl : System.Windows.Forms.UserControl, IMediaControl
	{
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBoxFirst;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.TextBox textBoxLast;
		private System.Windows.Forms.Label labelUsed;

		private RangeValueDescription rangeValue;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.textBoxFirst = new System.Windows.Forms.TextBox();
			this.labelTo = new System.Windows.Forms.Label();
			this.textBoxLast = new System.Windows.Forms.TextBox();
			this.labelUsed = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.label.Location = new System.Drawing.Point(3, 4);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(180, 17);
			this.textBoxFirst.Location = new System.Drawing.Point(186, 1);
			this.textBoxFirst.Name = "textBoxFirst";
			this.textBoxFirst.Size = new System.Drawing.Size(60, 20);
			this.textBoxFirst.TabIndex = 1;
			this.labelTo.Location = new System.Drawing.Point(250, 4);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(12, 17);
			this.labelTo.Text = "-";
			this.textBoxLast.Location = new System.Drawing.Point(264, 1);
			this.textBoxLast.Name = "textBoxLast";
			this.textBoxLast.Size = new System.Drawing.Size(60, 20);
			this.textBoxLast.TabIndex = 2;
			this.labelUsed.Location = new System.Drawing.Point(332, 4);
			this.labelUsed.Name = "labelUsed";
			this.labelUsed.Size = new System.Drawing.Size(90, 17);
			this.Controls.Add(this.label);
			this.Controls.Add(this.textBoxFirst);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.textBoxLast);
			this.Controls.Add(this.labelUsed);
			this.Name = "RangeInputControl";
			this.Size = new System.Drawing.Size(424, 23);
			this.ResumeLayout(false);
		}
		#endregion

		public RangeInputControl()
		{
			InitializeComponent();
		}

		public string LabelText
		{
			get { return this.label.Text; }
			set { this.label.Text = value; }
		}

		[Browsable(false)]
		public RangeValueDescription Value
		{
			get { return this.rangeValue; }
			set
			{
				this.rangeValue = value;
				ShowRange(value.Values);
				// Used is shown once, when Value is set, and is not updated when the range is
				// edited or reset.
				this.labelUsed.Text = "Used: " + value.Used.ToString();
			}
		}

		private void ShowRange(Range range)
		{
			this.textBoxFirst.Text = range.FirstValue.ToString();
			this.textBoxLast.Text = range.LastValue.ToString();
		}

		#region IMediaControl Members

		public void SetDefault()
		{
			// The default range is shown without being stored, and GetValue stores it later if the
			// user confirms.
			ShowRange(this.rangeValue.DefaultValues);
		}

		/// <summary>
		/// Reads the shown range into the description and checks it against its limits.
		/// </summary>
		public ValidationResult GetValue(out string sMessage)
		{
			// The two boxes are joined as "first-last", for example "3000" and "3999" give
			// "3000-3999", so that one parse reads both. A null result is reported as an error and
			// leaves the description unchanged.
			Range range = Range.Parse(this.textBoxFirst.Text.Trim() + "-" + this.textBoxLast.Text.Trim());
			if (range == null)
			{
				sMessage = "Enter the first and the last address, the first not above the last.";
				return ValidationResult.Error;
			}
			// The range is stored before it is validated, so a range that gets a warning or an
			// error stays in the description.
			this.rangeValue.Values = range;
			return this.rangeValue.Validate(out sMessage);
		}

		public void SetReadOnly()
		{
			this.textBoxFirst.ReadOnly = true;
			this.textBoxLast.ReadOnly = true;
		}

		#endregion
	}
}
