/*
 * Renames chart MP3 files to match a saved chart web page (.mht or .htm) that lists new entries
 * and re-entries. doCannaPowerMHTFile first has parseCannaPowerMHT cut the two marked sections out
 * of the page, and getCannaPowerTitles turns each table row into a "NNN - title" string. It then
 * renames the page's folder using the date in its name, gathers .nfo, .mp3, .mht and .htm files
 * out of subfolders, and finally matches each MP3 name against the titles, renaming it via
 * GetNewFileName. Exceptions are caught and shown in a message box, or dropped silently when the
 * form's StopAction is set. myLog must be assigned before a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SeriesEpisodeAutoRename
{
    class Cannapower
    {
        private MyLogging m_myLog;
        private Form1 m_InstanceRef;
        private SeriesEpisodeAutoRename.Properties.Settings m_Settings;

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

        public SeriesEpisodeAutoRename.Properties.Settings Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        /// <summary>
        /// Folder the MP3 pass of the last run scanned: the renamed folder when the rename step
        /// ran, otherwise the folder the page lies in; stays "" until a run reaches that pass.
        /// </summary>
        private string m_sLastCannaPowerDir = "";

        public string sLastCannaPowerDir
        {
            get { return m_sLastCannaPowerDir; }
            set { m_sLastCannaPowerDir = value; }
        }


        /// <summary>
        /// Expects the path of an existing .mht or .htm file inside the chart folder. If the page
        /// can be read but its path names no existing file or folder, MyGetDirName returns "", and
        /// the run ends with the "ungültiges Verzeichnis" log entry.
        /// </summary>
        public void doCannaPowerMHTFile(string sMHTFile)
        {
            try
            {
                myLog.Log(myLog.LogLevelLittle, "MHT/HTM-Datei ausgewählt (" + sMHTFile + ")...");

                // Titles aus mht/htm-Datei holen
                string[] sTitles = parseCannaPowerMHT(sMHTFile);
                // Without titles (the parser has shown its error) nothing is renamed or moved.
                if (sTitles == null)
                {
                    return;
                }

                string sFileDirMainNew = "";
                string sDirParent = "";
                string sNewDir = "";

                MyDir myDir = new MyDir();
                myDir.InstanceRef = this.m_InstanceRef;
                myDir.myLog = myLog;

                List<string> lNotProcessed = new List<string>();

                // sDir is the folder holding the page; the rest of the run works on this folder or
                // its renamed form.
                string sDir = myDir.MyGetDirName(sMHTFile);

                // Verzeichnis umbenennen in den korrekten Namen
                if (Directory.Exists(sDir))
                {
                    myLog.Log(myLog.LogLevelAll, "Verzeichnis sDir '" + sDir + "'...");

                    // Only the name of the page's own folder is searched for a date, not the whole
                    // path; this is the folder that gets renamed.
                    string sFileDirMain = Directory.GetParent(sMHTFile).Name;

                    myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain '" + sFileDirMain + "'...");

                    // Date written day.month.year; the first match in the name is used, e.g.
                    // "Charts 07.03.2008" yields "German TOP100 Single Charts 2008-03-07 -
                    // Neueinsteiger".
                    Regex rDates1 = new Regex(@"([0-9]{2})[.]([0-9]{2})[.]([0-9]{4})");
                    Match matchDateDots = rDates1.Match(sFileDirMain);
                    if (matchDateDots.Success)
                    {
                        sFileDirMainNew = "German TOP100 Single Charts " + matchDateDots.Groups[3].ToString() + "-" + matchDateDots.Groups[2].ToString() + "-" + matchDateDots.Groups[1].ToString() + " - Neueinsteiger";
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDots.Groups[0].ToString() '" + matchDateDots.Groups[0].ToString() + "'...");
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDots.Groups[1].ToString() '" + matchDateDots.Groups[1].ToString() + "'...");
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDots.Groups[2].ToString() '" + matchDateDots.Groups[2].ToString() + "'...");
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDots.Groups[3].ToString() '" + matchDateDots.Groups[3].ToString() + "'...");
                        
                        sFileDirMainNew = "German TOP100 Single Charts " + matchDateDots.Groups[3].ToString() + "-" + matchDateDots.Groups[2].ToString() + "-" + matchDateDots.Groups[1].ToString() + " - Neueinsteiger";
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMainNew '" + sFileDirMainNew + "'...");
                    }
                    else
                    {
                        // Tried only when no dotted date is found; if neither form is present,
                        // sFileDirMainNew stays "" and the folder keeps its name.
                        Regex rDates2 = new Regex(@"([0-9]{4})[-]([0-9]{2})[-]([0-9]{2})");
                        Match matchDateDashes = rDates2.Match(sFileDirMain);
                        if (matchDateDashes.Success)
                        {
                            sFileDirMainNew = "German TOP100 Single Charts " + matchDateDashes.Groups[3].ToString() + "-" + matchDateDashes.Groups[2].ToString() + "-" + matchDateDashes.Groups[1].ToString() + " - Neueinsteiger";
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDashes.Groups[0].ToString() '" + matchDateDashes.Groups[0].ToString() + "'...");
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDashes.Groups[1].ToString() '" + matchDateDashes.Groups[1].ToString() + "'...");
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDashes.Groups[2].ToString() '" + matchDateDashes.Groups[2].ToString() + "'...");
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMain matchDateDashes.Groups[3].ToString() '" + matchDateDashes.Groups[3].ToString() + "'...");

                            // Final name keeps the year-month-day order, e.g. "2008-03-07" gives
                            // "German TOP100 Single Charts 2008-03-07 - Neueinsteiger".
                            sFileDirMainNew = "German TOP100 Single Charts " + matchDateDashes.Groups[1].ToString() + "-" + matchDateDashes.Groups[2].ToString() + "-" + matchDateDashes.Groups[3].ToString() + " - Neueinsteiger";
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis sFileDirMainNew '" + sFileDirMainNew + "'...");
                        }
                    }

                    // Everything up to sDir = sNewDir runs only when a date was found. Without
                    // one, no files are gathered or moved, but the MP3 pass below still renames
                    // files in the original folder.
                    if (sFileDirMainNew != "")
                    {
                        sDirParent = Path.GetDirectoryName(sDir);
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sDirParent '" + sDirParent + "'...");
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sDirParent\\sFileDirMainNew = " + sDirParent + "\\" + sFileDirMainNew + "'...");

                        myLog.Log(myLog.LogLevelAll, "Verzeichnis Directory.GetCurrentDirectory = " + Directory.GetCurrentDirectory().ToString() + "'...");

                        // Path.GetDirectoryName ends in a backslash only for a drive root such as
                        // "C:\", so "C:\Charts 07.03.2008" becomes "C:\German TOP100 ..." without
                        // a doubled separator.
                        if (!sDirParent.EndsWith("\\"))
                        {
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis NO ENDSWITH \\ = " + sDirParent.ToString() + "'...");
                            // mit abschließendem Backslash:
                            sNewDir = sDirParent + "\\" + sFileDirMainNew;
                        }
                        else
                        {
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis ENDSWITH \\ = " + sDirParent.ToString() + "'...");
                            // ohne abschließendem Backslash
                            sNewDir = sDirParent + sFileDirMainNew;
                        }
                        
                        // From here on sMHTFile points to where the page lies after the folder
                        // rename, and it is only used for logging.
                        sMHTFile = Path.Combine(sNewDir, Path.GetFileName(sMHTFile));

                        Directory.SetCurrentDirectory(sDirParent);

                        myLog.Log(myLog.LogLevelAll, "Verzeichnis Directory.GetCurrentDirectory 2 = " + Directory.GetCurrentDirectory().ToString() + "'...");

                        // A folder that already carries the target name is not moved.
                        if (sDir != sNewDir)
                        {
                            // An existing target folder is left as it is; the chosen folder then
                            // keeps its name and its files are gathered and renamed in it.
                            if (!Directory.Exists(sNewDir))
                            {
                                Directory.Move(sDir, sNewDir + "\\");
                                myLog.Log(myLog.LogLevelLittle, "Verzeichnis <" + sDir + "> wurde in <" + sNewDir + "> umbenannt");
                            }
                            else
                            {
                                myLog.Log(myLog.LogLevelAll, "Verzeichnis <" + sNewDir + "\\_Infos> bereits vorhanden");
                                sNewDir = sDir;
                            }
                        }
                        myLog.Log(myLog.LogLevelAll, "Verzeichnis sMHTFile NEW '" + sMHTFile + "'...");

                        // _Infos receives the .nfo, .mht and .htm files. It is created in
                        // whichever folder is processed, whether it was renamed or not.
                        if (!Directory.Exists(sNewDir + "\\_Infos"))
                        {
                            Directory.CreateDirectory(sNewDir + "\\_Infos");
                            myLog.Log(myLog.LogLevelLittle, "Verzeichnis <" + sNewDir + "\\_Infos> wurde erzeugt");
                        }
                        else
                        {
                            myLog.Log(myLog.LogLevelAll, "Verzeichnis <" + sNewDir + "\\_Infos> bereits vorhanden");
                        }


                        // One MyFile and a separate MyDir serve the four gathering scans below.
                        // Each scan is recursive, so files in _Infos and in other subfolders are
                        // found too.
                        MyFile myFile = new MyFile();
                        myFile.InstanceRef = this.m_InstanceRef;
                        myFile.myLog = myLog;

                        MyDir myDir2 = new MyDir();
                        myDir2.InstanceRef = this.m_InstanceRef;
                        myDir2.myLog = myLog;

                        string[] arrayFiles1 = myDir2.GetFilesToScan(sNewDir, "*.nfo", true);
                        foreach (string sFile in arrayFiles1)
                        {
                            // .nfo files directly in the folder stay there. Those in subfolders go
                            // into _Infos unless a file of that name already exists there; a file
                            // already in _Infos has itself as target, so the same File.Exists
                            // check leaves it alone.
                            if (Path.GetDirectoryName(sFile) != sNewDir)
                            {
                                string sFileNew = sNewDir + "\\_Infos\\" + Path.GetFileName(sFile);
                                if (!File.Exists(sFileNew))
                                {
                                    myFile.MoveFile(sFile, sFileNew);
                                    myLog.Log(myLog.LogLevelLittle, "Datei <" + sFile + "> wurde verschoben nach <" + sNewDir + "\\_Infos>");
                                }
                            }
                        }

                        string[] arrayFiles2 = myDir2.GetFilesToScan(sNewDir, "*.mp3", true);
                        foreach (string sFile in arrayFiles2)
                        {
                            // MP3s from every subfolder, _Infos included, are pulled up into the
                            // main folder so the renaming pass finds them on one level. A name
                            // already present there blocks the move, and that file stays where it
                            // is.
                            if (Path.GetDirectoryName(sFile) != sNewDir)
                            {
                                string sFileNew = sNewDir + "\\" + Path.GetFileName(sFile);
                                if (!File.Exists(sFileNew))
                                {
                                    myFile.MoveFile(sFile, sFileNew);
                                    myLog.Log(myLog.LogLevelLittle, "Datei <" + sFile + "> wurde verschoben nach <" + sNewDir + ">");
                                }
                            }
                        }

                        string[] arrayFiles3 = myDir2.GetFilesToScan(sNewDir, "*.mht", true);
                        foreach (string sFile in arrayFiles3)
                        {
                            // Pages are moved into _Infos from the main folder as well as from
                            // subfolders, which includes the chosen page. One already inside
                            // _Infos targets its own path, so the File.Exists check keeps it in
                            // place.
                            if (Path.GetDirectoryName(sFile) != sNewDir + "\\_Infos\\")
                            {

                                myLog.Log(myLog.LogLevelAll, "mht-Datei <" + sFile + "> verschieben nach <" + sNewDir + "\\_Infos\\>");


                                string sFileNew = sNewDir + "\\_Infos\\" + Path.GetFileName(sFile);
                                if (!File.Exists(sFileNew))
                                {
                                    myFile.MoveFile(sFile, sFileNew);
                                    myLog.Log(myLog.LogLevelLittle, "Datei <" + sFile + "> wurde verschoben nach <" + sNewDir + "\\_Infos\\>");
                                }
                            }
                        }

                        string[] arrayFiles4 = myDir2.GetFilesToScan(sNewDir, "*.htm", true);
                        foreach (string sFile in arrayFiles4)
                        {
                            // Same handling for .htm pages as for the .mht pages above.
                            if (Path.GetDirectoryName(sFile) != sNewDir + "\\_Infos\\")
                            {

                                myLog.Log(myLog.LogLevelAll, "htm-Datei <" + sFile + "> verschieben nach <" + sNewDir + "\\_Infos\\>");


                                string sFileNew = sNewDir + "\\_Infos\\" + Path.GetFileName(sFile);
                                if (!File.Exists(sFileNew))
                                {
                                    myFile.MoveFile(sFile, sFileNew);
                                    myLog.Log(myLog.LogLevelLittle, "Datei <" + sFile + "> wurde verschoben nach <" + sNewDir + "\\_Infos\\>");
                                }
                            }
                        }

                        // Makes the reading pass below work in the renamed folder.
                        sDir = sNewDir;

                    }
                    else
                    {
                        myLog.Log(myLog.LogLevelLittle, "Verzeichnis konnte nicht umbenannt werden!");
                    }
                }


                // Verzeichnis einlesen
                if (Directory.Exists(sDir))
                {
                    m_sLastCannaPowerDir = sDir.ToString();

                    myLog.Log(myLog.LogLevelLittle, "prüfe Verzeichnis '" + sDir + "'...");


                    // Dateiliste holen
                    string[] arrayFiles = myDir.GetFilesToScan(sDir, "*.mp3", true);
                    // The scan is recursive. An MP3 left in a subfolder, for example because its
                    // name already existed in the main folder, is renamed inside that subfolder,
                    // since the new path is built from sFileDir.
                    foreach (string sFileName in arrayFiles)
                    {
                        myLog.Log(myLog.LogLevelLittle, Environment.NewLine + "prüfe Datei '" + sFileName + "'...");

                        string sFileDir = Path.GetDirectoryName(sFileName);
                        string sFileNameNoPath = Path.GetFileName(sFileName).ToLower().Replace("_", " ");
                        bool found = sFileNameNoPath.Contains("%28");
                        while (found)
                        {
                            sFileNameNoPath = sFileNameNoPath.Replace("%28", "(");
                            found = sFileNameNoPath.Contains("%28");
                        }

                        found = sFileNameNoPath.Contains("%29");
                        while (found)
                        {
                            sFileNameNoPath = sFileNameNoPath.Replace("%29", ")");
                            found = sFileNameNoPath.Contains("%29");
                        }

                        // Base form for comparison: the name without extension, lowercased, with
                        // underscores read as spaces, e.g. "Simon_&_Garfunkel_-_Mrs._Robinson.mp3"
                        // gives "simon & garfunkel - mrs. robinson".
                        string sFileNameLCNoExt = Path.GetFileNameWithoutExtension(sFileName).ToLower().Replace("_", " ");
                        string sFileNameNew = "";

                        // Normalisation shared by file names and titles, applied in this order
                        // with keyList[i] replaced by valList[i]: dots and underscores are
                        // dropped, %28 and %29 become brackets, and "&" becomes "and".
                        List<string> keyList = new List<string>();
                        List<string> valList = new List<string>();
                        keyList.Add(".");
                        valList.Add("");
                        keyList.Add("_");
                        valList.Add("");
                        keyList.Add("%28");
                        valList.Add("(");
                        keyList.Add("%29");
                        valList.Add(")");
                        keyList.Add("&");
                        valList.Add("And");

                        // The example above becomes "simon and garfunkel - mrs robinson".
                        string sFileNameLCNoExtBarebone = sFileNameLCNoExt.ToLower();
                        int i = 0;
                        foreach (string sKeyA in keyList)
                        {
                            string sValA = valList.ElementAt(i);
                            sFileNameLCNoExtBarebone = sFileNameLCNoExtBarebone.Replace(sKeyA.ToLower(), sValA.ToLower());
                            i++;
                        }


                        // Titles are tried in list order at three levels. First, the full title
                        // including its position equals the file name, ignoring case. Second, the
                        // normalised title without position equals the normalised name. Third, the
                        // normalised title starts with the normalised name. The first two levels
                        // end the search. A prefix match is only remembered, so a later prefix
                        // match replaces it and a later full match overrides it.
                        foreach (string sMyTitle in sTitles)
                        {
                            myLog.Log(myLog.LogLevelAll, "sTitle = '" + sMyTitle + "' / sFileNameLCNoExt = '" + sFileNameLCNoExt + "'");

                            // Cuts off everything up to the first " - ", which for titles built by
                            // getCannaPowerTitles is the position prefix, e.g. "012 - Simon &
                            // Garfunkel - Mrs. Robinson" gives "Simon & Garfunkel - Mrs.
                            // Robinson".
                            int iPos = sMyTitle.IndexOf(" - ");

                            string sMyTitleWithoutPos = sMyTitle.Substring(iPos + 3);

                            string sMyTitleWithoutPosLC = sMyTitleWithoutPos.ToLower();

                            i = 0;
                            foreach (string sKeyB in keyList)
                            {
                                string sValB = valList.ElementAt(i);
                                sMyTitleWithoutPosLC = sMyTitleWithoutPosLC.Replace(sKeyB.ToLower(), sValB.ToLower());
                                i++;
                            }


                            myLog.Log(myLog.LogLevelAll, "sTitleWithoutPos = '" + sMyTitleWithoutPos + "'");
                            myLog.Log(myLog.LogLevelAll, "sTitleLCWithoutPosBarebone = '" + sMyTitleWithoutPosLC + "'");
                            myLog.Log(myLog.LogLevelAll, "sFileNameLCNoExtBarebone = '" + sFileNameLCNoExtBarebone + "'" + Environment.NewLine);



                            // A file renamed by an earlier run matches here. Its new path then
                            // differs at most in letter case, so it is logged as already correct.
                            if (sMyTitle.ToLower() == sFileNameLCNoExt.ToLower())
                            {
                                string sMyNewFileName = GetNewFileName(sMyTitle);
                                sFileNameNew = sFileDir + "\\" + sMyNewFileName + ".mp3";
                                break;
                            }
                            else
                            {
                                // Matches the normalised example above: "simon and garfunkel - mrs
                                // robinson" on both sides, so the file becomes "012 - Simon &
                                // Garfunkel - Mrs. Robinson.mp3".
                                if (sMyTitleWithoutPosLC == sFileNameLCNoExtBarebone)
                                {
                                    string sMyNewFileName = GetNewFileName(sMyTitle);
                                    sFileNameNew = sFileDir + "\\" + sMyNewFileName + ".mp3";
                                    break;
                                }
                                else
                                {
                                    // For example, a file "Simon_&_Garfunkel.mp3" normalises to
                                    // "simon and garfunkel", a prefix of the title. An empty
                                    // normalised name is a prefix of every title, so the last
                                    // title in the list is taken.
                                    if (sMyTitleWithoutPosLC.StartsWith(sFileNameLCNoExtBarebone))
                                    {
                                        string sMyNewFileName = GetNewFileName(sMyTitle);
                                        sFileNameNew = sFileDir + "\\" + sMyNewFileName + ".mp3";
                                    }
                                }
                            }
                        }
                        // sFileNameNew is empty only when no title matched at any level.
                        if (sFileNameNew != "")
                        {
                            // The comparison ignores case, so a file whose name differs only in
                            // letter case is not renamed.
                            if (sFileName.ToLower() != sFileNameNew.ToLower())
                            {
                                MyFile myFile = new MyFile();
                                myFile.InstanceRef = this.m_InstanceRef;
                                myFile.myLog = myLog;
                                // The rename is logged only when MoveFile reports success; a false
                                // result writes nothing here.
                                if (myFile.MoveFile(sFileName, sFileNameNew))
                                {
                                    myLog.Log(myLog.LogLevelLittle, "Datei umbenannt von '" + sFileName.ToString() + "' in '" + sFileNameNew.ToString() + "'");
                                }
                            }
                            else
                            {
                                myLog.Log(myLog.LogLevelLittle, "Dateiname ist bereits korrekt - '" + sFileName.ToString() + "'");
                            }
                        }
                        else
                        {
                            lNotProcessed.Add(sFileName.ToString());
                            myLog.Log(myLog.LogLevelLittle, "keine Übereinstimmung gefunden - '" + sFileName.ToString() + "'");
                        }
                    }

                    // The header is written once, before the first unmatched file; when every file
                    // matched, only "Abgeschlossen!" follows.
                    int iNotProcessedCount = 0;
                    foreach (string sNPFN in lNotProcessed)
                    {
                        if (iNotProcessedCount == 0)
                        {
                            myLog.Log(myLog.LogLevelLittle, Environment.NewLine + Environment.NewLine + "Folgende Datei(en) konnten nicht automatisch verarbeitet werden:");
                        }
                        myLog.Log(myLog.LogLevelLittle, "- " + sNPFN.ToString());
                        iNotProcessedCount++;
                    }

                    myLog.Log(myLog.LogLevelLittle, Environment.NewLine + Environment.NewLine + "Abgeschlossen!");

                }
                else
                {
                    myLog.Log(myLog.LogLevelLittle, Environment.NewLine + Environment.NewLine + "ungültiges Verzeichnis '" + sDir + "' - Aktion abgebrochen!");
                }

            }
            catch (Exception exc)
            {
                // Any exception stops the run where it occurred, keeps the moves and renames
                // already done, and shows the full exception text.
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Makes a title usable as a file name by turning "*", "/", "\", "?", ":", """, "<", ">"
        /// and "|" into "_", e.g. "001 - AC/DC" becomes "001 - AC_DC". Other characters are kept.
        /// </summary>
        public string GetNewFileName(string sTitle)
        {
            try
            {
                string sMyNewFileName = sTitle;
                List<string> keyList = new List<string>();
                List<string> valList = new List<string>();
                keyList.Add("*");
                valList.Add("_");
                keyList.Add("/");
                valList.Add("_");
                keyList.Add("\\");
                valList.Add("_");
                keyList.Add("?");
                valList.Add("_");
                keyList.Add(":");
                valList.Add("_");
                keyList.Add("\"");
                valList.Add("_");
                keyList.Add("<");
                valList.Add("_");
                keyList.Add(">");
                valList.Add("_");
                keyList.Add("|");
                valList.Add("_");
                int i = 0;
                foreach (string sKey in keyList)
                {
                    string sVal = valList.ElementAt(i);
                    // ToLower leaves these symbols unchanged, so only the listed characters are
                    // replaced and the title's letter case is kept.
                    sMyNewFileName = sMyNewFileName.Replace(sKey.ToLower(), sVal.ToLower());
                    i++;
                }
                return sMyNewFileName;
            }
            catch (Exception exc)
            {
                // When the form's StopAction is set, the error is dropped without a message. null
                // is returned either way, and m_InstanceRef must be set because it is read here.
                if (m_InstanceRef.StopAction) { return null; }
                MessageBox.Show(exc.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the titles of the "Neueinsteiger" section followed by those of the
        /// "Wiedereinsteiger" section, each as "NNN - title". A section whose start marker is
        /// missing adds nothing, so a page with neither marker yields an empty array, and then
        /// every MP3 ends up listed as unmatched. On a read or cut error, the method returns null
        /// after the message.
        /// </summary>
        private string[] parseCannaPowerMHT(string sFileName)
        {
            try
            {
                ArrayList aCPNew = new ArrayList();

                ArrayList aCPNewEnt = new ArrayList();
                ArrayList aCPReEnt = new ArrayList();

                // The whole page is read into one string, and the reader is closed before any
                // parsing.
                StreamReader sr = new StreamReader(sFileName);
                String line = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();

                string sCPNewEnt = "";
                string sCPReEnt = "";

                int p1 = -1;
                int p2 = -1;
                int p3 = -1;
                int p4 = -1;

                p1 = line.IndexOf("<!-- Anfang Neueinsteiger");
                // A start marker at index 0 counts as missing. If the end marker is absent or
                // comes before the start, Substring gets a negative length and throws, and the
                // method returns null.
                if (p1 > 0)
                {
                    p2 = line.IndexOf("<!-- Ende Neueinsteiger");
                    sCPNewEnt = line.Substring(p1, p2 - p1);
                    // Removes "=" followed by a line break, so tags and titles split across lines
                    // in the saved page become contiguous before splitting.
                    sCPNewEnt = sCPNewEnt.Replace("=" + Environment.NewLine, "");
                    aCPNewEnt = getCannaPowerTitles(sCPNewEnt);
                }

                p3 = line.IndexOf("<!-- Anfang Wiedereinsteiger");
                if (p3 > 0)
                {
                    p4 = line.IndexOf("<!-- Ende Wiedereinsteiger");

                    sCPReEnt = line.Substring(p3, p4 - p3);
                    sCPReEnt = sCPReEnt.Replace("=" + Environment.NewLine, "");
                    aCPReEnt = getCannaPowerTitles(sCPReEnt);
                }

                // New entries come first, then re-entries; the MP3 matching walks the titles in
                // this order.
                aCPNew.AddRange(aCPNewEnt);
                aCPNew.AddRange(aCPReEnt);

                string[] ACPN = new string[aCPNew.Count];

                int icp = 0;
                // Only "&amp;" with a space on each side is unescaped; other HTML entities stay in
                // the titles.
                string[] keyList = { " &amp; " };
                string[] valList = { " & " };

                // ACPN has exactly aCPNew.Count slots, and icp advances in step with the loop, so
                // each title is unescaped into its own slot.
                foreach (string val in aCPNew)
                {
                    ACPN[icp] = aCPNew[icp].ToString();
                    string sToReplace = aCPNew[icp].ToString();
                    int i = 0;
                    foreach (string sKey in keyList)
                    {
                        string sVal = valList[i];
                        sToReplace = sToReplace.Replace(sKey, sVal);
                        i++;
                    }
                    ACPN[icp] = sToReplace;
                    icp++;
                }
                return ACPN;
            }
            catch (Exception exc)
            {
                if (m_InstanceRef.StopAction) { return null; }
                MessageBox.Show(exc.Message.ToString());
                return null;
            }

        }

        /// <summary>
        /// Turns one section of table markup into "NNN - title" strings. The text is split at every
        /// "&lt;tr" and each row at every "&lt;/font"; from the first two pieces, the text after
        /// the last "&gt;" becomes the position and the title. For example,
        /// "&lt;tr&gt;&lt;td&gt;&lt;font&gt;7&lt;/font&gt;&lt;/td&gt;&lt;td&gt;&lt;font&gt;Artist -
        /// Song&lt;/font&gt;" gives "007 - Artist - Song". Later pieces are ignored.
        /// </summary>
        private ArrayList getCannaPowerTitles(string sText)
        {
            try
            {
                ArrayList a = new ArrayList();
                Regex r1 = new Regex(@"<tr");
                string[] aSearch1 = r1.Split(sText);
                foreach (string sSearch1 in aSearch1)
                {
                    int c = 0;
                    string sCounter = "";
                    string sTitle = "";
                    Regex r2 = new Regex(@"</font");
                    string[] aSearch2 = r2.Split(sSearch1);

                    foreach (string sSearch2 in aSearch2)
                    {
                        c++;
                        int pos = sSearch2.LastIndexOf(">");
                        if (c == 1)
                        {
                            // Padded to at least three digits, e.g. "7" gives "007" and "12" gives
                            // "012". A piece without ">" is taken whole, since pos + 1 is then 0.
                            sCounter = sSearch2.Substring(pos + 1).Trim().PadLeft(3, '0');
                        }
                        else
                        {
                            if (c == 2)
                            {
                                sTitle = sSearch2.Substring(pos + 1).Trim();
                            }
                        }
                    }

                    // Rows without position text are dropped, because PadLeft turns "" into "000";
                    // this covers the text before the first "<tr". A row whose position reads "0"
                    // is dropped as well.
                    if (sCounter != "000")
                    {
                        a.Add(sCounter + " - " + sTitle);
                    }

                }

                return a;
            }
            catch (Exception exc)
            {
                if (m_InstanceRef.StopAction) { return null; }
                MessageBox.Show(exc.Message.ToString());
                return null;
            }
        }
        /// <summary>
        /// Splits testString at each occurrence of split, e.g. "a--b--c" at "--" gives "a", "b",
        /// "c". A separator at the end adds a trailing empty string, and no occurrence returns the
        /// whole string as the only element.
        /// </summary>
        private string[] SplitByString(string testString, string split)
        {
            try
            {
                int MatchIndex = 0;
                int NextSearch = 0;
                // Match positions are collected first; a non-empty separator cannot match more
                // often than there are characters, so Length + 1 slots suffice.
                int[] Matches = new int[testString.Length + 1];

                while (NextSearch < testString.Length)
                {
                    int resultIndex = testString.IndexOf(split, NextSearch);
                    if (resultIndex != -1)
                    {
                        Matches[MatchIndex++] = resultIndex;
                        NextSearch = resultIndex + split.Length;
                    }
                    else NextSearch = testString.Length;
                }

                // Extract the substrings
                string[] Result = new string[MatchIndex + 1];

                if (MatchIndex == 0)
                    Result[0] = testString;
                else
                {
                    // With matches at 1 and 4 in "a--b--c", MatchIndex drops from 2 to 1.
                    // Result[0] = "a", the loop fills Result[1] = "b" between the two matches, and
                    // Result[2] = "c" after the last one.
                    MatchIndex--;
                    Result[0] = testString.Substring(0, Matches[0]);
                    for (int i = 0; i < MatchIndex; i++)
                        Result[i + 1] = testString.Substring(Matches[i] + split.Length, Matches[i + 1] - Matches[i] - split.Length);
                    Result[MatchIndex + 1] = testString.Substring(Matches[MatchIndex] + split.Length);
                }

                return Result;
            }
            catch (Exception exc)
            {
                if (m_InstanceRef.StopAction) { return null; }
                MessageBox.Show(exc.Message.ToString());
                return null;

            }
        }

    }
}
