/*
 * Log and LogReplace share one filter: a message passes only when its level is at most
 * CurrentLogLevel. Log then writes it through Form1's OutputToTextBox, and LogReplace through
 * OutputToTextBoxReplaceCurrentLine. InstanceRef must be set before the first message that passes.
 */
using System;

namespace SeriesEpisodeAutoRename
{
    /// <summary>
    /// Schreibt Meldungen bis zur eingestellten Protokollstufe in das Ausgabefeld der Form1.
    /// Aufrufe aus Worker-Threads werden über Invoke an den Thread der Form übergeben.
    /// </summary>
    public class MyLogging
    {
        private Form1 m_InstanceRef;
        private int m_iCurrentLogLevel = 0;

        public Form1 InstanceRef
        {
            get { return m_InstanceRef; }
            set { m_InstanceRef = value; }
        }

        /// <summary>
        /// Starts at 0, so only LogLevelLittle messages pass until a level is set.
        /// </summary>
        public int CurrentLogLevel
        {
            get { return m_iCurrentLogLevel; }
            set { m_iCurrentLogLevel = value; }
        }

        public int LogLevelLittle { get { return 0; } }
        public int LogLevelMore { get { return 1; } }
        public int LogLevelAll { get { return 2; } }
        public int LogLevelDebug { get { return 3; } }

        private delegate void LogCallback(int iLogLevel, string sText);

        public void Log(int iLogLevel, string sText)
        {
            // E.g. with CurrentLogLevel 1, levels 0 and 1 pass, and LogLevelAll (2) returns here
            // before any thread check.
            if (iLogLevel > m_iCurrentLogLevel)
            {
                return;
            }
            if (m_InstanceRef.InvokeRequired)
            {
                // Invoke waits while the form's thread runs this same method, where InvokeRequired
                // is false and the text is written.
                m_InstanceRef.Invoke(new LogCallback(Log), new object[] { iLogLevel, sText });
            }
            else
            {
                m_InstanceRef.OutputToTextBox = sText;
            }
        }

        public void LogReplace(int iLogLevel, string sText)
        {
            if (iLogLevel > m_iCurrentLogLevel)
            {
                return;
            }
            if (m_InstanceRef.InvokeRequired)
            {
                m_InstanceRef.Invoke(new LogCallback(LogReplace), new object[] { iLogLevel, sText });
            }
            else
            {
                m_InstanceRef.OutputToTextBoxReplaceCurrentLine = sText;
            }
        }
    }
}
