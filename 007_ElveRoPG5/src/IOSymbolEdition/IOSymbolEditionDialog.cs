/*
 * Grid dialog that edits a module's symbol definitions, each a tab-separated "name, comment, tags"
 * string. The caller sets the public fields before ShowDialog: SymbolsCount fixes the number of
 * rows, and SymbolsToEdit and DefaultSymbols fill them. OK checks every name with
 * IOSymbolDefinitionConverter. When all names pass, the rows are joined back into definitions and
 * the converter's string is stored in UpdatedSymbolsString before the dialog closes.
 */
namespace ElveRo.PG5.IOSymbolEdition
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog box to edit the name, comment and tags of each I/O symbol of a module. Only valid
	/// symbol names close the dialog with OK.
	/// </summary>
	public class IOSymbolEditionDialog : System.Windows.Forms.Form
	{
		//-----------------------------------
		// Set before ShowDialog; UpdatedSymbolsString holds the symbols after OK.

		public bool ReadOnly;
		public int SymbolsCount;
		public string[] SymbolsToEdit = new string[0];
		public string[] DefaultSymbols = new string[0];
		public string UpdatedSymbolsString = string.Empty;

		private System.Windows.Forms.DataGridView dataGridViewSymbols;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnComment;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTags;
		private System.Windows.Forms.Button buttonDefault;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public IOSymbolEditionDialog()
		{
			InitializeComponent();
		}

		private void IOSymbolEditionDialog_Load(object sender, System.EventArgs e)
		{
			// The rows come from SymbolsCount, not from SymbolsToEdit, and column 0 gets the
			// zero-based index.
			for (int i = 0; i < SymbolsCount; i++)
				dataGridViewSymbols.Rows.Add(i.ToString());
			ShowSymbols(SymbolsToEdit);

			dataGridViewSymbols.ReadOnly = ReadOnly;
			buttonOK.Enabled = !ReadOnly;
			// Default stays disabled when no default definitions are given.
			buttonDefault.Enabled = !ReadOnly && DefaultSymbols.Length > 0;
		}

		private void ShowSymbols(string[] aszDefinitions)
		{
			// Definitions beyond SymbolsCount are ignored, and rows without a definition keep
			// their cells. Missing fields become empty and extra fields are dropped. For example,
			// "In1\tStart" gives name "In1", comment "Start" and empty tags.
			for (int i = 0; i < SymbolsCount && i < aszDefinitions.Length; i++)
			{
				string[] aszFields = aszDefinitions[i].Split('\t');
				// The fields go to columns 1 to 3 because column 0 holds the row number.
				for (int j = 0; j < 3; j++)
					dataGridViewSymbols.Rows[i].Cells[j + 1].Value = j < aszFields.Length ? aszFields[j] : string.Empty;
			}
		}

		private string CellText(int iRow, int iColumn)
		{
			object value = dataGridViewSymbols.Rows[iRow].Cells[iColumn].Value;
			// A tab would split the field in the symbols property.
			return value == null ? string.Empty : value.ToString().Trim().Replace('\t', ' ');
		}

		private void buttonDefault_Click(object sender, System.EventArgs e)
		{
			ShowSymbols(DefaultSymbols);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// EndEdit commits the cell still being typed in, so its text is read below.
			dataGridViewSymbols.EndEdit();
			string[] aszDefinitions = new string[SymbolsCount];
			for (int i = 0; i < SymbolsCount; i++)
			{
				string sName = CellText(i, 1);
				// The first name that fails the check gets the cell selected and a message shown,
				// and nothing is stored.
				if (!IOSymbolDefinitionConverter.IsSymbolNameValid(sName))
				{
					dataGridViewSymbols.CurrentCell = dataGridViewSymbols.Rows[i].Cells[1];
					MessageBox.Show(this, string.Format("'{0}' is not a valid symbol name: it begins with a letter or '_' and holds letters, digits, '_' and '.' between names.", sName),
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// The fields are joined in the same tab-separated order that ShowSymbols splits.
				aszDefinitions[i] = sName + "\t" + CellText(i, 2) + "\t" + CellText(i, 3);
			}
			UpdatedSymbolsString = IOSymbolDefinitionConverter.GetXmlStringFromSymbolsDefinition(aszDefinitions);
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.dataGridViewSymbols = new System.Windows.Forms.DataGridView();
			this.columnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTags = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.buttonDefault = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewSymbols)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewSymbols
			// 
			this.dataGridViewSymbols.AllowUserToAddRows = false;
			this.dataGridViewSymbols.AllowUserToDeleteRows = false;
			this.dataGridViewSymbols.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnNumber, this.columnName, this.columnComment, this.columnTags });
			this.dataGridViewSymbols.Location = new System.Drawing.Point(12, 12);
			this.dataGridViewSymbols.Name = "dataGridViewSymbols";
			this.dataGridViewSymbols.RowHeadersVisible = false;
			this.dataGridViewSymbols.Size = new System.Drawing.Size(520, 300);
			this.dataGridViewSymbols.TabIndex = 0;
			this.columnNumber.HeaderText = "No.";
			this.columnNumber.ReadOnly = true;
			this.columnNumber.Width = 40;
			this.columnName.HeaderText = "Symbol";
			this.columnName.Width = 160;
			this.columnComment.HeaderText = "Comment";
			this.columnComment.Width = 200;
			this.columnTags.HeaderText = "Tags";
			this.columnTags.Width = 100;
			// 
			// buttonDefault
			// 
			this.buttonDefault.Location = new System.Drawing.Point(12, 324);
			this.buttonDefault.Name = "buttonDefault";
			this.buttonDefault.Size = new System.Drawing.Size(75, 23);
			this.buttonDefault.TabIndex = 1;
			this.buttonDefault.Text = "&Default";
			this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(376, 324);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(457, 324);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// IOSymbolEditionDialog
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(544, 359);
			this.Controls.Add(this.dataGridViewSymbols);
			this.Controls.Add(this.buttonDefault);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IOSymbolEditionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "I/O Symbols";
			this.Load += new System.EventHandler(this.IOSymbolEditionDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewSymbols)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
