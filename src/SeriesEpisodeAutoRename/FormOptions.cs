/*
 * Load copies three user settings into the controls, and OK writes them back, saves them and
 * applies the chosen level to myLog at once; Cancel leaves them as they were. Closing by either
 * button shows Form1 again. InstanceRef and myLog must be set before the form is shown, since
 * Load, the folder button and FormClosed use them.
 */
using System;
using System.Windows.Forms;

namespace SeriesEpisodeAutoRename
{
	/// <summary>
	/// Optionen: Protokollstufe, Verzeichnis und URL-Vorlage ($DD, $MM, $YYYY) der CannaPower
	/// Wochencharts. OK speichert die Einstellungen und setzt die Protokollstufe sofort.
	/// </summary>
	public class FormOptions : System.Windows.Forms.Form
	{
		private Form1 m_InstanceRef;
		private MyLogging m_myLog;
		private Properties.Settings m_Settings = Properties.Settings.Default;

		private Label labelLogLevel;
		private ComboBox comboBoxLogLevel;
		private Label labelCannaPowerDir;
		private TextBox textBoxCannaPowerDir;
		private Button buttonSelectDir;
		private Label labelCannaPowerURL;
		private TextBox textBoxCannaPowerURL;
		private Button buttonOK;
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

		public MyLogging myLog
		{
			get
			{
				return m_myLog;
			}
			set
			{
				m_myLog = value;
			}
		}

		public FormOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The list entries are in the order of the levels, from the fewest to the most messages.
		/// </summary>
		private int[] GetLogLevels()
		{
			return new int[] { myLog.LogLevelLittle, myLog.LogLevelMore, myLog.LogLevelAll, myLog.LogLevelDebug };
		}

		private void FormOptions_Load(object sender, EventArgs e)
		{
			// A stored level not in the list gives IndexOf -1, which Math.Max turns into the first
			// entry; e.g. a stored 2 selects "Alles", a stored 7 selects "Wenig".
			comboBoxLogLevel.SelectedIndex = Math.Max(0, Array.IndexOf(GetLogLevels(), m_Settings.LogLevel));
			textBoxCannaPowerDir.Text = m_Settings.CannaPowerDir;
			textBoxCannaPowerURL.Text = m_Settings.CannaPowerURLWeeklyCharts;
		}

		private void buttonSelectDir_Click(object sender, EventArgs e)
		{
			MyDir myDir = new MyDir();
			myDir.InstanceRef = InstanceRef;
			myDir.myLog = myLog;
			string sDir = myDir.SelectDir(textBoxCannaPowerDir.Text);
			// A cancelled or empty choice keeps the folder already in the box.
			if (!string.IsNullOrEmpty(sDir))
			{
				textBoxCannaPowerDir.Text = sDir;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The selected index maps back through GetLogLevels, so the combo box entries must
			// match that array position for position.
			m_Settings.LogLevel = GetLogLevels()[comboBoxLogLevel.SelectedIndex];
			m_Settings.CannaPowerDir = textBoxCannaPowerDir.Text;
			m_Settings.CannaPowerURLWeeklyCharts = textBoxCannaPowerURL.Text;
			m_Settings.Save();
			myLog.CurrentLogLevel = m_Settings.LogLevel;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormOptions_FormClosed(object sender, FormClosedEventArgs e)
		{
			InstanceRef.Show();
		}

		private void InitializeComponent()
		{
			this.labelLogLevel = new System.Windows.Forms.Label();
			this.comboBoxLogLevel = new System.Windows.Forms.ComboBox();
			this.labelCannaPowerDir = new System.Windows.Forms.Label();
			this.textBoxCannaPowerDir = new System.Windows.Forms.TextBox();
			this.buttonSelectDir = new System.Windows.Forms.Button();
			this.labelCannaPowerURL = new System.Windows.Forms.Label();
			this.textBoxCannaPowerURL = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLogLevel
			// 
			this.labelLogLevel.AutoSize = true;
			this.labelLogLevel.Location = new System.Drawing.Point(12, 15);
			this.labelLogLevel.Name = "labelLogLevel";
			this.labelLogLevel.Size = new System.Drawing.Size(84, 13);
			this.labelLogLevel.TabIndex = 0;
			this.labelLogLevel.Text = "Protokollstufe:";
			// 
			// comboBoxLogLevel
			// 
			this.comboBoxLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLogLevel.Items.AddRange(new object[] {
            "Wenig",
            "Mehr",
            "Alles",
            "Debug"});
			this.comboBoxLogLevel.Location = new System.Drawing.Point(160, 12);
			this.comboBoxLogLevel.Name = "comboBoxLogLevel";
			this.comboBoxLogLevel.Size = new System.Drawing.Size(150, 21);
			this.comboBoxLogLevel.TabIndex = 1;
			// 
			// labelCannaPowerDir
			// 
			this.labelCannaPowerDir.AutoSize = true;
			this.labelCannaPowerDir.Location = new System.Drawing.Point(12, 45);
			this.labelCannaPowerDir.Name = "labelCannaPowerDir";
			this.labelCannaPowerDir.Size = new System.Drawing.Size(140, 13);
			this.labelCannaPowerDir.TabIndex = 2;
			this.labelCannaPowerDir.Text = "CannaPower Verzeichnis:";
			// 
			// textBoxCannaPowerDir
			// 
			this.textBoxCannaPowerDir.Location = new System.Drawing.Point(160, 42);
			this.textBoxCannaPowerDir.Name = "textBoxCannaPowerDir";
			this.textBoxCannaPowerDir.Size = new System.Drawing.Size(380, 20);
			this.textBoxCannaPowerDir.TabIndex = 3;
			// 
			// buttonSelectDir
			// 
			this.buttonSelectDir.Location = new System.Drawing.Point(546, 40);
			this.buttonSelectDir.Name = "buttonSelectDir";
			this.buttonSelectDir.Size = new System.Drawing.Size(30, 23);
			this.buttonSelectDir.TabIndex = 4;
			this.buttonSelectDir.Text = "...";
			this.buttonSelectDir.UseVisualStyleBackColor = true;
			this.buttonSelectDir.Click += new System.EventHandler(this.buttonSelectDir_Click);
			// 
			// labelCannaPowerURL
			// 
			this.labelCannaPowerURL.AutoSize = true;
			this.labelCannaPowerURL.Location = new System.Drawing.Point(12, 75);
			this.labelCannaPowerURL.Name = "labelCannaPowerURL";
			this.labelCannaPowerURL.Size = new System.Drawing.Size(140, 13);
			this.labelCannaPowerURL.TabIndex = 5;
			this.labelCannaPowerURL.Text = "URL Wochencharts ($DD, $MM, $YYYY):";
			// 
			// textBoxCannaPowerURL
			// 
			this.textBoxCannaPowerURL.Location = new System.Drawing.Point(15, 95);
			this.textBoxCannaPowerURL.Name = "textBoxCannaPowerURL";
			this.textBoxCannaPowerURL.Size = new System.Drawing.Size(561, 20);
			this.textBoxCannaPowerURL.TabIndex = 6;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(420, 130);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(501, 130);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Abbrechen";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(588, 165);
			this.Controls.Add(this.labelLogLevel);
			this.Controls.Add(this.comboBoxLogLevel);
			this.Controls.Add(this.labelCannaPowerDir);
			this.Controls.Add(this.textBoxCannaPowerDir);
			this.Controls.Add(this.buttonSelectDir);
			this.Controls.Add(this.labelCannaPowerURL);
			this.Controls.Add(this.textBoxCannaPowerURL);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Optionen";
			this.Load += new System.EventHandler(this.FormOptions_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOptions_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
