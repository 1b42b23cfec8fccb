/*
 * Edits a time of day as four numeric fields (hour, minute, second and hundredths), where -1 marks
 * a field as unspecified. ScanPropertyString reads the inherited sPropertyString into the fields
 * and clamps each number into its field's range. BuildPropertyString writes the fields back as
 * "hh:mm:ss.hh" text, with '?' for each unspecified part.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan{
	public class ctrlBACnetTime : DataTypeBaseCtrl {
		private System.Windows.Forms.Label	txtHour;
		private System.Windows.Forms.Label	txtMinute;
		private System.Windows.Forms.Label	txtSecond;
		private System.Windows.Forms.Label	txtHundred;
		/// <summary>
		/// Each of these inputs accepts -1, shown by the label as unspecified, up to its unit's
		/// maximum (23, 59, 59, 99).
		/// </summary>
		private ExtendedComponents.ExtNumericUpDown	nudHour;
		private ExtendedComponents.ExtNumericUpDown	nudMinute;
		private ExtendedComponents.ExtNumericUpDown	nudSecond;
		private ExtendedComponents.ExtNumericUpDown	nudHundreths;
		private System.Windows.Forms.Label	txtUnsp;
		private System.ComponentModel.IContainer components;

		public ctrlBACnetTime(){
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing){
			if(disposing && components != null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Vom Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent(){
			this.txtHour = new System.Windows.Forms.Label();
			this.txtMinute = new System.Windows.Forms.Label();
			this.txtSecond = new System.Windows.Forms.Label();
			this.txtHundred = new System.Windows.Forms.Label();
			this.nudHour = new ExtendedComponents.ExtNumericUpDown();
			this.nudMinute = new ExtendedComponents.ExtNumericUpDown();
			this.nudSecond = new ExtendedComponents.ExtNumericUpDown();
			this.nudHundreths = new ExtendedComponents.ExtNumericUpDown();
			this.txtUnsp = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudHour)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMinute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHundreths)).BeginInit();
			this.SuspendLayout();
			// 
			// txtHour
			// 
			this.txtHour.Location = new System.Drawing.Point(8, 16);
			this.txtHour.Name = "txtHour";
			this.txtHour.Size = new System.Drawing.Size(56, 23);
			this.txtHour.TabIndex = 0;
			this.txtHour.Text = "Hour";
			// 
			// txtMinute
			// 
			this.txtMinute.Location = new System.Drawing.Point(72, 16);
			this.txtMinute.Name = "txtMinute";
			this.txtMinute.Size = new System.Drawing.Size(64, 23);
			this.txtMinute.TabIndex = 1;
			this.txtMinute.Text = "Minute";
			// 
			// txtSecond
			// 
			this.txtSecond.Location = new System.Drawing.Point(136, 16);
			this.txtSecond.Name = "txtSecond";
			this.txtSecond.Size = new System.Drawing.Size(64, 23);
			this.txtSecond.TabIndex = 2;
			this.txtSecond.Text = "Second";
			// 
			// txtHundred
			// 
			this.txtHundred.Location = new System.Drawing.Point(200, 16);
			this.txtHundred.Name = "txtHundred";
			this.txtHundred.Size = new System.Drawing.Size(72, 23);
			this.txtHundred.TabIndex = 3;
			this.txtHundred.Text = "Hundreths";
			// 
			// nudHour
			// 
			this.nudHour.Location = new System.Drawing.Point(8, 40);
			this.nudHour.Maximum = new System.Decimal(new int[] {
                                                               23,
                                                               0,
                                                               0,
                                                               0});
			this.nudHour.Minimum = new System.Decimal(new int[] {
                                                               1,
                                                               0,
                                                               0,
                                                               -2147483648});
			this.nudHour.Name = "nudHour";
			this.nudHour.Size = new System.Drawing.Size(48, 20);
			this.nudHour.TabIndex = 4;
			this.nudHour.Value = new System.Decimal(new int[] {
                                                              1,
                                                              0,
                                                              0,
                                                              -2147483648});
			// 
			// nudMinute
			// 
			this.nudMinute.Location = new System.Drawing.Point(72, 40);
			this.nudMinute.Maximum = new System.Decimal(new int[] {
                                                                 59,
                                                                 0,
                                                                 0,
                                                                 0});
			this.nudMinute.Minimum = new System.Decimal(new int[] {
                                                                 1,
                                                                 0,
                                                                 0,
                                                                 -2147483648});
			this.nudMinute.Name = "nudMinute";
			this.nudMinute.Size = new System.Drawing.Size(48, 20);
			this.nudMinute.TabIndex = 5;
			this.nudMinute.Value = new System.Decimal(new int[] {
                                                               1,
                                                               0,
                                                               0,
                                                               -2147483648});
			// 
			// nudSecond
			// 
			this.nudSecond.Location = new System.Drawing.Point(136, 40);
			this.nudSecond.Maximum = new System.Decimal(new int[] {
                                                                 59,
                                                                 0,
                                                                 0,
                                                                 0});
			this.nudSecond.Minimum = new System.Decimal(new int[] {
                                                                 1,
                                                                 0,
                                                                 0,
                                                                 -2147483648});
			this.nudSecond.Name = "nudSecond";
			this.nudSecond.Size = new System.Drawing.Size(48, 20);
			this.nudSecond.TabIndex = 6;
			this.nudSecond.Value = new System.Decimal(new int[] {
                                                               1,
                                                               0,
                                                               0,
                                                               -2147483648});
			// 
			// nudHundreths
			// 
			this.nudHundreths.Location = new System.Drawing.Point(200, 40);
			this.nudHundreths.Maximum = new System.Decimal(new int[] {
                                                                    99,
                                                                    0,
                                                                    0,
                                                                    0});
			this.nudHundreths.Minimum = new System.Decimal(new int[] {
                                                                    1,
                                                                    0,
                                                                    0,
                                                                    -2147483648});
			this.nudHundreths.Name = "nudHundreths";
			this.nudHundreths.Size = new System.Drawing.Size(48, 20);
			this.nudHundreths.TabIndex = 7;
			this.nudHundreths.Value = new System.Decimal(new int[] {
                                                                  1,
                                                                  0,
                                                                  0,
                                                                  -2147483648});
			// 
			// txtUnsp
			// 
			this.txtUnsp.Location = new System.Drawing.Point(80, 72);
			this.txtUnsp.Name = "txtUnsp";
			this.txtUnsp.TabIndex = 8;
			this.txtUnsp.Text = "(-1 = unspecified)";
			this.txtUnsp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ctrlBACnetTime
			// 
			this.Controls.Add(this.txtUnsp);
			this.Controls.Add(this.nudHundreths);
			this.Controls.Add(this.nudSecond);
			this.Controls.Add(this.nudMinute);
			this.Controls.Add(this.nudHour);
			this.Controls.Add(this.txtHundred);
			this.Controls.Add(this.txtSecond);
			this.Controls.Add(this.txtMinute);
			this.Controls.Add(this.txtHour);
			this.Name = "ctrlBACnetTime";
			this.Size = new System.Drawing.Size(264, 104);
			((System.ComponentModel.ISupportInitialize)(this.nudHour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMinute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHundreths)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		//-------------------------------------------------------------------------

		protected override bool ScanPropertyString(){
			//empty ?
			if(sPropertyString == null || sPropertyString == "" || sPropertyString == "---" || this.ParentForm == null){
				// An empty string, "---" or a missing parent form clears the string and leaves the
				// fields unchanged. The parent form is needed later as the owner of the error box.
				sPropertyString = "";
				return true;
			}
			sPropertyString = DeleteUnusedBrackets(sPropertyString);
			//empty ?
			if(sPropertyString == null || sPropertyString == "" || sPropertyString == "---" || this.ParentForm == null){
				sPropertyString = "";
				return true;
			}
			//modify timestamp string, make it easier to parse
			sPropertyString = sPropertyString.Replace(":", ",");
			sPropertyString = sPropertyString.Replace(".", ",");
			//scan the sequence, expect a size of 4
			string[] sTimeSeq = ScanSequence(sPropertyString);
			if(sTimeSeq == null || sTimeSeq.Length != 4){
				MessageBox.Show(this.ParentForm, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_TIME_STRING), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// A wrong part count is reported only through the message box. The method still
				// returns true, and the fields keep their previous values.
				return true;
			}
			//set the fields from the strings
			if(IsNumeric(sTimeSeq[0])){
				// Numbers are clamped into range, so "25" gives Math.Min(23, 25) = 23. A
				// non-numeric part such as "?" takes the else branch and becomes -1.
				nudHour.Value = Math.Max(nudHour.Minimum, Math.Min(nudHour.Maximum, decimal.Parse(sTimeSeq[0])));
			}else{
				nudHour.Value = -1;
			}
			if(IsNumeric(sTimeSeq[1])){
				nudMinute.Value = Math.Max(nudMinute.Minimum, Math.Min(nudMinute.Maximum, decimal.Parse(sTimeSeq[1])));
			}else{
				nudMinute.Value = -1;
			}
			if(IsNumeric(sTimeSeq[2])){
				nudSecond.Value = Math.Max(nudSecond.Minimum, Math.Min(nudSecond.Maximum, decimal.Parse(sTimeSeq[2])));
			}else{
				nudSecond.Value = -1;
			}
			if(IsNumeric(sTimeSeq[3])){
				nudHundreths.Value = Math.Max(nudHundreths.Minimum, Math.Min(nudHundreths.Maximum, decimal.Parse(sTimeSeq[3])));
			}else{
				nudHundreths.Value = -1;
			}
			return true;
		}

		/// <summary>
		/// Uses each field's displayed Text, not its Value. A one-character Text gets a leading
		/// '0', so hour 9, minute 5, second -1 and hundredths 0 give "09:05:-1.00", which the final
		/// Replace turns into "09:05:?.00". "-1" is already two characters and is never padded.
		/// </summary>
		protected override bool BuildPropertyString(){
			sPropertyString = "";
			//save the hour
			sPropertyString += nudHour.Text.Length < 2 ? "0" : "";
			sPropertyString += nudHour.Text + ":";
			//save the minute
			sPropertyString += nudMinute.Text.Length < 2 ? "0" : "";
			sPropertyString += nudMinute.Text + ":";
			//save the second
			sPropertyString += nudSecond.Text.Length < 2 ? "0" : "";
			sPropertyString += nudSecond.Text + ".";
			//save the hundreths
			sPropertyString += nudHundreths.Text.Length < 2 ? "0" : "";
			sPropertyString += nudHundreths.Text;
			sPropertyString = sPropertyString.Replace("-1", "?");
			return true;
		}
	} // end class
} // end namespace
