/*
 * Edits one boolean value description through a checkbox. Callers assign Value first, which shows
 * its flag; clicks write the checkbox state back into that same description and raise BoolChange
 * only when the flag actually changes.
 */
namespace ElveRo.PG5.DynamicMediaAllocationDialog
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using ElveRo.PG5.DynamicMediaAllocation;

	/// <summary>
	/// Checkbox editor for a boolean value description.
	/// </summary>
	public class BoolInputControl : System.Windows.Forms.UserControl, IMediaControl
	{
		private System.Windows.Forms.CheckBox checkBox;


		private BoolChangeEventDelegate boolChangeHandler;

		private BoolValueDescription boolValue;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.checkBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBox
			// 
			this.checkBox.Location = new System.Drawing.Point(3, 1);
			this.checkBox.Name = "checkBox";
			this.checkBox.Size = new System.Drawing.Size(180, 17);
			this.checkBox.TabIndex = 17;
			this.checkBox.Text = "Text";
			this.checkBox.UseVisualStyleBackColor = true;
			this.checkBox.Click += new System.EventHandler(this.checkBox_Click);
			// 
			// BoolInputControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBox);
			this.Name = "BoolInputControl";
			this.Size = new System.Drawing.Size(188, 21);
			this.ResumeLayout(false);

		}
		#endregion

		public event BoolChangeEventDelegate BoolChange
		{
			add
			{
				boolChangeHandler += value;
			}
			remove
			{
				boolChangeHandler -= value;
			}
		}
    

		public BoolInputControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		public string LabelText
		{
			get { return this.checkBox.Text;}
			set 
			{
				this.checkBox.Text = value;
			}
		}

		[Browsable(false)]
		public BoolValueDescription Value 
		{
			get 
			{ 
				// Syncs the on-screen state first; returns null if no description was assigned.
				if (this.boolValue != null)
				{
					this.boolValue.Value = this.checkBox.Checked;
				}

				return this.boolValue; 
			}
			set 
			{ 
				// Null is ignored, keeping the previous description.
				if (value != null)
				{
					this.boolValue = value;
					this.SetValue();
				}
			}
		}

		private void SetValue()
		{

			this.checkBox.Checked = this.boolValue.Value;
		}

		private void checkBox_Click(object sender, System.EventArgs e)
		{
			// Needs Value assigned first; a click that leaves the flag unchanged raises nothing.
			if (this.checkBox.Checked == this.boolValue.Value)
			{
				//Ignore setting if no actual change
				return;
			}

			this.boolValue.Value = this.checkBox.Checked;

			if (boolChangeHandler != null) 
			{
				boolChangeHandler(sender, e);
			}
		}

		#region IMediaControl Members

		public void SetDefault()
		{
			// Only the checkbox changes; the description keeps its old flag until GetValue or the
			// Value getter copies it. Handlers get null arguments.
			if (this.checkBox.Checked != this.boolValue.DefaultValue)
			{
				this.checkBox.Checked = this.boolValue.DefaultValue;

				if (boolChangeHandler != null)
				{
					boolChangeHandler(null, null);
				}
			}
		}

		public ValidationResult GetValue(out string sMessage)
		{
			// A checkbox cannot hold invalid input, so this is always Valid.
			sMessage = string.Empty;
			this.boolValue.Value = this.checkBox.Checked;
			return ValidationResult.Valid;
		}

		public void SetReadOnly()
		{
			this.checkBox.Enabled = false;
		}

		#endregion
	}
}
