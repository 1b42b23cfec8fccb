/*
 * Edits an object property reference held as text in sPropertyString. ScanPropertyString splits
 * the text into type, instance, property and index and selects them, and BuildPropertyString
 * writes the selection back. Choosing an object type refills the property combo from the
 * ObjectProps row of that type, so the type must be selected before the property can be matched.
 * Both combo handlers raise PropertyChanged: with null after a type change, and with the selected
 * property after a property change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataVan
{
	/// <summary>
	/// Edits a BACnetObjectPropertyReference: object type and instance, property and an optional
	/// array index, written as "((analog-input,1),present-value)" or
	/// "((analog-input,1),priority-array,3)". The object types come from BACnetObjects and the
	/// properties offered for a type from the ObjectProps row of that type's number.
	/// </summary>
	public class ctrlBACnetObjPropReference : DataTypeBaseCtrl
	{
		/// <summary>
		/// Raised when another property is selected, with the selected property or null.
		/// </summary>
		public event PropertyEvent PropertyChanged;

		private System.Windows.Forms.Label txtObject;
		private System.Windows.Forms.ComboBox cbbObject;
		private System.Windows.Forms.Label txtInstance;
		private ExtendedComponents.ExtNumericUpDown nudInstance;
		private System.Windows.Forms.Label txtProperty;
		private System.Windows.Forms.ComboBox cbbProperty;
		private System.Windows.Forms.Label txtIndex;
		/// <summary>
		/// Its minimum and start value are -1, which stands for no array index and is never written
		/// out.
		/// </summary>
		private ExtendedComponents.ExtNumericUpDown nudIndex;
		private System.ComponentModel.IContainer components = null;

		public ctrlBACnetObjPropReference()
		{
			InitializeComponent();
			// The object types are loaded once here, while every later type selection refills the
			// property list.
			this.cbbObject.Items.AddRange(BACnetObjects.GetObjects());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.txtObject = new System.Windows.Forms.Label();
			this.cbbObject = new System.Windows.Forms.ComboBox();
			this.txtInstance = new System.Windows.Forms.Label();
			this.nudInstance = new ExtendedComponents.ExtNumericUpDown();
			this.txtProperty = new System.Windows.Forms.Label();
			this.cbbProperty = new System.Windows.Forms.ComboBox();
			this.txtIndex = new System.Windows.Forms.Label();
			this.nudIndex = new ExtendedComponents.ExtNumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nudInstance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudIndex)).BeginInit();
			this.SuspendLayout();
			// 
			// txtObject
			// 
			this.txtObject.Location = new System.Drawing.Point(8, 8);
			this.txtObject.Name = "txtObject";
			this.txtObject.Size = new System.Drawing.Size(88, 21);
			this.txtObject.TabIndex = 0;
			this.txtObject.Text = "Object Type:";
			this.txtObject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbObject
			// 
			this.cbbObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbObject.Location = new System.Drawing.Point(104, 8);
			this.cbbObject.Name = "cbbObject";
			this.cbbObject.Size = new System.Drawing.Size(176, 21);
			this.cbbObject.TabIndex = 1;
			this.cbbObject.SelectedIndexChanged += new System.EventHandler(this.cbbObject_SelectedIndexChanged);
			// 
			// txtInstance
			// 
			this.txtInstance.Location = new System.Drawing.Point(8, 40);
			this.txtInstance.Name = "txtInstance";
			this.txtInstance.Size = new System.Drawing.Size(88, 21);
			this.txtInstance.TabIndex = 2;
			this.txtInstance.Text = "Instance No.:";
			this.txtInstance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudInstance
			// 
			this.nudInstance.Location = new System.Drawing.Point(104, 40);
			this.nudInstance.Maximum = new System.Decimal(new int[] {
																	4194302,
																	0,
																	0,
																	0});
			this.nudInstance.Name = "nudInstance";
			this.nudInstance.Size = new System.Drawing.Size(176, 20);
			this.nudInstance.TabIndex = 3;
			// 
			// txtProperty
			// 
			this.txtProperty.Location = new System.Drawing.Point(8, 72);
			this.txtProperty.Name = "txtProperty";
			this.txtProperty.Size = new System.Drawing.Size(88, 21);
			this.txtProperty.TabIndex = 4;
			this.txtProperty.Text = "Property:";
			this.txtProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbProperty
			// 
			this.cbbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbProperty.Location = new System.Drawing.Point(104, 72);
			this.cbbProperty.Name = "cbbProperty";
			this.cbbProperty.Size = new System.Drawing.Size(176, 21);
			this.cbbProperty.TabIndex = 5;
			this.cbbProperty.SelectedIndexChanged += new System.EventHandler(this.cbbProperty_SelectedIndexChanged);
			// 
			// txtIndex
			// 
			this.txtIndex.Location = new System.Drawing.Point(8, 104);
			this.txtIndex.Name = "txtIndex";
			this.txtIndex.Size = new System.Drawing.Size(88, 21);
			this.txtIndex.TabIndex = 6;
			this.txtIndex.Text = "Array Index:";
			this.txtIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudIndex
			// 
			this.nudIndex.Location = new System.Drawing.Point(104, 104);
			this.nudIndex.Maximum = new System.Decimal(new int[] {
																 2147483647,
																 0,
																 0,
																 0});
			this.nudIndex.Minimum = new System.Decimal(new int[] {
																 1,
																 0,
																 0,
																 -2147483648});
			this.nudIndex.Name = "nudIndex";
			this.nudIndex.Size = new System.Drawing.Size(176, 20);
			this.nudIndex.TabIndex = 7;
			this.nudIndex.Value = new System.Decimal(new int[] {
															   1,
															   0,
															   0,
															   -2147483648});
			// 
			// ctrlBACnetObjPropReference
			// 
			this.Controls.Add(this.txtObject);
			this.Controls.Add(this.cbbObject);
			this.Controls.Add(this.txtInstance);
			this.Controls.Add(this.nudInstance);
			this.Controls.Add(this.txtProperty);
			this.Controls.Add(this.cbbProperty);
			this.Controls.Add(this.txtIndex);
			this.Controls.Add(this.nudIndex);
			this.Name = "ctrlBACnetObjPropReference";
			this.Size = new System.Drawing.Size(288, 144);
			((System.ComponentModel.ISupportInitialize)(this.nudInstance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudIndex)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The property selected in the list, or null when none is.
		/// </summary>
		public ObjectsProperty GetSelectedProp()
		{
			return this.cbbProperty.SelectedItem as ObjectsProperty;
		}

		/// <summary>
		/// Reads "((type,instance),property[,index])", with or without the outer brackets. An index
		/// that is not a number, such as "-", means no index (-1). Empty text clears the selection.
		/// </summary>
		protected override bool ScanPropertyString()
		{
			// All fields are reset first, so anything the text leaves out reads as no type,
			// instance 0 and no index.
			this.cbbObject.SelectedIndex = -1;
			this.nudInstance.Value = 0;
			this.nudIndex.Value = -1;
			if (sPropertyString == null || sPropertyString.Trim() == "" || sPropertyString.Trim() == "---")
				return true;

			// With "((analog-input,1),priority-array,3)", parts[0] holds the type pair, parts[1]
			// the property and parts[2] the index. Fewer than two parts, or a pair that does not
			// split in two, shows the parse error.
			string[] parts = ScanSequence(DeleteUnusedBrackets(sPropertyString.Trim()));
			string[] obj = (parts == null || parts.Length < 2) ? null : ScanSequence(DeleteUnusedBrackets(parts[0].Trim()));
			if (obj == null || obj.Length != 2)
			{
				MessageBox.Show(this, Texts.GetText(DTTextCtrl.TextId.ERR_PARSE_OBJPROPREF), Texts.GetText(DTTextCtrl.TextId.WARNING_HEAD), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Selecting the type by its text runs the type handler, which fills cbbProperty for
			// the loop below. A type not in the list stays unselected.
			this.cbbObject.SelectedItem = obj[0].Trim();
			if (IsNumeric(obj[1]))
				this.nudInstance.Value = decimal.Parse(obj[1].Trim());

			string sProp = parts[1].Trim();
			foreach (ObjectsProperty op in this.cbbProperty.Items)
			{
				// A property matches either by its name or by the string form of its type.
				if (op.prop != null && (op.prop.name == sProp || op.prop.type.ToString() == sProp))
				{
					this.cbbProperty.SelectedItem = op;
					break;
				}
			}
			if (parts.Length > 2 && IsNumeric(parts[2]))
				this.nudIndex.Value = decimal.Parse(parts[2].Trim());
			return true;
		}

		/// <summary>
		/// Without an object type and a property the text handed in is kept (empty, or a reference
		/// to a type or property that the lists don't hold). The index is written only when it is
		/// 0 or more.
		/// </summary>
		protected override bool BuildPropertyString()
		{
			ObjectsProperty op = GetSelectedProp();
			if (this.cbbObject.SelectedIndex < 0 || op == null)
			{
				if (sPropertyString == null)
					sPropertyString = "";
				return true;
			}
			// Instance and index come from the up-down boxes' text. For example, analog-input, 1,
			// present-value and index -1 give "((analog-input,1),present-value)".
			sPropertyString = "((" + this.cbbObject.Text + "," + this.nudInstance.Text + ")," + op.prop.name;
			if (this.nudIndex.Value >= 0)
				sPropertyString += "," + this.nudIndex.Text;
			sPropertyString += ")";
			return true;
		}

		/// <summary>
		/// Offers the properties of the selected type; the ObjectProps row is the type's number.
		/// </summary>
		private void cbbObject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.cbbProperty.Items.Clear();
			ObjectPropertyType type = BACnetObjects.GetObject(this.cbbObject.Text);
			// A type number beyond the ObjectProps table leaves the list empty instead of indexing
			// past it. Entries without prop are skipped, because scan and build both read op.prop.
			if (type != null && type.type < ObjectProps.props.Length)
			{
				foreach (ObjectsProperty op in ObjectProps.props[type.type])
				{
					if (op.prop != null)
						this.cbbProperty.Items.Add(op);
				}
			}
			// Null tells listeners that no property is selected once the list has been refilled.
			if (PropertyChanged != null)
				PropertyChanged(null);
		}

		private void cbbProperty_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Listeners get the newly selected property, or null when nothing is selected.
			if (PropertyChanged != null)
				PropertyChanged(GetSelectedProp());
		}
	}
}
