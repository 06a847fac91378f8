using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace SeriesEpisodeAutoRename
{
    /*--------------------------------------------------------------------------
   * Klasse Download: 
   * stellt Funktionen bereit, um bei Updatevorgängen und Chartsinformationen
   * automatisch die neuen Informationen von einem Server downloaden zu können.
   * Die Datei wird in das gleiche Verzeichnis geladen.
   *--------------------------------------------------------------------------*/
    internal class Download
    {
        // Referenz des Loggings
        private MyLogging m_myLog;
        // Referenz der Instanz der Form1
        private Form1 m_InstanceRef = null;
        // Referenz auf die Settings
        private Properties.Settings m_Settings = null;

       	#region interne Variablen

        /// <summary>
        /// A worker thread passes its single object argument, which is why parameters arrive as one
        /// array.
        /// </summary>
        private System.Threading.Thread thrDownload = null;  // Hauptthread zum Download
        private Stream strResponse; // der Stream mit dem das Ergebnis um Webserver gesichert
        private Stream strLocal; // der lokale Stream für das Ergebnis 
        private HttpWebRequest webRequest; // das Webrequest zur Auflistung der Informationen
        private HttpWebResponse webResponse; // die Webresponse für den Webrequest

        /// <summary>
        /// Static, so shared by every Download instance.
        /// </summary>
        private static int PercentProgress; // die hochzählende Variable für den qausi Fortschritt

        private bool goPause = false; // soll der Download angehalten werden
        #endregion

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

        public Properties.Settings Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }


       	#region Download

        // für den Fortschritt
        private delegate void UpdateProgessCallback(Int64 BytesRead, Int64 TotalBytes);

        /*-------------------------------------------------------
        * Funktion downloadFile
        * startet den Vorgang des Downloads. Es wird eine
        * Datei(String) vom Server heruntergeladen und im
        * selben Verzeichenis abgelegt indem das Programm
        * sich befindet.
        * vParams-Parameter:
        *  Parameter 1: die Datei die zu laden ist
        *  Parameter 2: wo/wie die Datei lokal abzulegen ist
        * Returnvariable: 
        *  true - alles klar
        *  false - irgendetwas ist schief gelaufen
        * ------------------------------------------------------*/
        public bool downloadFile(object vParams)
        {
            // Declared outside the try so the catch can delete the partial file; if the failure
            // comes before the path is read, it stays empty and nothing exists to delete.
            string strLocalFile = ""; // lokale Datei
            this.strLocal = null; // kein Stream eines früheren Downloads

            try
            {
                // vParams Übergabe der Parameter über den Thread
                // von Array - aufsplitten
                Array aryParams = (Array)vParams;

                // Variablen
                String strFile = (String)aryParams.GetValue(1); // die Datei die zu laden ist
                // Index 1 is the remote address and index 2 the local path; index 0 is not read. A
                // shorter array or non-string entry throws and ends in the catch block.
                strLocalFile = (String)aryParams.GetValue(2); // lokale Datei

                myLog.Log(myLog.LogLevelLittle, "Download der Datei <" + strLocalFile + "> gestartet..." + Environment.NewLine);

                // die lokale Datei im Anhang, denn von da aus weiterdownloaden
                Int32 lStartPos = 0;

                // WebRequest initiieren und den Stream anlegen
                this.webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(strFile);

                // ab wann soll der Lesevorgang starten
                this.webRequest.AddRange(lStartPos);

                // die Anmeldeinformationen des angemeldeten Benutzers verwenden
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                // GetResponse throws on HTTP error statuses, so the catch handles those like any
                // other failure.
                webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();

                Int64 totalSize = webResponse.ContentLength;

                this.strResponse = webResponse.GetResponseStream();

                // die lokalen Filestreams anlegen des Repositorys
                if (lStartPos == 0)
                {
                    // Filestream anlegen
                    this.strLocal = new System.IO.FileStream(strLocalFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                }
                else
                {
                    // Filestream anlegen
                    this.strLocal = new System.IO.FileStream(strLocalFile, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);
                }

                // die Streams für beide Dateien
                // Repository
                int iReadCount = 0;
                byte[] ByteReadBuffer = new byte[2048];

                // die Größe addieren das nun an der Aktuellen Position angefangen wird
                Int64 ByteBytesTotal = totalSize + lStartPos;
                int iPercentOld = 0;

                // die ProgressBar vorbereiten
                myLog.LogReplace(myLog.LogLevelLittle, "Download läuft...");
                // These form properties are set from the calling thread, which may be the worker
                // started for the download.
                m_InstanceRef.Form1ProgressBarVisibleState = true;
                m_InstanceRef.Form1ProgressBarMaxValue = 100;
                m_InstanceRef.Form1ProgressBarLabelCount = "0%";

                // neue Vorgehensweise, damit die Dateigröße schon vor dem Lesen bekannt ist
                while ((iReadCount = strResponse.Read(ByteReadBuffer, 0, ByteReadBuffer.Length)) > 0)
                {
                    // abbrechen per Button?
                    if (m_InstanceRef.StopAction == true)
                    {
                        m_InstanceRef.Form1ProgressBarVisibleState = false;
                        // File wieder löschen
                        this.strLocal.Close();
                        if (System.IO.File.Exists(strLocalFile) == true)
                            System.IO.File.Delete(strLocalFile);
                        break;
                    }

                    strLocal.Write(ByteReadBuffer, 0, iReadCount);
                    long bytesInRepository = strLocal.Length;

                    // in % berechnen
                    int iProgress = ByteBytesTotal > 0 ? (int)Math.Min(100L, bytesInRepository * 100L / ByteBytesTotal) : 0;

                    // Only rising values reach the form, which avoids repeated redraws for chunks
                    // that do not change the whole percent.
                    if (iProgress > iPercentOld)
                    {
                        m_InstanceRef.Form1ProgressBarValue = iProgress;
                        m_InstanceRef.Form1ProgressBarLabelCount = iProgress.ToString() + "%";
                    }

                    iPercentOld = iProgress;
                }

                // Fehlerbehandlung bei Abbruch des Users
                if (m_InstanceRef.StopAction == true)
                {
                    myLog.LogReplace(myLog.LogLevelLittle, "Download abgebrochen!");
                    m_InstanceRef.Form1ProgressBarLabelCount = "0%";
                    m_InstanceRef.Form1ProgressBarVisibleState = false;
                    this.strResponse.Close();
                    this.strLocal.Close();
                    return false;
                }

                myLog.LogReplace(myLog.LogLevelLittle, "Download Fortschritt: 100%...");
                m_InstanceRef.Form1ProgressBarLabelCount = "100%";
                m_InstanceRef.Form1ProgressBarVisibleState = false;
                this.strResponse.Close();
                this.strLocal.Close();

                m_InstanceRef.Form1ProgressBarVisibleState = false;

                return true;
            } // try
            catch (Exception ex)
            {
                // Streams may be null if the failure came before they were opened, hence the
                // checks; the local stream must be closed before the delete, and a file that was
                // never opened here is not touched.
                m_InstanceRef.Form1ProgressBarVisibleState = false;
                if (this.strLocal != null)
                    this.strLocal.Close();
                // File wieder löschen
                if (this.strLocal != null && System.IO.File.Exists(strLocalFile) == true)
                    System.IO.File.Delete(strLocalFile);
                myLog.Log(myLog.LogLevelAll, Environment.NewLine + "downloadFile Exception " + ex.Message.ToString());
                myLog.Log(myLog.LogLevelLittle, "Fehler beim Download der Datei - " + ex.Message.ToString() + "..." + Environment.NewLine);
                if (this.strResponse != null)
                    this.strResponse.Close();
                if (this.strLocal != null)
                    this.strLocal.Close();
                return false;
            } // catch
        } // downloadFile


		#endregion Download
    } // class Download
} // namespace
