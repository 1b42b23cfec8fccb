/*
 * Shows a modal dialog that edits one PCD3Property in place: its value as a symbol reference, an
 * address reference or a literal, plus its read-only/read-write, persistent and scale flags. On
 * Load the form picks a value editor from the property's value type, hides and disables the flag
 * controls the property marks hidden, and fills everything from the property's current value and
 * flags. The radio buttons route through ShowCtrls and SetPersistance to decide which inputs are
 * live. OK writes the flags and then the value back into the same property object. Delete sets the
 * value to "---".
 */
namespace GalraRo
{
	using DrataVan.ExtendedComponents;
	using DrataVan;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;


	/// <summary>
	/// Summary description for frmEditProperty.
	/// </summary>
	public class frmEditProperty : CallHelpForm
	{
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Button bu_SymbList;
		private System.Windows.Forms.TextBox tb_Symbol;
		private System.Windows.Forms.RadioButton rb_Symbol;
		private System.Windows.Forms.GroupBox gb_Prop;
		private System.Windows.Forms.TextBox tb_Addr;
		private System.Windows.Forms.RadioButton rb_Addr;
		private System.Windows.Forms.TextBox tb_Value;
		private System.Windows.Forms.RadioButton rb_Value;
		private System.Windows.Forms.GroupBox gb_Flags;
		private System.Windows.Forms.RadioButton rb_RO;
		private System.Windows.Forms.RadioButton rb_RW;
		private System.Windows.Forms.CheckBox cb_Persistent;
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.Button bu_Value;
		/// <summary>
		/// Property edited in place. Only bu_OK_Click and bu_Empty_Click assign to it, so Cancel
		/// leaves it as it was.
		/// </summary>
		private PCD3Property pcd3Prop;
		/// <summary>
		/// The editor SetValueCtrl chose (ud_Value, cb_Value or tb_Value). bu_OK_Click reads its
		/// Text when the literal-value source is selected.
		/// </summary>
		private System.Windows.Forms.Control ValueCtrl;
		private DrataVan.ExtendedComponents.ExtNumericUpDown ud_Value;
		private System.Windows.Forms.ComboBox cb_Value;
		private PCD3Config pcd3Conf = null;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Empty;
		/// <summary>
		/// Used as the object key when reading the XML choice list, and for client properties to
		/// decide whether the scale control stays (only AI, AO, AV and SC-A keep it).
		/// </summary>
		private string sDeObjShortcut = "";
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudPersBytes;
		/// <summary>
		/// When true, Load hides the persistence option and usually the scale option as well.
		/// </summary>
		private bool bClientProp;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudScale;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// pcd3Conf must be non-null, because the help key is read from its texts before anything
		/// else is set up.
		/// </summary>
		public frmEditProperty( PCD3Config conf, PCD3Property prop, string sShortcut, bool isClientProp )
		{
			pcd3Prop = prop;
			sDeObjShortcut = sShortcut;
			pcd3Conf = conf;

			sHelpKey = pcd3Conf.Texts[TextCtrl.TextId.HELPKEY_EDIT_PROP];
			bClientProp = isClientProp;

			// Can't inherit from UserControls - those stupid resizer things...
			this.ud_Value = new DrataVan.ExtendedComponents.ExtNumericUpDown();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// ud_Value is created before InitializeComponent but can only be added now, because
			// gb_Prop exists only after InitializeComponent. It sits at the same spot as tb_Value
			// and cb_Value. All three start hidden, and SetValueCtrl shows one of them.
			this.ud_Value.BeginInit();
			this.gb_Prop.Controls.Add(this.ud_Value);
			this.ud_Value.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.ud_Value.Location = new Point( 136, 80 );
			// This range is only the initial one. SetValueCtrl replaces Minimum and Maximum for
			// every numeric value type.
			this.ud_Value.Maximum = new Decimal( 0x400000 );
			this.ud_Value.Minimum = new Decimal( -4194304 );
			this.ud_Value.Name = "ud_Value";
			this.ud_Value.Size = new Size( 0xc1, 20 );
			this.ud_Value.TabIndex = 14;
			this.ud_Value.Visible = false;
			this.ud_Value.EndInit();

			// The designer gives nudScale two decimal places, so it steps in tenths.
			this.nudScale.Increment = Convert.ToDecimal(0.1);

			SystemTools.ToFlatStyle( this.Controls );
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(frmEditProperty));
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.bu_SymbList = new System.Windows.Forms.Button();
			this.tb_Symbol = new System.Windows.Forms.TextBox();
			this.rb_Symbol = new System.Windows.Forms.RadioButton();
			this.gb_Prop = new System.Windows.Forms.GroupBox();
			this.bu_Value = new System.Windows.Forms.Button();
			this.tb_Value = new System.Windows.Forms.TextBox();
			this.rb_Value = new System.Windows.Forms.RadioButton();
			this.tb_Addr = new System.Windows.Forms.TextBox();
			this.rb_Addr = new System.Windows.Forms.RadioButton();
			this.cb_Value = new System.Windows.Forms.ComboBox();
			this.gb_Flags = new System.Windows.Forms.GroupBox();
			this.nudScale = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.nudPersBytes = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.cb_Persistent = new System.Windows.Forms.CheckBox();
			this.rb_RW = new System.Windows.Forms.RadioButton();
			this.rb_RO = new System.Windows.Forms.RadioButton();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Empty = new System.Windows.Forms.Button();
			this.gb_Prop.SuspendLayout();
			this.gb_Flags.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPersBytes)).BeginInit();
			this.SuspendLayout();
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(320, 232);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 22);
			this.bu_Cancel.TabIndex = 0;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_OK.Location = new System.Drawing.Point(232, 232);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 22);
			this.bu_OK.TabIndex = 4;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// bu_SymbList
			// 
			this.bu_SymbList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_SymbList.Location = new System.Drawing.Point(344, 16);
			this.bu_SymbList.Name = "bu_SymbList";
			this.bu_SymbList.Size = new System.Drawing.Size(24, 20);
			this.bu_SymbList.TabIndex = 2;
			this.bu_SymbList.Text = "...";
			this.bu_SymbList.Click += new System.EventHandler(this.bu_SymbList_Click);
			// 
			// tb_Symbol
			// 
			this.tb_Symbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Symbol.Location = new System.Drawing.Point(136, 16);
			this.tb_Symbol.Name = "tb_Symbol";
			this.tb_Symbol.Size = new System.Drawing.Size(193, 20);
			this.tb_Symbol.TabIndex = 1;
			this.tb_Symbol.Text = "";
			// 
			// rb_Symbol
			// 
			this.rb_Symbol.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Symbol.Location = new System.Drawing.Point(8, 16);
			this.rb_Symbol.Name = "rb_Symbol";
			this.rb_Symbol.Size = new System.Drawing.Size(112, 20);
			this.rb_Symbol.TabIndex = 0;
			this.rb_Symbol.Text = "Symbolreference:";
			this.rb_Symbol.CheckedChanged += new System.EventHandler(this.rb_Value_CheckedChanged);
			// 
			// gb_Prop
			// 
			this.gb_Prop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_Prop.Controls.Add(this.bu_Value);
			this.gb_Prop.Controls.Add(this.tb_Value);
			this.gb_Prop.Controls.Add(this.rb_Value);
			this.gb_Prop.Controls.Add(this.tb_Addr);
			this.gb_Prop.Controls.Add(this.rb_Addr);
			this.gb_Prop.Controls.Add(this.bu_SymbList);
			this.gb_Prop.Controls.Add(this.tb_Symbol);
			this.gb_Prop.Controls.Add(this.rb_Symbol);
			this.gb_Prop.Controls.Add(this.cb_Value);
			this.gb_Prop.Location = new System.Drawing.Point(8, 8);
			this.gb_Prop.Name = "gb_Prop";
			this.gb_Prop.Size = new System.Drawing.Size(384, 112);
			this.gb_Prop.TabIndex = 1;
			this.gb_Prop.TabStop = false;
			this.gb_Prop.Text = "Value:";
			// 
			// bu_Value
			// 
			this.bu_Value.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Value.Enabled = false;
			this.bu_Value.Location = new System.Drawing.Point(344, 80);
			this.bu_Value.Name = "bu_Value";
			this.bu_Value.Size = new System.Drawing.Size(24, 20);
			this.bu_Value.TabIndex = 7;
			this.bu_Value.Text = "...";
			this.bu_Value.Click += new System.EventHandler(this.bu_Value_Click);
			// 
			// tb_Value
			// 
			this.tb_Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Value.Location = new System.Drawing.Point(136, 80);
			this.tb_Value.Name = "tb_Value";
			this.tb_Value.Size = new System.Drawing.Size(193, 20);
			this.tb_Value.TabIndex = 6;
			this.tb_Value.Text = "";
			this.tb_Value.Visible = false;
			// 
			// rb_Value
			// 
			this.rb_Value.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Value.Location = new System.Drawing.Point(8, 80);
			this.rb_Value.Name = "rb_Value";
			this.rb_Value.Size = new System.Drawing.Size(112, 20);
			this.rb_Value.TabIndex = 5;
			this.rb_Value.Text = "Value:";
			this.rb_Value.CheckedChanged += new System.EventHandler(this.rb_Value_CheckedChanged);
			// 
			// tb_Addr
			// 
			this.tb_Addr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Addr.Location = new System.Drawing.Point(136, 48);
			this.tb_Addr.Name = "tb_Addr";
			this.tb_Addr.Size = new System.Drawing.Size(193, 20);
			this.tb_Addr.TabIndex = 4;
			this.tb_Addr.Text = "";
			// 
			// rb_Addr
			// 
			this.rb_Addr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Addr.Location = new System.Drawing.Point(8, 48);
			this.rb_Addr.Name = "rb_Addr";
			this.rb_Addr.Size = new System.Drawing.Size(128, 20);
			this.rb_Addr.TabIndex = 3;
			this.rb_Addr.Text = "Addressreference:";
			this.rb_Addr.CheckedChanged += new System.EventHandler(this.rb_Value_CheckedChanged);
			// 
			// cb_Value
			// 
			this.cb_Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cb_Value.Location = new System.Drawing.Point(136, 80);
			this.cb_Value.Name = "cb_Value";
			this.cb_Value.Size = new System.Drawing.Size(193, 21);
			this.cb_Value.TabIndex = 6;
			this.cb_Value.Visible = false;
			// 
			// gb_Flags
			// 
			this.gb_Flags.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_Flags.Controls.Add(this.nudScale);
			this.gb_Flags.Controls.Add(this.nudPersBytes);
			this.gb_Flags.Controls.Add(this.la_Static_001);
			this.gb_Flags.Controls.Add(this.cb_Persistent);
			this.gb_Flags.Controls.Add(this.rb_RW);
			this.gb_Flags.Controls.Add(this.rb_RO);
			this.gb_Flags.Location = new System.Drawing.Point(8, 128);
			this.gb_Flags.Name = "gb_Flags";
			this.gb_Flags.Size = new System.Drawing.Size(384, 80);
			this.gb_Flags.TabIndex = 2;
			this.gb_Flags.TabStop = false;
			this.gb_Flags.Text = "Flags:";
			// 
			// nudScale
			// 
			this.nudScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nudScale.DecimalPlaces = 2;
			this.nudScale.Location = new System.Drawing.Point(312, 48);
			this.nudScale.Maximum = new System.Decimal(new int[] {
																	 1000,
																	 0,
																	 0,
																	 0});
			this.nudScale.Name = "nudScale";
			this.nudScale.Size = new System.Drawing.Size(64, 20);
			this.nudScale.TabIndex = 5;
			this.nudScale.Value = new System.Decimal(new int[] {
																1,
																0,
																0,
																0});
			this.nudScale.Validating += new System.ComponentModel.CancelEventHandler(this.nudScale_Validating);
			this.nudScale.ValueChanged += new System.EventHandler(this.nudScale_ValueChanged);
			// 
			// nudPersBytes
			// 
			this.nudPersBytes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nudPersBytes.Location = new System.Drawing.Point(312, 16);
			this.nudPersBytes.Maximum = new System.Decimal(new int[] {
																		 -1,
																		 0,
																		 0,
																		 0});
			this.nudPersBytes.Name = "nudPersBytes";
			this.nudPersBytes.Size = new System.Drawing.Size(64, 20);
			this.nudPersBytes.TabIndex = 3;
			this.nudPersBytes.Visible = false;
			// 
			// la_Static_001
			// 
			this.la_Static_001.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.la_Static_001.Location = new System.Drawing.Point(248, 48);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(48, 20);
			this.la_Static_001.TabIndex = 4;
			this.la_Static_001.Text = "Scale:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cb_Persistent
			// 
			this.cb_Persistent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cb_Persistent.Location = new System.Drawing.Point(152, 16);
			this.cb_Persistent.Name = "cb_Persistent";
			this.cb_Persistent.Size = new System.Drawing.Size(152, 24);
			this.cb_Persistent.TabIndex = 2;
			this.cb_Persistent.Text = "Persistent in SRAM/Flash";
			// 
			// rb_RW
			// 
			this.rb_RW.Location = new System.Drawing.Point(8, 48);
			this.rb_RW.Name = "rb_RW";
			this.rb_RW.Size = new System.Drawing.Size(112, 24);
			this.rb_RW.TabIndex = 1;
			this.rb_RW.Text = "Read/Write";
			this.rb_RW.CheckedChanged += new System.EventHandler(this.rb_RW_CheckedChanged);
			// 
			// rb_RO
			// 
			this.rb_RO.Location = new System.Drawing.Point(8, 16);
			this.rb_RO.Name = "rb_RO";
			this.rb_RO.Size = new System.Drawing.Size(112, 24);
			this.rb_RO.TabIndex = 0;
			this.rb_RO.Text = "Read only";
			this.rb_RO.CheckedChanged += new System.EventHandler(this.rb_RW_CheckedChanged);
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 216);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(376, 4);
			this.pa_Seperator_001.TabIndex = 3;
			// 
			// bu_Empty
			// 
			this.bu_Empty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bu_Empty.Location = new System.Drawing.Point(24, 232);
			this.bu_Empty.Name = "bu_Empty";
			this.bu_Empty.Size = new System.Drawing.Size(75, 22);
			this.bu_Empty.TabIndex = 5;
			this.bu_Empty.Text = "Delete";
			this.bu_Empty.Click += new System.EventHandler(this.bu_Empty_Click);
			// 
			// frmEditProperty
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(400, 262);
			this.Controls.Add(this.bu_Empty);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.gb_Flags);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.gb_Prop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(408, 296);
			this.Name = "frmEditProperty";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.Resize += new System.EventHandler(this.frmEditProperty_Resize);
			this.Load += new System.EventHandler(this.frmEditProperty_Load);
			this.gb_Prop.ResumeLayout(false);
			this.gb_Flags.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPersBytes)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Disables every value input first, then enables only the group whose radio button is
		/// checked, so only one value source can be edited at a time. The "..." value button also
		/// needs the property to have a dialog type.
		/// </summary>
		private void ShowCtrls() {
			ud_Value.Enabled = false;
			cb_Value.Enabled = false;
			tb_Value.Enabled = false;
			tb_Addr.Enabled = false;
			tb_Symbol.Enabled = false;
			bu_SymbList.Enabled = false;
			bu_Value.Enabled = false;

			if ( rb_Addr.Checked ) tb_Addr.Enabled = true;

			if ( rb_Symbol.Checked ) 
			{
				tb_Symbol.Enabled = true;
				bu_SymbList.Enabled = true;
			}

			if ( rb_Value.Checked ) 
			{
				ud_Value.Enabled = true;
				cb_Value.Enabled = true;
				tb_Value.Enabled = true;
				if ( pcd3Prop.DialogType != DataType.none )
					bu_Value.Enabled = true;
			}		
			
			// Persistence is offered only for literal values, so it is recomputed whenever the
			// value source changes.
			SetPersistance();
		}
		
		/// <summary>
		/// Chooses the value editor from ValueType(false). A NaN minval or maxval means no bound
		/// was given, and a type-specific default is used. Bounds pass through ToString and
		/// Decimal.Parse under the current culture. For example, UINT with minval -5 gets Minimum
		/// 0, and UINTNN with minval 0 gets Minimum 1. maxval is never clamped.
		/// </summary>
		private void SetValueCtrl() {
			EnumFormat myType = pcd3Prop.ValueType(false);

			switch ( myType ) 
			{
				case EnumFormat.INT:
					ud_Value.Show ();
					ud_Value.DecimalPlaces = 0;
					if ( Double.IsNaN(pcd3Prop.minval) ) 
					{
						ud_Value.Minimum = new Decimal( -2000000 );
					} 
					else 
					{
						ud_Value.Minimum = Decimal.Parse(pcd3Prop.minval.ToString());
					}
					if ( Double.IsNaN(pcd3Prop.maxval) )
					{
						ud_Value.Maximum = new Decimal( 2000000 );
					} 
					else 
					{
						ud_Value.Maximum = Decimal.Parse(pcd3Prop.maxval.ToString());
					}
					ValueCtrl = ud_Value;
					break;
				case EnumFormat.UINT:
					ud_Value.Show ();
					ud_Value.DecimalPlaces = 0;
					if ( Double.IsNaN(pcd3Prop.minval) )
					{
						ud_Value.Minimum = new Decimal( 0 );
					} 
					else
					{
						Decimal myMin = Decimal.Parse(pcd3Prop.minval.ToString());
						ud_Value.Minimum = (myMin < new Decimal(0)) ? new Decimal(0) : myMin;
					}
					if ( Double.IsNaN(pcd3Prop.maxval) )
					{
						ud_Value.Maximum = new Decimal( 2000000 );
					} 
					else 
					{
						ud_Value.Maximum = Decimal.Parse(pcd3Prop.maxval.ToString());
					}
					ValueCtrl = ud_Value;
					break;
				case EnumFormat.UINTNN:
					ud_Value.Show ();
					ud_Value.DecimalPlaces = 0;
					if ( Double.IsNaN(pcd3Prop.minval) )
					{
						ud_Value.Minimum = new Decimal( 1 );
					} 
					else
					{
						Decimal myMin = Decimal.Parse(pcd3Prop.minval.ToString());
						ud_Value.Minimum = (myMin < new Decimal(1)) ? new Decimal(1) : myMin;
					}
					if ( Double.IsNaN(pcd3Prop.maxval) )
					{
						ud_Value.Maximum = new Decimal( 2000000 );
					} 
					else 
					{
						ud_Value.Maximum = Decimal.Parse(pcd3Prop.maxval.ToString());
					}
					ValueCtrl = ud_Value;
					break;
				case EnumFormat.REAL:
					ud_Value.Show ();
					ud_Value.DecimalPlaces = 4;
					if ( Double.IsNaN(pcd3Prop.minval) ) 
					{
						ud_Value.Minimum = new Decimal( Int32.MinValue );
					} 
					else 
					{
						ud_Value.Minimum = Decimal.Parse(pcd3Prop.minval.ToString());
					}
					if ( Double.IsNaN(pcd3Prop.maxval) ) 
					{
						ud_Value.Maximum = new Decimal( Int32.MaxValue );
					} 
					else 
					{
						ud_Value.Maximum = Decimal.Parse(pcd3Prop.maxval.ToString());
					}
					ValueCtrl = ud_Value;
					break;
				case EnumFormat.UREAL:
					ud_Value.Show( );
					ud_Value.DecimalPlaces = 4;
					if ( Double.IsNaN(pcd3Prop.minval) ) 
					{
						ud_Value.Minimum = new Decimal( 0 );
					} 
					else 
					{
						Decimal myMin = Decimal.Parse(pcd3Prop.minval.ToString());
						ud_Value.Minimum = (myMin < new Decimal(0)) ? new Decimal(0) : myMin;
					}
					if ( Double.IsNaN(pcd3Prop.maxval) ) 
					{
						ud_Value.Maximum = new Decimal( 4294967294 );
					} 
					else 
					{
						ud_Value.Maximum = Decimal.Parse(pcd3Prop.maxval.ToString());
					}
					ValueCtrl = ud_Value;
					break;
				case EnumFormat.BOOL:
					cb_Value.Show( );
					// TRUE is at index 0 and FALSE at index 1. frmEditProperty_Load selects by
					// these indexes.
					cb_Value.Items.Add( "TRUE" );
					cb_Value.Items.Add( "FALSE" );
					this.ValueCtrl = this.cb_Value;
					break;
				case EnumFormat.CHOICE_XML:
				{
					this.cb_Value.Show();
					string list_name = pcd3Prop.sXmlList;
					// With no explicit XML list name, the property's own name is used as the list
					// name.
					if (list_name.Equals("")) {
						list_name = pcd3Prop.sName;
					}
					ArrayList myList = pcd3Conf.ReadValueListXML( pcd3Conf.sXmlConfigFile, this.sDeObjShortcut, list_name );
					foreach ( PCD3Config.ChoiceValueType myVal in myList ) 
					{
						// The items are ChoiceValueType objects, not strings. bu_OK_Click checks
						// SelectedItem for this type to decide between the display value and the
						// write value.
						this.cb_Value.Items.Add( myVal );
					}
					this.ValueCtrl = this.cb_Value;
					break;
				}
				case EnumFormat.DIALOG:
					tb_Value.Show();
					ValueCtrl = tb_Value;
					break;
				// DIALOG and every unlisted type use the free text box.
				default:
					tb_Value.Show();
					ValueCtrl = tb_Value;
					break;
			}
		}

		/// <summary>
		/// Hides and also disables each hidden flag control. Later code tests Enabled rather than
		/// Visible to decide whether a flag is available, so both steps matter.
		/// </summary>
		private void HideFlagCtrls() 
		{
			if (pcd3Prop.HideFlag(HideFlags.Read))
			{
				rb_RO.Enabled = false;
				rb_RO.Hide();
			}
			if (pcd3Prop.HideFlag(HideFlags.Write))
			{
				rb_RW.Enabled = false;
				rb_RW.Hide();
			}
			if (pcd3Prop.HideFlag(HideFlags.Persistant)) 
			{
				cb_Persistent.Enabled = false;
				cb_Persistent.Hide();
				nudPersBytes.Hide();
			}
			if (pcd3Prop.HideFlag(HideFlags.Scale))
			{
				la_Static_001.Hide();
				nudScale.Enabled = false;
				nudScale.Hide();
			}
		}

		/// <summary>
		/// Order matters here. SetValueCtrl must run first because the switch below writes into the
		/// chosen editor. HideFlagCtrls must run before the flag section because that section tests
		/// Enabled. Checking a radio button fires rb_Value_CheckedChanged or rb_RW_CheckedChanged
		/// immediately.
		/// </summary>
		private void frmEditProperty_Load(object sender, System.EventArgs e)
		{
			SystemTools.ResizeDialogToDPI(this);
			SetValueCtrl( );
			HideFlagCtrls( );

			// ValueType(true) is used here and can yield ADDRESS or SYMBOL. The editor itself was
			// chosen from ValueType(false).
			switch ( pcd3Prop.ValueType(true) ) 
			{
				case EnumFormat.ADDRESS:
					rb_Addr.Checked = true;
					tb_Addr.Text = pcd3Prop.FilterString( );
					break;
				case EnumFormat.SYMBOL:
					rb_Symbol.Checked = true;
					tb_Symbol.Text = pcd3Prop.FilterString( );
					break;
				case EnumFormat.INT:
				case EnumFormat.UINT:
				case EnumFormat.UINTNN:
					rb_Value.Checked = true;
					ud_Value.Text = pcd3Prop.oValue.ToString();
					break;
				case EnumFormat.REAL:
				case EnumFormat.UREAL:
					rb_Value.Checked = true;
					// Real values are stored with '.' and shown with the local separator. With
					// decimalSep ",", "1.5" is shown as "1,5". bu_OK_Click reverses this.
					ud_Value.Text = pcd3Prop.oValue.ToString().Replace(".", SystemTools.decimalSep);
					break;
				case EnumFormat.BOOL:
					rb_Value.Checked = true;
					// Any stored value starting with t or T selects TRUE. Everything else selects
					// FALSE.
					if ( pcd3Prop.oValue.ToString().ToLower().StartsWith("t") ) 
					{
						cb_Value.SelectedIndex = 0;
					} 
					else 
					{
						cb_Value.SelectedIndex = 1;
					}
					break;
				case EnumFormat.CHOICE_XML:
					rb_Value.Checked = true;
					cb_Value.Text = pcd3Prop.oValue.ToString();
					break;
				case EnumFormat.DATE:
				case EnumFormat.TIME:
				case EnumFormat.DIALOG:
					rb_Value.Checked = true;
					tb_Value.Text = pcd3Prop.oValue.ToString();
					if ( pcd3Prop.DialogType != DataType.none )
						bu_Value.Enabled = true;
					break;
				default:
					rb_Value.Checked = true;
					tb_Value.Text = pcd3Prop.oValue.ToString();
					break;
			}
		
			// Read-only wins when both flags are set. With neither flag, read-only is the default
			// if available. If read-only is hidden and read-write is not flagged, neither is
			// checked.
			if ( rb_RO.Enabled && pcd3Prop.CheckFlag( EnumFlag.ReadOnly ) ) rb_RO.Checked = true;
			else if ( rb_RW.Enabled && pcd3Prop.CheckFlag( EnumFlag.ReadWrite ) ) rb_RW.Checked = true;
			else if ( rb_RO.Enabled ) rb_RO.Checked = true;
		
			// This runs after the RO/RW selection. That selection may have let SetPersistance
			// force the byte count to 512, and a stored count parsed here then overrides it. An
			// unparsable count falls back to 512.
			if (!bClientProp) 
			{
				if ( cb_Persistent.Enabled && pcd3Prop.CheckFlag( EnumFlag.Persistent ) ) 
				{
					cb_Persistent.Checked = true;
					if ( pcd3Prop.CheckFlag( EnumFlag.ArrayLength ) ) 
					{
						Decimal myVal = 1;
						try 
						{
							myVal = Decimal.Parse(pcd3Prop.GetFlagValue(EnumFlag.Persistent).ToString().Replace(".", SystemTools.decimalSep));
						} 
						catch ( Exception ee ) 
						{
							ee.Message.ToString();
							myVal = 512;
						}
						nudPersBytes.Value = myVal;
					}
				}
			} else 
			{
				// Client properties are never persistent, and they keep the scale control only for
				// the AI, AO, AV and SC-A shortcuts.
				cb_Persistent.Enabled = false;
				cb_Persistent.Hide();
				if ( nudScale.Enabled && (
					(sDeObjShortcut != "AI") &&
					(sDeObjShortcut != "AO") &&
					(sDeObjShortcut != "AV") &&
					(sDeObjShortcut != "SC-A"))) 
				{
					la_Static_001.Hide();
					nudScale.Enabled = false;
					nudScale.Hide();
				}
			}

			// The stored scale uses '.' as separator. If it cannot be parsed, the scale shows 1.
			if (nudScale.Enabled && pcd3Prop.CheckFlag(EnumFlag.Scale)) 
			{
				Decimal myVal = 1;
				try 
				{
					myVal = Decimal.Parse(pcd3Prop.GetFlagValue(EnumFlag.Scale).ToString().Replace(".", SystemTools.decimalSep));
				} 
				catch ( Exception ee ) 
				{
					ee.Message.ToString();
					myVal = 1;
				}
				nudScale.Value = myVal;
			}
			Text="Properties: " + pcd3Prop.sName;
		}

		/// <summary>
		/// Writes the flags first and the value last. Flags tied to a disabled control are deleted,
		/// so anything HideFlagCtrls, DisablePersistance or the client-property branch turned off
		/// is removed from the property.
		/// </summary>
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			if ( cb_Persistent.Enabled ) 
			{
				if ( cb_Persistent.Checked ) 
				{
					// With a live byte count its text becomes the flag value. Otherwise the
					// persistent flag is stored with "0".
					if ( nudPersBytes.Enabled )
					{
						pcd3Prop.AddFlag( EnumFlag.Persistent, nudPersBytes.Text ); 
					} 
					else 
					{
						string ss = "0";
						pcd3Prop.AddFlag( EnumFlag.Persistent.ToString(), ss); 
					}
				} 
				else 
				{
					pcd3Prop.DelFlag( EnumFlag.Persistent );
				}
			} 
			else 
			{
				pcd3Prop.DelFlag( EnumFlag.Persistent );
			}


			if (nudScale.Enabled) 
			{
				// A scale of 1 is stored as the absence of the flag. Other values are written with
				// '.' as separator, for example "0,50" becomes "0.50".
				if (nudScale.Value != 1) 
				{
					pcd3Prop.AddFlag( EnumFlag.Scale.ToString(), nudScale.Text.Replace(SystemTools.decimalSep, ".") );
				} 
				else 
				{
					pcd3Prop.DelFlag( EnumFlag.Scale );
				}
			} 
			else 
			{
				pcd3Prop.DelFlag( EnumFlag.Scale );
			}

			if ( rb_RO.Enabled || rb_RW.Enabled ) 
			{
				// Read-only and read-write are kept mutually exclusive. If neither enabled button
				// is checked, both flags are removed.
				if ( rb_RO.Enabled && rb_RO.Checked ) 
				{
					pcd3Prop.AddFlag( EnumFlag.ReadOnly );
					pcd3Prop.DelFlag( EnumFlag.ReadWrite );
				} 
				else if ( rb_RW.Enabled && rb_RW.Checked ) 
				{
					pcd3Prop.AddFlag( EnumFlag.ReadWrite );
					pcd3Prop.DelFlag( EnumFlag.ReadOnly );
				} 
				else 
				{
					pcd3Prop.DelFlag( EnumFlag.ReadWrite );
					pcd3Prop.DelFlag( EnumFlag.ReadOnly );
				}
			}

			if ( rb_Value.Checked ) 
			{
				if ( ValueCtrl != null ) 
				{
					// A typed text that differs from the selected item's display text is stored
					// verbatim. Otherwise the item's write value is stored when useWriteVal is
					// set, else its display value. Empty combo text leaves the value unchanged.
					if ( ValueCtrl is ComboBox ) 
					{
						// XML codes
						if ( ValueCtrl.Text != "" ) 
						{
							string inputValue = ValueCtrl.Text;
							ComboBox valueCombo = (ComboBox) ValueCtrl;
							if ( valueCombo.SelectedItem is PCD3Config.ChoiceValueType ) 
							{
								PCD3Config.ChoiceValueType myVal = (PCD3Config.ChoiceValueType) valueCombo.SelectedItem;
								if (string.Compare( inputValue, myVal.sDispVal ) != 0)
								{
									pcd3Prop.oValue =  inputValue;
								}
								else if (myVal.useWriteVal)
								{
									pcd3Prop.oValue =  myVal.sWriteVal;
								}
								else 
								{
									pcd3Prop.oValue =  myVal.sDispVal;
								}
							} 
							else 
							{
								pcd3Prop.oValue =  inputValue;
							}
						}
					}
					else if ( 
						( pcd3Prop.ValueType(false) == EnumFormat.REAL ) ||
						( pcd3Prop.ValueType(false) == EnumFormat.UREAL ))
					{
						if ( ValueCtrl.Text != "" ) 
						{
							pcd3Prop.oValue = ValueCtrl.Text.Replace(SystemTools.decimalSep, ".");
						} 
						else 
						{
							// "---" is what this form stores for an empty value. Delete uses the
							// same marker.
							pcd3Prop.oValue = "---";
						}
					} 
					else 
					{
						if ( ValueCtrl.Text != "" ) 
							pcd3Prop.oValue =  ValueCtrl.Text;
						else 
							pcd3Prop.oValue =  "---";
					}
				}
			} 
			else if ( rb_Addr.Checked ) 
			{
				if ( tb_Addr.Text == "" ) 
				{
					MessageBox.Show( this, pcd3Conf.Texts.GetText( TextCtrl.TextId.ED_PROP_CORR_ADDRESS ), 
						"Attention:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					// Returning without setting DialogResult keeps the dialog open so the user can
					// enter an address.
					return;
				}
				// The reference is not stored as typed; ExpandString converts it in ADDRESS
				// format. The symbol branch below does the same in SYMBOL format.
				pcd3Prop.oValue =  pcd3Prop.ExpandString(tb_Addr.Text, EnumFormat.ADDRESS);
			} 
			else if ( rb_Symbol.Checked ) 
			{
				if ( tb_Symbol.Text == "" ) 
				{
					MessageBox.Show( this, pcd3Conf.Texts.GetText( TextCtrl.TextId.ED_PROP_CORR_SYMBOL ), 
						"Attention:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					return;
				}
				pcd3Prop.oValue =  pcd3Prop.ExpandString(tb_Symbol.Text, EnumFormat.SYMBOL);
			} 
			else 
			{
				// Reached only when no value source is checked.
				pcd3Prop.oValue =  "---";
			}

			pcd3Prop.sMessage = "";
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Properties with the TupelSymbol flag use TupelSymbolDlg, seeded with the current text.
		/// Others browse with OpenSymbolDlg using the configuration's CPU path. Both pass the
		/// property's symbol filter. A non-empty result also checks rb_Symbol, which re-runs
		/// ShowCtrls through its handler.
		/// </summary>
		private void bu_SymbList_Click(object sender, System.EventArgs e)
		{
			if ( pcd3Prop.CheckFlag( EnumFlag.TupelSymbol ) ) 
			{
				TupelSymbolDlg dlg = new TupelSymbolDlg( tb_Symbol.Text, pcd3Prop.nSymbolFilter, pcd3Conf );
				if ( dlg.ShowDialog( this ) == DialogResult.OK && dlg.SymbolString != "" ) 
				{
					this.rb_Symbol.Checked = true;
					tb_Symbol.Text = dlg.SymbolString;
				}
			}
			else 
			{
				OpenSymbolDlg dlg = new OpenSymbolDlg( pcd3Conf.Texts );
				dlg.ShowDlg( pcd3Conf.sCPUPath, pcd3Prop.nSymbolFilter );
				if ( dlg.sSymbol != "" ) {
					this.rb_Symbol.Checked = true;
					this.tb_Symbol.Text = dlg.sSymbol;
				}
			}
		}

		/// <summary>
		/// Shared by rb_Symbol, rb_Addr and rb_Value.
		/// </summary>
		private void rb_Value_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowCtrls();
		}

		private void frmEditProperty_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Seeds the datatype editor with the current text and writes the result back only when
		/// Edit returns true.
		/// </summary>
		private void bu_Value_Click(object sender, EventArgs e)
		{
			DatatypeInterface dlg = new DatatypeInterface(pcd3Conf.HelpFile);
			dlg.SetPropertyValue(this.tb_Value.Text);
			if (dlg.Edit(pcd3Prop.DialogType, this, pcd3Conf.SimpleMode))
			{
				this.tb_Value.Text = dlg.GetPropertyValue();
			}
		}

		/// <summary>
		/// In SimpleMode the user must confirm with Yes. Otherwise the value is cleared at once.
		/// Flags are left untouched and the dialog closes with OK.
		/// </summary>
		private void bu_Empty_Click(object sender, EventArgs e)
		{
			string myString = String.Format(pcd3Conf.Texts[TextCtrl.TextId.DELETE_ELEMENT], pcd3Prop.sName);
			DialogResult myRes = DialogResult.Yes;
			if (pcd3Conf.SimpleMode)
			{
				myRes = MessageBox.Show(this, myString, pcd3Conf.Texts[TextCtrl.TextId.WARNING_HEAD], MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			}
			if (myRes == DialogResult.Yes)
			{
				pcd3Prop.oValue = "---";
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Shared by rb_RO and rb_RW, because persistence depends on read/write being selected.
		/// </summary>
		private void rb_RW_CheckedChanged(object sender, EventArgs e)
		{
			SetPersistance();
		}

		/// <summary>
		/// Persistence is editable only for a literal value that is read/write and not hidden. If
		/// the property carries PersistentReadWrite, the checkbox is checked, and the byte count is
		/// set to 512 when that control is enabled. In every other state it is cleared, and for
		/// non-literal sources it is also hidden.
		/// </summary>
		private void SetPersistance()
		{
			if (rb_Value.Checked)
			{
				if (!pcd3Prop.HideFlag(HideFlags.Persistant)) 
				{
					cb_Persistent.Show();
					nudPersBytes.Show();
				}
				if (rb_RW.Checked)
				{
					if (!pcd3Prop.HideFlag(HideFlags.Persistant)) 
					{
						this.cb_Persistent.Enabled = true;
						EnableArrayLength(true);
						if (pcd3Prop.CheckFlag(EnumFlag.PersistentReadWrite)) 
						{
							cb_Persistent.Checked = true;
							if (nudPersBytes.Enabled)
							{
								nudPersBytes.Value = 512;
							}
						}
					}
				}
				else 
				{
					DisablePersistance();
				}
			}
			else 
			{
				DisablePersistance();
				cb_Persistent.Hide();
				nudPersBytes.Hide();
			}
		}

		/// <summary>
		/// Unchecks and disables the checkbox and zeroes the byte count. As a result bu_OK_Click
		/// sees a disabled checkbox and deletes the persistent flag.
		/// </summary>
		private void DisablePersistance()
		{
			EnableArrayLength(false);
			cb_Persistent.Enabled = false;
			cb_Persistent.Checked = false;
			nudPersBytes.Enabled = false;
			nudPersBytes.Value = 0;
		}

		/// <summary>
		/// The byte count is tied to the ArrayLength flag. Without that flag its Enabled state is
		/// left alone and its value is reset to 0.
		/// </summary>
		private void EnableArrayLength(bool enable)
		{
			if (pcd3Prop.CheckFlag(EnumFlag.ArrayLength))
			{
				nudPersBytes.Enabled = enable;
			} 
			else 
			{
				nudPersBytes.Value = 0;
			}
		}

		/// <summary>
		/// Minimum is 0, so a scale of zero is possible from the control. It is turned into 1 here
		/// and in nudScale_ValueChanged. For example, stepping down from 0.10 lands on 0.00 and
		/// bounces to 1.
		/// </summary>
		private void nudScale_Validating(object sender, CancelEventArgs e)
		{
			if (nudScale.Value == 0) 
			{
				this.nudScale.Value = 1;
			}
		}

		private void nudScale_ValueChanged(object sender, EventArgs e)
		{
			// Setting Value to 1 fires this handler once more. The value is no longer 0 then, so
			// the recursion stops.
			if (nudScale.Value == 0) 
			{
				this.nudScale.Value = 1;
			}
		}
	}
}
