/*
 * Dialog for editing a priority value held as text in sProperty: null, real, binary, integer or a
 * free-text constructed value. The Type number picks the one non-null kind offered: 0 real, 1
 * binary, 2 integer, any other value the constructed text. Type must be set before the form is
 * shown, because the Load handler reads it to hide the other editors and then parses sProperty
 * into the controls. OK turns the checked radio button and its editor back into sProperty. Every
 * non-null radio button shares one spot, as do all editors, so only the pair left visible for the
 * chosen Type is seen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DrataVan.ExtendedComponents;

namespace DrataVan
{
	/// <summary>
	/// Summary description for frmBACnetPriorityValue.
	/// </summary>
	public class frmBACnetPriorityValue :  DatatypeBaseForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.GroupBox grpValue;
		private System.Windows.Forms.RadioButton rbNull;
		private System.Windows.Forms.RadioButton rbReal;
		private System.Windows.Forms.RadioButton rbBinary;
		private System.Windows.Forms.RadioButton rbInteger;
		private ExtendedComponents.ExtNumericUpDown nudReal;
		private System.Windows.Forms.ComboBox cbbBinary;
		private ExtendedComponents.ExtNumericUpDown nudInt;
		private System.Windows.Forms.RadioButton rbConstruct;
		private System.Windows.Forms.TextBox tbConstruct;
		/// <summary>
		/// Selects the value kind offered. It is read by the Load handler and by
		/// ScanPropertyString, so changing it after the form is shown does not re-hide controls.
		/// </summary>
		private uint nType;

		public uint Type {
			get { return this.nType; }
			set { this.nType = value; }
		}


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBACnetPriorityValue(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ToFlatStyle(this.Controls);
			// Defaults to the real kind until a caller sets Type.
			this.nType	= 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//********************* Component Designer generated antes ******************

		private void InitializeComponent()
		{
            this.pa_Seperator_001 = new System.Windows.Forms.Panel();
            this.bu_Cancel = new System.Windows.Forms.Button();
            this.bu_OK = new System.Windows.Forms.Button();
            this.grpValue = new System.Windows.Forms.GroupBox();
            this.tbConstruct = new System.Windows.Forms.TextBox();
            this.nudInt = new ExtendedComponents.ExtNumericUpDown();
            this.cbbBinary = new System.Windows.Forms.ComboBox();
            this.nudReal = new ExtendedComponents.ExtNumericUpDown();
            this.rbConstruct = new System.Windows.Forms.RadioButton();
            this.rbInteger = new System.Windows.Forms.RadioButton();
            this.rbBinary = new System.Windows.Forms.RadioButton();
            this.rbReal = new System.Windows.Forms.RadioButton();
            this.rbNull = new System.Windows.Forms.RadioButton();
            this.grpValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReal)).BeginInit();
            this.SuspendLayout();
            // 
            // pa_Seperator_001
            // 
            this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pa_Seperator_001.Location = new System.Drawing.Point(16, 112);
            this.pa_Seperator_001.Name = "pa_Seperator_001";
            this.pa_Seperator_001.Size = new System.Drawing.Size(384, 4);
            this.pa_Seperator_001.TabIndex = 19;
            // 
            // bu_Cancel
            // 
            this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bu_Cancel.Location = new System.Drawing.Point(320, 128);
            this.bu_Cancel.Name = "bu_Cancel";
            this.bu_Cancel.TabIndex = 23;
            this.bu_Cancel.Text = "Cancel";
            // 
            // bu_OK
            // 
            this.bu_OK.Location = new System.Drawing.Point(240, 128);
            this.bu_OK.Name = "bu_OK";
            this.bu_OK.TabIndex = 22;
            this.bu_OK.Text = "OK";
            this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
            // 
            // grpValue
            // 
            this.grpValue.Controls.Add(this.tbConstruct);
            this.grpValue.Controls.Add(this.nudInt);
            this.grpValue.Controls.Add(this.cbbBinary);
            this.grpValue.Controls.Add(this.nudReal);
            this.grpValue.Controls.Add(this.rbConstruct);
            this.grpValue.Controls.Add(this.rbInteger);
            this.grpValue.Controls.Add(this.rbBinary);
            this.grpValue.Controls.Add(this.rbReal);
            this.grpValue.Controls.Add(this.rbNull);
            this.grpValue.Location = new System.Drawing.Point(8, 8);
            this.grpValue.Name = "grpValue";
            this.grpValue.Size = new System.Drawing.Size(392, 96);
            this.grpValue.TabIndex = 24;
            this.grpValue.TabStop = false;
            // 
            // tbConstruct
            // 
            this.tbConstruct.Location = new System.Drawing.Point(128, 58);
            this.tbConstruct.Name = "tbConstruct";
            this.tbConstruct.Size = new System.Drawing.Size(256, 20);
            this.tbConstruct.TabIndex = 8;
            this.tbConstruct.Text = "";
            // 
            // nudInt
            // 
            this.nudInt.Location = new System.Drawing.Point(128, 58);
            this.nudInt.Maximum = new decimal(new int[] {
                                                            -1,
                                                            0,
                                                            0,
                                                            0});
            this.nudInt.Minimum = new decimal(new int[] {
                                                            1,
                                                            0,
                                                            0,
                                                            0});
            this.nudInt.Name = "nudInt";
            this.nudInt.TabIndex = 7;
            this.nudInt.Value = new decimal(new int[] {
                                                          1,
                                                          0,
                                                          0,
                                                          0});
            // 
            // cbbBinary
            // 
            this.cbbBinary.Items.AddRange(new object[] {
                                                           "inactive",
                                                           "active"});
            this.cbbBinary.Location = new System.Drawing.Point(128, 58);
            this.cbbBinary.Name = "cbbBinary";
            this.cbbBinary.Size = new System.Drawing.Size(121, 21);
            this.cbbBinary.TabIndex = 6;
            this.cbbBinary.Text = "inactive";
            // 
            // nudReal
            // 
            this.nudReal.DecimalPlaces = 4;
            this.nudReal.Location = new System.Drawing.Point(128, 58);
            this.nudReal.Maximum = new decimal(new int[] {
                                                             4194302,
                                                             0,
                                                             0,
                                                             0});
            this.nudReal.Minimum = new decimal(new int[] {
                                                             1,
                                                             0,
                                                             0,
                                                             -2147483648});
            this.nudReal.Name = "nudReal";
            this.nudReal.TabIndex = 5;
            // 
            // rbConstruct
            // 
            this.rbConstruct.Location = new System.Drawing.Point(16, 56);
            this.rbConstruct.Name = "rbConstruct";
            this.rbConstruct.TabIndex = 4;
            this.rbConstruct.Text = "constructed Value";
            this.rbConstruct.CheckedChanged += new System.EventHandler(this.rbButtons_CheckedChanged);
            // 
            // rbInteger
            // 
            this.rbInteger.Location = new System.Drawing.Point(16, 56);
            this.rbInteger.Name = "rbInteger";
            this.rbInteger.TabIndex = 3;
            this.rbInteger.Text = "Integer";
            this.rbInteger.CheckedChanged += new System.EventHandler(this.rbButtons_CheckedChanged);
            // 
            // rbBinary
            // 
            this.rbBinary.Location = new System.Drawing.Point(16, 56);
            this.rbBinary.Name = "rbBinary";
            this.rbBinary.TabIndex = 2;
            this.rbBinary.Text = "Binary";
            this.rbBinary.CheckedChanged += new System.EventHandler(this.rbButtons_CheckedChanged);
            // 
            // rbReal
            // 
            this.rbReal.Location = new System.Drawing.Point(16, 56);
            this.rbReal.Name = "rbReal";
            this.rbReal.TabIndex = 1;
            this.rbReal.Text = "Real";
            this.rbReal.CheckedChanged += new System.EventHandler(this.rbButtons_CheckedChanged);
            // 
            // rbNull
            // 
            this.rbNull.Location = new System.Drawing.Point(16, 16);
            this.rbNull.Name = "rbNull";
            this.rbNull.TabIndex = 0;
            this.rbNull.Text = "Null";
            this.rbNull.CheckedChanged += new System.EventHandler(this.rbButtons_CheckedChanged);
            // 
            // frmBACnetPriorityValue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bu_Cancel;
            this.ClientSize = new System.Drawing.Size(410, 167);
            this.Controls.Add(this.grpValue);
            this.Controls.Add(this.bu_Cancel);
            this.Controls.Add(this.bu_OK);
            this.Controls.Add(this.pa_Seperator_001);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBACnetPriorityValue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BACnetPriorityValue";
            this.Load += new System.EventHandler(this.frmBACnetPriorityValue_Load);
            this.grpValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudInt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReal)).EndInit();
            this.ResumeLayout(false);

		}

		//returns true, if the string could be loaded
		protected override bool ScanPropertyString( ) {

			// Empty, null or the placeholder "---" is normalised to an empty string and accepted
			// without touching the controls, so the designer defaults stay.
			if ( sProperty == null || sProperty == "" || sProperty == "---") 
			{
				sProperty = "";
				return ( true );
			}
			// Null is checked first, so any input not matched below stays Null. This covers a
			// numeric string when Type is above 2 and a binary word when Type is not 1.
			this.rbNull.Checked	= true;
			if (string.Compare(sProperty, "NULL") == 0) {
				this.rbNull.Checked	= true;
                }
                else
                {
                    if (IsNumeric(sProperty))
                    {
                        // Numeric input is read according to Type. The real case parses with the
                        // invariant culture, so "12.5" works whatever the local separator is.
                        if (this.nType == 0)
                        {
                            this.rbReal.Checked = true;
                            this.nudReal.Value = decimal.Parse( sProperty, System.Globalization.CultureInfo.InvariantCulture );
                       }
                        else if (this.nType == 1)
                        {
                            this.rbBinary.Checked = true;
                            // Only the exact text "1" gives active; "0" or any other number gives
                            // inactive.
                            if (sProperty == "1")
                                cbbBinary.SelectedIndex = 1;
                            else
                                cbbBinary.SelectedIndex = 0;
                       }
                        else if (this.nType == 2)
                        {
                            this.rbInteger.Checked = true;
                            this.nudInt.Value = int.Parse(sProperty);
                        }
                    }
                    else if ((string.Compare("active", sProperty) == 0) ||
                            (string.Compare("inactive", sProperty) == 0) ||
                            (string.Compare("TRUE", sProperty) == 0) ||
                            (string.Compare("FALSE", sProperty) == 0) ||
                            (string.Compare("T", sProperty) == 0) ||
                            (string.Compare("F", sProperty) == 0))
                    {
                        // Binary words are honoured only for Type 1: active, TRUE and T map to
                        // index 1, and inactive, FALSE and F map to index 0.
                        if (this.nType == 1)
                        {
                            rbBinary.Checked = true;
                            if ((string.Compare("active", sProperty) == 0) ||
                                (string.Compare("TRUE", sProperty) == 0) ||
                                (string.Compare("T", sProperty) == 0))
                                cbbBinary.SelectedIndex = 1;
                            else
                                cbbBinary.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // As a last attempt, a culture-dependent double parse selects real. Text
                        // that is not a number becomes the constructed value only when Type is
                        // above 2; otherwise Null stays checked.
                        try
                        {
                            Double val = Convert.ToDouble(sProperty);
                            this.rbReal.Checked = true;
                            this.nudReal.Value = Convert.ToDecimal(val);
                        }
                        catch (FormatException e)
                        {
                            if (this.nType > 2)
                            {
                                this.rbConstruct.Checked = true;
                                this.tbConstruct.Text = sProperty;
                                e.ToString();
                            }
                        }
                    }
            }
			return ( true );
		}
		
		// returns a text for your property
		protected override bool BuildPropertyString( ) {

			// Without a loaded property nothing is built and false is returned; bu_OK_Click
			// ignores the result.
			if ( sProperty == null )
				return ( false );

			ValType valT	= this.GetValType( );

			switch ( valT ) {
				case ValType.REAL		:
					// The editor text uses the local decimal separator, so it is rewritten to a
					// dot. For example, "12,5000" becomes "12.5000" when decimalSep is ",".
					sProperty	= this.nudReal.Text;
					sProperty	= sProperty.Replace( decimalSep, "." );
					break;
				case ValType.BINARY		:
					sProperty	= this.cbbBinary.Text;
					break;
				case ValType.INT		:
					sProperty	= this.nudInt.Text;
					break;
				case ValType.CONST		:
					sProperty	= this.tbConstruct.Text;
					break;
				// Null, which has no editor, yields an empty string rather than the word NULL.
				default					:
					sProperty	= "";
					break;
			}

			return ( true );
		}

		//******************* event handling *********************

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// sProperty is rebuilt before setting DialogResult closes the modal dialog; Cancel
			// skips the rebuild.
			this.BuildPropertyString( );
			this.DialogResult = DialogResult.OK;
		}

		private void frmBACnetPriorityValue_Load(object sender, System.EventArgs e)
		{
			// Hides every editor and radio button except Null and the pair for the current Type.
			// This runs before the scan checks one of the remaining buttons.
			switch ( this.nType ) {
				case 0		:
					rbBinary.Hide();
					cbbBinary.Hide();
					rbConstruct.Hide();
					tbConstruct.Hide();
					rbInteger.Hide();
					nudInt.Hide();
					break;
				case 1		:
					rbReal.Hide();
					nudReal.Hide();
					rbConstruct.Hide();
					tbConstruct.Hide();
					rbInteger.Hide();
					nudInt.Hide();
					break;
				case 2		:
					rbBinary.Hide();
					cbbBinary.Hide();
					rbReal.Hide();
					nudReal.Hide();
					rbConstruct.Hide();
					tbConstruct.Hide();
					break;
				default		:
					rbBinary.Hide();
					cbbBinary.Hide();
					rbReal.Hide();
					nudReal.Hide();
					rbInteger.Hide();
					nudInt.Hide();
					break;
			}
            try
            {
                // Parse errors are swallowed so the dialog still opens with whatever was set so
                // far. One example is an integer string too large for int.Parse.
                this.ScanPropertyString();
            }
            catch { }
		}

		private enum ValType {
			NULL,
			REAL,
			BINARY,
			INT,
			CONST
		}

		/// <summary>
		/// Radio buttons are tested in a fixed order and the first checked one wins; with none
		/// checked the result is Null.
		/// </summary>
		private ValType GetValType( ) {
			if ( this.rbReal.Checked )
				return ( ValType.REAL );
			if ( this.rbBinary.Checked )
				return ( ValType.BINARY );
			if ( this.rbInteger.Checked )
				return ( ValType.INT );
			if ( this.rbConstruct.Checked )
				return ( ValType.CONST );
			return ( ValType.NULL );
		}

		private void rbButtons_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs both for the button being unchecked and for the one being checked. Disabling
			// everything first means the final state enables only the editor of the checked
			// button, and none for Null.
			this.nudReal.Enabled  = false;
			this.nudInt.Enabled   = false;
			this.cbbBinary.Enabled	= false;
			this.tbConstruct.Enabled = false;
			switch ( GetValType( ) ) {
				case ValType.REAL		:
					this.nudReal.Enabled = true;
					break;
				case ValType.BINARY		:
					this.cbbBinary.Enabled = true;
					break;
				case ValType.INT		:
					this.nudInt.Enabled = true;
					break;
				case ValType.CONST		:
					this.tbConstruct.Enabled = true;
					break;
			}
		}
	}
}
