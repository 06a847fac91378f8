/*
 * Date picker dialog whose OK and Cancel buttons close it through their DialogResult values, also
 * reached by Enter and Escape.
 */
using System;
using System.Windows.Forms;

namespace SeriesEpisodeAutoRename
{
	/// <summary>
	/// Modaler Dialog zur Auswahl eines Datums; dDate liefert bzw. setzt das gewählte Datum.
	/// </summary>
	public class FormDialogInput : System.Windows.Forms.Form
	{
		private Label labelDate;
		private DateTimePicker dateTimePickerDate;
		private Button buttonOK;
		private Button buttonCancel;

		public DateTime dDate
		{
			get
			{
				// Date drops the time, e.g. 14.12.2026 15:30 reads back as 14.12.2026 00:00.
				return dateTimePickerDate.Value.Date;
			}
			set
			{
				dateTimePickerDate.Value = value;
			}
		}

		public FormDialogInput()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelDate = new System.Windows.Forms.Label();
			this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDate
			// 
			this.labelDate.AutoSize = true;
			this.labelDate.Location = new System.Drawing.Point(12, 15);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(120, 13);
			this.labelDate.TabIndex = 0;
			this.labelDate.Text = "Datum der Wochencharts:";
			// 
			// dateTimePickerDate
			// 
			this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerDate.Location = new System.Drawing.Point(15, 35);
			this.dateTimePickerDate.Name = "dateTimePickerDate";
			this.dateTimePickerDate.Size = new System.Drawing.Size(200, 20);
			this.dateTimePickerDate.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(59, 70);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(140, 70);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Abbrechen";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormDialogInput
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(230, 105);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.dateTimePickerDate);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Datum auswählen";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
