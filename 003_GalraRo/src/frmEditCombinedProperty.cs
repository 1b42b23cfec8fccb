/*
 * Edits two PCD3Property objects together in one Windows Forms dialog. Both share a single choice
 * between symbol reference, address reference and fixed value, while each keeps its own
 * read-only/read-write, persistence and scale flags. The constructor stores the properties and
 * settings before building the controls. Load hides controls per HideFlag, fills the controls from
 * the properties, then sets bInit and runs the persistence logic. Radio buttons route through
 * ShowCtrls and SetPersistance to enable the matching inputs. Only OK (flags first, then values)
 * and Delete write back into the two properties; Cancel leaves them untouched.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DrataVan;

namespace GalraRo{
	public class frmEditCombinedProperty : CallHelpForm
	{
		private PCD3Property pcd3Prop_1 = null;
		private PCD3Property pcd3Prop_2 = null;
		private PCD3Config pcd3Conf = null;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Empty;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudPersBytes;
		/// <summary>
		/// When true, Load hides both persistence checkboxes and keeps the scale boxes only for the
		/// shortcuts "AI", "AO" and "AV"; SetPersistance then keeps persistence disabled.
		/// </summary>
		private bool bClientProp = false;
		private string sDeObjShortcut = "";
		/// <summary>
		/// Stays false until the end of Load, so SetPersistance ignores the CheckedChanged events
		/// that Load raises while it checks radio buttons.
		/// </summary>
		private bool bInit = false;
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
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudScale;
		private System.Windows.Forms.Label txtProp2;
		private System.Windows.Forms.TextBox tb_Symbol2;
		private System.Windows.Forms.TextBox tb_Addr2;
		private System.Windows.Forms.GroupBox gb_Flags2;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudScale2;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudPersBytes2;
		private System.Windows.Forms.CheckBox cb_Persistent2;
		private System.Windows.Forms.RadioButton rb_RW2;
		private System.Windows.Forms.RadioButton rb_RO2;
		private System.Windows.Forms.Label la_Static_002;
		private System.Windows.Forms.Button bu_SymbList2;
		private System.Windows.Forms.TextBox tb_Value2;
		private System.Windows.Forms.Label txtProp1;
		/// <summary>
		/// Erforderliche Designer-Variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shows the full text of the two read-only value boxes, which may be wider than the boxes
		/// themselves.
		/// </summary>
		private ToolTip tipValue = new ToolTip();

		public frmEditCombinedProperty(PCD3Config conf, PCD3Property prop1, PCD3Property prop2, string sShortcut, bool isClientProp)
		{
			this.pcd3Prop_1 = prop1;
			this.pcd3Prop_2 = prop2;
			this.sDeObjShortcut = sShortcut;
			this.pcd3Conf = conf;
			this.bClientProp = isClientProp; 
			// The fields must already be set here, because later handlers read them.
			InitializeComponent();
			// With two decimal places, each step moves the scale by 0.10, for example 1.00 to
			// 1.10.
			this.nudScale.Increment = Convert.ToDecimal(0.1);
			this.nudScale2.Increment = Convert.ToDecimal(0.1);
			SystemTools.ToFlatStyle(this.Controls);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der 
		/// Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.bu_SymbList = new System.Windows.Forms.Button();
			this.tb_Symbol = new System.Windows.Forms.TextBox();
			this.rb_Symbol = new System.Windows.Forms.RadioButton();
			this.gb_Prop = new System.Windows.Forms.GroupBox();
			this.tb_Value2 = new System.Windows.Forms.TextBox();
			this.bu_SymbList2 = new System.Windows.Forms.Button();
			this.tb_Addr2 = new System.Windows.Forms.TextBox();
			this.txtProp2 = new System.Windows.Forms.Label();
			this.txtProp1 = new System.Windows.Forms.Label();
			this.tb_Symbol2 = new System.Windows.Forms.TextBox();
			this.bu_Value = new System.Windows.Forms.Button();
			this.tb_Value = new System.Windows.Forms.TextBox();
			this.rb_Value = new System.Windows.Forms.RadioButton();
			this.tb_Addr = new System.Windows.Forms.TextBox();
			this.rb_Addr = new System.Windows.Forms.RadioButton();
			this.gb_Flags = new System.Windows.Forms.GroupBox();
			this.nudScale = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.nudPersBytes = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.cb_Persistent = new System.Windows.Forms.CheckBox();
			this.rb_RW = new System.Windows.Forms.RadioButton();
			this.rb_RO = new System.Windows.Forms.RadioButton();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Empty = new System.Windows.Forms.Button();
			this.gb_Flags2 = new System.Windows.Forms.GroupBox();
			this.nudScale2 = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.nudPersBytes2 = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.la_Static_002 = new System.Windows.Forms.Label();
			this.cb_Persistent2 = new System.Windows.Forms.CheckBox();
			this.rb_RW2 = new System.Windows.Forms.RadioButton();
			this.rb_RO2 = new System.Windows.Forms.RadioButton();
			this.gb_Prop.SuspendLayout();
			this.gb_Flags.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPersBytes)).BeginInit();
			this.gb_Flags2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScale2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPersBytes2)).BeginInit();
			this.SuspendLayout();
			//
			// bu_Cancel
			//
			this.bu_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(512, 368);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 22);
			this.bu_Cancel.TabIndex = 0;
			this.bu_Cancel.Text = "Cancel";
			//
			// bu_OK
			//
			this.bu_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bu_OK.Location = new System.Drawing.Point(424, 368);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 22);
			this.bu_OK.TabIndex = 4;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			//
			// bu_SymbList
			//
			this.bu_SymbList.Location = new System.Drawing.Point(312, 56);
			this.bu_SymbList.Name = "bu_SymbList";
			this.bu_SymbList.Size = new System.Drawing.Size(24, 20);
			this.bu_SymbList.TabIndex = 2;
			this.bu_SymbList.Text = "...";
			this.bu_SymbList.Click += new System.EventHandler(this.bu_SymbList_Click);
			//
			// tb_Symbol
			//
			this.tb_Symbol.Location = new System.Drawing.Point(136, 56);
			this.tb_Symbol.Name = "tb_Symbol";
			this.tb_Symbol.Size = new System.Drawing.Size(168, 20);
			this.tb_Symbol.TabIndex = 1;
			this.tb_Symbol.Text = "";
			//
			// rb_Symbol
			//
			this.rb_Symbol.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Symbol.Location = new System.Drawing.Point(8, 56);
			this.rb_Symbol.Name = "rb_Symbol";
			this.rb_Symbol.Size = new System.Drawing.Size(112, 20);
			this.rb_Symbol.TabIndex = 0;
			this.rb_Symbol.Text = "Symbolreference:";
			this.rb_Symbol.CheckedChanged += new System.EventHandler(this.rb_Value_CheckedChanged);
			//
			// gb_Prop
			//
			this.gb_Prop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gb_Prop.Controls.Add(this.tb_Value2);
			this.gb_Prop.Controls.Add(this.bu_SymbList2);
			this.gb_Prop.Controls.Add(this.tb_Addr2);
			this.gb_Prop.Controls.Add(this.txtProp2);
			this.gb_Prop.Controls.Add(this.txtProp1);
			this.gb_Prop.Controls.Add(this.tb_Symbol2);
			this.gb_Prop.Controls.Add(this.bu_Value);
			this.gb_Prop.Controls.Add(this.tb_Value);
			this.gb_Prop.Controls.Add(this.rb_Value);
			this.gb_Prop.Controls.Add(this.tb_Addr);
			this.gb_Prop.Controls.Add(this.rb_Addr);
			this.gb_Prop.Controls.Add(this.bu_SymbList);
			this.gb_Prop.Controls.Add(this.tb_Symbol);
			this.gb_Prop.Controls.Add(this.rb_Symbol);
			this.gb_Prop.Location = new System.Drawing.Point(8, 8);
			this.gb_Prop.Name = "gb_Prop";
			this.gb_Prop.Size = new System.Drawing.Size(576, 152);
			this.gb_Prop.TabIndex = 1;
			this.gb_Prop.TabStop = false;
			this.gb_Prop.Text = "Value:";
			//
			// tb_Value2
			//
			this.tb_Value2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Value2.Location = new System.Drawing.Point(352, 120);
			this.tb_Value2.Name = "tb_Value2";
			this.tb_Value2.ReadOnly = true;
			this.tb_Value2.Size = new System.Drawing.Size(168, 20);
			this.tb_Value2.TabIndex = 13;
			this.tb_Value2.Text = "";
			//
			// bu_SymbList2
			//
			this.bu_SymbList2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_SymbList2.Location = new System.Drawing.Point(528, 56);
			this.bu_SymbList2.Name = "bu_SymbList2";
			this.bu_SymbList2.Size = new System.Drawing.Size(24, 20);
			this.bu_SymbList2.TabIndex = 12;
			this.bu_SymbList2.Text = "...";
			this.bu_SymbList2.Click += new System.EventHandler(this.bu_SymbList_Click);
			//
			// tb_Addr2
			//
			this.tb_Addr2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Addr2.Location = new System.Drawing.Point(352, 88);
			this.tb_Addr2.Name = "tb_Addr2";
			this.tb_Addr2.Size = new System.Drawing.Size(168, 20);
			this.tb_Addr2.TabIndex = 11;
			this.tb_Addr2.Text = "";
			//
			// txtProp2
			//
			this.txtProp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtProp2.Location = new System.Drawing.Point(386, 16);
			this.txtProp2.Name = "txtProp2";
			this.txtProp2.TabIndex = 10;
			this.txtProp2.Text = "@Property2";
			this.txtProp2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// txtProp1
			//
			this.txtProp1.Location = new System.Drawing.Point(170, 16);
			this.txtProp1.Name = "txtProp1";
			this.txtProp1.TabIndex = 9;
			this.txtProp1.Text = "@Property1";
			this.txtProp1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// tb_Symbol2
			//
			this.tb_Symbol2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Symbol2.Location = new System.Drawing.Point(352, 56);
			this.tb_Symbol2.Name = "tb_Symbol2";
			this.tb_Symbol2.Size = new System.Drawing.Size(168, 20);
			this.tb_Symbol2.TabIndex = 8;
			this.tb_Symbol2.Text = "";
			//
			// bu_Value
			//
			this.bu_Value.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bu_Value.Enabled = false;
			this.bu_Value.Location = new System.Drawing.Point(528, 120);
			this.bu_Value.Name = "bu_Value";
			this.bu_Value.Size = new System.Drawing.Size(24, 20);
			this.bu_Value.TabIndex = 7;
			this.bu_Value.Text = "...";
			this.bu_Value.Click += new System.EventHandler(this.bu_Value_Click);
			//
			// tb_Value
			//
			this.tb_Value.Location = new System.Drawing.Point(136, 120);
			this.tb_Value.Name = "tb_Value";
			this.tb_Value.ReadOnly = true;
			this.tb_Value.Size = new System.Drawing.Size(168, 20);
			this.tb_Value.TabIndex = 6;
			this.tb_Value.Text = "";
			//
			// rb_Value
			//
			this.rb_Value.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Value.Location = new System.Drawing.Point(8, 120);
			this.rb_Value.Name = "rb_Value";
			this.rb_Value.Size = new System.Drawing.Size(112, 20);
			this.rb_Value.TabIndex = 5;
			this.rb_Value.Text = "Value:";
			this.rb_Value.CheckedChanged += new System.EventHandler(this.rb_Value_CheckedChanged);
			//
			// tb_Addr
			//
			this.tb_Addr.Location = new System.Drawing.Point(136, 88);
			this.tb_Addr.Name = "tb_Addr";
			this.tb_Addr.Size = new System.Drawing.Size(168, 20);
			this.tb_Addr.TabIndex = 4;
			this.tb_Addr.Text = "";
			//
			// rb_Addr
			//
			this.rb_Addr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Addr.Location = new System.Drawing.Point(8, 88);
			this.rb_Addr.Name = "rb_Addr";
			this.rb_Addr.Size = new System.Drawing.Size(128, 20);
			this.rb_Addr.TabIndex = 3;
			this.rb_Addr.Text = "Addressreference:";
			this.rb_Addr.CheckedChanged += new System.EventHandler(this.rb_Value_CheckedChanged);
			//
			// gb_Flags
			//
			this.gb_Flags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.gb_Flags.Controls.Add(this.nudScale);
			this.gb_Flags.Controls.Add(this.nudPersBytes);
			this.gb_Flags.Controls.Add(this.la_Static_001);
			this.gb_Flags.Controls.Add(this.cb_Persistent);
			this.gb_Flags.Controls.Add(this.rb_RW);
			this.gb_Flags.Controls.Add(this.rb_RO);
			this.gb_Flags.Location = new System.Drawing.Point(8, 168);
			this.gb_Flags.Name = "gb_Flags";
			this.gb_Flags.Size = new System.Drawing.Size(576, 88);
			this.gb_Flags.TabIndex = 2;
			this.gb_Flags.TabStop = false;
			this.gb_Flags.Text = "Flags @1:";
			//
			// nudScale
			//
			this.nudScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nudScale.DecimalPlaces = 2;
			this.nudScale.Location = new System.Drawing.Point(504, 48);
			this.nudScale.Maximum = new Decimal(new int[] {
															  1000,
															  0,
															  0,
															  0});
			this.nudScale.Name = "nudScale";
			this.nudScale.Size = new System.Drawing.Size(64, 20);
			this.nudScale.TabIndex = 5;
			this.nudScale.Value = new Decimal(new int[] {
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
			this.nudPersBytes.Location = new System.Drawing.Point(504, 16);
			this.nudPersBytes.Maximum = new Decimal(new int[] {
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
			this.la_Static_001.Location = new System.Drawing.Point(440, 48);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(48, 20);
			this.la_Static_001.TabIndex = 4;
			this.la_Static_001.Text = "Scale:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cb_Persistent
			//
			this.cb_Persistent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cb_Persistent.Location = new System.Drawing.Point(344, 16);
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
			this.pa_Seperator_001.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 352);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(568, 4);
			this.pa_Seperator_001.TabIndex = 3;
			//
			// bu_Empty
			//
			this.bu_Empty.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bu_Empty.Location = new System.Drawing.Point(24, 368);
			this.bu_Empty.Name = "bu_Empty";
			this.bu_Empty.Size = new System.Drawing.Size(75, 22);
			this.bu_Empty.TabIndex = 5;
			this.bu_Empty.Text = "Delete";
			this.bu_Empty.Click += new System.EventHandler(this.bu_Empty_Click);
			//
			// gb_Flags2
			//
			this.gb_Flags2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_Flags2.Controls.Add(this.nudScale2);
			this.gb_Flags2.Controls.Add(this.nudPersBytes2);
			this.gb_Flags2.Controls.Add(this.la_Static_002);
			this.gb_Flags2.Controls.Add(this.cb_Persistent2);
			this.gb_Flags2.Controls.Add(this.rb_RW2);
			this.gb_Flags2.Controls.Add(this.rb_RO2);
			this.gb_Flags2.Location = new System.Drawing.Point(8, 264);
			this.gb_Flags2.Name = "gb_Flags2";
			this.gb_Flags2.Size = new System.Drawing.Size(576, 80);
			this.gb_Flags2.TabIndex = 6;
			this.gb_Flags2.TabStop = false;
			this.gb_Flags2.Text = "Flags @2:";
			//
			// nudScale2
			//
			this.nudScale2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nudScale2.DecimalPlaces = 2;
			this.nudScale2.Location = new System.Drawing.Point(504, 48);
			this.nudScale2.Maximum = new Decimal(new int[] {
															   1000,
															   0,
															   0,
															   0});
			this.nudScale2.Name = "nudScale2";
			this.nudScale2.Size = new System.Drawing.Size(64, 20);
			this.nudScale2.TabIndex = 5;
			this.nudScale2.Value = new Decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			this.nudScale2.Validating += new System.ComponentModel.CancelEventHandler(this.nudScale_Validating);
			this.nudScale2.ValueChanged += new System.EventHandler(this.nudScale_ValueChanged);
			//
			// nudPersBytes2
			//
			this.nudPersBytes2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nudPersBytes2.Location = new System.Drawing.Point(504, 16);
			this.nudPersBytes2.Maximum = new Decimal(new int[] {
																   -1,
																   0,
																   0,
																   0});
			this.nudPersBytes2.Name = "nudPersBytes2";
			this.nudPersBytes2.Size = new System.Drawing.Size(64, 20);
			this.nudPersBytes2.TabIndex = 3;
			this.nudPersBytes2.Visible = false;
			//
			// la_Static_002
			//
			this.la_Static_002.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.la_Static_002.Location = new System.Drawing.Point(440, 48);
			this.la_Static_002.Name = "la_Static_002";
			this.la_Static_002.Size = new System.Drawing.Size(48, 20);
			this.la_Static_002.TabIndex = 4;
			this.la_Static_002.Text = "Scale:";
			this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cb_Persistent2
			//
			this.cb_Persistent2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cb_Persistent2.Location = new System.Drawing.Point(344, 16);
			this.cb_Persistent2.Name = "cb_Persistent2";
			this.cb_Persistent2.Size = new System.Drawing.Size(152, 24);
			this.cb_Persistent2.TabIndex = 2;
			this.cb_Persistent2.Text = "Persistent in SRAM/Flash";
			//
			// rb_RW2
			//
			this.rb_RW2.Location = new System.Drawing.Point(8, 48);
			this.rb_RW2.Name = "rb_RW2";
			this.rb_RW2.Size = new System.Drawing.Size(112, 24);
			this.rb_RW2.TabIndex = 1;
			this.rb_RW2.Text = "Read/Write";
			//
			// rb_RO2
			//
			this.rb_RO2.Location = new System.Drawing.Point(8, 16);
			this.rb_RO2.Name = "rb_RO2";
			this.rb_RO2.Size = new System.Drawing.Size(112, 24);
			this.rb_RO2.TabIndex = 0;
			this.rb_RO2.Text = "Read only";
			this.rb_RO2.CheckedChanged += new System.EventHandler(this.rb_RW_CheckedChanged);
			//
			// frmEditCombinedProperty
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(592, 398);
			this.Controls.Add(this.bu_Empty);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.gb_Flags);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.gb_Prop);
			this.Controls.Add(this.gb_Flags2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(408, 296);
			this.Name = "frmEditCombinedProperty";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.Resize += new System.EventHandler(this.frmEditCombinedProperty_Resize);
			this.Load += new System.EventHandler(this.frmEditCombinedProperty_Load);
			this.gb_Prop.ResumeLayout(false);
			this.gb_Flags.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPersBytes)).EndInit();
			this.gb_Flags2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudScale2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPersBytes2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Disables every reference input, then re-enables only the set that belongs to the checked
		/// radio button, so exactly one mode is editable on both sides.
		/// </summary>
		private void ShowCtrls()
		{
			tb_Addr.Enabled = false;
			tb_Addr2.Enabled = false;
			tb_Symbol.Enabled = false;
			bu_SymbList.Enabled = false;
			tb_Symbol2.Enabled = false;
			bu_SymbList2.Enabled = false;
			bu_Value.Enabled = false;
			if(rb_Addr.Checked)
			{
				tb_Addr.Enabled = true;
				tb_Addr2.Enabled = true;
			}
			if(rb_Symbol.Checked)
			{
				tb_Symbol.Enabled = true;
				bu_SymbList.Enabled = true;
				tb_Symbol2.Enabled = true;
				bu_SymbList2.Enabled = true;
			}
			if(rb_Value.Checked)
			{
				// Only the first property's DialogType decides whether the value editor button is
				// usable for both values.
				if(pcd3Prop_1.DialogType != DataType.none)
				{
					bu_Value.Enabled = true;
				}
			}
			// Refreshes persistence for both properties; before bInit is set this call does
			// nothing.
			SetPersistance(0);
		}

		/// <summary>
		/// Every hidden flag control except the scale label is also disabled. OK and Load treat
		/// Enabled as "this flag is editable", so a hidden flag's stored value is left unchanged on
		/// OK.
		/// </summary>
		private void HideFlagCtrls()
		{
			if(pcd3Prop_1.HideFlag(HideFlags.Read))
			{
				rb_RO.Enabled = false;
				rb_RO.Hide();
			}
			if(pcd3Prop_1.HideFlag(HideFlags.Write))
			{
				rb_RW.Enabled = false;
				rb_RW.Hide();
			}
			if(pcd3Prop_1.HideFlag(HideFlags.Persistant))
			{
				this.cb_Persistent.Enabled = false;
				this.cb_Persistent.Hide();
				this.nudPersBytes.Hide();
			}
			if(pcd3Prop_1.HideFlag(HideFlags.Scale))
			{
				this.la_Static_001.Hide();
				this.nudScale.Enabled = false;
				this.nudScale.Hide();
			}
			if(pcd3Prop_2.HideFlag(HideFlags.Read))
			{
				rb_RO2.Enabled = false;
				rb_RO2.Hide();
			}
			if(pcd3Prop_2.HideFlag(HideFlags.Write))
			{
				rb_RW2.Enabled = false;
				rb_RW2.Hide();
			}
			if(pcd3Prop_2.HideFlag(HideFlags.Persistant))
			{
				this.cb_Persistent2.Enabled = false;
				this.cb_Persistent2.Hide();
				this.nudPersBytes2.Hide();
			}
			if(pcd3Prop_2.HideFlag(HideFlags.Scale))
			{
				this.la_Static_002.Hide();
				this.nudScale2.Enabled = false;
				this.nudScale2.Hide();
			}
		}

		private void frmEditCombinedProperty_Load(object sender, System.EventArgs e)
		{			
			SystemTools.ResizeDialogToDPI(this);
			HideFlagCtrls();
			// The first property's value type alone picks the mode for both. The second box is
			// filled only if the second property has the same type; otherwise it stays empty, and
			// OK will then ask for it.
			switch(pcd3Prop_1.ValueType(true))
			{
				case EnumFormat.ADDRESS:
					rb_Addr.Checked = true;
					tb_Addr.Text = pcd3Prop_1.FilterString();
					if(pcd3Prop_2.ValueType(true) == EnumFormat.ADDRESS)
					{
						tb_Addr2.Text = pcd3Prop_2.FilterString();
					}
					break;
				case EnumFormat.SYMBOL:
					rb_Symbol.Checked = true;
					tb_Symbol.Text = pcd3Prop_1.FilterString();
					if(pcd3Prop_2.ValueType(true) == EnumFormat.SYMBOL)
					{
						this.tb_Symbol2.Text = pcd3Prop_2.FilterString();
					}
					break;
				default:
					rb_Value.Checked = true;
					tb_Value.Text = pcd3Prop_1.oValue.ToString();
					tb_Value2.Text = pcd3Prop_2.oValue.ToString();
					break;
			}
			// Read-only wins if both flags are set. With neither flag set, the dialog falls back
			// to read-only when that button is visible. If it is not, neither button ends up
			// checked.
			if(rb_RO.Enabled && pcd3Prop_1.CheckFlag(EnumFlag.ReadOnly))
			{
				rb_RO.Checked = true;
			}
			else if(rb_RW.Enabled && pcd3Prop_1.CheckFlag(EnumFlag.ReadWrite))
			{
				rb_RW.Checked = true;
			}
			else
			{
				if(rb_RO.Enabled)
				{
					rb_RO.Checked = true;
				}
			}

			if(!bClientProp)
			{
				if(cb_Persistent.Enabled)
				{
					if(pcd3Prop_1.CheckFlag(EnumFlag.Persistent))
					{
						cb_Persistent.Checked = true;
						decimal nBytes = 1;
						try 
						{
							// The stored flag value uses "." as its separator and is converted to
							// the local one before parsing, e.g. "1.5" becomes "1,5" where the
							// separator is a comma. Any parse failure falls back to 512 bytes.
							nBytes = Decimal.Parse(pcd3Prop_1.GetFlagValue(EnumFlag.Persistent).ToString().Replace(".", SystemTools.decimalSep));
						} 
						catch (Exception ex) 
						{
							ex.GetType();
							nBytes = 512;
						}
						nudPersBytes.Value = nBytes;
					}
				}
			}
			else
			{
				cb_Persistent.Enabled = false;
				cb_Persistent.Hide();
				// Client properties keep their scale box only for the shortcuts "AI", "AO" and
				// "AV".
				if(nudScale.Enabled && sDeObjShortcut != "AI" && sDeObjShortcut != "AO" && sDeObjShortcut != "AV")
				{
					this.la_Static_001.Hide();
					this.nudScale.Enabled = false;
					this.nudScale.Hide();
				}
			}
			// This is checked after the client branch, so a scale box hidden there is never loaded
			// or written.
			if(nudScale.Enabled)
			{
				if(pcd3Prop_1.CheckFlag(EnumFlag.Scale))
				{
					decimal dblScale = 1;
					try 
					{
						// Uses the same separator conversion as the byte count. A failed parse
						// falls back to 1, meaning no scaling.
						dblScale = Decimal.Parse(pcd3Prop_1.GetFlagValue(EnumFlag.Scale).ToString().Replace(".", SystemTools.decimalSep));
					} 
					catch (Exception ex) 
					{
						ex.GetType();
						dblScale = 1;
					}
					// If a stored scale of 0 reaches the box, the ValueChanged handler turns it
					// into 1.
					this.nudScale.Value = dblScale;
				}
			}

			// Same selection rules as for the first property, applied to the second group.
			if(rb_RO2.Enabled && pcd3Prop_2.CheckFlag(EnumFlag.ReadOnly))
			{
				rb_RO2.Checked = true;
			}
			else if(rb_RW2.Enabled && pcd3Prop_2.CheckFlag(EnumFlag.ReadWrite))
			{
				rb_RW2.Checked = true;
			}
			else
			{
				if(rb_RO2.Enabled)
				{
					rb_RO2.Checked = true;
				}
			}

			if(!bClientProp)
			{
				if(cb_Persistent2.Enabled)
				{
					if(pcd3Prop_2.CheckFlag(EnumFlag.Persistent))
					{
						cb_Persistent2.Checked = true;
						decimal nBytes = 1;
						try 
						{
							nBytes = Decimal.Parse(pcd3Prop_2.GetFlagValue(EnumFlag.Persistent).ToString().Replace(".", SystemTools.decimalSep));
						} 
						catch (Exception ex) 
						{
							ex.GetType();
							nBytes = 512;
						}
						nudPersBytes2.Value = nBytes;
					}
				}
			}
			else
			{
				cb_Persistent2.Enabled = false;
				cb_Persistent2.Hide();
				if(nudScale2.Enabled && sDeObjShortcut != "AI" && sDeObjShortcut != "AO" && sDeObjShortcut != "AV")
				{
					this.la_Static_002.Hide();
					this.nudScale2.Enabled = false;
					this.nudScale2.Hide();
				}
			}
			if(nudScale2.Enabled)
			{
				if(pcd3Prop_2.CheckFlag(EnumFlag.Scale))
				{
					decimal dblScale = 1;
					try 
					{
						dblScale = Decimal.Parse(pcd3Prop_2.GetFlagValue(EnumFlag.Scale).ToString().Replace(".", SystemTools.decimalSep));
					} 
					catch (Exception ex) 
					{
						ex.GetType();
						dblScale = 1;
					}
					this.nudScale2.Value = dblScale;
				}
			}

			// Replaces the "@Property" and "@1"/"@2" placeholder texts from the designer with the
			// real property names.
			this.Text = "Properties: " + pcd3Prop_1.sName + " / " +  pcd3Prop_2.sName;
			this.txtProp1.Text = pcd3Prop_1.sName;
			this.txtProp2.Text = pcd3Prop_2.sName;
			this.gb_Flags.Text = this.gb_Flags.Text.Replace("@1", pcd3Prop_1.sName);
			this.gb_Flags2.Text = this.gb_Flags2.Text.Replace("@2", pcd3Prop_2.sName);

			// bInit is set before the call so that this first persistence pass runs. Passing false
			// keeps the byte count just loaded instead of overwriting it with the 512 default.
			this.bInit = true;
			this.SetPersistance(0, false);

			this.tipValue.AutoPopDelay = 5000;
			this.tipValue.InitialDelay = 1000;
			this.tipValue.ReshowDelay = 500;
			this.tipValue.ShowAlways = true;
			this.tipValue.SetToolTip(tb_Value, tb_Value.Text);
			this.tipValue.SetToolTip(tb_Value2, tb_Value2.Text);
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// An empty address or symbol box keeps the dialog open before any flag or value is
			// written, so Cancel afterwards leaves both properties as they were.
			TextBox tbEmpty = null;
			if(rb_Addr.Checked)
			{
				// The first property's box is checked first, so the message names the first empty
				// one.
				tbEmpty = (tb_Addr.Text == "") ? tb_Addr : ((tb_Addr2.Text == "") ? tb_Addr2 : null);
			}
			else if(rb_Symbol.Checked)
			{
				tbEmpty = (tb_Symbol.Text == "") ? tb_Symbol : ((tb_Symbol2.Text == "") ? tb_Symbol2 : null);
			}
			if(tbEmpty != null)
			{
				MessageBox.Show(
					this,
					pcd3Conf.Texts.GetText(rb_Addr.Checked ? TextCtrl.TextId.ED_PROP_CORR_ADDRESS : TextCtrl.TextId.ED_PROP_CORR_SYMBOL),
					(tbEmpty == tb_Addr || tbEmpty == tb_Symbol) ? pcd3Prop_1.sName : pcd3Prop_2.sName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return;
			}
			// Skipped when the checkbox is disabled, for example for read-only or client
			// properties, so the stored Persistent flag is kept.
			if(cb_Persistent.Enabled)
			{
				if(cb_Persistent.Checked)
				{
					if(this.nudPersBytes.Enabled)
					{
						// The flag stores the byte count as shown. Without an ArrayLength flag the
						// count box may be disabled, and then "0" is stored instead.
						pcd3Prop_1.AddFlag(EnumFlag.Persistent, this.nudPersBytes.Text);
					}
					else
					{
						string strPersBytes = "0";
						pcd3Prop_1.AddFlag(EnumFlag.Persistent.ToString(), strPersBytes);
					}
				}
				else
				{
					pcd3Prop_1.DelFlag(EnumFlag.Persistent);
				}
			}
			if(nudScale.Enabled)
			{
				// A scale of 1 removes the flag; any other value is stored with "." as the
				// separator, e.g. "1,50" in a comma locale becomes "1.50", the reverse of Load's
				// conversion.
				if(nudScale.Value != 1)
				{
					pcd3Prop_1.AddFlag(EnumFlag.Scale.ToString(), (nudScale.Text.Replace(SystemTools.decimalSep, ".")));
				}
				else
				{
					pcd3Prop_1.DelFlag(EnumFlag.Scale);
				}
			}
			// Runs only if at least one of the two buttons is visible. With neither checked, both
			// flags are removed.
			if(rb_RO.Enabled || rb_RW.Enabled)
			{
				if(rb_RO.Enabled && rb_RO.Checked)
				{
					pcd3Prop_1.AddFlag(EnumFlag.ReadOnly, null);
					pcd3Prop_1.DelFlag(EnumFlag.ReadWrite);
				}
				else if(rb_RW.Enabled && rb_RW.Checked)
				{
					pcd3Prop_1.AddFlag(EnumFlag.ReadWrite, null);
					pcd3Prop_1.DelFlag(EnumFlag.ReadOnly);
				}
				else
				{
					pcd3Prop_1.DelFlag(EnumFlag.ReadWrite);
					pcd3Prop_1.DelFlag(EnumFlag.ReadOnly);
				}
			}

			// Repeats the persistence, scale and access-flag steps for the second property.
			if(cb_Persistent2.Enabled)
			{
				if(cb_Persistent2.Checked)
				{
					if(this.nudPersBytes2.Enabled)
					{
						pcd3Prop_2.AddFlag(EnumFlag.Persistent, this.nudPersBytes2.Text);
					}
					else
					{
						string strPersBytes = "0";
						pcd3Prop_2.AddFlag(EnumFlag.Persistent.ToString(), strPersBytes);
					}
				}
				else
				{
					pcd3Prop_2.DelFlag(EnumFlag.Persistent);
				}
			}
			if(nudScale2.Enabled)
			{
				if(nudScale2.Value != 1)
				{
					pcd3Prop_2.AddFlag(EnumFlag.Scale.ToString(), (nudScale2.Text.Replace(SystemTools.decimalSep, ".")));
				}
				else
				{
					pcd3Prop_2.DelFlag(EnumFlag.Scale);
				}
			}
			if(rb_RO2.Enabled || rb_RW2.Enabled)
			{
				if(rb_RO2.Enabled && rb_RO2.Checked)
				{
					pcd3Prop_2.AddFlag(EnumFlag.ReadOnly, null);
					pcd3Prop_2.DelFlag(EnumFlag.ReadWrite);
				}
				else if(rb_RW2.Enabled && rb_RW2.Checked)
				{
					pcd3Prop_2.AddFlag(EnumFlag.ReadWrite, null);
					pcd3Prop_2.DelFlag(EnumFlag.ReadOnly);
				}
				else
				{
					pcd3Prop_2.DelFlag(EnumFlag.ReadWrite);
					pcd3Prop_2.DelFlag(EnumFlag.ReadOnly);
				}
			}

			// An empty value is stored as "---", the same marker that Delete writes.
			if(rb_Value.Checked)
			{
				if(tb_Value.Text != "")
				{
					pcd3Prop_1.oValue = tb_Value.Text;
				}
				else
				{
					pcd3Prop_1.oValue = "---";
				}
				if(tb_Value2.Text != "")
				{
					pcd3Prop_2.oValue = tb_Value2.Text;
				}
				else
				{
					pcd3Prop_2.oValue = "---";
				}
			}
			else if(rb_Addr.Checked)
			{
				// Each box is expanded by its own property, since the two properties may differ.
				pcd3Prop_1.oValue = pcd3Prop_1.ExpandString(tb_Addr.Text, EnumFormat.ADDRESS);
				pcd3Prop_2.oValue = pcd3Prop_2.ExpandString(tb_Addr2.Text, EnumFormat.ADDRESS);
			}
			else if(rb_Symbol.Checked)
			{
				pcd3Prop_1.oValue = pcd3Prop_1.ExpandString(tb_Symbol.Text, EnumFormat.SYMBOL);
				pcd3Prop_2.oValue = pcd3Prop_2.ExpandString(tb_Symbol2.Text, EnumFormat.SYMBOL);
			}
			else
			{
				pcd3Prop_1.oValue = "---";
				pcd3Prop_2.oValue = "---";
			}
			pcd3Prop_1.sMessage = "";
			pcd3Prop_2.sMessage = "";
			// Setting DialogResult closes the modal dialog and reports success to the caller.
			this.DialogResult = DialogResult.OK;
			return;
		}

		/// <summary>
		/// Shared by both "..." buttons; the sender picks the property and the target text box.
		/// </summary>
		private void bu_SymbList_Click(object sender, System.EventArgs e)
		{
			PCD3Property prop = null;
			TextBox tbTarget = null;
			if(sender == this.bu_SymbList)
			{
				prop = pcd3Prop_1;
				tbTarget = this.tb_Symbol;
			}
			else if(sender == this.bu_SymbList2)
			{
				prop = pcd3Prop_2;
				tbTarget = this.tb_Symbol2;
			}
			if(prop != null)
			{
				// Properties flagged TupelSymbol use the tuple dialog, seeded with the current
				// text; all others use the plain symbol browser.
				if(prop.CheckFlag(EnumFlag.TupelSymbol))
				{
					TupelSymbolDlg dlg = new TupelSymbolDlg(
						tbTarget.Text, 
						prop.nSymbolFilter,
						this.pcd3Conf);
					if(dlg.ShowDialog(this) == DialogResult.OK)
					{
						// An empty result leaves the text box unchanged.
						if(dlg.SymbolString != "")
						{
							this.rb_Symbol.Checked = true;
							tbTarget.Text = dlg.SymbolString;
						}
					}
				}
				else
				{
					OpenSymbolDlg dlg = new OpenSymbolDlg(pcd3Conf.Texts);
					dlg.ShowDlg(pcd3Conf.sCPUPath, prop.nSymbolFilter);
					if(dlg.sSymbol != "")
					{
						this.rb_Symbol.Checked = true;
						tbTarget.Text = dlg.sSymbol;
					}
				}
			}
		}

		private void rb_Value_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowCtrls();
		}

		private void frmEditCombinedProperty_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Both values go to one editor whose type comes from the first property; the boxes and
		/// tooltips are updated only if Edit reports success.
		/// </summary>
		private void bu_Value_Click(object sender, System.EventArgs e)
		{
			DatatypeInterface dataInt = new DatatypeInterface(this.pcd3Conf.HelpFile);
			dataInt.SetCombinedPropertyValues(tb_Value.Text, tb_Value2.Text);
			if(dataInt.Edit(this.pcd3Prop_1.DialogType, this, this.pcd3Conf.SimpleMode))
			{
				this.tb_Value.Text = dataInt.GetPropertyValue();
				this.tb_Value2.Text = dataInt.GetPropertyValue2();
				this.tipValue.SetToolTip(tb_Value, tb_Value.Text);
				this.tipValue.SetToolTip(tb_Value2, tb_Value2.Text);
			}
		}

		private void bu_Empty_Click(object sender, System.EventArgs e)
		{
			string strMessage = string.Format(this.pcd3Conf.Texts[TextCtrl.TextId.DELETE_ELEMENT], this.pcd3Prop_1.sName);
			strMessage += "\n" + string.Format(this.pcd3Conf.Texts[TextCtrl.TextId.DELETE_ELEMENT], this.pcd3Prop_2.sName);
			DialogResult res = DialogResult.Yes;
			// The Yes/No confirmation is shown only in SimpleMode; otherwise both values are
			// cleared at once.
			if(this.pcd3Conf.SimpleMode)
			{
				res = MessageBox.Show(this, strMessage, this.pcd3Conf.Texts[TextCtrl.TextId.WARNING_HEAD], MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			}
			if(res == DialogResult.Yes)
			{
				// Only the values are cleared; the flags stay as they are.
				this.pcd3Prop_1.oValue = "---";
				this.pcd3Prop_2.oValue = "---";
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Attached only to the read-only buttons. Since each read-only button shares a group with
		/// its read/write partner, switching to read/write also fires here.
		/// </summary>
		private void rb_RW_CheckedChanged(object sender, System.EventArgs e)
		{
			if(sender is RadioButton)
			{
				RadioButton control = sender as RadioButton;
				if(control == this.rb_RO)
				{
					SetPersistance(1);
				}
				else if(control == this.rb_RO2)
				{
					SetPersistance(2);
				}
			}
		}

		/// <summary>
		/// propNo 0 updates both properties, 1 only the first and 2 only the second. This overload
		/// lets PersistentReadWrite reset the byte count to 512.
		/// </summary>
		private void SetPersistance(int propNo)
		{
			SetPersistance(propNo, true);
		}

		private void SetPersistance(int propNo, bool bSetDefaultValue)
		{
			if(!this.bInit)
			{
				return;
			}
			// Persistence applies only to fixed values of a server property. With an address or
			// symbol reference, or for a client property, both checkboxes are cleared, disabled and
			// hidden, so OK leaves any stored Persistent flag as it is.
			if(rb_Value.Checked && !bClientProp)
			{
				if(propNo == 0 || propNo == 1)
				{
					if(!pcd3Prop_1.HideFlag(HideFlags.Persistant))
					{
						cb_Persistent.Show();
						nudPersBytes.Show();
					}
					if(rb_RW.Checked)
					{
						if(!pcd3Prop_1.HideFlag(HideFlags.Persistant))
						{
							cb_Persistent.Enabled = true;
							EnableArrayLength(true, 1);
							// Properties flagged PersistentReadWrite get persistence ticked
							// automatically when switched to read/write. The byte count is set to
							// 512 only if its box is enabled and defaults are requested.
							if(pcd3Prop_1.CheckFlag(EnumFlag.PersistentReadWrite))
							{
								cb_Persistent.Checked = true;
								if(nudPersBytes.Enabled)
								{
									if(bSetDefaultValue)
									{
										nudPersBytes.Value = 512;
									}
								}
							}
						}
					}
					else
					{
						// Read-only, or no access button checked, turns persistence off for this
						// property.
						DisablePersistance(1);
					}
				}
				if(propNo == 0 || propNo == 2)
				{
					if(!pcd3Prop_2.HideFlag(HideFlags.Persistant))
					{	
						cb_Persistent2.Show();
						nudPersBytes2.Show();
					}
					if(rb_RW2.Checked)
					{
						if(!pcd3Prop_2.HideFlag(HideFlags.Persistant))
						{
							cb_Persistent2.Enabled = true;
							EnableArrayLength(true, 2);
							if(pcd3Prop_2.CheckFlag(EnumFlag.PersistentReadWrite))
							{
								cb_Persistent2.Checked = true;
								if(nudPersBytes2.Enabled)
								{
									if(bSetDefaultValue)
									{
										nudPersBytes2.Value = 512;
									}
								}
							}
						}
					}
					else
					{
						DisablePersistance(2);
					}
				}
			}
			else
			{
				DisablePersistance(1);
				DisablePersistance(2);
				cb_Persistent.Hide();
				nudPersBytes.Hide();
				cb_Persistent2.Hide();
				nudPersBytes2.Hide();
			}
		}

		/// <summary>
		/// Any number other than 1 acts on the second property. It clears the checkbox and zeroes
		/// the byte count, and the disabled checkbox makes OK skip the Persistent flag.
		/// </summary>
		private void DisablePersistance(int no)
		{
			if(no == 1)
			{
				EnableArrayLength(false, 1);
				cb_Persistent.Enabled = false;
				cb_Persistent.Checked = false;
				nudPersBytes.Enabled = false;
				nudPersBytes.Value = 0;
			}
			else
			{
				EnableArrayLength(false, 2);
				cb_Persistent2.Enabled = false;
				cb_Persistent2.Checked = false;
				nudPersBytes2.Enabled = false;
				nudPersBytes2.Value = 0;
			}
		}

		/// <summary>
		/// Only properties with an ArrayLength flag have their byte-count box toggled here; for
		/// other properties the box keeps whatever Enabled state it already has.
		/// </summary>
		private void EnableArrayLength(bool enable, int no)
		{
			if(no == 1)
			{
				if(pcd3Prop_1.CheckFlag(EnumFlag.ArrayLength))
				{
					nudPersBytes.Enabled = enable;
				}
			}
			else
			{
				if(pcd3Prop_2.CheckFlag(EnumFlag.ArrayLength))
				{
					nudPersBytes2.Enabled = enable;
				}
			}
		}

		/// <summary>
		/// A scale of 0 is replaced by 1, so the scale saved on OK is never zero; 1 means "no Scale
		/// flag".
		/// </summary>
		private void nudScale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DrataVan.ExtendedComponents.ExtNumericUpDown myControl = (DrataVan.ExtendedComponents.ExtNumericUpDown)sender;
			if(myControl.Value == 0)
			{
				myControl.Value = 1;
			}
		}

		/// <summary>
		/// Same rule while the value changes, so typing or stepping down to 0 jumps straight back
		/// to 1.
		/// </summary>
		private void nudScale_ValueChanged(object sender, System.EventArgs e)
		{
			DrataVan.ExtendedComponents.ExtNumericUpDown myControl = (DrataVan.ExtendedComponents.ExtNumericUpDown)sender;
			if(myControl.Value == 0)
			{
				myControl.Value = 1;
			}
		}

	}
}
