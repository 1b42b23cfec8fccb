/*
 * Editor control for an error value made of an error class and an error code, each picked from a
 * combo box. The class combo holds the seven ErrorClass entries, and choosing one refills the code
 * combo from the matching table and selects its first code. BuildPropertyString writes the two
 * numbers as "(class,code)". ScanPropertyString reads that form back by selecting the class first,
 * which refills the codes, and then looking the code up in the refilled list. Entries are
 * ObjectPropertyType objects whose number, read through type, is what gets written and matched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace DrataVan
{
	/// <summary>
	/// Summary description for ctrlBACnetErrror.
	/// </summary>
	public class ctrlBACnetError : DataTypeBaseCtrl
	{
		private System.Windows.Forms.Label txtErrClass;
        private System.Windows.Forms.ComboBox cbbErrClass;
        private System.Windows.Forms.ComboBox cbbErrCode;
		private System.Windows.Forms.Label txtErrCode;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Class numbers equal their positions 0 to 6 and are the case labels of the switch in
        /// cbbErrClass_SelectedIndexChanged; adding a class needs a new case and a code table
        /// there.
        /// </summary>
        private static ObjectPropertyType[] ErrorClass = new ObjectPropertyType[]
        {
            new ObjectPropertyType("device", 0),
            new ObjectPropertyType("object", 1),
            new ObjectPropertyType("property", 2),
            new ObjectPropertyType("resources",3),
            new ObjectPropertyType("security",4),
            new ObjectPropertyType("services",5),
            new ObjectPropertyType("vt",6)
        };

        /// <summary>
        /// Code tables pair display text with the code number written into the property string. The
        /// same number can appear under several classes, for example 41 under property, security
        /// and services, so a code only has meaning together with its class.
        /// </summary>
        private static ObjectPropertyType[] DeviceErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("device-busy", 3),
            new ObjectPropertyType("configuration-in-progress", 2),
            new ObjectPropertyType("operational-problem", 25),
        };

        private static ObjectPropertyType[] ObjectErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("dynamic-creation-not-supported", 4),
            new ObjectPropertyType("no-objects-of-specified-type", 17),
            new ObjectPropertyType("object-deletion-not-permitted", 23),
            new ObjectPropertyType("object-identifier-already-exists", 24),
            new ObjectPropertyType("read-access-denied", 27),
            new ObjectPropertyType("unknown-object", 31),
            new ObjectPropertyType("unsupported-object-type", 36),

        };
        private static ObjectPropertyType[] PropertyErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("character-set-not-supported", 41),
            new ObjectPropertyType("datatype-not-supported", 47),
            new ObjectPropertyType("inconsistent-selection-criterion", 8),
            new ObjectPropertyType("invalid-array-index", 42),
            new ObjectPropertyType("invalid-data-type", 9),
            new ObjectPropertyType("not-cov-property", 44),
            new ObjectPropertyType("optional-functionality-not-supported", 45),
            new ObjectPropertyType("property-is-not-an-array", 50),
            new ObjectPropertyType("read-access-denied", 27),
            new ObjectPropertyType("unknown-property", 32),
            new ObjectPropertyType("value-out-of-range", 37),
            new ObjectPropertyType("write-access-denied", 40)
        };

        private static ObjectPropertyType[] ResourceErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("no-space-for-object", 18),
            new ObjectPropertyType("no-space-to-add-list-element", 19),
            new ObjectPropertyType("no-space-to-write-property", 20),
        };
        private static ObjectPropertyType[] SecurityErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("authentication-failed", 1),
            new ObjectPropertyType("character-set-not-supported", 41),
            new ObjectPropertyType("incompatible-security-levels", 6),
            new ObjectPropertyType("invalid-operator-name", 12),
            new ObjectPropertyType("key-generation-error", 15),
            new ObjectPropertyType("password-failure", 26),
            new ObjectPropertyType("security-not-supported", 28),
            new ObjectPropertyType("timeout", 30)
        };
        /// <summary>
        /// Order in each table is display order only; lookups compare numbers, so entries need not
        /// be sorted.
        /// </summary>
        private static ObjectPropertyType[] ServiceErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("character-set-not-supported", 41),
            new ObjectPropertyType("duplicate-name", 48),
            new ObjectPropertyType("dplicate-object-id", 49), /* To avoid conflict between text and TypenID */
            new ObjectPropertyType("file-access-denied", 5),
            new ObjectPropertyType("inconsistent-parameters", 7),
            new ObjectPropertyType("invalid-configuration-data", 46),
            new ObjectPropertyType("invalid-file-access-method", 10),
            new ObjectPropertyType("invalid-file-start-position", 11),
            new ObjectPropertyType("invalid-parameter-data-type", 13),
            new ObjectPropertyType("invalid-time-stamp", 14),
            new ObjectPropertyType("missing-required-parameter", 16),
            new ObjectPropertyType("optional-functionality-not-supported", 45),
            new ObjectPropertyType("property-is-not-a-list", 22),
            new ObjectPropertyType("property-is-not-an-array", 50),
            new ObjectPropertyType("service-request-denied", 29),
            new ObjectPropertyType("cov-subscription-failed", 43)
        };

        private static ObjectPropertyType[] VtErrors = new ObjectPropertyType[]
        {
            new ObjectPropertyType("other", 0),
            new ObjectPropertyType("no-vt-sessions-available", 21),
            new ObjectPropertyType("unknown-vt-class", 34),
            new ObjectPropertyType("unknown-vt-session", 35),
            new ObjectPropertyType("unsupported-object-type", 36),
            new ObjectPropertyType("vt-session-already-closed", 38),
            new ObjectPropertyType("vt-session-termination-failure", 39),
        };
		public ctrlBACnetError()
		{
			InitializeComponent();


 
            // The combo holds the shared static objects themselves, so assigning SelectedItem =
            // ErrorClass[c] in ScanPropertyString finds the same object in Items.
            foreach (ObjectPropertyType itr in ErrorClass)
            {
                cbbErrClass.Items.Add(itr);
            }
            // dirty hack, do not ask.. it works
            cbbErrClass.SelectedIndex = 1;
            // Moving from index 1 to 0 raises cbbErrClass_SelectedIndexChanged for the device
            // class. That fills cbbErrCode and selects "other", so both combos have a selection
            // before any build or scan.
            cbbErrClass.SelectedIndex = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtErrClass = new System.Windows.Forms.Label();
            this.cbbErrClass = new System.Windows.Forms.ComboBox();
            this.cbbErrCode = new System.Windows.Forms.ComboBox();
            this.txtErrCode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtErrClass
            // 
            this.txtErrClass.Location = new System.Drawing.Point(8, 8);
            this.txtErrClass.Name = "txtErrClass";
            this.txtErrClass.TabIndex = 0;
            this.txtErrClass.Text = "Error Class:";
            this.txtErrClass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbbErrClass
            // 
            this.cbbErrClass.Location = new System.Drawing.Point(8, 32);
            this.cbbErrClass.Name = "cbbErrClass";
            this.cbbErrClass.Size = new System.Drawing.Size(184, 21);
            this.cbbErrClass.TabIndex = 1;
            this.cbbErrClass.SelectedIndexChanged += new System.EventHandler(this.cbbErrClass_SelectedIndexChanged);
            // 
            // cbbErrCode
            // 
            this.cbbErrCode.Location = new System.Drawing.Point(8, 88);
            this.cbbErrCode.Name = "cbbErrCode";
            this.cbbErrCode.Size = new System.Drawing.Size(184, 21);
            this.cbbErrCode.TabIndex = 3;
            // 
            // txtErrCode
            // 
            this.txtErrCode.Location = new System.Drawing.Point(8, 64);
            this.txtErrCode.Name = "txtErrCode";
            this.txtErrCode.TabIndex = 2;
            this.txtErrCode.Text = "Error Code:";
            this.txtErrCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctrlBACnetError
            // 
            this.Controls.Add(this.cbbErrCode);
            this.Controls.Add(this.txtErrCode);
            this.Controls.Add(this.cbbErrClass);
            this.Controls.Add(this.txtErrClass);
            this.Name = "ctrlBACnetError";
            this.Size = new System.Drawing.Size(208, 128);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Empty, null or "---" input, or no parent form, clears the string and leaves the
        /// selections as they are. The parent check matters because every helper used below returns
        /// a fallback without a DatatypeBaseForm.
        /// </summary>
        protected override Boolean ScanPropertyString()
        {
            if ((sPropertyString == null) ||
                (sPropertyString == "") ||
                (sPropertyString == "---") || (this.ParentForm == null))
            {
                sPropertyString = "";
                return true;
            }

            /* Clear unused Brackets */
            sPropertyString = DeleteUnusedBrackets(sPropertyString);

            // Checked again because removing the brackets can leave nothing.
            if ((sPropertyString == null) ||
                (sPropertyString == "") || (sPropertyString == "---"))
            {
                sPropertyString = "";
                return true;
            }

            String[] tmp = ScanSequence(sPropertyString);
            // Only input that splits into exactly two parts is applied; anything else returns true
            // with the selections unchanged.
            if ((tmp != null) && (tmp.Length == 2))
            {
                int value = 0;
                // A class part that IsNumeric rejects falls back to 0, the device class. A number
                // with no matching class leaves the class selection as it was.
                if (IsNumeric(tmp[0]))
                {
                    value = Int32.Parse(tmp[0]);
                }
                for (Int32 c = 0; c < ErrorClass.Length; c++)
                {
                    if (ErrorClass[c].type == value)
                    {
                        // Changing the selection raises SelectedIndexChanged at once, which
                        // refills cbbErrCode for this class, so the code search below runs over
                        // the new class's list. If the class was already selected, no event fires
                        // and the list already belongs to that class.
                        cbbErrClass.SelectedItem = ErrorClass[c];
                        break;
                    }
                }
                // warum ist das hier!? puscht er das nicht sonst nicht richtig..
                Thread.Sleep(10);
                int value2 = 0;
                if (IsNumeric(tmp[1]))
                {
                    value2 = Int32.Parse(tmp[1]);
                }
                // For example, "(2,42)" split into "2" and "42" selects the property class, loads
                // its codes, and selects invalid-array-index. A code missing from the class's
                // table keeps the current code selection.
                for (Int32 itr = 0; itr < cbbErrCode.Items.Count; itr++)
                {
                    ObjectPropertyType zw = (ObjectPropertyType)cbbErrCode.Items[itr];
                    if ((zw != null) && (zw.type == value2))
                    {
                        cbbErrCode.SelectedItem = cbbErrCode.Items[itr];
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes "(class,code)" from the selections, so security with password-failure gives
        /// "(4,26)". With no code selected the code part is 0. It relies on a class being selected,
        /// which the constructor sets up.
        /// </summary>
        protected override Boolean BuildPropertyString()
        {
            sPropertyString = "(";
            sPropertyString += Convert.ToString(((ObjectPropertyType)cbbErrClass.SelectedItem).type) + ",";
            if (cbbErrCode.SelectedItem != null)
            {
                sPropertyString += Convert.ToString(((ObjectPropertyType)cbbErrCode.SelectedItem).type);
            }
            else
            {
                sPropertyString += "0";
            }

            sPropertyString += ")";
            return true;
        }

        /// <summary>
        /// Runs on every class change, whether from the user, the constructor or
        /// ScanPropertyString. Clearing first drops the old class's codes before the new table is
        /// added.
        /// </summary>
        private void cbbErrClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cbbErrCode.Items.Clear();
            ObjectPropertyType errcls = (ObjectPropertyType)cbbErrClass.SelectedItem;
            // Cases 0 to 6 match the type numbers in ErrorClass.
            switch (errcls.type)
            {
                case 0:
                    foreach (ObjectPropertyType zw in DeviceErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;
                case 1:
                    foreach (ObjectPropertyType zw in ObjectErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;
                case 2:
                    foreach (ObjectPropertyType zw in PropertyErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;
                case 3:
                    foreach (ObjectPropertyType zw in ResourceErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;
                case 4:
                    foreach (ObjectPropertyType zw in SecurityErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;
                case 5:
                    foreach (ObjectPropertyType zw in ServiceErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;
                case 6:
                    foreach (ObjectPropertyType zw in VtErrors)
                    {
                        cbbErrCode.Items.Add(zw);
                    }
                    break;

            }
            // Selecting the first entry, "other" in every table, means BuildPropertyString finds a
            // code after any class change.
            cbbErrCode.SelectedIndex = 0;
        }

       

    }
}
