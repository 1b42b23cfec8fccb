/*
 * Edits one BACnet object identifier as a combo box of known object types plus an instance number,
 * starting from and writing back the base form's property string. On load, the string is parsed by
 * ScanPropertyString, which fills the controls. On OK, BuildPropertyString turns the controls back
 * into a string of the form "(type,instance)". A leading "---" entry in the combo box stands for
 * "no object": it disables the instance field and makes the built string empty.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DrataVan
{
	/// <summary>
	/// The ObjectIdentifier-Editor form
	/// </summary>
	public class frmBACnetObjectIdentifier : DrataVan.DatatypeBaseForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private ExtendedComponents.ExtNumericUpDown nudObjInst;
		private System.Windows.Forms.Label txtObject;
		private System.Windows.Forms.Label txtInstance;
		private System.Windows.Forms.ComboBox cbbObject;
		/// <summary>
		/// Placeholder kept at index 0 of cbbObject; index 0 is what the other methods test for
		/// "nothing selected".
		/// </summary>
		private ObjectPropertyType objEmpty;
		private System.ComponentModel.Container components = null;

		public frmBACnetObjectIdentifier(DTTextCtrl textctrl) : base(textctrl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ToFlatStyle(this.Controls);

			objEmpty = new ObjectPropertyType("---", -1);
			cbbObject.Items.Add(objEmpty);
			foreach (ObjectPropertyType Item in BACnetObjects.objects)
			{
				cbbObject.Items.Add(Item);
			}
			// Moving from -1 to 0 raises SelectedIndexChanged, whose handler already disables the
			// instance field; the next line sets the same state.
			cbbObject.SelectedIndex = 0;
			nudObjInst.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms Designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.cbbObject = new System.Windows.Forms.ComboBox();
			this.nudObjInst = new ExtendedComponents.ExtNumericUpDown();
			this.txtObject = new System.Windows.Forms.Label();
			this.txtInstance = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudObjInst)).BeginInit();
			this.SuspendLayout();
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(8, 64);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(328, 4);
			this.pa_Seperator_001.TabIndex = 19;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(256, 80);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.TabIndex = 23;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Location = new System.Drawing.Point(176, 80);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.TabIndex = 22;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// cbbObject
			// 
			this.cbbObject.Location = new System.Drawing.Point(16, 32);
			this.cbbObject.Name = "cbbObject";
			this.cbbObject.Size = new System.Drawing.Size(152, 21);
			this.cbbObject.TabIndex = 24;
			this.cbbObject.Text = "---";
			this.cbbObject.SelectedIndexChanged += new System.EventHandler(this.cbbObject_SelectedIndexChanged);
			// 
			// nudObjInst
			// 
			this.nudObjInst.Location = new System.Drawing.Point(200, 32);
			this.nudObjInst.Maximum = new System.Decimal(new int[] {
																	   4194302,
																	   0,
																	   0,
																	   0});
			this.nudObjInst.Name = "nudObjInst";
			this.nudObjInst.TabIndex = 25;
			// 
			// txtObject
			// 
			this.txtObject.Location = new System.Drawing.Point(16, 8);
			this.txtObject.Name = "txtObject";
			this.txtObject.Size = new System.Drawing.Size(100, 16);
			this.txtObject.TabIndex = 26;
			this.txtObject.Text = "Object:";
			// 
			// txtInstance
			// 
			this.txtInstance.Location = new System.Drawing.Point(200, 8);
			this.txtInstance.Name = "txtInstance";
			this.txtInstance.Size = new System.Drawing.Size(100, 16);
			this.txtInstance.TabIndex = 27;
			this.txtInstance.Text = "Instance No.:";
			// 
			// frmBACnetObjectIdentifier
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(346, 111);
			this.Controls.Add(this.txtInstance);
			this.Controls.Add(this.txtObject);
			this.Controls.Add(this.nudObjInst);
			this.Controls.Add(this.cbbObject);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.pa_Seperator_001);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBACnetObjectIdentifier";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BACnetObjectIdentifier";
			this.Load += new System.EventHandler(this.frmBACnetObjectIdentifier_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudObjInst)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Parse ObjectIdentifier string

		/// <summary>
		/// Scans the current property-string and sets the Controls of the dialog.
		/// </summary>
		/// <returns>True if successful, false otherwise</returns>
		protected override bool ScanPropertyString()
		{
			// An empty value or "---" is valid and means no object, so the controls keep their
			// constructor defaults.
			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";		// in case of "---" or everything else
				return true;
			}
			sProperty = DeleteUnusedBrackets(sProperty);

			if (sProperty == null || sProperty == "" || sProperty == "---")
			{
				sProperty = "";		// in case of "---" or everything else
				return true;
			}

			// Exactly two parts are accepted: an object type and an instance.
			string[] Parse = ScanSequence(sProperty);

			//Check for right number of elements
			if (Parse.Length != 2)
			{
				System.Windows.Forms.MessageBox.Show(this, this.Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_OBJ_ID), this.Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			ObjectPropertyType objNew;
			// The type may be given as a number or as a name, and each is looked up through a
			// different overload.
			if (IsNumeric(Parse[0]) == true)
			{
				objNew = BACnetObjects.GetObject(int.Parse(Parse[0]));
			}
			else
			{
				objNew = BACnetObjects.GetObject(Parse[0]);
			}

			// An unknown type fails without a message box, unlike a wrong element count.
			if (objNew == null)
				return false;

			this.cbbObject.SelectedItem = objNew;

			if (IsNumeric(Parse[1]) == true)
			{
				// The instance field's Maximum is 4194302, so a larger number throws here; the
				// load handler swallows that exception.
				this.nudObjInst.Value = int.Parse(Parse[1]);
			}
			else
			{
				this.nudObjInst.Value = 0;
			}
			return true;
		}

		/// <summary>
		/// Builds the new property-string with the Controls of the dialog
		/// </summary>
		/// <returns>True if successful, false otherwise</returns>
		protected override bool BuildPropertyString()
		{
			// A null string is left as it is and reported as failure.
			if (this.sProperty == null)
			{
				return false;
			}

			sProperty = "";
			// With "---" selected the result stays empty. Otherwise, an item whose ToString gives
			// T with instance 5 yields "(T,5)".
			if (cbbObject.SelectedIndex > 0)
			{
				sProperty = "(";
				sProperty += ((ObjectPropertyType)cbbObject.SelectedItem).ToString() + "," + this.nudObjInst.Text;
				sProperty += ")";
			}
			return true;
		}

		#endregion

		#region Methods (Event-Handler)

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			// The result is ignored, and OK closes the dialog either way, because bu_OK has no
			// DialogResult of its own.
			this.BuildPropertyString();
			this.DialogResult = DialogResult.OK;
		}

		private void frmBACnetObjectIdentifier_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception stops the scan silently, so the controls keep whatever it had set
				// by then.
				this.ScanPropertyString();
			}
			catch {}
		}

		private void cbbObject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The instance number only means something once a real object type is chosen.
			if (cbbObject.SelectedIndex == 0)
			{
				this.nudObjInst.Enabled = false;
			}
			else
			{
				this.nudObjInst.Enabled = true;
			}
		}

		#endregion
	}
}
