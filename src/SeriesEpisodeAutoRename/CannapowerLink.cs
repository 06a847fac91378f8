/*
 * Holds the data of one found link: its URL, title and two chart-entry strings, plus references to
 * a logger and the main form. Each value sits in a private field behind a plain get/set property,
 * with no checks or conversion. The strings start empty rather than null, so readers need no null
 * checks unless a caller assigns null.
 */
namespace SeriesEpisodeAutoRename
{
   /*---------------------------------------------------------------------------
   * Klasse CannapowerLink: enthält die Daten eines gefundenen
   * Links
   *-------------------------------------------------------------------------*/

    internal class CannapowerLink
    {
        // Referenz des Loggings
        private MyLogging m_myLog;
        // Referenz der Instanz der Form1
        private Form1 m_InstanceRef = null;

        /// <summary>
        /// The logger field has no initializer, so it stays null until a caller assigns one.
        /// </summary>
        public MyLogging myLog
        {
            get { return m_myLog; }
            set { m_myLog = value; }
        }

        public Form1 InstanceRef
        {
            get { return m_InstanceRef; }
            set { m_InstanceRef = value; }
        }

        #region Fields

        private string m_sURL = "";
        private string m_sTitle = "";
        private string m_sChartEntryType = "";
        /// <summary>
        /// The chart position is kept as text, not as a number, so no range or format is enforced
        /// here.
        /// </summary>
        private string m_sChartEntryPos = "";

        #endregion Fields

        #region Properties

        public string sURL
        {
            get { return m_sURL; }
            set { m_sURL = value; }
        }

        public string sTitle
        {
            get { return m_sTitle; }
            set { m_sTitle = value; }
        }

        public string sChartEntryType
        {
            get { return m_sChartEntryType; }
            set { m_sChartEntryType = value; }
        }

        public string sChartEntryPos
        {
            get { return m_sChartEntryPos; }
            set { m_sChartEntryPos = value; }
        }

        #endregion Properties
    }
}
