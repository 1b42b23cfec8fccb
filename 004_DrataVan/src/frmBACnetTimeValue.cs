/*
 * Dialog for editing a time paired with a typed value, held together as one string in sProperty.
 * TypeAny decides which types the Type combo offers and which editor shows: a number box for real,
 * unsigned and signed, an active/inactive combo for binary, or free text otherwise. On Load the
 * combo is filled and unused editors are hidden. ScanTimeString then splits sProperty into time,
 * type name and value, which fill the time control and editors. OK joins these back through
 * BuildTimeString, writing the word NULL as the value when Null is the chosen type.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DrataVan.ExtendedComponents;

namespace DrataVan
{

/// <summary>
/// Summary description for frmBACnetTimeValue.
/// </summary>
public class frmBACnetTimeValue : DatatypeBaseForm
{
	private System.Windows.Forms.Button		bu_Cancel;
	private System.Windows.Forms.Button		bu_OK;
	private System.Windows.Forms.Panel		pa_Seperator_001;
	private System.Windows.Forms.ComboBox cb_Type;
	private System.Windows.Forms.TextBox tb_Value;
	private System.Windows.Forms.Label txtType;
	private System.Windows.Forms.Label txtValue;
	private ctrlBACnetTime ctrlTime;
	private System.Windows.Forms.GroupBox grpTime;
	private System.Windows.Forms.ComboBox cb_Value;
	private ExtendedComponents.ExtNumericUpDown nud_Value;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public frmBACnetTimeValue(DTTextCtrl textctrl) : base(textctrl)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		ToFlatStyle(this.Controls);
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
		this.bu_Cancel = new System.Windows.Forms.Button();
		this.bu_OK = new System.Windows.Forms.Button();
		this.pa_Seperator_001 = new System.Windows.Forms.Panel();
		this.cb_Type = new System.Windows.Forms.ComboBox();
		this.txtType = new System.Windows.Forms.Label();
		this.txtValue = new System.Windows.Forms.Label();
		this.tb_Value = new System.Windows.Forms.TextBox();
		this.ctrlTime = new DrataVan.ctrlBACnetTime();
		this.grpTime = new System.Windows.Forms.GroupBox();
		this.cb_Value = new System.Windows.Forms.ComboBox();
		this.nud_Value = new ExtendedComponents.ExtNumericUpDown();
		this.grpTime.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.nud_Value)).BeginInit();
		this.SuspendLayout();
		// 
		// bu_Cancel
		// 
		this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.bu_Cancel.Location = new System.Drawing.Point(200, 216);
		this.bu_Cancel.Name = "bu_Cancel";
		this.bu_Cancel.Size = new System.Drawing.Size(75, 23);
		this.bu_Cancel.TabIndex = 38;
		this.bu_Cancel.Text = "Cancel";
		// 
		// bu_OK
		// 
		this.bu_OK.Location = new System.Drawing.Point(120, 216);
		this.bu_OK.Name = "bu_OK";
		this.bu_OK.Size = new System.Drawing.Size(75, 23);
		this.bu_OK.TabIndex = 37;
		this.bu_OK.Text = "OK";
		this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
		// 
		// pa_Seperator_001
		// 
		this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.pa_Seperator_001.Location = new System.Drawing.Point(8, 200);
		this.pa_Seperator_001.Name = "pa_Seperator_001";
		this.pa_Seperator_001.Size = new System.Drawing.Size(272, 4);
		this.pa_Seperator_001.TabIndex = 36;
		// 
		// cb_Type
		// 
		this.cb_Type.DisplayMember = "534534";
		this.cb_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cb_Type.Location = new System.Drawing.Point(96, 136);
		this.cb_Type.Name = "cb_Type";
		this.cb_Type.Size = new System.Drawing.Size(168, 21);
		this.cb_Type.TabIndex = 41;
		this.cb_Type.SelectedValueChanged += new System.EventHandler(this.cb_Type_SelectedValueChanged);
		// 
		// txtType
		// 
		this.txtType.Location = new System.Drawing.Point(8, 136);
		this.txtType.Name = "txtType";
		this.txtType.Size = new System.Drawing.Size(88, 23);
		this.txtType.TabIndex = 42;
		this.txtType.Text = "Type:";
		this.txtType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// txtValue
		// 
		this.txtValue.Location = new System.Drawing.Point(8, 168);
		this.txtValue.Name = "txtValue";
		this.txtValue.Size = new System.Drawing.Size(88, 23);
		this.txtValue.TabIndex = 43;
		this.txtValue.Text = "Value:";
		this.txtValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// tb_Value
		// 
		this.tb_Value.Location = new System.Drawing.Point(96, 168);
		this.tb_Value.Name = "tb_Value";
		this.tb_Value.Size = new System.Drawing.Size(168, 20);
		this.tb_Value.TabIndex = 44;
		// 
		// ctrlTime
		// 
		this.ctrlTime.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ctrlTime.Location = new System.Drawing.Point(3, 16);
		this.ctrlTime.Name = "ctrlTime";
		this.ctrlTime.PropertyString = "?:?:?.?";
		this.ctrlTime.Size = new System.Drawing.Size(258, 101);
		this.ctrlTime.TabIndex = 45;
		// 
		// grpTime
		// 
		this.grpTime.Controls.Add(this.ctrlTime);
		this.grpTime.Location = new System.Drawing.Point(8, 8);
		this.grpTime.Name = "grpTime";
		this.grpTime.Size = new System.Drawing.Size(264, 120);
		this.grpTime.TabIndex = 46;
		this.grpTime.TabStop = false;
		this.grpTime.Text = "Time";
		// 
		// cb_Value
		// 
		this.cb_Value.Items.AddRange(new object[] {
													  "inactive",
														"active"});
		this.cb_Value.Location = new System.Drawing.Point(96, 168);
		this.cb_Value.Name = "cb_Value";
		this.cb_Value.Size = new System.Drawing.Size(168, 21);
		this.cb_Value.TabIndex = 47;
		this.cb_Value.Text = "inactive";
		// 
		// nud_Value
		// 
		this.nud_Value.Location = new System.Drawing.Point(96, 168);
		this.nud_Value.Name = "nud_Value";
		this.nud_Value.Size = new System.Drawing.Size(168, 20);
		this.nud_Value.TabIndex = 48;
		// 
		// frmBACnetTimeValue
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.bu_Cancel;
		this.ClientSize = new System.Drawing.Size(282, 248);
		this.Controls.Add(this.nud_Value);
		this.Controls.Add(this.cb_Value);
		this.Controls.Add(this.grpTime);
		this.Controls.Add(this.tb_Value);
		this.Controls.Add(this.txtValue);
		this.Controls.Add(this.txtType);
		this.Controls.Add(this.cb_Type);
		this.Controls.Add(this.bu_Cancel);
		this.Controls.Add(this.bu_OK);
		this.Controls.Add(this.pa_Seperator_001);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmBACnetTimeValue";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "BACnetTimeValue";
		this.Load += new System.EventHandler(this.frmBACnetDailySchedule_Load);
		this.grpTime.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.nud_Value)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	//returns true, if the string could be loaded
	protected override bool ScanPropertyString( ) {
		// Empty, null or "---" becomes an empty string and is accepted, leaving the time control
		// at its designer default.
		if ( sProperty == null || sProperty == "" || sProperty == "---") 
		{
			sProperty = "";
			return ( true );
		}
		// The expected parts are [0] the time text, [1] the type name and [2] the value. Any other
		// shape is accepted unchanged, so the dialog still opens.
		string[] param = ScanTimeString( sProperty );
		// parse error
		if ( param == null || param.Length != 3 )
			return ( true );

		ctrlTime.PropertyString = param[ 0 ];

		// valType starts at Null and falls back to Null whenever the value text cannot be parsed.
		// The combo is set early and again at the end, so the final selection reflects the parse
		// result.
		ValueType valType = ValueType.Null;
		switch ( TypeAny ) {
			case AnyType.Unsigned		:
				valType				= ValueType.Unsigned;
				cb_Type.SelectedItem	= valType;
				uint tmp;
				if ( uint.TryParse( param[ 2 ], out tmp ) ) {
					nud_Value.Value		= Convert.ToDecimal( tmp );
				}
				else {
					valType				= ValueType.Null;
				}
				break;
			case AnyType.Signed			:
				valType				= ValueType.Signed;
				cb_Type.SelectedItem	= valType;
				int stmp;
				if ( int.TryParse( param[ 2 ], out stmp ) ) {
					nud_Value.Value		= Convert.ToDecimal( stmp );
				}
				else {
					valType				= ValueType.Null;
				}
				break;
                    case AnyType.Real:
                        valType = ValueType.Real;
                        cb_Type.SelectedItem = valType;
                        // The stored value uses a dot, but float.TryParse uses the current
                        // culture, so the dot is swapped for decimalSep first. For example, "21.5"
                        // becomes "21,5" when decimalSep is ",".
                        string valueStr = param[2].Replace(".", decimalSep);
                        float rval;
                        if (float.TryParse(valueStr, out rval))
                        {
                            nud_Value.Value = Convert.ToDecimal(rval);
                        }
                        else
                        {
                            valType = ValueType.Null;
                        }
                        break;
                    case AnyType.BinaryPV		:
				valType				= ValueType.Enumerated;
				cb_Type.SelectedItem	= valType;
				// Matches exact words or digits, otherwise the first letter in either case. "True"
				// or "t" give active, "False" gives inactive, and anything else gives Null.
				if ( param[ 2 ] == "active" || param[ 2 ] == "1" || (param[ 2 ].ToUpper())[ 0 ] == 'T' )
					cb_Value.SelectedItem	= "active";
				else if ( param[ 2 ] == "inactive" || param[ 2 ] == "0" || (param[ 2 ].ToUpper())[ 0 ]	== 'F' )
					cb_Value.SelectedItem	= "inactive";
				else
					valType				= ValueType.Null;
				break;
			default						:
				// For other types the stored name must match an enum member exactly, because
				// IsDefined is case-sensitive even though Parse ignores case. Otherwise Null is
				// chosen, while the value text is still shown.
				if ( Enum.IsDefined( typeof( ValueType ), param[ 1 ] ) )
					valType				= (ValueType)Enum.Parse( typeof( ValueType ), param[ 1 ], true );
				tb_Value.Text			= param[ 2 ];
				break;
			}
			cb_Type.SelectedItem	= valType;
			return ( true );
	}
		
	// returns a text for your property
	protected override bool BuildPropertyString( ) {
		string subValue = "";

		if ( sProperty == null )
			return ( false );
		ValueType valT	= ValueType.Null;
		// Anything that is not a ValueType item, including no selection, counts as Null.
		if ( cb_Type.SelectedItem is ValueType )
			valT			= (ValueType)cb_Type.SelectedItem;
		if ( valT != ValueType.Null ) {
			// set correct value
			switch ( TypeAny ) {
				case AnyType.Real			:
				case AnyType.Unsigned		:
				case AnyType.Signed			:
					// The number box text is in local form and is rewritten with a dot separator.
					subValue	= nud_Value.Text;
					subValue	= subValue.Replace( decimalSep, "." );
					if ( TypeAny == AnyType.Real ) {
						// Real values keep at least one digit after the dot. "12.5000" trims to
						// "12.5", "20.0000" trims to "20." and gains "0", and "100" gains "." and
						// then "0" to give "100.0".
						char[ ] trimChar	= { '0' };
						// check for decimal seperator
						if ( subValue.IndexOf( "." ) == -1 )
							subValue	+= ".";
						subValue	= subValue.TrimEnd( trimChar );
						if ( subValue.IndexOf( "." ) == subValue.Length - 1 )
							subValue	+= "0";
					}
					break;
				case AnyType.BinaryPV		:
					// Falls back to the typed text when the combo holds no selected item.
					subValue	= ( cb_Value.SelectedItem != null ) ? cb_Value.SelectedItem.ToString( ) : cb_Value.Text;
					break;
				default						:
					subValue	= tb_Value.Text;
					break;
			}
		}
		else
			subValue	= "NULL";

		// The time control's text passes through DeleteUnusedBrackets before it is joined with the
		// type and value.
		sProperty		= BuildTimeString( DeleteUnusedBrackets( ctrlTime.PropertyString ), valT, subValue );
		return ( true );
	}

//******************* event handling *********************

	private void frmBACnetDailySchedule_Load(object sender, System.EventArgs e)
	{
		// The list is cleared so it holds only the types for the current TypeAny. Filling runs
		// before the scan because the scan selects items from this list.
		cb_Type.Items.Clear();
		switch ( TypeAny ) {
			case AnyType.Real			:
				this.FillCbValueAnalog( );
				break;
			case AnyType.BinaryPV		:
				this.FillCbValueBinary( );
				break;
			case AnyType.Unsigned		:
				this.FillCbValueUnsigned( );
				break;
			case AnyType.Signed			:
				this.FillCbValueSigned( );
				break;
			default						:
				this.FillCbValueAny( );
				break;
		}
		try {
			this.ScanPropertyString( );
		}
		catch {
			/* ready */
		}
	}

		private void FillCbValueAny( ) {
			ValueType valT		= ValueType.Null;
			int i	= 0;
			// fill list
			while ( Enum.IsDefined( typeof( ValueType ), valT ) ) {
				cb_Type.Items.Add( valT );
				i ++;
				valT = (ValueType)i;
			}
			cb_Value.Hide( );
			nud_Value.Hide( );
		}
		/// <summary>
		/// Each typed fill method offers only Null and the matching type, hides the editors it does
		/// not use, and sets the number box's range and precision. For real that is -4194302 to
		/// 4194302 with 4 decimal places.
		/// </summary>
		private void FillCbValueAnalog( ) {
			ValueType valT		= ValueType.Null;
			ValueType valReal	= ValueType.Real;
			cb_Type.Items.Add( valT );
			cb_Type.Items.Add( valReal );
			cb_Value.Hide( );
			tb_Value.Hide( );
			nud_Value.Minimum	= Convert.ToDecimal(-4194302);
			nud_Value.Maximum	= Convert.ToDecimal( 4194302);
			nud_Value.DecimalPlaces		= 4;
		}
		private void FillCbValueBinary( ) {
			ValueType valT		= ValueType.Null;
			ValueType valBinary	= ValueType.Enumerated;
			cb_Type.Items.Add( valT );
			cb_Type.Items.Add( valBinary );
			tb_Value.Hide( );
			nud_Value.Hide( );
		}
		private void FillCbValueUnsigned( ) {
			ValueType valT		= ValueType.Null;
			ValueType valUns	= ValueType.Unsigned;
			cb_Type.Items.Add( valT );
			cb_Type.Items.Add( valUns );
			cb_Value.Hide( );
			tb_Value.Hide( );
			// Unsigned entries range from 1 to uint.MaxValue with no decimals.
			nud_Value.Minimum	= Convert.ToDecimal( 1 );
			nud_Value.Maximum	= Convert.ToDecimal( uint.MaxValue );
			nud_Value.DecimalPlaces		= 0;
		}
		private void FillCbValueSigned( ) {
			ValueType valT		= ValueType.Null;
			ValueType valUns	= ValueType.Signed;
			cb_Type.Items.Add( valT );
			cb_Type.Items.Add( valUns );
			cb_Value.Hide( );
			tb_Value.Hide( );
			// Signed entries cover the full int range with no decimals.
			nud_Value.Minimum	= Convert.ToDecimal( int.MinValue );
			nud_Value.Maximum	= Convert.ToDecimal( int.MaxValue );
			nud_Value.DecimalPlaces		= 0;
		}

	private void bu_OK_Click(object sender, System.EventArgs e)
	{
		// The property is rebuilt before DialogResult closes the dialog; Cancel skips the rebuild.
		this.BuildPropertyString( );
		this.DialogResult = DialogResult.OK;
		cb_Value.Hide( );
		tb_Value.Hide( );
	}

		private void cb_Type_SelectedValueChanged(object sender, System.EventArgs e)
		{
			ValueType valT		= ValueType.Null;
			if ( cb_Type.SelectedItem is ValueType  )
				valT			= (ValueType)cb_Type.SelectedItem;
			// Editors are enabled for any non-Null type, hidden ones included, and disabled for
			// Null, which BuildPropertyString writes as NULL.
			bool active			= ( valT != ValueType.Null );
			cb_Value.Enabled	= active;
			tb_Value.Enabled	= active;
			nud_Value.Enabled	= active;
		}
	}
}
