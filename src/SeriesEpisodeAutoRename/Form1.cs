/*
 * Renames media files taken from a drop, the command line or a file dialog, and also drives the
 * CannaPower chart actions. Folders are expanded to their files, and each base name goes through
 * the general search-and-replace list, then SeasonAndEpisode, then dot and space cleanup; the file
 * is then moved to the new name in the same folder, with old and new paths kept for a one-step
 * undo. Three pairs of search/replace arrays are loaded from CSV files beside the executable, and
 * they are saved and reloaded whenever an update flag property is set. Rename and download runs
 * can happen on worker threads, so their UI access goes through helpers that re-enter via Invoke,
 * and m_bStopAction is polled between steps.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Threading;
using Microsoft.Win32;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Linq;
using SeriesEpisodeAutoRename.Properties;

namespace SeriesEpisodeAutoRename
{
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Bare file names of the three key lists. Each is joined to the executable's folder from
		/// getAppExePath. Each line of the file holds one "search;replace" pair.
		/// </summary>
		const string sSearchKeysFileName = "SearchKeys.csv";
		const string sSearchKeysWebFileName = "SearchKeysWeb.csv";
		const string sSearchKeysSeriesNameFileName = "SearchKeysSeriesName.csv";

		/// <summary>
		/// Worker thread that runs AutoRenameFiles for drops and command-line arguments. DragDrop
		/// refuses a new drop while it is alive, and FormClosing offers to abort it.
		/// </summary>
		private Thread threadAutoRenameFiles;
		/// <summary>
		/// Worker thread that runs CannapowerDownload. FormClosing asks the user before aborting
		/// it.
		/// </summary>
		private Thread threadCannapowerDownload;

        /// <summary>
        /// Backing field for FormTaskbarManager. It stays null until that getter first runs.
        /// </summary>
        private TaskbarManager tbManager;

		/// <summary>
		/// Stop flag polled by AutoRenameFiles, buttonUndo_Click and CannapowerDownload between
		/// steps. FormClosing sets it to true before it aborts a running thread, so the loops
		/// return instead of starting the next file.
		/// </summary>
		private bool m_bStopAction = false;

		/// <summary>
		/// These three flags are set through their properties. Each property setter writes the
		/// matching arrays to disk and then reads them back.
		/// </summary>
		private bool m_bUpdateSearchForAndReplaceWith = false;
		private bool m_bUpdateWebSearchForAndReplaceWith = false;
		private bool m_bUpdateSeriesNameSearchForAndReplaceWith = false;

		private TextBox m_ctrlOutput = null;
		/// <summary>
		/// Parallel lists: entry i holds the source path and entry i of alFileNamesNew holds the
		/// target path of a successful move. They are reset at the start of each rename run and
		/// after an undo, so an undo only covers the most recent run.
		/// </summary>
		private ArrayList alFileNamesOld = new ArrayList();
		private ArrayList alFileNamesNew = new ArrayList();

		/// <summary>
		/// Folder last used for CannaPower files. It is handed to Cannapower and read back after
		/// the call. While it is empty, the CannaPowerDir setting is used as the dialog's start
		/// folder.
		/// </summary>
		string sLastCannaPowerDir = "";

		/// <summary>
		/// Shared logger. The constructors point its InstanceRef at this form, and every helper
		/// object created here receives this same instance.
		/// </summary>
		private MyLogging m_myLog = new MyLogging();

		/// <summary>
		/// Adds or removes the Explorer context-menu entry through the two Extras menu handlers.
		/// </summary>
		MyShellContextMenu m_scm = new MyShellContextMenu("Autorename for TV Series");

		private string m_OutputToTextBoxReplaceCurrentLine = "";

		/// <summary>
		/// Default settings instance. It is handed to the Cannapower and CannapowerDownload objects
		/// and supplies the chart URL template.
		/// </summary>
		private SeriesEpisodeAutoRename.Properties.Settings m_Settings = SeriesEpisodeAutoRename.Properties.Settings.Default;

		/// <summary>
		/// Three pairs of arrays, where index i of a search array pairs with index i of the
		/// matching replace array. They start empty and are filled by the Init methods. The Save
		/// methods walk the search array and index the replace array with the same i, so a replace
		/// array must be at least as long as its search array.
		/// </summary>
		private string[] m_sSearchFor = new string[0];
		private string[] m_sReplaceWith = new string[0];
		private string[] m_sWebSearchFor = new string[0];
		private string[] m_sWebReplaceWith = new string[0];
		private string[] m_sSeriesNameSearchFor = new string[0];
		private string[] m_sSeriesNameReplaceWith = new string[0];

		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private MenuStrip menuStrip1;
		private ToolStripMenuItem dateiToolStripMenuItem;
		private ToolStripMenuItem beendenToolStripMenuItem;
		private ToolStripMenuItem extrasToolStripMenuItem;
		private ToolStripMenuItem suchUndErsetztlisteBearbeitenToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem infoToolStripMenuItem;
		private ToolStripMenuItem optionenToolStripMenuItem;
		private ToolStripMenuItem websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem;
		private ToolStripMenuItem websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private Button button3;
		private TextBox textBoxOutput;
		private TextBox textBox1;
		private Button button2;
		private Button button1;
		private TabPage tabPage2;
		private TabControl tabControl2;
		private TabPage tabPage3;
		private TabPage tabPage4;
		private TabPage tabPage5;
		private ListView listViewVideoProp;
		private ListView listViewAudioProp;
		private ListView listViewSourceProp;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem inExplorerKontextMenüIntegrierenToolStripMenuItem;
		private ToolStripMenuItem ausExplorerKontextMenüEntfernenToolStripMenuItem;
		private Button button4;
		private Button buttonUndo;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem cannaPowerNeueinsteigerRenameToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem toolStripMenuItemcannaPowerGetCurrentCharts;
		private ProgressBar progressBar1;
		private Label lbl_ProgressCount;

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

		/// <summary>
		/// Lazily takes TaskbarManager.Instance on the first read. A value assigned through the
		/// setter replaces it.
		/// </summary>
		public TaskbarManager FormTaskbarManager
		{
			get
			{
				if (tbManager == null)
				{
					tbManager = TaskbarManager.Instance;
				}
				return tbManager;
			}
			set
			{
				tbManager = value;
			}
		}

		/// <summary>
		/// Called from any thread. Off the UI thread, it wraps itself in a delegate and calls
		/// Invoke, which blocks until the same method runs again on the UI thread, where
		/// InvokeRequired is false and the direct branch applies. The other get/set helpers below
		/// follow the same pattern. Exceptions are shown in a message box and not rethrown.
		/// </summary>
		public void setTBProgressBarValue(TaskbarManager tm, int iValue)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetTBProgressBarValueCallback d = new SetTBProgressBarValueCallback(setTBProgressBarValue);
					this.Invoke(d, new object[] { tm, iValue });
				}
				else
				{
					// The maximum is fixed at 100, so iValue is a percentage; for example, 25
					// fills a quarter of the taskbar button.
					tm.SetProgressValue(iValue, 100);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private delegate void SetTBProgressBarValueCallback(TaskbarManager tm, int iValue);

		/// <summary>
		/// Marshals the taskbar progress state to the UI thread in the same way as
		/// setTBProgressBarValue.
		/// </summary>
		public void setTBProgressState(TaskbarManager tm, TaskbarProgressBarState tbProgressBarState)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetTBProgressStateCallback d = new SetTBProgressStateCallback(setTBProgressState);
					this.Invoke(d, new object[] { tm, tbProgressBarState });
				}
				else
				{
					tm.SetProgressState(tbProgressBarState);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private delegate void SetTBProgressStateCallback(TaskbarManager tm, TaskbarProgressBarState tbProgressBarState);

		/// <summary>
		/// Invoke returns object, so the result is cast back to string. Callers get the text of any
		/// control, read on the UI thread.
		/// </summary>
		public string getControlText(Control ctrl)
		{
			try
			{
				if (this.InvokeRequired)
				{
					GetControlTextCallback d = new GetControlTextCallback(getControlText);
					return (string)this.Invoke(d, new object[] { ctrl });
				}
				else
				{
					return ctrl.Text;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			// Reached only after an exception, so a failed read looks the same as empty text.
			return "";
		}

		private delegate string GetControlTextCallback(Control ctrl);

		/// <summary>
		/// Writes Text on the UI thread, so a worker thread can clear textBox1 or update the
		/// progress label.
		/// </summary>
		public void setControlText(Control ctrl, string sText)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetControlTextCallback d = new SetControlTextCallback(setControlText);
					this.Invoke(d, new object[] { ctrl, sText });
				}
				else
				{
					ctrl.Text = sText;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		public delegate void SetControlTextCallback(Control ctrl, string sText);

		/// <summary>
		/// Returns false when the read throws, so a failure reads as hidden.
		/// </summary>
		public bool getControlVisibleState(Control ctrl)
		{
			try
			{
				if (this.InvokeRequired)
				{
					GetControlVisibleStateCallback d = new GetControlVisibleStateCallback(getControlVisibleState);
					return (bool)this.Invoke(d, new object[] { ctrl });
				}
				else
				{
					return ctrl.Visible;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			return false;
		}

		public delegate bool GetControlVisibleStateCallback(Control ctrl);

		/// <summary>
		/// Marshalled setter for Visible, used by Form1ProgressBarVisibleState.
		/// </summary>
		public void setControlVisibleState(Control ctrl, bool bState)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetControlVisibleStateCallback d = new SetControlVisibleStateCallback(setControlVisibleState);
					this.Invoke(d, new object[] { ctrl, bState });
				}
				else
				{
					ctrl.Visible = bState;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private delegate void SetControlVisibleStateCallback(Control ctrl, bool bState);

		/// <summary>
		/// Returns false when the read throws, so a failure reads as disabled.
		/// </summary>
		public bool getControlEnabledState(Control ctrl)
		{
			try
			{
				if (this.InvokeRequired)
				{
					GetControlEnabledStateCallback d = new GetControlEnabledStateCallback(getControlEnabledState);
					return (bool)this.Invoke(d, new object[] { ctrl });
				}
				else
				{
					return ctrl.Enabled;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			return false;
		}

		public delegate bool GetControlEnabledStateCallback(Control ctrl);

		/// <summary>
		/// Marshalled setter for Enabled. AutoRenameFiles uses it to switch buttonUndo from
		/// whichever thread it runs on.
		/// </summary>
		public void setControlEnabledState(Control ctrl, bool bState)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetControlEnabledStateCallback d = new SetControlEnabledStateCallback(setControlEnabledState);
					this.Invoke(d, new object[] { ctrl, bState });
				}
				else
				{
					ctrl.Enabled = bState;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		public delegate void SetControlEnabledStateCallback(Control ctrl, bool bState);

		/// <summary>
		/// Marshalled Refresh, which forces an immediate repaint of the control.
		/// </summary>
		public void refreshControl(Control ctrl)
		{
			try
			{
				if (this.InvokeRequired)
				{
					RefreshControlCallback d = new RefreshControlCallback(refreshControl);
					this.Invoke(d, new object[] { ctrl });
				}
				else
				{
					ctrl.Refresh();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		public delegate void RefreshControlCallback(Control ctrl);

		/// <summary>
		/// Returns 0 when the read throws.
		/// </summary>
		public int getProgressBarValue(ProgressBar pb)
		{
			try
			{
				if (this.InvokeRequired)
				{
					GetProgressBarValueCallback d = new GetProgressBarValueCallback(getProgressBarValue);
					return (int)this.Invoke(d, new object[] { pb });
				}
				else
				{
					return pb.Value;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			return 0;
		}

		public delegate int GetProgressBarValueCallback(ProgressBar pb);

		/// <summary>
		/// Marshalled setter for the progress bar value.
		/// </summary>
		public void setProgressBarValue(ProgressBar pb, int iValue)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetProgressBarValueCallback d = new SetProgressBarValueCallback(setProgressBarValue);
					this.Invoke(d, new object[] { pb, iValue });
				}
				else
				{
					// A value outside Minimum..Maximum makes ProgressBar throw
					// ArgumentOutOfRangeException, which the catch below shows in a message box.
					pb.Value = iValue;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private delegate void SetProgressBarValueCallback(ProgressBar pb, int iValue);

		/// <summary>
		/// Returns 0 when the read throws.
		/// </summary>
		public int getProgressBarMax(ProgressBar pb)
		{
			try
			{
				if (this.InvokeRequired)
				{
					GetProgressBarMaxCallback d = new GetProgressBarMaxCallback(getProgressBarMax);
					return (int)this.Invoke(d, new object[] { pb });
				}
				else
				{
					return pb.Maximum;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			return 0;
		}

		public delegate int GetProgressBarMaxCallback(ProgressBar pb);

		/// <summary>
		/// Marshalled setter for the progress bar maximum.
		/// </summary>
		public void setProgressBarMax(ProgressBar pb, int iValue)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetProgressBarMaxCallback d = new SetProgressBarMaxCallback(setProgressBarMax);
					this.Invoke(d, new object[] { pb, iValue });
				}
				else
				{
					pb.Maximum = iValue;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		public delegate void SetProgressBarMaxCallback(ProgressBar pb, int iValue);

		/// <summary>
		/// Marshalled relative step of the progress bar.
		/// </summary>
		public void setProgressBarIncrement(ProgressBar pb, int iValue)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetProgressBarIncrementCallback d = new SetProgressBarIncrementCallback(setProgressBarIncrement);
					this.Invoke(d, new object[] { pb, iValue });
				}
				else
				{
					// Increment clamps the result to Minimum..Maximum. For example, with Maximum
					// 10 and Value 9, Increment(5) gives 10 and does not throw.
					pb.Increment(iValue);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		public delegate void SetProgressBarIncrementCallback(ProgressBar pb, int iValue);

		/// <summary>
		/// Direct access to the bar with no marshalling. Only the UI thread should touch the
		/// returned control.
		/// </summary>
		public ProgressBar Form1ProgressBar
		{
			get
			{
				return progressBar1;
			}
			set
			{
				progressBar1 = value;
			}
		}

		/// <summary>
		/// Both branches give the same field. In the Invoke branch the delegate's result is
		/// discarded and execution falls through to the final return.
		/// </summary>
		public Label getProgressLabel()
		{
			try
			{
				if (this.InvokeRequired)
				{
					GetProgressLabelCallback d = new GetProgressLabelCallback(getProgressLabel);
					this.Invoke(d, new object[] { });
				}
				else
				{
					return lbl_ProgressCount;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			return lbl_ProgressCount;
		}

		private delegate Label GetProgressLabelCallback();

		/// <summary>
		/// Effectively write-only: reading always gives 0, and assigning n moves the bar by n
		/// through setProgressBarIncrement.
		/// </summary>
		public int Form1ProgressBarIncrement
		{
			get
			{
				return 0;
			}
			set
			{
				try
				{
					setProgressBarIncrement(progressBar1, value);
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// This property and the three after it wrap the marshalled helpers around
		/// lbl_ProgressCount and progressBar1, so code on a worker thread can read and write them
		/// as plain properties.
		/// </summary>
		public string Form1ProgressBarLabelCount
		{
			get
			{
				return getControlText(lbl_ProgressCount);
			}
			set
			{
				setControlText(lbl_ProgressCount, value);
			}
		}

		public int Form1ProgressBarMaxValue
		{
			get
			{
				return getProgressBarMax(progressBar1);
			}
			set
			{
				setProgressBarMax(progressBar1, value);
			}
		}

		public int Form1ProgressBarValue
		{
			get
			{
				return getProgressBarValue(progressBar1);
			}
			set
			{
				setProgressBarValue(progressBar1, value);
			}
		}

		public bool Form1ProgressBarVisibleState
		{
			get
			{
				return getControlVisibleState(progressBar1);
			}
			set
			{
				setControlVisibleState(progressBar1, value);
			}
		}

		/// <summary>
		/// The setter does not marshal, so it must run on the UI thread.
		/// </summary>
		public string OutputToTextBoxReplaceCurrentLine
		{
			get
			{
				return m_OutputToTextBoxReplaceCurrentLine;
			}
			set
			{
				// In dem Textfeld die letzte Zeile löschen
				string[] lines = textBoxOutput.Lines;
				// Anzahl der „Zeilen“ um eine Zeile verkleinern
				Array.Resize(ref lines, lines.Length - 1);
				// Der letzten Zeile einen leeren String zuweisen
				lines[lines.Length - 1] = "";
				// Zeilen komplett an das Textfeld übergeben
				textBoxOutput.Lines = lines;
				// Worked example: Lines {"a","b","c"} is cut to {"a","b"}, and the last entry is
				// blanked to {"a",""}, which becomes the text "a" plus a line break. Appending
				// then gives "a", a line break and the value.
				textBoxOutput.AppendText(value);
			}
		}

		/// <summary>
		/// Public access to m_bStopAction for code outside this form.
		/// </summary>
		public bool StopAction
		{
			get
			{
				return m_bStopAction;
			}
			set
			{
				m_bStopAction = value;
			}
		}

		public string[] sSearchFor
		{
			get
			{
				return m_sSearchFor;
			}
			set
			{
				m_sSearchFor = value;
			}
		}

		public string[] sReplaceWith
		{
			get
			{
				return m_sReplaceWith;
			}
			set
			{
				m_sReplaceWith = value;
			}
		}

		/// <summary>
		/// The value assigned only updates the flag. The real effect is to write
		/// sSearchFor/sReplaceWith to SearchKeys.csv and reload them, so a caller must replace both
		/// arrays before setting this property.
		/// </summary>
		public bool bUpdateSearchForAndReplaceWith
		{
			get
			{
				return m_bUpdateSearchForAndReplaceWith;
			}
			set
			{
				m_bUpdateSearchForAndReplaceWith = value;
				// The save must come before the load. Otherwise InitSearchKeys would reread the
				// old file and overwrite the new arrays.
				SaveSearchKeys();
				// Reloading also normalises the arrays: double quotes are stripped and lines
				// without ';' are dropped.
				InitSearchKeys();
			}
		}

		public string[] sWebSearchFor
		{
			get
			{
				return m_sWebSearchFor;
			}
			set
			{
				m_sWebSearchFor = value;
			}
		}

		public string[] sWebReplaceWith
		{
			get
			{
				return m_sWebReplaceWith;
			}
			set
			{
				m_sWebReplaceWith = value;
			}
		}

		/// <summary>
		/// Same save-then-reload step for the web list and SearchKeysWeb.csv.
		/// </summary>
		public bool bUpdateWebSearchForAndReplaceWith
		{
			get
			{
				return m_bUpdateWebSearchForAndReplaceWith;
			}
			set
			{
				m_bUpdateWebSearchForAndReplaceWith = value;
				SaveSearchKeysWeb();
				InitSearchKeysWeb();
			}
		}

		public string[] sSeriesNameSearchFor
		{
			get
			{
				return m_sSeriesNameSearchFor;
			}
			set
			{
				m_sSeriesNameSearchFor = value;
			}
		}

		public string[] sSeriesNameReplaceWith
		{
			get
			{
				return m_sSeriesNameReplaceWith;
			}
			set
			{
				m_sSeriesNameReplaceWith = value;
			}
		}

		/// <summary>
		/// Same save-then-reload step for the series-name list and SearchKeysSeriesName.csv.
		/// </summary>
		public bool bUpdateSeriesNameSearchForAndReplaceWith
		{
			get
			{
				return m_bUpdateSeriesNameSearchForAndReplaceWith;
			}
			set
			{
				m_bUpdateSeriesNameSearchForAndReplaceWith = value;
				SaveSearchKeysSeriesName();
				InitSearchKeysSeriesName();
			}
		}

		/// <summary>
		/// Gives the audio, video and source list views the same single-column layout.
		/// </summary>
		private void initListViews()
		{
			// Init ListView Eigenschaften
			createPropertyViewList(listViewAudioProp);
			createPropertyViewList(listViewVideoProp);
			createPropertyViewList(listViewSourceProp);
		}

		/// <summary>
		/// Replaces any existing columns with one editable "Eigenschaft" column, 400 wide. One item
		/// with a blank label is added so the list has a row.
		/// </summary>
		private void createPropertyViewList(ListView listView)
		{
			listView.Columns.Clear();
			ColumnHeader ch = new ColumnHeader();
			ch.Text = "Eigenschaft";
			ch.Name = "PROPERTY";
			ch.Width = 400;
			listView.Columns.Add(ch);
			listView.LabelEdit = true;
			ListViewItem lvi = new ListViewItem();
			lvi.Text = " ";
			listView.Items.Add(lvi);
			listView.View = View.Details;
			listView.GridLines = true;
		}

		/// <summary>
		/// Order matters here: InitializeComponent creates the controls before the logger gets this
		/// form and before initListViews touches the list views. Each Init call writes its CSV with
		/// built-in defaults if the file does not exist yet. Any exception is shown in a message
		/// box, so the form may open half-initialised.
		/// </summary>
		public Form1()
		{
			try
			{
				SeriesEpisodeAutoRename.Properties.Settings Settings = SeriesEpisodeAutoRename.Properties.Settings.Default;

				InitializeComponent();

				myLog.InstanceRef = this;

				myLog.CurrentLogLevel = Settings.LogLevel;

				InitSearchKeys();
				InitSearchKeysWeb();
				InitSearchKeysSeriesName();
				initListViews();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one loads the key lists before the controls
		/// exist, and it does not call initListViews.
		/// </summary>
		public Form1(string[] args)
		{
			try
			{
				SeriesEpisodeAutoRename.Properties.Settings Settings = SeriesEpisodeAutoRename.Properties.Settings.Default;

				myLog.InstanceRef = this;

				myLog.CurrentLogLevel = Settings.LogLevel;

				InitSearchKeys();
				InitSearchKeysWeb();
				InitSearchKeysSeriesName();

				// An empty first argument means nothing to process, so only the window is built.
				if (args[0] == "")
				{
					InitializeComponent();
				}
				else
				{
					// Start Form1 as Application not minimized
					InitializeComponent();
					// The form is shown before the worker starts, so its log output is visible
					// while the files are renamed. The worker receives the whole args array; every
					// entry is treated as a path.
					base.Show();

					ParameterizedThreadStart paraThreadStart = new ParameterizedThreadStart(AutoRenameFiles);
					threadAutoRenameFiles = new Thread(paraThreadStart);

					//Starting our second thread
					threadAutoRenameFiles.Start(args);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Public access to the m_ctrlOutput field.
		/// </summary>
		public TextBox ctrlOutput
		{
			get
			{
				return m_ctrlOutput;
			}
			set
			{
				m_ctrlOutput = value;
			}
		}

		private string m_OutputToTextBox = "";

		/// <summary>
		/// The setter appends the value followed by " (current time) " to textBoxOutput, with no
		/// line break and no marshalling. The getter returns the field.
		/// </summary>
		public string OutputToTextBox
		{
			get
			{
				return m_OutputToTextBox;
			}
			set
			{
				textBoxOutput.AppendText(value + " (" + DateTime.Now + ") ");
			}
		}

		/// <summary>
		/// WParam carries the virtual-key code of the message, so pressing Escape closes the
		/// window. That still goes through Form1_FormClosing, which can cancel the close while a
		/// worker runs.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			try
			{
				if (msg.WParam.ToInt32() == (int)Keys.Escape)
				{
					this.Close();
				}
				else
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Key Overrided Events Error:" + ex.Message);
			}
			// Reached after Escape or after an exception, so base handling still sees the key.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected delegate void MethodOutputFileNames(string[] sFiles);

		/// <summary>
		/// Lists one path per line in textBox1, marshalled to the UI thread. Each call replaces the
		/// earlier content.
		/// </summary>
		public void OutputFileNames(string[] sFiles)
		{
			try
			{
				if (this.InvokeRequired)
				{
					MethodOutputFileNames d = new MethodOutputFileNames(OutputFileNames);
					this.Invoke(d, new object[] { sFiles });
				}
				else
				{
					textBox1.Clear();
					foreach (string file in sFiles)
					{
						textBox1.AppendText(file + "\r\n");
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Main rename pipeline. It runs on threadAutoRenameFiles for drops and arguments, and on
		/// the UI thread from button2. For each path it applies the general key list in order, then
		/// SeasonAndEpisode, removes ")." before "[", turns dots before the first "[" into spaces,
		/// trims the name, re-attaches the original extension and moves the file within its folder.
		/// Files whose base name starts with "single-charts neueinsteiger vom" and that end in
		/// ".mht" go to Cannapower instead. Each m_bStopAction check returns at once, which skips
		/// the final "Fertig!" log and the undo button update.
		/// </summary>
		public void AutoRenameFiles(Object TheArgs)
		{
			try
			{
				// TheArgs must be a string array. Any other type throws here, and the outer catch
				// shows it in a message box.
				string[] args = (string[])TheArgs;

				string[] sFileNames = new string[0];

				string sSearchKey = "";
				bool bAtLeastRenamedOne = false;

				// Folders are replaced by the file list from MyDir.GetFilesToScan, and all other
				// entries pass through unchanged.
				sFileNames = GetFileNamesFromArgs(args);

				if (m_bStopAction)
				{
					return;
				}

				// New lists for every run, so the undo button only reverts this run.
				alFileNamesOld = new ArrayList();
				alFileNamesNew = new ArrayList();

				OutputFileNames(sFileNames);

				if (sFileNames.Length > 0)
				{
					int iCount = 0;
					foreach (string sFileName in sFileNames)
					{
						myLog.Log(myLog.LogLevelLittle, "Verarbeite Datei " + (iCount + 1) + ": <" + sFileName + ">..." + Environment.NewLine);

						string sFileNameWithoutExtNew = Path.GetFileNameWithoutExtension(sFileName);

						// An empty base name skips all processing for that path, but the path is
						// still counted.
						if (sFileNameWithoutExtNew != "")
						{
							//Check if contains CannaPower Charts
							if (sFileNameWithoutExtNew.ToLower().ToString().StartsWith("single-charts neueinsteiger vom") && sFileName.ToLower().ToString().EndsWith(".mht"))
							{
								// The comparison uses lower case, so the prefix and the ".mht"
								// test ignore case. These files are not renamed here.
								SeriesEpisodeAutoRename.Cannapower cannaPower = new SeriesEpisodeAutoRename.Cannapower();
								cannaPower.InstanceRef = this;
								cannaPower.myLog = myLog;
								cannaPower.doCannaPowerMHTFile(sFileName);
							}
							else
							{
								// i walks sReplaceWith in step with sSearchFor. Keys apply in list
								// order, so each key sees the result of the ones before it.
								int i = 0;
								foreach (string sOldKey in sSearchFor)
								{
									myLog.Log(myLog.LogLevelMore, "Suche zu ersetzende Zeichenfolge <" + sOldKey + ">...");

									int index = -1;

									myLog.Log(myLog.LogLevelAll, "sFileNameWithoutExtNew.ToLower() <" + sFileNameWithoutExtNew.ToLower() + ">");

									// A key starting with "*" only matches at the end of the name.
									// All "*" characters are removed to get the text to compare,
									// and the comparison ignores case.
									if (sOldKey.StartsWith("*"))
									{
										sSearchKey = sOldKey.Replace("*", "");
										if (sFileNameWithoutExtNew.ToLower().EndsWith(sSearchKey.ToLower()))
										{
											// index only serves as a found marker for the "not
											// found" log below; its value is never used as a
											// position.
											index = sOldKey.Length - sSearchKey.Length + 1;
											// Example: for "Show.S01E02.ENG", key "*.eng" and
											// replacement "", the last 4 characters are cut off,
											// leaving "Show.S01E02".
											sFileNameWithoutExtNew = sFileNameWithoutExtNew.Substring(0, sFileNameWithoutExtNew.Length - sSearchKey.Length) + sReplaceWith[i];
											myLog.Log(myLog.LogLevelMore, "Zeichenfolge <" + sSearchKey + "> durch <" + sReplaceWith[i] + "> ersetzt.");
										}
									}
									else if (sOldKey.EndsWith("*"))
									{
										// A key ending in "*", and not starting with one, only
										// matches at the start of the name, again ignoring case.
										sSearchKey = sOldKey.Replace("*", "");
										if (sFileNameWithoutExtNew.ToLower().StartsWith(sSearchKey.ToLower()))
										{
											index = 1;
											// Example: for "the.show", key "the.*" and replacement
											// "The ", the first 4 characters are swapped, giving
											// "The show".
											sFileNameWithoutExtNew = sReplaceWith[i] + sFileNameWithoutExtNew.Substring(sSearchKey.Length, sFileNameWithoutExtNew.Length - sSearchKey.Length);
											myLog.Log(myLog.LogLevelMore, "Zeichenfolge <" + sSearchKey + "> durch <" + sReplaceWith[i] + "> ersetzt.");
										}
									}
									else
									{
										// Any other key matches anywhere. Stray "*" characters
										// inside it are removed first.
										sSearchKey = sOldKey;
										if (sSearchKey.Contains("*"))
										{
											sSearchKey = sOldKey.Replace("*", "");
										}
										// LastIndexOf on lowered copies finds the position
										// ignoring case.
										index = sFileNameWithoutExtNew.ToLower().LastIndexOf(sSearchKey.ToLower());
										if (index > -1)
										{
											// The original casing is copied from the name, so the
											// case-sensitive Replace below finds it. Replace then
											// changes every occurrence with that exact casing, not
											// only the last one.
											string sToReplace = sFileNameWithoutExtNew.Substring(index, sSearchKey.Length);
											// Example with the default list: "Show.[HDTV]" matches
											// "hdtv", and "HDTV" becomes "[HDTV]", giving
											// "Show.[[HDTV]]". The later "[[" and "]]" keys then
											// reduce it back to "Show.[HDTV]".
											sFileNameWithoutExtNew = sFileNameWithoutExtNew.Replace(sToReplace, sReplaceWith[i]);
											myLog.Log(myLog.LogLevelMore, "Zeichenfolge <" + sToReplace + "> durch <" + sReplaceWith[i] + "> ersetzt.");
										}
									}
									myLog.Log(myLog.LogLevelDebug, "sFileNameWithoutExtNew = <" + sFileNameWithoutExtNew + ">");

									if (m_bStopAction)
									{
										return;
									}

									// A missing key is not an error; it is only logged at the most
									// detailed level.
									if (index == -1)
									{
										myLog.Log(myLog.LogLevelAll, "Zeichenfolge <" + sSearchKey + "> nicht gefunden.");
									}

									i++;
								}

								if (m_bStopAction)
								{
									return;
								}

								myLog.Log(myLog.LogLevelDebug, "BEFORE SERIESHANDLING - sFileNameWithoutExtNew <" + sFileNameWithoutExtNew + ">");

								// The name after the key list is passed in and replaced by
								// whatever SeasonAndEpisodeHandling returns.
								SeriesEpisodeAutoRename.SeasonAndEpisode seriesHandling = new SeriesEpisodeAutoRename.SeasonAndEpisode();
								seriesHandling.InstanceRef = this;
								seriesHandling.myLog = myLog;
								sFileNameWithoutExtNew = seriesHandling.SeasonAndEpisodeHandling(sFileNameWithoutExtNew);

								myLog.Log(myLog.LogLevelDebug, "AFTER SERIESHANDLING - sFileNameWithoutExtNew <" + sFileNameWithoutExtNew + ">");

								if (m_bStopAction)
								{
									return;
								}

								//Remove the dot between a closing parenthesis and an opening bracket
								if (sFileNameWithoutExtNew.Contains(").["))
								{
									// Example: "Show (2009).[HDTV]" becomes "Show (2009)[HDTV]".
									// Dropping this dot here also keeps it out of the part before
									// the bracket for the next step.
									sFileNameWithoutExtNew = sFileNameWithoutExtNew.Replace(").[", ")[");
									myLog.Log(myLog.LogLevelAll, "Zeichenfolge <).[> ersetzt durch <)[>.");
								}

								//Replace dots before the first bracket with spaces
								if (sFileNameWithoutExtNew.Contains("."))
								{
									// Only the part before the first "[" is changed, so tags such
									// as ".[WS]." further on keep their dots. A name with no "["
									// (iPos -1), or one that starts with "[", keeps all its dots.
									int iPos = sFileNameWithoutExtNew.IndexOf('[');
									if (iPos > 0)
									{
										string s1 = sFileNameWithoutExtNew.Substring(0, iPos);
										// A dot only at position 0 does not trigger the
										// replacement. Example: "The.Show.S01E02[HDTV]" becomes
										// "The Show S01E02[HDTV]".
										if (s1.IndexOf('.') > 0)
										{
											string s2 = sFileNameWithoutExtNew.Substring(iPos, sFileNameWithoutExtNew.Length - iPos);
											sFileNameWithoutExtNew = s1.Replace(".", " ") + s2;
											myLog.Log(myLog.LogLevelAll, "Zeichenfolge <.> ersetzt durch < >.");
										}
									}
								}

								if (m_bStopAction)
								{
									return;
								}

								//Remove Spaces at the start and end of the filename
								if (sFileNameWithoutExtNew.StartsWith(" ") || sFileNameWithoutExtNew.EndsWith(" "))
								{
									// Trim runs only when the name starts or ends with a space.
									sFileNameWithoutExtNew = sFileNameWithoutExtNew.Trim();
									myLog.Log(myLog.LogLevelAll, "Leerzeichen am Anfang und/oder Ende entfernt.");
								}

								// The extension always comes from the original path, so the key
								// list never touches it. The target stays in the same folder as
								// the source.
								string sFileNameRename = sFileNameWithoutExtNew + Path.GetExtension(sFileName);
								string sFileMoveToName = Path.Combine(Directory.GetParent(sFileName).ToString(), sFileNameRename);

								myLog.Log(myLog.LogLevelDebug, "sFileNameCheck = <" + sFileName + ">");
								myLog.Log(myLog.LogLevelDebug, "sFileMoveToName = <" + sFileMoveToName + ">");

								// Equals is an ordinal, case-sensitive comparison, so a name that
								// only changed in case still counts as different and is moved.
								if (!sFileName.Equals(sFileMoveToName))
								{
									SeriesEpisodeAutoRename.MyFile myFile = new SeriesEpisodeAutoRename.MyFile();
									myFile.InstanceRef = this;
									myFile.myLog = myLog;
									// Only moves that MoveFile reports as successful are recorded
									// for undo. A failed move is logged and processing goes on
									// with the next file.
									bool bSuccess = myFile.MoveFile(sFileName, sFileMoveToName);
									if (bSuccess)
									{
										myLog.Log(myLog.LogLevelLittle, "Datei umbenannt von" + Environment.NewLine + "<" + Path.GetFileName(sFileName) + ">" + Environment.NewLine + " in " + Environment.NewLine + "<" + sFileNameRename + ">" + Environment.NewLine + Environment.NewLine + "============================================================" + Environment.NewLine);
										alFileNamesOld.Add(sFileName.ToString());
										alFileNamesNew.Add(sFileMoveToName.ToString());
										bAtLeastRenamedOne = true;
									}
									else
									{
										myLog.Log(myLog.LogLevelLittle, "FEHLER:" + Environment.NewLine + "Datei <" + Path.GetFileName(sFileName) + ">" + Environment.NewLine + "konnte nicht in" + Environment.NewLine + "<" + sFileNameRename + ">" + Environment.NewLine + "umbenannt werden!" + Environment.NewLine + Environment.NewLine + "============================================================" + Environment.NewLine);
									}
								}
								else
								{
									myLog.Log(myLog.LogLevelLittle, "HINWEIS: Dateiname ist bereits korrekt!" + Environment.NewLine + Environment.NewLine + "============================================================" + Environment.NewLine);
								}

								if (m_bStopAction)
								{
									return;
								}
							}
						}

						if (m_bStopAction)
						{
							return;
						}

						iCount++;
					}
				}

				myLog.Log(myLog.LogLevelLittle, "Fertig!" + Environment.NewLine);
				setControlText(textBox1, "");

				// Sets the current directory to the root of its own drive; for example,
				// "D:\Series" becomes "D:\".
				System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetPathRoot(System.IO.Directory.GetCurrentDirectory()));

				// This goes through the marshalled setter because the method may be running on the
				// worker thread.
				if (bAtLeastRenamedOne)
				{
					setControlEnabledState(buttonUndo, true);
				}
				else
				{
					setControlEnabledState(buttonUndo, false);
				}
			}
			catch (ThreadAbortException) { }
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Loads the general key list from SearchKeys.csv next to the executable. Each line with a
		/// ';' is "search;replace", and all double quotes are removed; other lines are skipped. Any
		/// text after a second ';' is ignored. If the file is missing, the built-in defaults are
		/// written out and used, so the file exists after the first run.
		/// </summary>
		public void InitSearchKeys()
		{
			try
			{
				// The path comes from getAppExePath and ends in a separator, so Path.Combine adds
				// no second one.
				string sCurrentDir = getAppExePath();

				string sSearchKeysFile = Path.Combine(sCurrentDir, sSearchKeysFileName);
				if (File.Exists(sSearchKeysFile))
				{
					List<string> lSearchFor = new List<string>();
					List<string> lReplaceWith = new List<string>();
					StreamReader sr = new StreamReader(sSearchKeysFile);
					while (!sr.EndOfStream)
					{
						string sLine = sr.ReadLine();
						// A line without ';' is skipped, so blank lines or comment lines in the
						// file do not create a pair.
						if (sLine.Contains(";"))
						{
							string[] sSearchAndReplace = sLine.Split(';');
							lSearchFor.Add(sSearchAndReplace[0].Replace("\"", ""));
							lReplaceWith.Add(sSearchAndReplace[1].Replace("\"", ""));
						}
					}
					sr.Close();
					sSearchFor = lSearchFor.ToArray();
					sReplaceWith = lReplaceWith.ToArray();
				}
				else
				{
					// The two default arrays are paired by index and have 21 entries each. Their
					// order matters: the bracket fixes ("((", "[[", "] [" and the rest) come last
					// so that they clean up doubles created by the tag keys before them.
					string[] sSearchKeysDefault = { "x264", "720p", "dvdrip", "bdrip", "brrip", "hdtv", "pdtv", "sdtv", ".ws.", "dsr", "xvid", "dvix", "proper", "National.Geographic.", ".STV.", "((", "))", "[[", "]]", "] [", "].[" };
					string[] sReplacementKeysDefault = { "[x264]", "[720p]", "[DVDRip]", "[BDRip]", "[BDRip]", "[HDTV]", "[PDTV]", "[SDTV]", ".[WS].", "[DSR]", "[XviD]", "[DivX]", "[PROPER]", "National Geographic - ", "[STV]", "(", ")", "[", "]", "][", "][" };
					StreamWriter sw = new StreamWriter(sSearchKeysFile);
					for (int i = 0; i < sSearchKeysDefault.Count(); i++)
					{
						string sWriteLine = sSearchKeysDefault[i] + ";" + sReplacementKeysDefault[i];
						sw.WriteLine(sWriteLine);
					}
					sw.Close();
					sSearchFor = sSearchKeysDefault;
					sReplaceWith = sReplacementKeysDefault;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Same file format, parsing and default handling as InitSearchKeys, for the web list in
		/// SearchKeysWeb.csv.
		/// </summary>
		public void InitSearchKeysWeb()
		{
			try
			{
				string sCurrentDir = getAppExePath();

				string sSearchKeysFile = Path.Combine(sCurrentDir, sSearchKeysWebFileName);
				if (File.Exists(sSearchKeysFile))
				{
					List<string> lSearchFor = new List<string>();
					List<string> lReplaceWith = new List<string>();
					StreamReader sr = new StreamReader(sSearchKeysFile);
					while (!sr.EndOfStream)
					{
						string sLine = sr.ReadLine();
						if (sLine.Contains(";"))
						{
							string[] sSearchAndReplace = sLine.Split(';');
							lSearchFor.Add(sSearchAndReplace[0].Replace("\"", ""));
							lReplaceWith.Add(sSearchAndReplace[1].Replace("\"", ""));
						}
					}
					sr.Close();
					sWebSearchFor = lSearchFor.ToArray();
					sWebReplaceWith = lReplaceWith.ToArray();
				}
				else
				{
					// The defaults are nine pairs, matched by index.
					string[] sSearchKeysDefault = { "clone wars", "the clone wars", "doctor who", "merlin 2008", "sanctuary us", "the penguins of madagascar", "the universe", "v", "v 2009" };
					string[] sReplacementKeysDefault = { "StarWarsTheCloneWars", "StarWarsTheCloneWars", "DoctorWho_2005", "Merlin", "Sanctuary", "PenguinsofMadagascar", "Universe", "V_2009", "V_2009" };
					StreamWriter sw = new StreamWriter(sSearchKeysFile);
					for (int i = 0; i < sSearchKeysDefault.Count(); i++)
					{
						string sWriteLine = sSearchKeysDefault[i] + ";" + sReplacementKeysDefault[i];
						sw.WriteLine(sWriteLine);
					}
					sw.Close();
					sWebSearchFor = sSearchKeysDefault;
					sWebReplaceWith = sReplacementKeysDefault;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Same file format, parsing and default handling as InitSearchKeys, for the series-name
		/// list in SearchKeysSeriesName.csv.
		/// </summary>
		public void InitSearchKeysSeriesName()
		{
			try
			{
				string sCurrentDir = getAppExePath();

				string sSearchKeysFile = Path.Combine(sCurrentDir, sSearchKeysSeriesNameFileName);
				if (File.Exists(sSearchKeysFile))
				{
					List<string> lSearchFor = new List<string>();
					List<string> lReplaceWith = new List<string>();
					StreamReader sr = new StreamReader(sSearchKeysFile);
					while (!sr.EndOfStream)
					{
						string sLine = sr.ReadLine();
						if (sLine.Contains(";"))
						{
							string[] sSearchAndReplace = sLine.Split(';');
							lSearchFor.Add(sSearchAndReplace[0].Replace("\"", ""));
							lReplaceWith.Add(sSearchAndReplace[1].Replace("\"", ""));
						}
					}
					sr.Close();
					sSeriesNameSearchFor = lSearchFor.ToArray();
					sSeriesNameReplaceWith = lReplaceWith.ToArray();
				}
				else
				{
					// The defaults are seven pairs, matched by index.
					string[] sSearchKeysDefault = { "Clone Wars", "The Clone Wars", "Doctor Who", "Merlin", "Sanctuary US", "Penguins Of Madagascar", "V" };
					string[] sReplacementKeysDefault = { "Star Wars The Clone Wars", "Star Wars The Clone Wars", "Doctor Who 2005", "Merlin 2008", "Sanctuary", "The Penguins Of Madagascar", "V 2009" };
					StreamWriter sw = new StreamWriter(sSearchKeysFile);
					for (int i = 0; i < sSearchKeysDefault.Count(); i++)
					{
						string sWriteLine = sSearchKeysDefault[i] + ";" + sReplacementKeysDefault[i];
						sw.WriteLine(sWriteLine);
					}
					sw.Close();
					sSeriesNameSearchFor = sSearchKeysDefault;
					sSeriesNameReplaceWith = sReplacementKeysDefault;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Rewrites SearchKeys.csv from the current arrays as unquoted "search;replace" lines. A
		/// value that contains ';' will be cut at that character when InitSearchKeys reads it back.
		/// </summary>
		private void SaveSearchKeys()
		{
			try
			{
				string sCurrentDir = getAppExePath();

				string sSearchKeysFile = Path.Combine(sCurrentDir, sSearchKeysFileName);

				if (File.Exists(sSearchKeysFile))
				{
					// The old file is deleted first. StreamWriter would also overwrite it, so the
					// result is a file with only the current pairs.
					File.Delete(sSearchKeysFile);
				}
				StreamWriter sw = new StreamWriter(sSearchKeysFile);
				for (int i = 0; i < sSearchFor.Count(); i++)
				{
					string sWriteLine = sSearchFor[i] + ";" + sReplaceWith[i];
					sw.WriteLine(sWriteLine);
				}
				sw.Close();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Same rewrite as SaveSearchKeys, for the web arrays.
		/// </summary>
		private void SaveSearchKeysWeb()
		{
			try
			{
				string sCurrentDir = getAppExePath();

				string sSearchKeysFile = Path.Combine(sCurrentDir, sSearchKeysWebFileName);

				if (File.Exists(sSearchKeysFile))
				{
					File.Delete(sSearchKeysFile);
				}
				StreamWriter sw = new StreamWriter(sSearchKeysFile);
				for (int i = 0; i < sWebSearchFor.Count(); i++)
				{
					string sWriteLine = sWebSearchFor[i] + ";" + sWebReplaceWith[i];
					sw.WriteLine(sWriteLine);
				}
				sw.Close();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Same rewrite as SaveSearchKeys, for the series-name arrays.
		/// </summary>
		private void SaveSearchKeysSeriesName()
		{
			try
			{
				string sCurrentDir = getAppExePath();

				string sSearchKeysFile = Path.Combine(sCurrentDir, sSearchKeysSeriesNameFileName);

				if (File.Exists(sSearchKeysFile))
				{
					File.Delete(sSearchKeysFile);
				}
				StreamWriter sw = new StreamWriter(sSearchKeysFile);
				for (int i = 0; i < sSeriesNameSearchFor.Count(); i++)
				{
					string sWriteLine = sSeriesNameSearchFor[i] + ";" + sSeriesNameReplaceWith[i];
					sw.WriteLine(sWriteLine);
				}
				sw.Close();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// DragEnter and DragDrop only fire when AllowDrop is true.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			this.AllowDrop = true;
		}

		/// <summary>
		/// Returns the chosen paths, or null when the dialog is cancelled or throws.
		/// </summary>
		private string[] SelectFiles(string initialDirectory)
		{
			try
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				openFileDialog1.Filter = "Alle Dateien (*.*)|*.*";
				openFileDialog1.InitialDirectory = initialDirectory;
				openFileDialog1.Title = "Bitte wählen Sie eine oder mehrere Dateien aus";
				openFileDialog1.Multiselect = true;
				return openFileDialog1.ShowDialog() == DialogResult.OK ? openFileDialog1.FileNames : null;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// Fills textBox1 with one selected path per line. button2 later reads them back from
		/// there, and a cancelled dialog leaves the box unchanged.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				string[] files = SelectFiles("");
				if (files != null)
				{
					textBox1.Clear();
					foreach (string file in files)
					{
						textBox1.AppendText(file + "\r\n");
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Reads the paths back from textBox1. RemoveEmptyEntries drops the empty strings that
		/// splitting each "\r\n" pair would otherwise produce.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			try
			{
				string a = textBox1.Text;
				char[] delim = { '\r', '\n' };
				string[] args = a.Split(delim, StringSplitOptions.RemoveEmptyEntries);
				// Runs synchronously on the UI thread, so the window does not respond until all
				// files are done. The helpers take their direct branches here because
				// InvokeRequired is false.
				AutoRenameFiles(args);
				textBox1.Clear();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private void textBox2_TextChanged(object sender, EventArgs e)
		{

		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Returns the folder of the executable with its trailing directory separator. All three
		/// CSV files live there.
		/// </summary>
		private string getAppExePath()
		{
			try
			{
				// Example: an executable at "C:\Tools\App.exe" gives "C:\Tools\".
				string sPath = Application.ExecutablePath;

				int iLastBackslashPos = sPath.LastIndexOf(Path.DirectorySeparatorChar);

				if (iLastBackslashPos >= 0)
				{
					sPath = sPath.Substring(0, iLastBackslashPos + 1);
				}

				return sPath;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}

			return "";
		}

		/// <summary>
		/// Turns the argument list into file paths. An empty list gives an empty array.
		/// </summary>
		private string[] GetFileNamesFromArgs(string[] args)
		{
			MyDir myDir = new MyDir();
			myDir.InstanceRef = this;
			myDir.myLog = myLog;

			myLog.Log(myLog.LogLevelLittle, "Dateien aus Argumenten ermitteln..." + Environment.NewLine);

			ArrayList alFileNames = new ArrayList();

			if (args.Length > 0)
			{
				myLog.Log(myLog.LogLevelMore, "args.Length = " + args.Length.ToString() + Environment.NewLine);

				foreach (string sCheck in args)
				{
					myLog.Log(myLog.LogLevelMore, "sCheck = " + sCheck + Environment.NewLine);

					if (Directory.Exists(sCheck))
					{
						myLog.Log(myLog.LogLevelMore, "ist ein Directory > sCheck = " + sCheck + Environment.NewLine);
						// The third argument is true; the matching files under the folder are
						// added in the order GetFilesToScan returns them.
						string[] sFiles = myDir.GetFilesToScan(sCheck, "*.*", true);
						foreach (string sFile in sFiles)
						{
							alFileNames.Add(sFile);
						}
					}
					else
					{
						myLog.Log(myLog.LogLevelMore, "ist ein File > sCheck = " + sCheck + Environment.NewLine);

						// Any path that is not an existing folder is added as it is, without
						// checking that the file exists.
						alFileNames.Add(sCheck);
					}
				}
			}

			string[] strReturn = (string[])alFileNames.ToArray(typeof(string));

			return strReturn;
		}

		/// <summary>
		/// Opens FormSearchAndReplace with a reference back to this form and hides the main window.
		/// </summary>
		private void suchUndErsetztlisteBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormSearchAndReplace fSAndR = new FormSearchAndReplace();
			fSAndR.InstanceRef = this;
			fSAndR.Show();
			fSAndR.Focus();
			fSAndR.Activate();
			this.Hide();
		}

		/// <summary>
		/// Opens Form3 from the "Websuche" menu item with a reference back to this form, and hides
		/// the main window.
		/// </summary>
		private void websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Form3 fWSAndR = new Form3();
			fWSAndR.InstanceRef = this;
			fWSAndR.Show();
			fWSAndR.Focus();
			fWSAndR.Activate();
			this.Hide();
		}

		/// <summary>
		/// Opens Form4 from the series-name menu item with a reference back to this form, and hides
		/// the main window.
		/// </summary>
		private void websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			Form4 fSNSAndR = new Form4();
			fSNSAndR.InstanceRef = this;
			fSNSAndR.Show();
			fSNSAndR.Focus();
			fSNSAndR.Activate();
			this.Hide();
		}

		private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void textBox2_TextChanged_1(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Clears only the log box; the undo lists are untouched.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			textBoxOutput.Clear();
		}

		/// <summary>
		/// Opens FormOptions with this form and the shared logger, and hides the main window.
		/// </summary>
		private void optionenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormOptions fPF = new FormOptions();
			fPF.InstanceRef = this;
			fPF.myLog = myLog;
			fPF.Show();
			fPF.Activate();
			fPF.Focus();
			this.Hide();
		}

		/// <summary>
		/// Dropped files are renamed on a separate worker thread after the form is shown and
		/// activated. An empty first path is ignored, and so is a drop while a rename still runs.
		/// </summary>
		private void Form1_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				try
				{
					// Only the first dropped path is tested for emptiness. A thread that has
					// finished counts as free, and a new Thread object is created for each drop.
					if (files[0] != "" && (threadAutoRenameFiles == null || threadAutoRenameFiles.IsAlive == false))
					{
						//Start Form1 as Application not minimized
						base.Show();
						this.Activate();
						this.Focus();

						ParameterizedThreadStart paraThreadStart = new ParameterizedThreadStart(AutoRenameFiles);
						threadAutoRenameFiles = new Thread(paraThreadStart);

						//Starting our second thread
						threadAutoRenameFiles.Start(files);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void Form1_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
			{
				// Without setting Effect here the cursor shows "no drop" and DragDrop never fires.
				// Data of any other format is refused this way.
				e.Effect = DragDropEffects.All;
			}
		}

		private void listViewAudioProp_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{

		}

		private void inExplorerKontextMenüIntegrierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The executable path is quoted so that spaces in it survive. Explorer substitutes
			// "%1" with the clicked item's path, which then reaches the program as its first
			// argument.
			m_scm.SetContextMenuItem(MyShellContextMenu.ContextMenuFor.ALLFILES, "Autorename for TV Series", "\"" + Application.ExecutablePath + "\"" + " \"%1\"", "");
		}

		private void ausExplorerKontextMenüEntfernenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			m_scm.RemoveContextMenuItem(MyShellContextMenu.ContextMenuFor.ALLFILES, "");
		}

		/// <summary>
		/// Writes an empty DataSet to a fixed file path. It is reached only through button4.
		/// </summary>
		private void TestXML()
		{
			try
			{
				DataSet ds_XML = new DataSet();

				string sXMLFile = "D:\\text.xml";

				ds_XML.WriteXml(sXMLFile);

			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private void button4_Click(object sender, EventArgs e)
		{
			TestXML();
		}

		private void button3_Click_1(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Reverts the last run by moving each new path back to its old one.
		/// </summary>
		private void buttonUndo_Click(object sender, EventArgs e)
		{
			int i = 0;
			bool bAtLeastOne = false;
			// Reversing undoes the last rename first. Example: the run did A→B, then C→A.
			// Reversed, A is moved back to C before B is moved back to A; in the original order
			// B→A would hit a file that still exists.
			alFileNamesOld.Reverse();
			alFileNamesNew.Reverse();
			foreach (Object obj in alFileNamesOld)
			{
				// The foreach only counts entries; both lists are read by index i, so they must
				// have the same length.
				string sName = alFileNamesOld[i].ToString();
				string sName2 = alFileNamesNew[i].ToString();

				if (sName != sName2)
				{
					if (sName != "")
					{
						myLog.Log(myLog.LogLevelLittle, "prüfe Datei <" + sName2.ToString() + ">..." + Environment.NewLine);

						SeriesEpisodeAutoRename.MyFile myFile = new SeriesEpisodeAutoRename.MyFile();
						myFile.InstanceRef = this;
						myFile.myLog = myLog;
						bool bSuccess = myFile.MoveFile(sName2, sName);
						if (bSuccess)
						{
							myLog.Log(myLog.LogLevelLittle, "Datei von <" + sName2.ToString() + "> in  <" + sName.ToString() + "> umbenannt" + Environment.NewLine);
							bAtLeastOne = true;
						}
					}
				}

				if (m_bStopAction)
				{
					return;
				}

				i++;
			}

			// i counts entries processed, not successful moves, so the plural message depends on
			// the number of entries.
			if (i > 0 & bAtLeastOne)
			{
				if (i > 1)
				{
					myLog.Log(myLog.LogLevelLittle, "Dateien wurden wieder auf den vorherigen Namen geändert" + Environment.NewLine);
				}
				else
				{
					myLog.Log(myLog.LogLevelLittle, "Datei wurde wieder auf den vorherigen Namen geändert" + Environment.NewLine);
				}
			}

			alFileNamesOld = new ArrayList();
			alFileNamesNew = new ArrayList();

			buttonUndo.Enabled = false;
		}

		/// <summary>
		/// Renames from a CannaPower web page file chosen in a dialog. The call runs synchronously
		/// on the UI thread.
		/// </summary>
		private void cannaPowerNeueinsteigerRenameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string initialDirectory = "";

			// The CannaPowerDir setting is used only until a folder has been remembered. If the
			// folder no longer exists, the dialog keeps its own start folder.
			if (sLastCannaPowerDir == "")
			{
				initialDirectory = Settings.Default.CannaPowerDir.ToString();
			}
			else
			{
				initialDirectory = sLastCannaPowerDir;
			}

			string sFileName = "";
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "Webseiten-Dateien (*.mht, *.htm, *.html, *.txt)|*.mht;*.htm;*.html;*.txt|Alle Dateien (*.*)|*.*";
			if (Directory.Exists(initialDirectory))
			{
				openFileDialog1.InitialDirectory = initialDirectory;
			}
			openFileDialog1.Title = "Bitte CannaPower Webseiten-Datei auswählen";
			sFileName = openFileDialog1.ShowDialog() == DialogResult.OK ? openFileDialog1.FileName : "";

			if (sFileName != "")
			{
				SeriesEpisodeAutoRename.Cannapower cannaPower = new SeriesEpisodeAutoRename.Cannapower();

				cannaPower.InstanceRef = this;
				cannaPower.myLog = m_myLog;
				cannaPower.Settings = m_Settings;
				cannaPower.sLastCannaPowerDir = sLastCannaPowerDir;

				// Cannapower may update sLastCannaPowerDir, and it is copied back afterwards so
				// the next dialog opens there.
				cannaPower.doCannaPowerMHTFile(sFileName);

				sLastCannaPowerDir = cannaPower.sLastCannaPowerDir;
			}
		}

		/// <summary>
		/// Read may return fewer bytes than asked, so the loop advances the offset until Read
		/// returns 0. The finally block closes the stream even if a read throws.
		/// </summary>
		public static byte[] ReadFile(string filePath)
		{
			byte[] buffer;
			FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			try
			{
				int length = (int)fileStream.Length;  // get file length
				buffer = new byte[length];            // create buffer
				int count;                            // actual number of bytes read
				int sum = 0;                          // total number of bytes read

				// read until Read method returns 0 (end of the stream has been reached)
				while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
				{
					sum += count;  // sum is a buffer offset for next reading
				}
			}
			finally
			{
				fileStream.Close();
			}
			return buffer;
		}

		/// <summary>
		/// Thread entry for chart downloads. The argument has the form "date#URL".
		/// </summary>
		public void CannapowerDownload(Object TheArgs)
		{
			try
			{
				string sAll = (string)TheArgs;

				string[] astr;

				char[] delimiter = new char[] { '#' }; 
				astr = sAll.Split(delimiter);
				string sDateString = astr[0];
				// The URL is everything after the first '#', so a '#' inside the URL survives; for
				// example, "d#u1#u2" gives date "d" and URL "u1#u2".
				string sURL = sAll.Substring(astr[0].Length + 1);

				// This parses with the current culture, the same culture ToShortDateString used to
				// build the string.
				DateTime dDate = Convert.ToDateTime(sDateString);

				SeriesEpisodeAutoRename.CannapowerDownload cannaPowerDownload = new SeriesEpisodeAutoRename.CannapowerDownload();

				cannaPowerDownload.InstanceRef = this;
				cannaPowerDownload.myLog = m_myLog;
				cannaPowerDownload.Settings = m_Settings;

				cannaPowerDownload.readChartWebsite(sURL, dDate);
			}
			catch (Exception ex)
			{
				// An exception raised after the user chose to stop, including the abort, ends
				// silently.
				if (m_bStopAction)
				{
					return;
				}

				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private void button1_Click_1(object sender, EventArgs e)
		{

		}

		private void button2_Click_1(object sender, EventArgs e)
		{

		}

		private void tabPage1_Click(object sender, EventArgs e)
		{

		}

		private void textBox1_TextChanged_1(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Asks for a chart date, rounds it to a Monday, fills in the URL template from the
		/// settings and starts the download on threadCannapowerDownload.
		/// </summary>
		private void cannaPowerGetCurrentCharts_Click(object sender, EventArgs e)
		{
			string initialDirectory = "";

			if (sLastCannaPowerDir == "")
			{
				initialDirectory = m_Settings.CannaPowerDir.ToString();
			}

			DateTime DateStart;
			DateStart = DateTime.Today;

			// DaysToAdd never returns 0, so today's date, even on a Monday, becomes the following
			// Monday and serves as the dialog's default.
			DateStart = GetNextDateForDay(DateStart, DayOfWeek.Monday);

			FormDialogInput aDialogChartDate = new FormDialogInput();
			aDialogChartDate.dDate = DateStart;

			DialogResult dlgResult = aDialogChartDate.ShowDialog(this);

			if (dlgResult == DialogResult.OK)
			{
				DateTime date = aDialogChartDate.dDate;

				// A chosen Monday is kept. Any other day moves forward to the next Monday.
				if (date.DayOfWeek != DayOfWeek.Monday)
				{
					date = GetNextDateForDay(date, DayOfWeek.Monday);
				}

				myLog.Log(myLog.LogLevelLittle, "Datum: " + date.ToShortDateString() + Environment.NewLine);

				string sDay;
				sDay = date.Day.ToString().PadLeft(2, '0').ToString();

				string sMonth;
				sMonth = date.Month.ToString().PadLeft(2, '0').ToString();

				string sYear;
				sYear = date.Year.ToString().PadLeft(4, '0').ToString();

				myLog.Log(myLog.LogLevelAll, "sDay " + sDay + Environment.NewLine);
				myLog.Log(myLog.LogLevelAll, "sMonth " + sMonth + Environment.NewLine);
				myLog.Log(myLog.LogLevelAll, "sYear " + sYear + Environment.NewLine);

				string sURL = m_Settings.CannaPowerURLWeeklyCharts;

				if (sURL == "")
				{
					myLog.Log(myLog.LogLevelLittle, "Cannapower URL wurde nicht in Optionen eingetragen!" + Environment.NewLine);
					return;
				}

				myLog.Log(myLog.LogLevelAll, "1 strURLTemp " + sURL + Environment.NewLine);

				// The placeholders are filled with zero-padded parts; for example, day 5 becomes
				// "05" for $DD and month 3 becomes "03" for $MM. An empty template was rejected
				// above.
				sURL = sURL.Replace("$DD", sDay);
				sURL = sURL.Replace("$MM", sMonth);
				sURL = sURL.Replace("$YYYY", sYear);

				myLog.Log(myLog.LogLevelAll, "2 strURLTemp " + sURL + Environment.NewLine);

				Show();
				Activate();
				Focus();

				// Date and URL are joined with '#' because the thread start only passes one
				// object. CannapowerDownload splits them apart again.
				string sAll = date.ToShortDateString().ToString() + "#" + sURL;

				myLog.Log(myLog.LogLevelAll, "dDate.ToShortDateString().ToString() + strURL " + date.ToShortDateString().ToString() + "#" + sURL + Environment.NewLine);

				try
				{
					ParameterizedThreadStart paraThreadStart = new ParameterizedThreadStart(CannapowerDownload);
				threadCannapowerDownload = new Thread(paraThreadStart);
				threadCannapowerDownload.Start(sAll);
				}
				catch (ThreadAbortException) { }
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
				}

				lbl_ProgressCount.Visible = false;
			}
		}

		/// <summary>
		/// Moves startDate forward by DaysToAdd days; the result is always 1 to 7 days later.
		/// </summary>
		public DateTime GetNextDateForDay(
		DateTime startDate,
		DayOfWeek desiredDay)
		{
			return startDate.AddDays(DaysToAdd(startDate.DayOfWeek, desiredDay));
		}

		/// <summary>
		/// Returns the step from current to the next desired weekday, in the range 1..7, where the
		/// same weekday gives 7.
		/// </summary>
		public static int DaysToAdd(
		DayOfWeek current,
		DayOfWeek desired)
		{
			int currentInt = (int)current;
			int desiredInt = (int)desired;

			// Worked values: Monday (1) to Monday gives 7, which is returned as it is; Sunday (0)
			// to Monday gives 8, and 8 % 7 = 1; Saturday (6) to Monday gives 2.
			int daysToAdd = 7 - currentInt + desiredInt;

			if (daysToAdd <= 7)
			{
				return daysToAdd;
			}
			return daysToAdd % 7;
		}

		/// <summary>
		/// For each running worker, the download first and then the rename, the user is asked
		/// whether to stop it. Yes sets m_bStopAction and aborts the thread; No cancels the close.
		/// Two running workers mean two questions.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (threadCannapowerDownload != null)
			{
				if (threadCannapowerDownload.IsAlive == true)
				{
					DialogResult diares = DialogResult.None;

					diares = MessageBox.Show("Sie sind dabei das Programm zu beenden, obwohl noch eine Aktion läuft.\n\nWollen Sie die laufende Aktion abbrechen?",
													 "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if (diares == DialogResult.Yes)
					{
						m_bStopAction = true;
						// The loop calls Abort again until the thread reports it is no longer
						// alive. The UI thread waits here until then.
						while (threadCannapowerDownload.IsAlive == true)
						{
							threadCannapowerDownload.Abort();
						}
					}
					else
					{
						e.Cancel = true;
					}
				}
			}
			if (threadAutoRenameFiles != null)
			{
				if (threadAutoRenameFiles.IsAlive == true)
				{
					DialogResult diares = DialogResult.None;

					diares = MessageBox.Show("Sie sind dabei das Programm zu beenden, obwohl noch eine Aktion läuft.\n\nWollen Sie die laufende Aktion abbrechen?",
													 "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if (diares == DialogResult.Yes)
					{
						m_bStopAction = true;
						while (threadAutoRenameFiles.IsAlive == true)
						{
							threadAutoRenameFiles.Abort();
						}
					}
					else
					{
						e.Cancel = true;
					}
				}
			}
		}

		private void progressBar1_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Releases the designer container and then the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring. buttonUndo starts disabled, progressBar1 starts hidden
		/// and textBox1 is read-only, so its paths only come from the dialog, a drop or the
		/// arguments.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.extrasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.suchUndErsetztlisteBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemcannaPowerGetCurrentCharts = new System.Windows.Forms.ToolStripMenuItem();
			this.cannaPowerNeueinsteigerRenameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.inExplorerKontextMenüIntegrierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ausExplorerKontextMenüEntfernenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.optionenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.buttonUndo = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.textBoxOutput = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.button4 = new System.Windows.Forms.Button();
			this.listViewAudioProp = new System.Windows.Forms.ListView();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.listViewVideoProp = new System.Windows.Forms.ListView();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.listViewSourceProp = new System.Windows.Forms.ListView();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lbl_ProgressCount = new System.Windows.Forms.Label();
			this.menuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.extrasToolStripMenuItem,
            this.toolStripMenuItem1});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(792, 24);
			this.menuStrip1.TabIndex = 6;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// dateiToolStripMenuItem
			// 
			this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.beendenToolStripMenuItem});
			this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
			this.dateiToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
			this.dateiToolStripMenuItem.Text = "&Datei";
			// 
			// beendenToolStripMenuItem
			// 
			this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
			this.beendenToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
			this.beendenToolStripMenuItem.Text = "&Beenden";
			this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
			// 
			// extrasToolStripMenuItem
			// 
			this.extrasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.suchUndErsetztlisteBearbeitenToolStripMenuItem,
            this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem,
            this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1,
            this.toolStripSeparator1,
            this.toolStripMenuItemcannaPowerGetCurrentCharts,
            this.cannaPowerNeueinsteigerRenameToolStripMenuItem,
            this.toolStripSeparator3,
            this.inExplorerKontextMenüIntegrierenToolStripMenuItem,
            this.ausExplorerKontextMenüEntfernenToolStripMenuItem,
            this.toolStripSeparator2,
            this.optionenToolStripMenuItem});
			this.extrasToolStripMenuItem.Name = "extrasToolStripMenuItem";
			this.extrasToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
			this.extrasToolStripMenuItem.Text = "E&xtras";
			// 
			// suchUndErsetztlisteBearbeitenToolStripMenuItem
			// 
			this.suchUndErsetztlisteBearbeitenToolStripMenuItem.Name = "suchUndErsetztlisteBearbeitenToolStripMenuItem";
			this.suchUndErsetztlisteBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.suchUndErsetztlisteBearbeitenToolStripMenuItem.Text = "&Such- und Ersetztliste bearbeiten...";
			this.suchUndErsetztlisteBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.suchUndErsetztlisteBearbeitenToolStripMenuItem_Click);
			// 
			// websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem
			// 
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem.Name = "websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem";
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem.Text = "&Websuche Such- und Ersetzliste bearbeiten...";
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem_Click);
			// 
			// websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1
			// 
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1.Name = "websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1";
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1.Size = new System.Drawing.Size(341, 22);
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1.Text = "S&erienname Such- und Ersetzliste bearbeiten...";
			this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1.Click += new System.EventHandler(this.websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(338, 6);
			// 
			// toolStripMenuItemcannaPowerGetCurrentCharts
			// 
			this.toolStripMenuItemcannaPowerGetCurrentCharts.Name = "toolStripMenuItemcannaPowerGetCurrentCharts";
			this.toolStripMenuItemcannaPowerGetCurrentCharts.Size = new System.Drawing.Size(341, 22);
			this.toolStripMenuItemcannaPowerGetCurrentCharts.Text = "CannaPower aktuelle Wochencharts herunterladen";
			this.toolStripMenuItemcannaPowerGetCurrentCharts.Click += new System.EventHandler(this.cannaPowerGetCurrentCharts_Click);
			// 
			// cannaPowerNeueinsteigerRenameToolStripMenuItem
			// 
			this.cannaPowerNeueinsteigerRenameToolStripMenuItem.Name = "cannaPowerNeueinsteigerRenameToolStripMenuItem";
			this.cannaPowerNeueinsteigerRenameToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.cannaPowerNeueinsteigerRenameToolStripMenuItem.Text = "CannaPower Neueinsteiger Rename";
			this.cannaPowerNeueinsteigerRenameToolStripMenuItem.Click += new System.EventHandler(this.cannaPowerNeueinsteigerRenameToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(338, 6);
			// 
			// inExplorerKontextMenüIntegrierenToolStripMenuItem
			// 
			this.inExplorerKontextMenüIntegrierenToolStripMenuItem.Name = "inExplorerKontextMenüIntegrierenToolStripMenuItem";
			this.inExplorerKontextMenüIntegrierenToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.inExplorerKontextMenüIntegrierenToolStripMenuItem.Text = "&in Explorer Kontext-Menü integrieren";
			this.inExplorerKontextMenüIntegrierenToolStripMenuItem.Click += new System.EventHandler(this.inExplorerKontextMenüIntegrierenToolStripMenuItem_Click);
			// 
			// ausExplorerKontextMenüEntfernenToolStripMenuItem
			// 
			this.ausExplorerKontextMenüEntfernenToolStripMenuItem.Name = "ausExplorerKontextMenüEntfernenToolStripMenuItem";
			this.ausExplorerKontextMenüEntfernenToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.ausExplorerKontextMenüEntfernenToolStripMenuItem.Text = "&aus Explorer Kontext-Menü entfernen";
			this.ausExplorerKontextMenüEntfernenToolStripMenuItem.Click += new System.EventHandler(this.ausExplorerKontextMenüEntfernenToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(338, 6);
			// 
			// optionenToolStripMenuItem
			// 
			this.optionenToolStripMenuItem.Name = "optionenToolStripMenuItem";
			this.optionenToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
			this.optionenToolStripMenuItem.Text = "&Optionen...";
			this.optionenToolStripMenuItem.Click += new System.EventHandler(this.optionenToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
			this.toolStripMenuItem1.Text = "?";
			// 
			// infoToolStripMenuItem
			// 
			this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
			this.infoToolStripMenuItem.Size = new System.Drawing.Size(95, 22);
			this.infoToolStripMenuItem.Text = "Info";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(792, 625);
			this.tabControl1.TabIndex = 7;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.lbl_ProgressCount);
			this.tabPage1.Controls.Add(this.progressBar1);
			this.tabPage1.Controls.Add(this.buttonUndo);
			this.tabPage1.Controls.Add(this.button3);
			this.tabPage1.Controls.Add(this.textBoxOutput);
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Controls.Add(this.button2);
			this.tabPage1.Controls.Add(this.button1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(784, 599);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Ausgabe";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
			// 
			// buttonUndo
			// 
			this.buttonUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonUndo.Enabled = false;
			this.buttonUndo.Location = new System.Drawing.Point(555, 568);
			this.buttonUndo.Name = "buttonUndo";
			this.buttonUndo.Size = new System.Drawing.Size(208, 23);
			this.buttonUndo.TabIndex = 13;
			this.buttonUndo.Text = "Letzte Aktion Rückgängig machen";
			this.buttonUndo.UseVisualStyleBackColor = true;
			this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button3.Location = new System.Drawing.Point(689, 167);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 12;
			this.button3.Text = "Liste löschen";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// textBoxOutput
			// 
			this.textBoxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxOutput.Location = new System.Drawing.Point(9, 196);
			this.textBoxOutput.Multiline = true;
			this.textBoxOutput.Name = "textBoxOutput";
			this.textBoxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxOutput.Size = new System.Drawing.Size(767, 366);
			this.textBoxOutput.TabIndex = 11;
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox1.Location = new System.Drawing.Point(9, 37);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(767, 124);
			this.textBox1.TabIndex = 10;
			this.textBox1.WordWrap = false;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged_1);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(21, 167);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(109, 23);
			this.button2.TabIndex = 9;
			this.button2.Text = "Datei(en) umbennen";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(21, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(83, 23);
			this.button1.TabIndex = 8;
			this.button1.Text = "Dateiauswahl";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.tabControl2);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(784, 599);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Eigenschaften";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabPage3);
			this.tabControl2.Controls.Add(this.tabPage4);
			this.tabControl2.Controls.Add(this.tabPage5);
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Location = new System.Drawing.Point(3, 3);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(778, 593);
			this.tabControl2.TabIndex = 0;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.button4);
			this.tabPage3.Controls.Add(this.listViewAudioProp);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(770, 567);
			this.tabPage3.TabIndex = 0;
			this.tabPage3.Text = "Audio";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(634, 8);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(135, 25);
			this.button4.TabIndex = 4;
			this.button4.Text = "button4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// listViewAudioProp
			// 
			this.listViewAudioProp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewAudioProp.HideSelection = false;
			this.listViewAudioProp.Location = new System.Drawing.Point(0, 33);
			this.listViewAudioProp.Name = "listViewAudioProp";
			this.listViewAudioProp.Size = new System.Drawing.Size(770, 528);
			this.listViewAudioProp.TabIndex = 3;
			this.listViewAudioProp.UseCompatibleStateImageBehavior = false;
			this.listViewAudioProp.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewAudioProp_BeforeLabelEdit);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.listViewVideoProp);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(770, 567);
			this.tabPage4.TabIndex = 1;
			this.tabPage4.Text = "Video";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// listViewVideoProp
			// 
			this.listViewVideoProp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewVideoProp.Location = new System.Drawing.Point(0, 33);
			this.listViewVideoProp.Name = "listViewVideoProp";
			this.listViewVideoProp.Size = new System.Drawing.Size(770, 528);
			this.listViewVideoProp.TabIndex = 1;
			this.listViewVideoProp.UseCompatibleStateImageBehavior = false;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.listViewSourceProp);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(770, 567);
			this.tabPage5.TabIndex = 2;
			this.tabPage5.Text = "Quelle";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// listViewSourceProp
			// 
			this.listViewSourceProp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewSourceProp.Location = new System.Drawing.Point(0, 33);
			this.listViewSourceProp.Name = "listViewSourceProp";
			this.listViewSourceProp.Size = new System.Drawing.Size(770, 528);
			this.listViewSourceProp.TabIndex = 2;
			this.listViewSourceProp.UseCompatibleStateImageBehavior = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.progressBar1.Location = new System.Drawing.Point(9, 568);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(382, 23);
			this.progressBar1.TabIndex = 14;
			this.progressBar1.Visible = false;
			this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
			// 
			// lbl_ProgressCount
			// 
			this.lbl_ProgressCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lbl_ProgressCount.AutoSize = true;
			this.lbl_ProgressCount.Location = new System.Drawing.Point(398, 577);
			this.lbl_ProgressCount.Name = "lbl_ProgressCount";
			this.lbl_ProgressCount.Size = new System.Drawing.Size(0, 13);
			this.lbl_ProgressCount.TabIndex = 15;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 649);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Auto Renamer for TV-Series";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
