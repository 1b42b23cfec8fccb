/*
 * A modal dialog that edits one client-side property: it shows the property's reference as either
 * a symbol or an address, plus its client flags (write, polling interval, COV resubscription,
 * increment threshold, scale). On Load the controls are filled from the property's stored flags,
 * or from a presets object when the property has no value. UpdateCtrls then enables dependent
 * controls, and HideFlagCtrls hides and disables the ones the property or simple mode excludes. OK
 * checks the reference text, stores it, and SetFlagValues adds or deletes each flag depending on
 * which controls are enabled and checked. Numbers are stored with "." and shown with the local
 * decimal separator.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using System.Windows.Forms;
using DrataVan.ExtendedComponents;

namespace GalraRo
{
	/// <summary>
	/// Dialog-form: show/change Client-Properties
	/// </summary>
	/// <remarks>
	/// a dialog-form to show/change Client-Properties
	/// </remarks>
	public class frmEditClProperty : CallHelpForm
	{
		private PCD3Config	pcd3Conf;
		/// <summary>
		/// The property is edited in place. Nothing writes to it before the OK or Delete handlers
		/// run, so Cancel leaves it unchanged.
		/// </summary>
		private PCD3Property pcd3Prop;

		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Button bu_SymbList;
		private System.Windows.Forms.TextBox tb_Symbol;
		private System.Windows.Forms.RadioButton rb_Symbol;
		private System.Windows.Forms.GroupBox gb_Prop;
		private System.Windows.Forms.TextBox tb_Addr;
		private System.Windows.Forms.RadioButton rb_Addr;
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Empty;
		private System.Windows.Forms.GroupBox gb_Flags;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudCOV;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudPollIntervall;
		private System.Windows.Forms.CheckBox cbPollIntervall;
		private System.Windows.Forms.CheckBox cbCOV;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudThreshold;
		private System.Windows.Forms.CheckBox cbThreshold;
		private System.Windows.Forms.CheckBox cbWrite;
		private System.Windows.Forms.CheckBox cbRead;
		private DrataVan.ExtendedComponents.ExtNumericUpDown nudScale;
		private System.Windows.Forms.Label txtScale;
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Load compares this against four shortcut strings, and the scale control stays visible
		/// only for those.
		/// </summary>
		private string sDeObjShortcut = "";

		/// <summary>
		/// Defaults used by ResetFlags when the property has no value, and as fallbacks when a
		/// stored flag value cannot be applied.
		/// </summary>
		private class ClientPresets
		{
			public bool bRead = true;
			public bool bWrite = false;
			public bool bCOV = true;
			public int nCOV = 3600;
			public bool bPollIntervall = true;
			public int nPollIntervall = 3600;
			/// <summary>
			/// Load swaps this in for nPollIntervall when the property's first definition is
			/// "present-value", so the fallback becomes 60 instead of 3600.
			/// </summary>
			public int nPollIntervallPresent = 60;
			public bool bThreshold = false;
			public double dblThreshold = 0.5;
		}

		private ClientPresets clPresets = new ClientPresets();

		public frmEditClProperty(PCD3Config conf, PCD3Property prop, string sShortcut)
		{
			pcd3Prop = prop;
			sDeObjShortcut = sShortcut;
			pcd3Conf = conf;
			sHelpKey = pcd3Conf.Texts[TextCtrl.TextId.HELPKEY_EDIT_PROP];

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			SystemTools.ToFlatStyle(Controls);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditClProperty));
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.bu_SymbList = new System.Windows.Forms.Button();
			this.tb_Symbol = new System.Windows.Forms.TextBox();
			this.rb_Symbol = new System.Windows.Forms.RadioButton();
			this.gb_Prop = new System.Windows.Forms.GroupBox();
			this.tb_Addr = new System.Windows.Forms.TextBox();
			this.rb_Addr = new System.Windows.Forms.RadioButton();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Empty = new System.Windows.Forms.Button();
			this.gb_Flags = new System.Windows.Forms.GroupBox();
            this.nudScale = new ExtNumericUpDown();
            this.txtScale = new System.Windows.Forms.Label();
            this.nudThreshold = new ExtNumericUpDown();
			this.cbThreshold = new System.Windows.Forms.CheckBox();
            this.nudCOV = new ExtNumericUpDown();
			this.cbCOV = new System.Windows.Forms.CheckBox();
			this.cbWrite = new System.Windows.Forms.CheckBox();
			this.cbRead = new System.Windows.Forms.CheckBox();
            this.nudPollIntervall = new ExtNumericUpDown();
			this.cbPollIntervall = new System.Windows.Forms.CheckBox();
			this.gb_Prop.SuspendLayout();
			this.gb_Flags.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCOV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPollIntervall)).BeginInit();
			this.SuspendLayout();

			// bu_Cancel
			this.bu_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(416, 234);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(75, 22);
			this.bu_Cancel.TabIndex = 0;
			this.bu_Cancel.Text = "Cancel";

			// bu_OK
			this.bu_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bu_OK.Location = new System.Drawing.Point(328, 234);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(75, 22);
			this.bu_OK.TabIndex = 4;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			
			// bu_SymbList
			this.bu_SymbList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.bu_SymbList.Location = new System.Drawing.Point(440, 16);
			this.bu_SymbList.Name = "bu_SymbList";
			this.bu_SymbList.Size = new System.Drawing.Size(25, 20);
			this.bu_SymbList.TabIndex = 2;
			this.bu_SymbList.Text = "...";
			this.bu_SymbList.Click += new System.EventHandler(this.bu_SymbList_Click);
			
			// tb_Symbol
			this.tb_Symbol.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tb_Symbol.Location = new System.Drawing.Point(136, 16);
			this.tb_Symbol.Name = "tb_Symbol";
			this.tb_Symbol.Size = new System.Drawing.Size(289, 20);
			this.tb_Symbol.TabIndex = 1;
			

			// rb_Symbol
			this.rb_Symbol.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Symbol.Location = new System.Drawing.Point(8, 16);
			this.rb_Symbol.Name = "rb_Symbol";
			this.rb_Symbol.Size = new System.Drawing.Size(112, 20);
			this.rb_Symbol.TabIndex = 0;
			this.rb_Symbol.Text = "Symbolreference:";
			this.rb_Symbol.CheckedChanged += new System.EventHandler(this.rb_Symbol_CheckedChanged);
			
			// gb_Prop
			this.gb_Prop.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.gb_Prop.Controls.Add(this.tb_Addr);
			this.gb_Prop.Controls.Add(this.rb_Addr);
			this.gb_Prop.Controls.Add(this.bu_SymbList);
			this.gb_Prop.Controls.Add(this.tb_Symbol);
			this.gb_Prop.Controls.Add(this.rb_Symbol);
			this.gb_Prop.Location = new System.Drawing.Point(8, 8);
			this.gb_Prop.Name = "gb_Prop";
			this.gb_Prop.Size = new System.Drawing.Size(480, 80);
			this.gb_Prop.TabIndex = 1;
			this.gb_Prop.TabStop = false;
			this.gb_Prop.Text = "Value:";
			
			// tb_Addr
			this.tb_Addr.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tb_Addr.Location = new System.Drawing.Point(136, 48);
			this.tb_Addr.Name = "tb_Addr";
			this.tb_Addr.Size = new System.Drawing.Size(289, 20);
			this.tb_Addr.TabIndex = 4;
			
			// rb_Addr
			this.rb_Addr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.rb_Addr.Location = new System.Drawing.Point(8, 48);
			this.rb_Addr.Name = "rb_Addr";
			this.rb_Addr.Size = new System.Drawing.Size(128, 20);
			this.rb_Addr.TabIndex = 3;
			this.rb_Addr.Text = "Addressreference:";
			this.rb_Addr.CheckedChanged += new System.EventHandler(this.rb_Symbol_CheckedChanged);
			
			// pa_Seperator_001
			this.pa_Seperator_001.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 218);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(472, 4);
			this.pa_Seperator_001.TabIndex = 3;
			
			// bu_Empty
			this.bu_Empty.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bu_Empty.Location = new System.Drawing.Point(16, 232);
			this.bu_Empty.Name = "bu_Empty";
			this.bu_Empty.Size = new System.Drawing.Size(75, 22);
			this.bu_Empty.TabIndex = 5;
			this.bu_Empty.Text = "Delete";
			this.bu_Empty.Click += new System.EventHandler(this.bu_Empty_Click);
			
			// gb_Flags
			this.gb_Flags.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.gb_Flags.Controls.Add(this.nudScale);
			this.gb_Flags.Controls.Add(this.txtScale);
			this.gb_Flags.Controls.Add(this.nudThreshold);
			this.gb_Flags.Controls.Add(this.cbThreshold);
			this.gb_Flags.Controls.Add(this.nudCOV);
			this.gb_Flags.Controls.Add(this.cbCOV);
			this.gb_Flags.Controls.Add(this.cbWrite);
			this.gb_Flags.Controls.Add(this.cbRead);
			this.gb_Flags.Controls.Add(this.nudPollIntervall);
			this.gb_Flags.Controls.Add(this.cbPollIntervall);
			this.gb_Flags.Location = new System.Drawing.Point(8, 88);
			this.gb_Flags.Name = "gb_Flags";
			this.gb_Flags.Size = new System.Drawing.Size(480, 120);
			this.gb_Flags.TabIndex = 2;
			this.gb_Flags.TabStop = false;
			this.gb_Flags.Text = "Flags:";

            // nudScale
            this.nudScale.Anchor = (AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.nudScale.DecimalPlaces = 2;
            this.nudScale.Location = new System.Drawing.Point(399, 86);

            this.nudScale.Maximum = new Decimal(new int[] { 1000, 0, 0, 0 });
            this.nudScale.Name = "nudScale";
            this.nudScale.Size = new Size(64, 20);
            this.nudScale.TabIndex = 9;
            this.nudScale.Value = new Decimal(new int[] { 1, 0, 0, 0 });
            this.nudScale.ValueChanged += new System.EventHandler(this.nudScale_ValueChanged);
            this.nudScale.Validating += new System.ComponentModel.CancelEventHandler(this.nudScale_Validating);

            // txtScale
            this.txtScale.Anchor = (AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.txtScale.Location = new System.Drawing.Point(335, 86);
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new Size(48, 20);
            this.txtScale.TabIndex = 8;
            this.txtScale.Text = "Scale:";
            this.txtScale.TextAlign = ContentAlignment.MiddleLeft;
			// nudThreshold
            this.nudThreshold.Anchor = (AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.nudThreshold.DecimalPlaces = 1;
			this.nudThreshold.Location = new System.Drawing.Point(400, 50);
			this.nudThreshold.Maximum = new Decimal(new int[] {
																   -1,
																   0,
																   0,
																   0});
			this.nudThreshold.Name = "nudThreshold";
			this.nudThreshold.Size = new System.Drawing.Size(65, 20);
			this.nudThreshold.TabIndex = 5;
			
			// cbThreshold
            this.cbThreshold.Anchor = (AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cbThreshold.Location = new System.Drawing.Point(256, 48);
			this.cbThreshold.Name = "cbThreshold";
			this.cbThreshold.Size = new System.Drawing.Size(136, 24);
			this.cbThreshold.TabIndex = 4;
			this.cbThreshold.Text = "PCD-Increment";
			this.cbThreshold.CheckedChanged += new System.EventHandler(this.cbRead_CheckedChanged);
			
			// nudCOV
            this.nudCOV.Anchor = (AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.nudCOV.Location = new System.Drawing.Point(400, 16);
			this.nudCOV.Maximum = new Decimal(new int[] {
															-1,
															0,
															0,
															0});
			this.nudCOV.Name = "nudCOV";
			this.nudCOV.Size = new System.Drawing.Size(65, 20);
			this.nudCOV.TabIndex = 7;
			
			// cbCOV
            this.cbCOV.Anchor = (AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cbCOV.Location = new System.Drawing.Point(256, 16);
			this.cbCOV.Name = "cbCOV";
			this.cbCOV.Size = new System.Drawing.Size(136, 24);
			this.cbCOV.TabIndex = 6;
			this.cbCOV.Text = "COV-Resubscription";
			this.cbCOV.CheckedChanged += new System.EventHandler(this.cbRead_CheckedChanged);
			
			// cbWrite
			this.cbWrite.Location = new System.Drawing.Point(16, 48);
			this.cbWrite.Name = "cbWrite";
			this.cbWrite.Size = new System.Drawing.Size(144, 24);
			this.cbWrite.TabIndex = 3;
			this.cbWrite.Text = "Enable Write to Server";
			this.cbWrite.CheckedChanged += new System.EventHandler(this.cbRead_CheckedChanged);
			
			// cbRead
			this.cbRead.Checked = true;
			this.cbRead.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRead.Location = new System.Drawing.Point(16, 72);
			this.cbRead.Name = "cbRead";
			this.cbRead.Size = new System.Drawing.Size(120, 24);
			this.cbRead.TabIndex = 0;
			this.cbRead.Text = "Property -> Target";
			this.cbRead.Visible = false;
			this.cbRead.CheckedChanged += new System.EventHandler(this.cbRead_CheckedChanged);
			
			// nudPollIntervall
			this.nudPollIntervall.Location = new System.Drawing.Point(176, 16);
			this.nudPollIntervall.Maximum = new Decimal(new int[] {
																	  -1,
																	  0,
																	  0,
																	  0});
			this.nudPollIntervall.Name = "nudPollIntervall";
			this.nudPollIntervall.Size = new System.Drawing.Size(65, 20);
			this.nudPollIntervall.TabIndex = 2;
			
			// cbPollIntervall
			this.cbPollIntervall.Location = new System.Drawing.Point(16, 16);
			this.cbPollIntervall.Name = "cbPollIntervall";
			this.cbPollIntervall.Size = new System.Drawing.Size(144, 24);
			this.cbPollIntervall.TabIndex = 1;
			this.cbPollIntervall.Text = "Polling-Intervall:";
			this.cbPollIntervall.CheckedChanged += new System.EventHandler(this.cbRead_CheckedChanged);

			//
			// frmEditClProperty
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(496, 270);
			this.Controls.Add(this.bu_Empty);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.gb_Flags);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.gb_Prop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditClProperty";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";	
			
			this.Resize += new System.EventHandler(this.frmEditClProperty_Resize);
			this.Load += new System.EventHandler(this.frmEditClProperty_Load);
			this.gb_Prop.ResumeLayout(false);
			this.gb_Prop.PerformLayout();
			this.gb_Flags.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCOV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPollIntervall)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmEditClProperty_Load(object sender, System.EventArgs e)
		{
			// Resize

      SystemTools.ResizeDialogToDPI(this);

            // With two decimal places, each arrow step moves the scale by 0.10, for example from
            // 1.00 to 1.10.
            nudScale.Increment = Convert.ToDecimal(0.1);

			// Any format other than SYMBOL, including ADDRESS, selects the address field. Setting
			// Checked fires rb_Symbol_CheckedChanged, which enables the matching text box.
			switch (pcd3Prop.ValueType(true))
			{
				case EnumFormat.SYMBOL:
					rb_Symbol.Checked = true;
					tb_Symbol.Text = pcd3Prop.FilterString();
					break;
				case EnumFormat.ADDRESS:
				default:
					rb_Addr.Checked = true;
					tb_Addr.Text = pcd3Prop.FilterString();
					break;
			}

			if (pcd3Prop.DefinitionList.Count > 0)
			{
				if (pcd3Prop.DefinitionList[0].ToString() == "present-value")
				{
					clPresets.nPollIntervall = clPresets.nPollIntervallPresent;
				}
			}

			// A value of null, "---" or an empty string counts as unset, and the else branch then
			// applies the presets.
			if (pcd3Prop.oValue != null && pcd3Prop.oValue.ToString() != "---" && pcd3Prop.oValue.ToString() != "")
			{

				cbWrite.Checked = pcd3Prop.CheckFlag(EnumFlag.ClientWrite);

				cbPollIntervall.Checked = pcd3Prop.CheckFlag(EnumFlag.ClientPoll);
				try
				{
					// Any exception from reading or parsing the stored value falls back to the
					// preset. This includes a value above the designer Maximum of 4294967295,
					// which NumericUpDown rejects.
					nudPollIntervall.Value = decimal.Parse(pcd3Prop.GetFlagValue(EnumFlag.ClientPoll).ToString());
				}
				catch
				{
					nudPollIntervall.Value = Convert.ToDecimal(clPresets.nPollIntervall);
				}

				cbCOV.Checked = pcd3Prop.CheckFlag(EnumFlag.ClientCOV);
				try
				{
					nudCOV.Value = decimal.Parse(pcd3Prop.GetFlagValue(EnumFlag.ClientCOV).ToString());
				}
				catch
				{
					nudCOV.Value = Convert.ToDecimal(clPresets.nCOV);
				}

				cbThreshold.Checked = pcd3Prop.CheckFlag(EnumFlag.ClientThreshold);
				string	sThreshold = pcd3Prop.GetFlagValue(EnumFlag.ClientThreshold).ToString();
				// The flag is stored with "." and parsed with the local separator. For example,
				// "0.5" becomes "0,5" where the comma is the separator.
				sThreshold = sThreshold.Replace(".", SystemTools.decimalSep);
				try
				{
					nudThreshold.Value = decimal.Parse(sThreshold);
				}
				catch
				{
					nudThreshold.Value = Convert.ToDecimal(clPresets.dblThreshold);
				}

                // Only designer setup has touched nudScale so far, so it is enabled here. Without
                // a Scale flag, the control keeps its designer value of 1.
                if (nudScale.Enabled)
                {
                    if (pcd3Prop.CheckFlag(EnumFlag.Scale))
                    {
                        decimal dec = 1;
                        try
                        {
                            dec = decimal.Parse(pcd3Prop.GetFlagValue(EnumFlag.Scale).ToString().Replace(".", SystemTools.decimalSep));
                        }
                        catch
                        {
                            // A stored scale that fails to parse falls back to 1. SetFlagValues
                            // treats 1 as no scaling and deletes the flag.
                            dec = 1;
                        }
                        nudScale.Value = dec;
                    }

                }

			}
			else
			{
				ResetFlags();
			}

			// This order matters. HideFlagCtrls runs after UpdateCtrls so that hidden controls end
			// up disabled, whatever UpdateCtrls enabled. SetFlagValues uses Enabled to decide
			// whether a flag is written.
			UpdateCtrls();

			HideFlagCtrls();

			// Scale is offered only for the four listed shortcuts. Otherwise it is hidden and
			// disabled, so SetFlagValues leaves any existing Scale flag untouched.
			if (nudScale.Enabled && (sDeObjShortcut != "AI_CL") && (sDeObjShortcut != "AO_CL") && (sDeObjShortcut != "AV_CL") && (sDeObjShortcut != "SC-A_CL"))
			{
				txtScale.Hide();
				nudScale.Enabled = false;
				nudScale.Hide();

			}
			

			this.Text = "Properties: " + pcd3Prop.sName;
		}

		/// <summary>
		/// nudScale is not reset here and keeps its designer value of 1.
		/// </summary>
		private void ResetFlags()
		{
			cbRead.Checked = clPresets.bRead;
			cbWrite.Checked = clPresets.bWrite;
			cbThreshold.Checked = clPresets.bThreshold;
			nudThreshold.Value = Convert.ToDecimal(clPresets.dblThreshold);
			cbCOV.Checked = clPresets.bCOV;
			nudCOV.Value = Convert.ToDecimal(clPresets.nCOV);
			cbPollIntervall.Checked = clPresets.bPollIntervall;
			nudPollIntervall.Value = Convert.ToDecimal(clPresets.nPollIntervall);
		}


		/// <summary>
		/// The OK button has no designer DialogResult, so the form stays open until this handler
		/// sets one. An early return after the message leaves both the dialog and the property
		/// unchanged.
		/// </summary>
		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			if (rb_Addr.Checked)
			{
				if (tb_Addr.Text == "")
				{
					MessageBox.Show(this, pcd3Conf.Texts.GetText(TextCtrl.TextId.ED_PROP_CORR_ADDRESS), "Attention:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				pcd3Prop.oValue = pcd3Prop.ExpandString(tb_Addr.Text, EnumFormat.ADDRESS);
			}
			else if (rb_Symbol.Checked)
			{
				if (tb_Symbol.Text == "")
				{
					MessageBox.Show(this, pcd3Conf.Texts.GetText(TextCtrl.TextId.ED_PROP_CORR_SYMBOL), "Attention:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				pcd3Prop.oValue = pcd3Prop.ExpandString(tb_Symbol.Text, EnumFormat.SYMBOL);
			}
			else
			{
				// When neither radio button is selected, the value is marked with the same "---"
				// that Load treats as unset.
				pcd3Prop.oValue = "---";
			}
			SetFlagValues();

			pcd3Prop.sMessage = "";

			this.DialogResult = DialogResult.OK;
		}

		private void bu_SymbList_Click(object sender, System.EventArgs e)
		{
			// Properties flagged TupelSymbol use the tuple dialog, and all others use the generic
			// symbol dialog. Either way, a non-empty choice also switches to the symbol radio
			// button.
			if (pcd3Prop.CheckFlag(EnumFlag.TupelSymbol))
			{
				// Treat Pcd3Property as Constant-Symbols

                TupelSymbolDlg symDlg = new TupelSymbolDlg(tb_Symbol.Text, pcd3Prop.nSymbolFilter, pcd3Conf);

				if (symDlg.ShowDialog(this) == DialogResult.OK && symDlg.SymbolString != "")
				{
					rb_Symbol.Checked = true;
					tb_Symbol.Text = symDlg.SymbolString;
				}
			}
			else
			{
				OpenSymbolDlg symDlg = new OpenSymbolDlg(pcd3Conf.Texts);
				symDlg.ShowDlg(pcd3Conf.sCPUPath, pcd3Prop.nSymbolFilter);

				if (symDlg.sSymbol != "")
				{
					rb_Symbol.Checked = true;
					tb_Symbol.Text = symDlg.sSymbol;
				}
			}
		}

		private void frmEditClProperty_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Confirmation is asked only in simple mode; otherwise the value is cleared at once. Flags
		/// are left as they are, and only the value becomes "---".
		/// </summary>
		private void bu_Empty_Click(object sender, System.EventArgs e)
		{
			string		sMsg = string.Format(pcd3Conf.Texts[TextCtrl.TextId.DELETE_ELEMENT], pcd3Prop.sName);
			DialogResult	retVal = DialogResult.Yes;

			if (pcd3Conf.SimpleMode)
			{
				retVal = MessageBox.Show(this, sMsg, pcd3Conf.Texts[TextCtrl.TextId.WARNING_HEAD], MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			}
			if (retVal == DialogResult.Yes)
			{
				pcd3Prop.oValue = "---";
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Wired to both radio buttons. It reads only rb_Symbol because the two buttons share a
		/// group box and so exclude each other.
		/// </summary>
		private void rb_Symbol_CheckedChanged(object sender, System.EventArgs e)
		{
			tb_Addr.Enabled = !rb_Symbol.Checked;
			tb_Symbol.Enabled = rb_Symbol.Checked;
		}

		/// <summary>
		/// Dependent controls follow their parent checkbox: polling follows cbRead, the threshold
		/// follows cbWrite, and the COV number box follows cbCOV. For example, unchecking "Enable
		/// Write to Server" disables the increment checkbox, so SetFlagValues deletes
		/// ClientThreshold. Flags hidden for this property are skipped.
		/// </summary>
		private void UpdateCtrls()
		{
			if (!pcd3Prop.HideClientFlag(HideClientFlags.Poll))
			{
				cbPollIntervall.Enabled = cbRead.Checked;
				nudPollIntervall.Enabled = cbPollIntervall.Enabled && cbPollIntervall.Checked;
			}

			if (!pcd3Prop.HideClientFlag(HideClientFlags.Threshold))
			{
				cbThreshold.Enabled = cbWrite.Checked;
				nudThreshold.Enabled = cbThreshold.Enabled && cbThreshold.Checked;
			}
			if (!pcd3Prop.HideClientFlag(HideClientFlags.COV))
			{
				nudCOV.Enabled = cbCOV.Checked;
			}
		}

		/// <summary>
		/// Each flag is added only when its checkbox is enabled and checked, and deleted otherwise.
		/// COV and polling are hidden and disabled in simple mode, so the extra SimpleMode clause
		/// keeps them written when their checkbox is still checked from Load or the presets.
		/// </summary>
		private void SetFlagValues()
		{
			if (cbRead.Enabled && cbRead.Checked)
			{
				pcd3Prop.AddFlag(EnumFlag.ClientRead);
			}
			else
			{
				pcd3Prop.DelFlag(EnumFlag.ClientRead);
			}

			if (cbWrite.Enabled && cbWrite.Checked)
			{
				pcd3Prop.AddFlag(EnumFlag.ClientWrite);
			}
			else
			{
				pcd3Prop.DelFlag(EnumFlag.ClientWrite);
			}

			if ((cbCOV.Enabled || (pcd3Conf.SimpleMode && !pcd3Prop.HideClientFlag(HideClientFlags.COV))) && cbCOV.Checked)
			{
				string	sCOV = "0";
				if (nudCOV.Value != 0)
				{
                    // Stored with "." whatever the local separator. For example, 1,5 is written as
                    // "1.5", and a value of zero is written as "0".
                    sCOV = nudCOV.Value.ToString().Replace(SystemTools.decimalSep, ".");
				}
				pcd3Prop.AddFlag(EnumFlag.ClientCOV, sCOV);
			}
			else
			{
				pcd3Prop.DelFlag(EnumFlag.ClientCOV);
			}

			if ((cbPollIntervall.Enabled || (pcd3Conf.SimpleMode && !pcd3Prop.HideClientFlag(HideClientFlags.Poll))) && cbPollIntervall.Checked)
			{
				string	sPoll = "0";
				if (nudPollIntervall.Value != 0)
				{
                    sPoll = nudPollIntervall.Value.ToString().Replace(SystemTools.decimalSep, ".");
				}
				pcd3Prop.AddFlag(EnumFlag.ClientPoll, sPoll);
			}
			else
			{
				pcd3Prop.DelFlag(EnumFlag.ClientPoll);
			}

			if (cbThreshold.Enabled && cbThreshold.Checked)
			{
				string	sThreshold = "0";
				// A disabled or zero threshold box still adds the flag, but with "0".
				if (nudThreshold.Enabled && nudThreshold.Value != 0)
				{
                    sThreshold = nudThreshold.Value.ToString().Replace(SystemTools.decimalSep, ".");
				}
				pcd3Prop.AddFlag(EnumFlag.ClientThreshold, sThreshold);
			}
			else
			{
				pcd3Prop.DelFlag(EnumFlag.ClientThreshold);
			}

            if (nudScale.Enabled)
            {
                // A scale of 1 means no scaling, so the flag is removed. The text rather than the
                // Value is stored, keeping two decimals; for example, "2,50" becomes "2.50".
                if (nudScale.Value != 1)
                {
                    pcd3Prop.AddFlag(EnumFlag.Scale.ToString(), nudScale.Text.Replace(SystemTools.decimalSep, "."));
                }
                else
                {
                    pcd3Prop.DelFlag(EnumFlag.Scale);
                }
            }

		}

		/// <summary>
		/// Shared by every flag checkbox so that dependent enable states are recomputed on each
		/// change.
		/// </summary>
		private void cbRead_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateCtrls();
		}

		/// <summary>
		/// Hidden controls are also disabled, because SetFlagValues checks Enabled and not
		/// visibility. In simple mode, COV and polling are always hidden.
		/// </summary>
		private void HideFlagCtrls()
		{
			if (pcd3Prop.HideClientFlag(HideClientFlags.Read))
			{
				cbRead.Enabled = false;
				cbRead.Hide();
			}
			if (pcd3Prop.HideClientFlag(HideClientFlags.Write))
			{
				cbWrite.Enabled = false;
				cbWrite.Hide();
			}
			if (pcd3Prop.HideClientFlag(HideClientFlags.COV) ||  pcd3Conf.SimpleMode)
			{
				cbCOV.Enabled = false;
				cbCOV.Hide();
				nudCOV.Enabled = false;
				nudCOV.Hide();
			}
			if (pcd3Prop.HideClientFlag(HideClientFlags.Poll) ||  pcd3Conf.SimpleMode)
			{
				cbPollIntervall.Enabled = false;
				cbPollIntervall.Hide();
				nudPollIntervall.Enabled = false;
				nudPollIntervall.Hide();
			}
			if (pcd3Prop.HideClientFlag(HideClientFlags.Threshold))
			{
				cbThreshold.Enabled = false;
				cbThreshold.Hide();
				nudThreshold.Enabled = false;
				nudThreshold.Hide();
			}
            if (pcd3Prop.HideFlag(HideFlags.Scale))
            {
                txtScale.Hide();
                nudScale.Enabled = false;
                nudScale.Hide();
            }
		}

        private void nudScale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Minimum keeps its default of 0, so zero is reachable. Both this and the ValueChanged
            // handler bump it to 1, so the scale is never stored as 0.
            if (nudScale.Value == 0)
            {
                nudScale.Value = 1;
            }
        }

        private void nudScale_ValueChanged(object sender, System.EventArgs e)
        {
            if (nudScale.Value == 0)
            {
                nudScale.Value = 1;
            }
        }

	}

}
