/*
 * Edits a MediasAllocation in place, so Medias must be set before the dialog is shown. On Load one
 * input control is built per setting, stacked in panelMedias and kept in mediaControls in the same
 * order. OK runs CheckMedias, which reads every control back into the shared descriptions and then
 * checks the ranges against each other with CheckAllocation. An error keeps the dialog open, and a
 * warning needs the user's consent to close. Default changes only what the controls show until OK
 * reads them back.
 */
namespace ElveRo.PG5.DynamicMediaAllocationDialog
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ElveRo.PG5.DynamicMediaAllocation;

	/// <summary>
	/// Dialog box to edit the dynamic media allocation of a controller. The medias given are
	/// edited in place, and only a valid allocation closes the dialog with OK.
	/// </summary>
	public class MediaAllocationDialog : System.Windows.Forms.Form
	{
		private MediasAllocation medias;
		private bool bReadOnly;
		/// <summary>
		/// The order of this list is the layout and tab order, and it decides whose message
		/// CheckMedias reports first.
		/// </summary>
		private List<IMediaControl> mediaControls = new List<IMediaControl>();

		private System.Windows.Forms.Panel panelMedias;
		private System.Windows.Forms.Button buttonDefault;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public MediaAllocationDialog()
		{
			InitializeComponent();
		}

		public MediasAllocation Medias
		{
			get { return this.medias; }
			set { this.medias = value; }
		}

		public bool ReadOnly
		{
			get { return this.bReadOnly; }
			set { this.bReadOnly = value; }
		}

		private void MediaAllocationDialog_Load(object sender, System.EventArgs e)
		{
			// The boolean setting has no helper like AddInt or AddRange, so it is built here and
			// passed to AddControl directly.
			BoolInputControl boolControl = new BoolInputControl();
			boolControl.Value = medias.HasVolatileFlags;
			AddControl(boolControl, "Volatile flags");
			AddInt(medias.LastVolatileFlag, "Last volatile flag");
			AddRange(medias.VolatileFlags, "Dynamic volatile flags");
			AddRange(medias.Flags, "Dynamic flags");
			AddInt(medias.LastTimer, "Last timer");
			AddInt(medias.TimerTimebase, "Timer timebase (ms)");
			AddRange(medias.Timers, "Dynamic timers");
			AddRange(medias.Counters, "Dynamic counters");
			AddRange(medias.Registers, "Dynamic registers");
			AddRange(medias.Texts, "Dynamic texts");
			AddRange(medias.DataBlocks, "Dynamic data blocks");
			AddRange(medias.RAMTexts, "Dynamic RAM texts");
			AddRange(medias.RAMDataBlocks, "Dynamic RAM data blocks");

			// In read-only mode every control is locked and OK and Default are disabled, so
			// nothing is written back; Cancel still closes the dialog.
			if (bReadOnly)
			{
				foreach (IMediaControl control in mediaControls)
					control.SetReadOnly();
				buttonOK.Enabled = false;
				buttonDefault.Enabled = false;
			}
		}

		private void AddInt(IntValueDescription value, string sLabel)
		{
			IntInputControl control = new IntInputControl();
			control.Value = value;
			AddControl(control, sLabel);
		}

		private void AddRange(RangeValueDescription value, string sLabel)
		{
			RangeInputControl control = new RangeInputControl();
			control.Value = value;
			AddControl(control, sLabel);
		}

		private void AddControl(UserControl control, string sLabel)
		{
			((IMediaControl)control).LabelText = sLabel;
			// The cast above requires every control to implement IMediaControl. Each control sits
			// 26 pixels below the previous one, so the fourth control (Count 3) goes to y = 78;
			// with a height of 23 this leaves a 3-pixel gap.
			control.Location = new System.Drawing.Point(0, mediaControls.Count * 26);
			control.TabIndex = mediaControls.Count;
			panelMedias.Controls.Add(control);
			mediaControls.Add((IMediaControl)control);
		}

		/// <summary>
		/// Reads every control into the medias and checks them: the first error, or else the
		/// first warning, gives the result and its message.
		/// </summary>
		public ValidationResult CheckMedias(out string sMessage)
		{
			// Reading goes on after a warning, so later controls are still written, and only the
			// first warning's message is kept. The first error returns at once, and the controls
			// after it are not read.
			ValidationResult result = ValidationResult.Valid;
			sMessage = string.Empty;
			foreach (IMediaControl control in mediaControls)
			{
				string sControlMessage;
				ValidationResult controlResult = control.GetValue(out sControlMessage);
				if (controlResult == ValidationResult.Error)
				{
					sMessage = control.LabelText + ": " + sControlMessage;
					return ValidationResult.Error;
				}
				if (controlResult == ValidationResult.Warning && result == ValidationResult.Valid)
				{
					sMessage = control.LabelText + ": " + sControlMessage;
					result = ValidationResult.Warning;
				}
			}
			string sOverlap;
			// The cross-range check runs only when no control gave an error, and its error message
			// replaces any warning message.
			if (CheckAllocation(medias, out sOverlap) == ValidationResult.Error)
			{
				sMessage = sOverlap;
				return ValidationResult.Error;
			}
			return result;
		}

		/// <summary>
		/// Checks the ranges that share one address space: timers lie up to the last timer and
		/// counters above it, volatile flags up to the last volatile flag and apart from the
		/// dynamic flags, and the RAM texts and data blocks apart from the texts and data blocks.
		/// </summary>
		public static ValidationResult CheckAllocation(MediasAllocation medias, out string sMessage)
		{
			sMessage = string.Empty;
			// The checks run in this order and only the first failing one sets the message. For
			// example, with LastTimer 99, timers 50-120 fail here, and counters 80-200 fail the
			// next check because 80 <= 99.
			if (medias.Timers.Values.LastValue > medias.LastTimer.Value)
				sMessage = string.Format("The dynamic timers {0} go beyond the last timer {1}.", medias.Timers.Values, medias.LastTimer.Value);
			else if (medias.Counters.Values.FirstValue <= medias.LastTimer.Value)
				sMessage = string.Format("The dynamic counters {0} overlap the timers 0-{1}.", medias.Counters.Values, medias.LastTimer.Value);
			else if (medias.HasVolatileFlags.Value && medias.VolatileFlags.Values.LastValue > medias.LastVolatileFlag.Value)
				sMessage = string.Format("The dynamic volatile flags {0} go beyond the last volatile flag {1}.", medias.VolatileFlags.Values, medias.LastVolatileFlag.Value);
			else if (medias.HasVolatileFlags.Value && Overlap(medias.VolatileFlags.Values, medias.Flags.Values))
				sMessage = string.Format("The dynamic volatile flags {0} overlap the dynamic flags {1}.", medias.VolatileFlags.Values, medias.Flags.Values);
			else if (Overlap(medias.Texts.Values, medias.RAMTexts.Values))
				sMessage = string.Format("The dynamic texts {0} overlap the RAM texts {1}.", medias.Texts.Values, medias.RAMTexts.Values);
			else if (Overlap(medias.DataBlocks.Values, medias.RAMDataBlocks.Values))
				sMessage = string.Format("The dynamic data blocks {0} overlap the RAM data blocks {1}.", medias.DataBlocks.Values, medias.RAMDataBlocks.Values);
			// The result is Valid exactly when none of the checks set a message.
			return sMessage.Length == 0 ? ValidationResult.Valid : ValidationResult.Error;
		}

		private static bool Overlap(Range a, Range b)
		{
			// Both ends are inclusive: 10-20 and 20-30 overlap because 20 <= 20 both ways, while
			// 10-19 and 20-30 do not.
			return a.FirstValue <= b.LastValue && b.FirstValue <= a.LastValue;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string sMessage;
			ValidationResult result = CheckMedias(out sMessage);
			// On an error the dialog stays open for correction, while the values already read
			// remain in the descriptions.
			if (result == ValidationResult.Error)
			{
				MessageBox.Show(this, sMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// A warning closes the dialog only when the user answers Yes; otherwise it stays open.
			if (result == ValidationResult.Warning &&
				MessageBox.Show(this, sMessage + "\nKeep this allocation?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// Setting DialogResult on the modal form closes it with OK.
			this.DialogResult = DialogResult.OK;
		}

		private void buttonDefault_Click(object sender, System.EventArgs e)
		{
			// The int and range controls only change their shown text here, and that text reaches
			// the descriptions when OK reads it back.
			foreach (IMediaControl control in mediaControls)
				control.SetDefault();
		}

		private void InitializeComponent()
		{
			this.panelMedias = new System.Windows.Forms.Panel();
			this.buttonDefault = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// panelMedias
			// 
			this.panelMedias.Location = new System.Drawing.Point(12, 12);
			this.panelMedias.Name = "panelMedias";
			this.panelMedias.Size = new System.Drawing.Size(424, 338);
			this.panelMedias.TabIndex = 0;
			// 
			// buttonDefault
			// 
			this.buttonDefault.Location = new System.Drawing.Point(12, 362);
			this.buttonDefault.Name = "buttonDefault";
			this.buttonDefault.Size = new System.Drawing.Size(75, 23);
			this.buttonDefault.TabIndex = 1;
			this.buttonDefault.Text = "&Default";
			this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(280, 362);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(361, 362);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// MediaAllocationDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(448, 397);
			this.Controls.Add(this.panelMedias);
			this.Controls.Add(this.buttonDefault);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MediaAllocationDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dynamic Media Allocation";
			this.Load += new System.EventHandler(this.MediaAllocationDialog_Load);
			this.ResumeLayout(false);
		}
	}
}
