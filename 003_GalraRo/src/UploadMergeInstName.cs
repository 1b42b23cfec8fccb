/*
 * Shows a modal dialog that asks for either a new instance number for a server device or a new
 * name for a conflicting object, depending on the InfType passed in. The constructor hides or
 * disables the controls that the chosen mode does not use and fills the inputs from the given
 * device or object. btOk_Click checks the entered value against the supplied list, writes it
 * straight into that object and closes with OK. Skip closes with Ignore and leaves the object
 * unchanged.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DrataVan.ExtendedComponents;

namespace GalraRo
{
    public partial class UploadMergeInstName : Form
    {
        public enum InfType
        {
            ServerInst,
            ObjName
        }
        InfType infType;
        ArrayList listObj;
        object theObject;
        PCD3Config pcd3Conf;

        /// <summary>
        /// The fields stored here are read later by btOk_Click, which validates against lstToCheck
        /// and edits obj in place.
        /// </summary>
        public UploadMergeInstName(PCD3Config conf, InfType type, object obj, ArrayList lstToCheck)
        {
            pcd3Conf = conf;
            listObj = lstToCheck;
            theObject = obj;
            infType = type;

            InitializeComponent();
            SystemTools.ToFlatStyle(this.Controls);
            
            switch (type)
            {
                case InfType.ServerInst:
                    tbName.Enabled = false;
                    txtObjRename.Visible = false;
                    // The hidden txtCancel label only supplies the button caption "Cancel" here;
                    // the button still returns Ignore.
                    btSkip.Text = txtCancel.Text;
                    break;
                case InfType.ObjName:
                    txtServerInst.Visible = false;
                    nudInst.Enabled = false;
                    break;
            }

            if(obj is PCD3Device)
            {
                nudInst.Value = (obj as PCD3Device).nID;  
                tbName.Text = (obj as PCD3Device).sName.Trim();
            }
            else if (obj is PCD3Object)
            {
                nudInst.Value = (obj as PCD3Object).nID;
                tbName.Text = (obj as PCD3Object).sName.Trim();
                // The label text holds a {0} placeholder, so an object named "Pump " produces a
                // message containing "Pump".
                txtObjRename.Text = String.Format(txtObjRename.Text, (obj as PCD3Object).sName.Trim());
            }
        }
        
        public int InstanceNumber
        {
            get { return Convert.ToInt32(nudInst.Value); }
        }
        
        public string ObjectName
        {
            get { return tbName.Text.Trim(); }
        }

        #region Event-Handling

        private void btOk_Click(object sender, EventArgs e)
        {
            if (infType == InfType.ServerInst)
            {
                // Any device with the same number keeps the dialog open. Only a free number is
                // written to theObject.
                foreach (PCD3Device o in listObj)
                {
                    if(o.nID == Convert.ToInt32(nudInst.Value))
                    {
                        MessageBox.Show(this, pcd3Conf.Texts[TextCtrl.TextId.MERGE_INST_USED],
                                        Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                (theObject as PCD3Device).nID = Convert.ToInt32(nudInst.Value);
                DialogResult = DialogResult.OK;
            }
            else if (infType == InfType.ObjName)
            {
                foreach(PCD3Object o in listObj)
                {
                    // Both sides are trimmed and compared case-sensitively, so "Tank" does not
                    // clash with "tank".
                    if (o.sName.Trim() == this.ObjectName)
                    {
                        MessageBox.Show(this, pcd3Conf.Texts[TextCtrl.TextId.MERGE_OBJNAME_USED],
                                        Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                (theObject as PCD3Object).sName = this.ObjectName;
                DialogResult = DialogResult.OK;
            }
        }

        private void btSkip_Click(object sender, EventArgs e)
        {
            // Ignore is returned in both modes, so the caller has to read it as skip or cancel
            // according to the mode it opened.
            DialogResult = DialogResult.Ignore;
        }
        #endregion
    }
}
