/*
 * Folder helpers: a folder picker, a lookup from a path to its folder, and a recursive file
 * search. GetFilesToScan drives GetFilesFromDir, which walks folders depth first into one shared
 * list and records problems in myErrorMessages instead of throwing. After the walk, the collected
 * messages are logged and shown in one message box. myLog and InstanceRef must be set before a
 * recursive search, as both are read during it.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.InteropServices.ComTypes;

namespace SeriesEpisodeAutoRename
{
    class MyDir
    {
        private MyLogging m_myLog;
        private Form1 m_InstanceRef;
        private string m_myErrorMessages = "";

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
        /// Assigning appends the value plus a line break instead of replacing it, so messages build
        /// up over the instance's lifetime and cannot be reset through the property. Values already
        /// ending in a line break leave an empty line, which GetFilesToScan collapses for the log.
        /// </summary>
        public string myErrorMessages
        {
            get { return m_myErrorMessages; }
            set
            {
                m_myErrorMessages = m_myErrorMessages + value + Environment.NewLine;
            }
        }

        // Verzeichnis auswählen zum einlesen der Shows ...
        public string SelectDir(string initialDirectory)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = "Bitte wählen Sie ein Verzeichnis aus";

                // An empty start folder opens the dialog at C:\. Cancel returns "" and an
                // exception returns null, so callers must handle both.
                if (initialDirectory == "")
                {
                    folderBrowserDialog.SelectedPath = "C:\\";
                }
                else
                {
                    folderBrowserDialog.SelectedPath = initialDirectory;
                }

                DialogResult result = folderBrowserDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    return folderBrowserDialog.SelectedPath;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
                return null;
            }
        }

        // gibt das Herkunftsverzeichnis zurück, wenn ein Verzeichnis oder eine Datei übergeben wird
        public string MyGetDirName(string sCheck)
        {
            // Stays "" when the path names neither an existing file nor an existing folder, or
            // when the check throws.
            string sDir = "";
            try
            {
                bool isDir = Directory.Exists(sCheck);
                bool isFile = File.Exists(sCheck);

                if (isDir || isFile)
                {
                    if (isFile)
                    {
                        sDir = Path.GetDirectoryName(sCheck);
                    }
                    else
                    {
                        sDir = sCheck;
                    }
                }
            }

            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            return sDir;
        }

        /// <summary>
        /// Returns full paths matching sExt, a Directory.GetFiles pattern such as "*.mp3", under
        /// sDir, and also in subfolders when bDoSubDirs is set. The error report covers every
        /// message this instance has gathered so far.
        /// </summary>
        public string[] GetFilesToScan(string sDir, string sExt, bool bDoSubDirs)
        {
            ArrayList arrayFiles = new ArrayList();
            try
            {
                GetFilesFromDir(ref arrayFiles, sDir, sExt, bDoSubDirs);
                if (myErrorMessages != "")
                {
                    myLog.Log(myLog.LogLevelLittle, Environment.NewLine + myErrorMessages.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine) + Environment.NewLine);
                    MessageBox.Show("Folgende Fehler sind beim einlesen der Verzeichnisse/Dateien aufgetreten:" + Environment.NewLine + Environment.NewLine + myErrorMessages, "Fehler");
                }
            }

            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }

            // Non-empty entries are packed to the front of an array sized for all of them.
            string[] arrReturn = new string[arrayFiles.Count];
            int i2 = 0;
            for (int i = 0; i < arrayFiles.Count; i++)
            { 
                if (arrayFiles[i].ToString() != "")
                {
                    arrReturn[i2] = arrayFiles[i].ToString();
                    i2++;
                }
            }

            return arrReturn;
        }

        public void GetFilesFromDir(ref ArrayList aFiles, string sDir, string sExt, bool bDoSubDirs)
        {
            try
            {
                foreach (string f in Directory.GetFiles(sDir, sExt))
                {
                    // Paths of 261 characters or more are not returned; they are recorded as
                    // errors instead.
                    if (f.Length < 261)
                    {
                        aFiles.Add(f);
                    }
                    else
                    {
                        myErrorMessages = "Dateiname zu lang (" + f + ")" + Environment.NewLine;
                    }
                }

                if (bDoSubDirs)
                {
                    foreach (string d in Directory.GetDirectories(sDir))
                    {
                        // A stop request from the form ends the walk before the next subfolder,
                        // and files found so far are kept.
                        if (InstanceRef.StopAction) { return; }

                        GetFilesFromDir(ref aFiles, d, sExt, bDoSubDirs);
                        // Each subfolder is logged after its whole subtree has been searched.
                        myLog.Log(myLog.LogLevelLittle, d);
                    }
                }
            }
            catch (PathTooLongException)
            {
                // Files this call added before the exception stay in aFiles, and the caller's loop
                // goes on with the next sibling folder.
                myErrorMessages = "Verzeichnisname zu lang (" + sDir + ")" + Environment.NewLine;
            }

            catch (Exception ex)
            {
                myErrorMessages = ex.Message.ToString() + Environment.NewLine + "Verzeichnis: " + sDir;
            }
        }
    }

}
