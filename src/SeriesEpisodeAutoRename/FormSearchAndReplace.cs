/*
 * Shows two parallel arrays from Form1 as grid rows and writes them back. Load fills one row per
 * search entry through the virtual getters. Save rebuilds both arrays from the grid and passes
 * them to SaveLists, which subclasses override together with the getters. InstanceRef must be set
 * before the form is shown, and closing by either button shows Form1 again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SeriesEpisodeAutoRename
{
	/// <summary>
	/// Bearbeitet die Such- und Ersetzliste der Form1 in zwei Spalten. Speichern schreibt die Liste
	/// über Form1 in ihre CSV-Datei; Zeilen ohne Suchwert werden nicht gespeichert. Form3 und Form4
	/// bearbeiten mit derselben Form ihre eigene Liste.
	/// </summary>
	public class FormSearchAndReplace : System.Windows.Forms.Form
	{
		private Form1 m_InstanceRef;

		private DataGridView dataGridViewKeys;
		private DataGridViewTextBoxColumn columnSearchFor;
		private DataGridViewTextBoxColumn columnReplaceWith;
		private Button buttonSave;
		private Button buttonCancel;

		public Form1 InstanceRef
		{
			get
			{
				return m_InstanceRef;
			}
			set
			{
				m_InstanceRef = value;
			}
		}

		public FormSearchAndReplace()
		{
			InitializeComponent();
		}

		protected virtual string[] GetSearchFor()
		{
			return InstanceRef.sSearchFor;
		}

		protected virtual string[] GetReplaceWith()
		{
			return InstanceRef.sReplaceWith;
		}

		/// <summary>
		/// Both lists are set before the update flag, because setting the flag saves and reloads
		/// the file.
		/// </summary>
		protected virtual void SaveLists(string[] sSearchFor, string[] sReplaceWith)
		{
			InstanceRef.sSearchFor = sSearchFor;
			InstanceRef.sReplaceWith = sReplaceWith;
			InstanceRef.bUpdateSearchForAndReplaceWith = true;
		}

		private void FormSearchAndReplace_Load(object sender, EventArgs e)
		{
			string[] sSearchFor = GetSearchFor();
			string[] sReplaceWith = GetReplaceWith();
			// Rows follow the search array, so the replace array must be at least as long; extra
			// replace entries are dropped on the next save.
			for (int i = 0; i < sSearchFor.Length; i++)
			{
				dataGridViewKeys.Rows.Add(sSearchFor[i], sReplaceWith[i]);
			}
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// Commits a cell still being edited so its text is in the values read below.
			dataGridViewKeys.EndEdit();
			List<string> lSearchFor = new List<string>();
			List<string> lReplaceWith = new List<string>();
			foreach (DataGridViewRow row in dataGridViewKeys.Rows)
			{
				// Convert.ToString turns an empty cell's null into "". A row with only a
				// replacement is dropped, a row with only a search keeps an empty replacement, and
				// the grid's new-row placeholder is skipped.
				string sSearch = Convert.ToString(row.Cells[0].Value);
				if (!row.IsNewRow && sSearch != "")
				{
					lSearchFor.Add(sSearch);
					lReplaceWith.Add(Convert.ToString(row.Cells[1].Value));
				}
			}
			SaveLists(lSearchFor.ToArray(), lReplaceWith.ToArray());
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormSearchAndReplace_FormClosed(object sender, FormClosedEventArgs e)
		{
			InstanceRef.Show();
		}

		private void InitializeComponent()
		{
			this.dataGridViewKeys = new System.Windows.Forms.DataGridView();
			this.columnSearchFor = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnReplaceWith = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeys)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewKeys
			// 
			this.dataGridViewKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewKeys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnSearchFor,
            this.columnReplaceWith});
			this.dataGridViewKeys.Location = new System.Drawing.Point(12, 12);
			this.dataGridViewKeys.Name = "dataGridViewKeys";
			this.dataGridViewKeys.Size = new System.Drawing.Size(568, 380);
			this.dataGridViewKeys.TabIndex = 0;
			// 
			// columnSearchFor
			// 
			this.columnSearchFor.HeaderText = "Suchen nach";
			this.columnSearchFor.Name = "columnSearchFor";
			this.columnSearchFor.Width = 250;
			// 
			// columnReplaceWith
			// 
			this.columnReplaceWith.HeaderText = "Ersetzen durch";
			this.columnReplaceWith.Name = "columnReplaceWith";
			this.columnReplaceWith.Width = 250;
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(424, 402);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Speichern";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(505, 402);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Abbrechen";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormSearchAndReplace
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(592, 437);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.dataGridViewKeys);
			this.Name = "FormSearchAndReplace";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Such- und Ersetztliste bearbeiten";
			this.Load += new System.EventHandler(this.FormSearchAndReplace_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSearchAndReplace_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeys)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
