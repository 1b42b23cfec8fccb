/*
 * Collects the settings for creating new objects: type, count, name pattern, first instance
 * number, increment and preset. Before showing the dialog, the caller sets bServer, selectedObj
 * and pcdDev. On load, the type list is filled from the server or client default list. Each change
 * of type refreshes the preset list and the default name, rebuilds one checkbox per group of that
 * type while resizing the form, and proposes the first free instance number in pcdDev. The caller
 * reads the results from the public controls and groupBoxes.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalraRo
{
	public class frmNewObject : CallHelpForm
	{
		private System.Windows.Forms.Panel pa_Seperator_001;
		public System.Windows.Forms.ComboBox cb_ObjType;
		private System.Windows.Forms.Label la_Static_001;
		private System.Windows.Forms.Label la_Static_002;
		private System.Windows.Forms.Label la_Static_003;
		private System.Windows.Forms.Label la_Static_004;
		public System.Windows.Forms.ComboBox cb_Mask;
		private System.Windows.Forms.Button bu_Cancel;
		private System.Windows.Forms.Button bu_OK;
		private System.Windows.Forms.Label la_Static_005;
		public System.Windows.Forms.TextBox tb_Name;
		private System.Windows.Forms.Label la_Static_006;
		public DrataVan.ExtendedComponents.ExtNumericUpDown ud_ObjCount;
		public DrataVan.ExtendedComponents.ExtNumericUpDown ud_StartInstanz;
		public DrataVan.ExtendedComponents.ExtNumericUpDown ud_Increment;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public PCD3Config pcd3Config;
		public bool bServer;
		public PCD3Object selectedObj;
		private System.Windows.Forms.CheckBox cbDefault;
		/// <summary>
		/// Device whose existing objects are searched for a free instance number; when it is null,
		/// no number is proposed.
		/// </summary>
		public PCD3Device pcdDev;
		/// <summary>
		/// Form size without any group rows, recorded on the first resize and restored before each
		/// rebuild.
		/// </summary>
		private Size orgSize;
		/// <summary>
		/// Group checkboxes currently on the form, tagged "Group", so the caller can read which
		/// ones are checked.
		/// </summary>
		public ArrayList groupBoxes = new ArrayList();
		private bool bFirstSize = true;

		public frmNewObject(PCD3Config cfg)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Controls.ToFlatStyle();
			pcd3Config=cfg;
			sHelpKey=pcd3Config.Texts[TextCtrl.TextId.HELPKEY_NEW_OBJECT];
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.cb_ObjType = new System.Windows.Forms.ComboBox();
			this.la_Static_001 = new System.Windows.Forms.Label();
			this.la_Static_002 = new System.Windows.Forms.Label();
			this.la_Static_003 = new System.Windows.Forms.Label();
			this.pa_Seperator_001 = new System.Windows.Forms.Panel();
			this.cb_Mask = new System.Windows.Forms.ComboBox();
			this.la_Static_004 = new System.Windows.Forms.Label();
			this.bu_Cancel = new System.Windows.Forms.Button();
			this.bu_OK = new System.Windows.Forms.Button();
			this.la_Static_005 = new System.Windows.Forms.Label();
			this.tb_Name = new System.Windows.Forms.TextBox();
			this.la_Static_006 = new System.Windows.Forms.Label();
			this.ud_ObjCount = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.ud_StartInstanz = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.ud_Increment = new DrataVan.ExtendedComponents.ExtNumericUpDown();
			this.cbDefault = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.ud_ObjCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_StartInstanz)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_Increment)).BeginInit();
			this.SuspendLayout();
			// 
			// cb_ObjType
			// 
			this.cb_ObjType.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.cb_ObjType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_ObjType.Location = new System.Drawing.Point(163, 18);
			this.cb_ObjType.Name = "cb_ObjType";
			this.cb_ObjType.Size = new System.Drawing.Size(183, 24);
			this.cb_ObjType.TabIndex = 1;
			this.cb_ObjType.SelectedIndexChanged += new System.EventHandler(this.cb_ObjType_SelectedIndexChanged);
			// 
			// la_Static_001
			// 
			this.la_Static_001.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_001.Location = new System.Drawing.Point(10, 18);
			this.la_Static_001.Name = "la_Static_001";
			this.la_Static_001.Size = new System.Drawing.Size(144, 25);
			this.la_Static_001.TabIndex = 9;
			this.la_Static_001.Text = "Objecttype:";
			this.la_Static_001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_002
			// 
			this.la_Static_002.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_002.Location = new System.Drawing.Point(10, 129);
			this.la_Static_002.Name = "la_Static_002";
			this.la_Static_002.Size = new System.Drawing.Size(144, 23);
			this.la_Static_002.TabIndex = 13;
			this.la_Static_002.Text = "First Instancenumber:";
			this.la_Static_002.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// la_Static_003
			// 
			this.la_Static_003.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_003.Location = new System.Drawing.Point(10,166);
			this.la_Static_003.Name = "la_Static_003";
			this.la_Static_003.Size = new System.Drawing.Size(144, 27);
			this.la_Static_003.TabIndex = 14;
			this.la_Static_003.Text = "Incrementvalue:";
			this.la_Static_003.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pa_Seperator_001
			// 
			this.pa_Seperator_001.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.pa_Seperator_001.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pa_Seperator_001.Location = new System.Drawing.Point(10,276);
			this.pa_Seperator_001.Name = "pa_Seperator_001";
			this.pa_Seperator_001.Size = new System.Drawing.Size(336, 5);
			this.pa_Seperator_001.TabIndex = 16;
			// 
			// cb_Mask
			// 
			this.cb_Mask.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.cb_Mask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Mask.Location = new System.Drawing.Point(163, 203);
			this.cb_Mask.Name = "cb_Mask";
			this.cb_Mask.Size = new System.Drawing.Size(183, 24);
			this.cb_Mask.TabIndex = 7;
			// 
			// la_Static_004
			// 
			this.la_Static_004.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_004.Location = new System.Drawing.Point(10, 203);
			this.la_Static_004.Name = "la_Static_004";
			this.la_Static_004.Size = new System.Drawing.Size(144, 27);
			this.la_Static_004.TabIndex = 15;
			this.la_Static_004.Text = "Preset:";
			this.la_Static_004.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bu_Cancel
			// 
			this.bu_Cancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.bu_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bu_Cancel.Location = new System.Drawing.Point(259, 295);
			this.bu_Cancel.Name = "bu_Cancel";
			this.bu_Cancel.Size = new System.Drawing.Size(90, 26);
			this.bu_Cancel.TabIndex = 0;
			this.bu_Cancel.Text = "Cancel";
			// 
			// bu_OK
			// 
			this.bu_OK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.bu_OK.Location = new System.Drawing.Point(163, 295);
			this.bu_OK.Name = "bu_OK";
			this.bu_OK.Size = new System.Drawing.Size(90, 26);
			this.bu_OK.TabIndex = 99;
			this.bu_OK.Text = "OK";
			this.bu_OK.Click += new System.EventHandler(this.bu_OK_Click);
			// 
			// la_Static_005
			// 
			this.la_Static_005.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_005.Location = new System.Drawing.Point(10, 55);
			this.la_Static_005.Name = "la_Static_005";
			this.la_Static_005.Size = new System.Drawing.Size(144, 25);
			this.la_Static_005.TabIndex = 11;
			this.la_Static_005.Text = "Number of Objects:";
			this.la_Static_005.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tb_Name
			// 
			this.tb_Name.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.tb_Name.Location = new System.Drawing.Point(163, 92);
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(183, 22);
			this.tb_Name.TabIndex = 4;
			this.tb_Name.Text = "Object {0}";
			// 
			// la_Static_006
			// 
			this.la_Static_006.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.la_Static_006.Location = new System.Drawing.Point(10, 92);
			this.la_Static_006.Name = "la_Static_006";
			this.la_Static_006.Size = new System.Drawing.Size(144, 27);
			this.la_Static_006.TabIndex = 12;
			this.la_Static_006.Text = "Name:";
			this.la_Static_006.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ud_ObjCount
			// 
			this.ud_ObjCount.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.ud_ObjCount.Location = new System.Drawing.Point(163,55);
			this.ud_ObjCount.Maximum = new decimal(new int[] {
																 999,
																 0,
																 0,
																 0});
			this.ud_ObjCount.Minimum = new decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.ud_ObjCount.Name = "ud_ObjCount";
			this.ud_ObjCount.Size = new System.Drawing.Size(183, 22);
			this.ud_ObjCount.TabIndex = 3;
			this.ud_ObjCount.Value = new decimal(new int[] {
															   1,
															   0,
															   0,
															   0});
			// 
			// ud_StartInstanz
			// 
			this.ud_StartInstanz.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.ud_StartInstanz.Location = new System.Drawing.Point(163, 129);
			this.ud_StartInstanz.Maximum = new decimal(new int[] {
																	 4194302,
																	 0,
																	 0,
																	 0});
			this.ud_StartInstanz.Name = "ud_StartInstanz";
			this.ud_StartInstanz.Size = new System.Drawing.Size(183, 22);
			this.ud_StartInstanz.TabIndex = 5;
			// 
			// ud_Increment
			// 
			this.ud_Increment.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ud_Increment.Location = new System.Drawing.Point(163, 166);
			this.ud_Increment.Minimum = new decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.ud_Increment.Name = "ud_Increment";
			this.ud_Increment.Size = new System.Drawing.Size(183, 22);
			this.ud_Increment.TabIndex = 6;
			this.ud_Increment.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			// 
			// cbDefault
			// 
			this.cbDefault.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cbDefault.Enabled = false;
			this.cbDefault.Location = new System.Drawing.Point(163, 240);
			this.cbDefault.Name = "cbDefault";
			this.cbDefault.Size = new System.Drawing.Size(183, 28);
			this.cbDefault.TabIndex = 17;
			this.cbDefault.Tag = "\"Default\"";
			this.cbDefault.Text = "Default";
			this.cbDefault.Visible = false;
			// 
			// frmNewObject
			// 
			this.AcceptButton = this.bu_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.CancelButton = this.bu_Cancel;
			this.ClientSize = new System.Drawing.Size(357, 330);
			this.Controls.Add(this.cbDefault);
			this.Controls.Add(this.ud_Increment);
			this.Controls.Add(this.ud_StartInstanz);
			this.Controls.Add(this.ud_ObjCount);
			this.Controls.Add(this.tb_Name);
			this.Controls.Add(this.la_Static_006);
			this.Controls.Add(this.la_Static_005);
			this.Controls.Add(this.bu_Cancel);
			this.Controls.Add(this.bu_OK);
			this.Controls.Add(this.la_Static_004);
			this.Controls.Add(this.cb_Mask);
			this.Controls.Add(this.pa_Seperator_001);
			this.Controls.Add(this.la_Static_003);
			this.Controls.Add(this.la_Static_002);
			this.Controls.Add(this.la_Static_001);
			this.Controls.Add(this.cb_ObjType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewObject";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Object";
			this.Load += new System.EventHandler(this.frmNewObject_Load);
			((System.ComponentModel.ISupportInitialize)(this.ud_ObjCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_StartInstanz)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ud_Increment)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void frmNewObject_Load(object sender, System.EventArgs e)
		{
			if(pcd3Config==null)
				return;
			int index=0;
			ArrayList objArray=null;
			if(bServer)
			{
				objArray=pcd3Config.DefObjList;
			}
			else
			{
				objArray=pcd3Config.DefClObjList;
			}
			// Setting SelectedIndex below raises SelectedIndexChanged, which already runs the
			// preset, resize and instance logic. If several entries share the shortcut, the last
			// one stays selected.
			for(int zl=0; zl<objArray.Count;zl++)
			{
				PCD3Object pcdObj=((PCD3Object)objArray[zl]);
				index=cb_ObjType.Items.Add(pcdObj);
				if(selectedObj!=null && pcdObj.ObjTypeShortCut==selectedObj.ObjTypeShortCut)
				{
					cb_ObjType.SelectedIndex=index;
				}
			}
			// With no selectedObj, the list must not be empty. If selectedObj matches no entry,
			// nothing is selected, and cb_Mask_Update then does nothing.
			if(selectedObj==null)
			{
				cb_ObjType.SelectedIndex=0;
			}
			cb_Mask_Update();
		}

		private void bu_OK_Click(object sender, System.EventArgs e)
		{
			int cnt = int.Parse(ud_ObjCount.Text);
			// The indexer is appended before the question, so "Pump" with a count of 3 becomes
			// "Pump {0}" even if the user cancels and stays in the dialog.
			if(bServer && cnt > 1 && tb_Name.Text.IndexOf("{0}")==-1 )
			{
				tb_Name.Text+=" {0}";
				if(MessageBox.Show(this, pcd3Config.Texts[TextCtrl.TextId.ERR_NEW_OBJ_NO_INDEXER],pcd3Config.Texts[TextCtrl.TextId.ERROR_HEAD],MessageBoxButtons.OKCancel,MessageBoxIcon.Stop)==DialogResult.Cancel)
				{
					return;
				}
			}
			DialogResult=DialogResult.OK;
		}

		private void cb_Mask_Update()
		{
			if(cb_ObjType.SelectedIndex>=0)
			{
				cb_Mask.Items.Clear();
				// Server presets are listed first, prefixed "[S]", then project presets, prefixed
				// "[P]". An empty path is skipped, and a directory error only skips that path.
				string[] presetpaths=new string[2];
				presetpaths[0]=pcd3Config.sServerPresetPath;
				presetpaths[1]=pcd3Config.sProjectPresetPath;

				for(int i=0;i<2;i++)
				{
					if(presetpaths[i]!="")
					{
						try
						{
							System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(presetpaths[i]);
							System.IO.FileInfo[] fis = di.GetFiles("*.bnv");
							foreach(System.IO.FileInfo fi in fis)
							{
								string str=cb_ObjType.SelectedItem.ToString();
								string shortcut=((PCD3Object)cb_ObjType.SelectedItem).sShortcut;
								if(pcd3Config.CheckIfPresetIsType(presetpaths[i],fi.Name, str, shortcut))
								{
									if(i==0)
									{
										cb_Mask.Items.Add("[S] "+fi.Name);
									}
									else
									{
										cb_Mask.Items.Add("[P] "+fi.Name);
									}
								}
							}
						}
						catch(Exception exc)
						{
							Trace.WriteLine("cb_Mask_Update(...)",exc.Message);
						}
					}
				}
				if(cb_Mask.Items.Count>=1)
				{
					cb_Mask.SelectedIndex=0;
				}
				// Overwrites any name the user typed whenever the type changes.
				if(bServer)
				{
					tb_Name.Text=cb_ObjType.SelectedItem.ToString()+" {0}";
				}
				else
				{
					tb_Name.Text="Object: "+(cb_ObjType.SelectedItem as PCD3Object).ObjTypeShortCut;
				}
			}
		}

		private void cb_ObjType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cb_Mask_Update();
			ResizeDialogByGroups();
			int instanz=0;
			if(pcdDev!=null)
			{
				bool found=true;
				// The scan restarts after every hit, so the result is the smallest number not used
				// as an ID by an object of that type. For IDs 0, 1 and 3, it goes 0 to 1 to 2,
				// then a full pass finds no match and 2 is proposed.
				while(found)
				{
					found=false;
					foreach(PCD3Object pcdObj in pcdDev.ObjList)
					{
						// Types are compared only up to the first '-', so "AI-2" and "AI" count as
						// the same type.
						string typesc1 = pcdObj.ObjTypeShortCut.IndexOf("-")==-1 ? pcdObj.ObjTypeShortCut: pcdObj.ObjTypeShortCut.Substring(0,pcdObj.ObjTypeShortCut.IndexOf("-") );
						string typesc2 = "";
						if(cb_ObjType.SelectedItem is PCD3Object)
						{
							typesc2 = ((PCD3Object)cb_ObjType.SelectedItem).ObjTypeShortCut;
						}
						typesc2 = typesc2.IndexOf("-")==-1 ? typesc2 : typesc2.Substring(0,typesc2.IndexOf("-") );

						if(typesc1==typesc2)
						{
							if(instanz==pcdObj.nID)
							{
								instanz++;
								found=true;
								break;
							}

						}
					}	
				}
				ud_StartInstanz.Value= instanz;
			}
		}

		private void cb_ClientType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cb_Mask_Update();
		}
		private void ResizeDialogByGroups()
		{
			while(groupBoxes.Count>0)
			{
				if(groupBoxes[0] is CheckBox && ((CheckBox)groupBoxes[0]).Tag.ToString()=="Group")
				{
					Controls.Remove((CheckBox)groupBoxes[0]);
					groupBoxes.Remove(groupBoxes[0]);
				}
			}
			if(!bFirstSize)
			{
				Size = orgSize;
			}

			// One row height is the checkbox height plus the gap between the preset box and
			// cbDefault. The first resize subtracts one such row, so the hidden cbDefault takes no
			// space.
			int min=cbDefault.Bounds.Height;
			min+=cbDefault.Bounds.Top-cb_Mask.Bounds.Bottom;
			Size size=Size;
			if(bFirstSize)
			{
				size.Height-=min;
				orgSize=size;
				bFirstSize=false;
			}
			if(cb_ObjType.SelectedItem is PCD3Object)
			{
				PCD3Object obj = ((PCD3Object)cb_ObjType.SelectedItem);
				ArrayList groups = obj.GetGroups();
				if(groups.Count>0)
				{
					int z=0;
					foreach(string s in groups)
					{
						CheckBox cbGroup = new CheckBox();
						cbGroup.Text=s;
						cbGroup.Tag="Group";
						cbGroup.Size=cbDefault.Size;
						cbGroup.TabIndex = cbDefault.TabIndex+z;
						Rectangle pos=cbDefault.Bounds;
						// Each group checkbox is placed at cbDefault's position, shifted down by
						// one row per earlier group. The form grows by one row for each group, so
						// with a row of 41, two groups add 82.
						pos.Y+=(z)*(min);
						size.Height+=min;
						z++;
						cbGroup.Bounds=pos;
						Controls.Add(cbGroup);
						groupBoxes.Add(cbGroup);
					}
				}
			}
			Size = size;
		}
	}
}
