/*
 * Moves or renames a file with File.Move and turns any exception into a false result, writing the
 * message at LogLevelLittle, the least verbose level.
 */
using System;
using System.IO;

namespace SeriesEpisodeAutoRename
{
    class MyFile
    {
        private MyLogging m_myLog;
        private Form1 m_InstanceRef;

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

        /// <summary>
        /// verschiebt bzw. benennt eine Datei um; im Fehlerfall wird der Grund protokolliert
        /// </summary>
        public bool MoveFile(string sFrom, string sTo)
        {
            // myLog must be assigned before a failing call, since the catch block writes through
            // it; e.g. an existing target makes File.Move throw and MoveFile return false.
            try
            {
                File.Move(sFrom, sTo);
                return true;
            }
            catch (Exception ex)
            {
                myLog.Log(myLog.LogLevelLittle, "Fehler beim Verschieben von <" + sFrom + "> nach <" + sTo + ">: " + ex.Message + Environment.NewLine);
                return false;
            }
        }
    }
}
