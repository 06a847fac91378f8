/*
 * Downloads the files linked from a chart page into a dated folder, then hands the saved page to
 * the rename step. readChartWebsite saves the page with absolute stylesheet and script references
 * and gets link URLs from parseCannaPowerURLs, which cuts out marked sections and scans them with
 * getCannaPowerURLs. For each link, readDownloadWebsite extracts a file URL with
 * doDecryptFileNameURL and saves it through doDownloadFile and doDownloadOneFile, which streams it
 * while driving the form's progress bar. readChartWebsite sets m_strTargetPath before any
 * download, the download methods set m_bErrorDownloading for it to read after the loop, and
 * InstanceRef.StopAction is polled throughout to stop early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Security;
using System.Web;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace SeriesEpisodeAutoRename
{
    /// <summary>
    /// myLog, InstanceRef and Settings have no defaults and are dereferenced without null checks,
    /// so all three must be set before readChartWebsite is called.
    /// </summary>
    class CannapowerDownload
    {
        private MyLogging m_myLog = null;
        private Form1 m_InstanceRef = null;
        private SeriesEpisodeAutoRename.Properties.Settings m_Settings = null;
        /// <summary>
        /// readChartWebsite replaces this with the dated run folder, and readDownloadWebsite joins
        /// each file name onto it. If readDownloadWebsite is called on its own, files are written
        /// under this default root.
        /// </summary>
        private string m_strTargetPath = @"C:\";
        private int m_iRetryCount = 0;
        /// <summary>
        /// doDownloadFile and readDownloadWebsite set this to true on any failed download, and
        /// readChartWebsite reads it after the loop to ask whether to go on with renaming. No
        /// method in the class sets it back to false.
        /// </summary>
        private bool m_bErrorDownloading = false;
        /// <summary>
        /// This is set only when the platform supports the taskbar API, and every taskbar call in
        /// readChartWebsite is guarded by it.
        /// </summary>
        private bool m_UseTaskbarProgressbar = false;
        private bool m_bStop = false;
        private List<CannapowerLink> m_listCannapowerLinks = new List<CannapowerLink>();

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

        public bool stop
        {
          set { m_bStop = value; }
        }
        
        public List<CannapowerLink> listCannapowerLinks
        {
            get { return m_listCannapowerLinks; }
            set { m_listCannapowerLinks = value; }
        }

        /// <summary>
        /// Runs the whole job for the chart of dChartDate: it saves the page, collects the link
        /// URLs, downloads each one, reports errors and then offers the rename step. Nothing is
        /// returned; outcomes go to the log, message boxes and the taskbar state.
        /// </summary>
        public void readChartWebsite(string strURL,
                                     DateTime dChartDate)
        {
            bool bDoRename = true;
            bool bHadError = false;
            string strCannapowerMHTFile = "";
            WebClient wc = new WebClient();
            wc.Proxy = null;
            
            // Each part is zero-padded for the folder and file names, e.g. day 5 becomes 05, while
            // month 11 stays 11.
            string sDay = dChartDate.Day.ToString().PadLeft(2,'0').ToString();
            string sMonth = dChartDate.Month.ToString().PadLeft(2, '0').ToString();
            string sYear = dChartDate.Year.ToString().PadLeft(4, '0').ToString();
            // An empty setting ends the run before any folder is created or anything is
            // downloaded.
            string sTargetPath = Settings.CannaPowerDir.ToString();

            if (sTargetPath == "")
            {
                MessageBox.Show("Das Zielverzeichnis wurde nicht in den Optionen eingetragen! Aktion kann nicht fortgesetzt werden!");
                return;
            }
            
            // This folder is also where readDownloadWebsite later puts every downloaded file.
            m_strTargetPath = Path.Combine(sTargetPath,
                                           "German TOP100 Single Charts " + sYear + "-" + sMonth + "-" + sDay + " - Neueinsteiger");

            myLog.Log(myLog.LogLevelLittle, "Webseite einlesen <" + strURL + ">..." + Environment.NewLine);

            try
            {
                // The page bytes are decoded as UTF-8 whatever charset the server declares.
                byte[] dataOfPage = wc.DownloadData(strURL);
                UTF8Encoding myEncoderUTF8 = new UTF8Encoding();
                string sPageText = myEncoderUTF8.GetString(dataOfPage);
                myLog.Log(myLog.LogLevelAll, "sPageText = " + sPageText + Environment.NewLine);
                myLog.Log(myLog.LogLevelAll, "m_strTargetPath = " + m_strTargetPath + Environment.NewLine);

                // CreatePath swallows its own errors, so a folder that can't be made shows up only
                // when the WriteAllText below fails, which lands in the general catch.
                CreatePath(m_strTargetPath);
                
                // The saved copy sits inside the run folder, and this path is what
                // doCannaPowerMHTFile receives at the end.
                strCannapowerMHTFile = m_strTargetPath + @"\German TOP100 Single Charts " + sYear + "-" + sMonth + "-" + sDay + " - Neueinsteiger.htm";
                
                // Everything up to and including the last slash is the base, e.g. a URL ending in
                // /x/page.htm gives a base ending in /x/. The two Replace calls prefix it so the
                // saved copy still refers to the stylesheet and script on the server.
                int iStart = strURL.LastIndexOf("/");
                string strURLBase = strURL.Substring(0, iStart + 1);
                sPageText = sPageText.Replace("href=\"cp.css\"", "href=\"" + strURLBase + "cp.css\"");
                sPageText = sPageText.Replace("src=\"charts.js\"", "src=\"" + strURLBase + "charts.js\"");
                File.WriteAllText(strCannapowerMHTFile, sPageText);
                myLog.Log(myLog.LogLevelAll, "2 x " + Environment.NewLine);

                // The result holds the new-entry URLs first, then the re-entry ones. A page
                // without the marker text gives an empty array, not null.
                string[] sURLs = parseCannaPowerURLs(sPageText);

                myLog.Log(myLog.LogLevelAll, "3 x " + Environment.NewLine);

                // parseCannaPowerURLs returns null when stopped or on error (its error box is shown
                // already), so both checks have to come before sURLs is used.
                if (InstanceRef.StopAction == true || sURLs == null)
                {
                  return;
                }

                long lURLCount = sURLs.Count();
                long lCount = 0;

                // On platforms without taskbar support the flag stays false and all progress calls
                // are skipped. The TaskbarManager instance is fetched once and kept on the form.
                if (TaskbarManager.IsPlatformSupported == true)
                {
                  m_UseTaskbarProgressbar = true;
                  if (InstanceRef.FormTaskbarManager == null)
                  {
                    InstanceRef.FormTaskbarManager = TaskbarManager.Instance;
                  }
                  InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.Normal);
                }
               
                if (sURLs.Count() > 0)
                {
                    foreach (string sURL in sURLs)
                    {
                        lCount = lCount + 1;
                        myLog.Log(myLog.LogLevelLittle, Environment.NewLine + "Verarbeite URL " + lCount.ToString() + " von " + lURLCount.ToString() + "...");
                        // readDownloadWebsite catches its own errors and only sets
                        // m_bErrorDownloading, so one failing link doesn't end the loop.
                        readDownloadWebsite(sURL);

                        // This is checked after each link, so a stop takes effect between
                        // downloads; the taskbar state is cleared before leaving.
                        if (InstanceRef.StopAction == true)
                        {
                          if (m_UseTaskbarProgressbar == true)
                          {
                            InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.NoProgress);
                          }

                          break;
                        }

                        if (m_UseTaskbarProgressbar == true)
                        {
                          // This equals 100 * lCount / lURLCount. With 4 URLs it gives 100 / (4 /
                          // 1) = 25 after the first link and 100 after the last; the double
                          // division keeps fractions until the final cast.
                          double dPercent = 100 / (((double)lURLCount) / lCount);
                          InstanceRef.setTBProgressBarValue(InstanceRef.FormTaskbarManager, (int)dPercent);
                        }
                    }
                    if (m_UseTaskbarProgressbar == true)
                    {
                      InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.NoProgress);
                    }

                    // A stop skips both the error prompt and the rename offer.
                    if (InstanceRef.StopAction == true)
                    {
                      return;
                    }
                }

                // The value is copied so the taskbar can be reset once the rename prompt below is
                // done.
                bHadError = m_bErrorDownloading;
                myLog.Log(myLog.LogLevelAll, Environment.NewLine + "m_bErrorDownloading " + bHadError.ToString());
                if (bHadError == true)
                {
                  if (m_UseTaskbarProgressbar == true)
                  {
                    InstanceRef.setTBProgressBarValue(InstanceRef.FormTaskbarManager, 100);
                    InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.Error);
                  }
                  // Answering anything but Yes clears bDoRename, which turns the later rename
                  // prompt into an automatic No.
                  DialogResult dResult = MessageBox.Show("Fehler beim Download der Dateien! Fortsetzen mit umbennen der Dateien?", "Frage", MessageBoxButtons.YesNo);

                  if (dResult != DialogResult.Yes)
                    bDoRename = false;
                }

                // The rename offer is shown when any URLs were found, unless the user declined to
                // go on after download errors, and it needs the saved page path to be set.
                if (sURLs.Count() > 0)
                {
                  myLog.Log(myLog.LogLevelAll, Environment.NewLine + "bDoRename " + bDoRename.ToString());
                  // When bDoRename is false, no second box appears and dResult is simply No.
                  DialogResult dResult = bDoRename ? MessageBox.Show("Fortsetzen mit umbennen der Dateien?", "Hinweis", MessageBoxButtons.YesNo) : DialogResult.No;

                  if (dResult == DialogResult.Yes)
                  {
                    if ((strCannapowerMHTFile != null) && (strCannapowerMHTFile != ""))
                    {
                      // The rename step gets the same form and log, but it is handed only the
                      // saved page path.
                      Cannapower myCannapower = new Cannapower();
                      myCannapower.InstanceRef = InstanceRef;
                      myCannapower.myLog = m_myLog;
                      myCannapower.doCannaPowerMHTFile(strCannapowerMHTFile);
                    }
                  }
                }
                else
                {
                  // When no links are found, the taskbar shows a full bar in the error state while
                  // the box is up, and is reset to empty afterwards.
                  if (m_UseTaskbarProgressbar == true)
                  {
                    InstanceRef.setTBProgressBarValue(InstanceRef.FormTaskbarManager, 100);
                    InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.Error);
                  }
                  MessageBox.Show("Es wurden keine Dateien zum herunterladen gefunden!", "Hinweis");
                  if (m_UseTaskbarProgressbar == true)
                  {
                    InstanceRef.setTBProgressBarValue(InstanceRef.FormTaskbarManager, 0);
                    InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.NoProgress);
                  }
                }
                // After a run with errors, the error state set above is cleared once the prompts
                // are done.
                if (bHadError == true)
                {
                  if (m_UseTaskbarProgressbar == true)
                  {
                    InstanceRef.setTBProgressBarValue(InstanceRef.FormTaskbarManager, 0);
                    InstanceRef.setTBProgressState(InstanceRef.FormTaskbarManager, TaskbarProgressBarState.NoProgress);
                  }
                }
            }
            catch (WebException ex)
            {
              // Failures while fetching or saving the chart page end up here. After a user stop
              // they are dropped without a message.
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelLittle, ex.Message.ToString() + Environment.NewLine);
              MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelLittle, ex.Message.ToString() + Environment.NewLine);
              MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Collects link URLs from the regions between the Anfang and Ende comment markers, for new
        /// entries and then re-entries. It returns null after a stop or after an exception has been
        /// shown in a message box.
        /// </summary>
        private string[] parseCannaPowerURLs(string sText)
        {
          try
          {
            ArrayList aList = new ArrayList();

            // Without this text no region is searched, and the result is an empty array.
            if (sText.Contains("Neueinsteiger vom ") == true)
            {
              ArrayList aListNEWCome = new ArrayList();
              ArrayList aListNEWLeft = new ArrayList();
              ArrayList aListRETURN = new ArrayList();

              string sNEWComeSection = "";
              string sNEWLeftSection = "";
              string sNEWLeftSection2 = "";
              string sRETURNSection = "";

              int iNEWComeSection = -1;
              int iNEWComeSectionEnd = -1;
              int iRETURNSection = -1;
              int iRETURNSectionEnd = -1;

              iNEWComeSection = sText.IndexOf("<!-- Anfang Neueinsteiger");

              // The test is > 0, so a marker at position 0 counts as absent. If the end marker is
              // missing, IndexOf gives -1, Substring throws, and the catch turns that into a
              // message box and null.
              if (iNEWComeSection > 0)
              {
                iNEWComeSectionEnd = sText.IndexOf("<!-- Ende Neueinsteiger");
                sNEWComeSection = sText.Substring(iNEWComeSection, iNEWComeSectionEnd - iNEWComeSection);
                // This removes the quoted-printable soft line break (an equals sign right before a
                // line break), rejoining split lines before the links are searched.
                sNEWComeSection = sNEWComeSection.Replace("=" + Environment.NewLine, "");

                aListNEWCome = getCannaPowerURLs(sNEWComeSection);

                if (InstanceRef.StopAction == true)
                {
                  return null;
                }
              }

              iRETURNSection = sText.IndexOf("<!-- Anfang Wiedereinsteiger");

              if (iRETURNSection > 0)
              {
                iRETURNSectionEnd = sText.IndexOf("<!-- Ende Wiedereinsteiger");
                sRETURNSection = sText.Substring(iRETURNSection, iRETURNSectionEnd - iRETURNSection);
                sRETURNSection = sRETURNSection.Replace("=" + Environment.NewLine, "");

                aListRETURN = getCannaPowerURLs(sRETURNSection);

                if (InstanceRef.StopAction == true)
                {
                  return null;
                }
              }

              if (InstanceRef.StopAction == true)
              {
                return null;
              }

              string sBegin = "<font class=\"a3\"><a target=\"_blank\" href=\"";
              string sEnd = "\" onfocus=\"this.blur()\">";

              int iBegin = -1;
              int iBeginIndex = -1;
              int iEnd = -1;
              int iEndIndex = -1;

              iBegin = sText.IndexOf(sBegin);
              iEnd = iBegin + 1;
              if (iBegin > 0)
              {
                iEnd = sText.IndexOf(sEnd);
                sNEWLeftSection = sText.Substring(iBegin + sBegin.Length, iEnd - (iBegin + sBegin.Length));

                aListNEWLeft.AddRange(getCannaPowerURLs(sNEWLeftSection));
              }

              iBeginIndex = sText.IndexOf(sBegin, iEnd);
              if (iBeginIndex > 0)
              {
                iEndIndex = sText.IndexOf(sEnd, iEnd + 1);
                sNEWLeftSection2 = sText.Substring(iBeginIndex + sBegin.Length, iEndIndex - (iBeginIndex + sBegin.Length));

                aListNEWLeft.AddRange(getCannaPowerURLs(sNEWLeftSection2));
              }

              aList.AddRange(aListNEWCome);
              aList.AddRange(aListRETURN);
            }

            // The ArrayList is copied into a string array, with a stop check after each item.
            string[] sList = new string[aList.Count];
            int iCounter = 0;
            foreach (String item in aList)
            {
              string sUrl = aList[iCounter].ToString();

              sList[iCounter] = sUrl;
              iCounter = iCounter + 1;

              if (InstanceRef.StopAction == true)
              {
                return null;
              }
            }
            return sList; 
          }
          catch (Exception ex)
          {
            if (InstanceRef.StopAction == true)
            {
              return null;
            }

            MessageBox.Show(ex.Message.ToString());
            return null;
          }
        }

        /// <summary>
        /// Splits the text at each literal &lt;a href=" and keeps the text between the split point
        /// and the first " target= after it. For example, the piece x/a.htm" target=... yields
        /// x/a.htm, because it has no '&gt;', so LastIndexOf gives -1 and Substring(0) keeps the
        /// whole first part. The piece before the first anchor goes through the same steps, so any
        /// non-blank text after its last '&gt;' is added too.
        /// </summary>
        private ArrayList getCannaPowerURLs(string sText)
        {
          ArrayList aList;

          try
          {
            aList = new ArrayList();

            Regex reMyRegExp = new Regex(@"<a href=""");

            string[] sTextSplitted = reMyRegExp.Split(sText);

            foreach (String matchMainLink in sTextSplitted)
            {
              int matchpos = 0;
              string sURL = "";
              Regex reMyRegExpHref = new Regex(@""" target=");
              string[] sTextHref = reMyRegExpHref.Split(matchMainLink);

              foreach (String matchHref in sTextHref)
              {
                matchpos = matchpos + 1;

                int iPos = matchHref.LastIndexOf(">");

                // Only the part before the first " target= is used; the loop breaks when it
                // reaches the second part.
                if (matchpos != 1)
                {
                  break;
                }

                sURL = matchHref.Substring(iPos + 1).Trim();

                if (sURL != "")
                {
                  aList.Add(sURL);
                }

                if (InstanceRef.StopAction == true)
                {
                  break;
                }
              }
              
              if (InstanceRef.StopAction == true)
              {
                break;
              }
            }
            return aList;
          }
          catch (Exception ex)
          {
            if (InstanceRef.StopAction == true)
            {
              return null;
            }

            MessageBox.Show(ex.Message.ToString());
            return null;
          }
        }

        /// <summary>
        /// Takes the src of the first frame named main, which is the second piece after splitting
        /// on the frame tag, cut at the first "&gt;. It prefixes that with a fixed host address.
        /// The result holds at most one URL, and a page without that frame gives an empty list.
        /// </summary>
        private ArrayList getDownloadURLs(string sText)
        {
          ArrayList aList;

          try
          {
            myLog.Log(myLog.LogLevelAll, "getDownloadURLs - 1" + Environment.NewLine);

            aList = new ArrayList();

            myLog.Log(myLog.LogLevelAll, "getDownloadURLs #############++++++++++++++++++++++++++++++++++++++++++++++" + Environment.NewLine);
            myLog.Log(myLog.LogLevelAll, "getDownloadURLs ############# - 1" + Environment.NewLine + sText + Environment.NewLine);

            string sStartText = "<frame name=\"main\" src=\"";
            string sEndText = "\">";

            Regex mainURLRegExp = new Regex(sStartText);

            string[] mainURLSplitted = mainURLRegExp.Split(sText);

            int iPos = 0;
            int iCounter = 0;

            foreach (String matchMainLink in mainURLSplitted)
            {
              iCounter = iCounter + 1;

              myLog.Log(myLog.LogLevelAll, "getDownloadURLs - match (" + matchMainLink + ")" + Environment.NewLine
                                                                       + Environment.NewLine);

              // Piece 1 is the text before the frame tag, so only piece 2 starts with the src
              // value.
              if (iCounter == 2)
              {
                string sURL = "";

                Regex aHrefRegExp = new Regex(sEndText);

                string[] aHrefSplitted = aHrefRegExp.Split(matchMainLink);

                foreach (String matchAhref in aHrefSplitted)
                {
                  iPos = iPos + 1;

                  myLog.Log(myLog.LogLevelAll, "getDownloadURLs - matchAhref (" + matchAhref + ")"
                                               + Environment.NewLine);

                  if (iPos != 1)
                  {
                    break;
                  }

                  sURL = matchAhref.ToString().Trim();

                  myLog.Log(myLog.LogLevelAll, "getDownloadURLs - sURL (" + sURL
                                                + Environment.NewLine);

                  if (sURL != "")
                  {
                    aList.Add("http://shareplace.com/" + sURL);
                    break;
                  }

                  if (InstanceRef.StopAction == true)
                  {
                    break;
                  }
                }
              }

              if (InstanceRef.StopAction == true)
              {
                break;
              }
            }

            return aList;
          }
          catch (Exception ex)
          {
            if (InstanceRef.StopAction == true)
            {
              return null;
            }

            MessageBox.Show(ex.Message.ToString());
            return null;
          }
        }

        /// <summary>
        /// Wraps the URL and target into the array doDownloadOneFile expects. On failure it sets
        /// m_bErrorDownloading and deletes any partial file. Exceptions are logged and never
        /// rethrown, so the caller's loop goes on.
        /// </summary>
        private void doDownloadFile(string sFileURL,
                                    string sTargetFilename)
        {
            try
            {
              // At the lowest log level only the file name is shown; at other levels the full URL
              // and target are shown.
              if (m_myLog.CurrentLogLevel == myLog.LogLevelLittle)
                myLog.Log(myLog.LogLevelLittle, "Download <" + Path.GetFileName(sTargetFilename) + ">...");
              else
                myLog.Log(myLog.LogLevelMore, "Download von <" + sFileURL + "> nach <" + sTargetFilename + ">...");

              // doDownloadOneFile reads slot 1 as the URL and slot 2 as the target path.
              string[] sParams = new string[3];
              sParams.SetValue("0", 0);
              sParams.SetValue(sFileURL, 1);
              sParams.SetValue(sTargetFilename, 2);

              bool bDone = doDownloadOneFile(sParams);

              if (bDone == false)
              {
                m_bErrorDownloading = true;
                if (File.Exists(sTargetFilename) == true)
                {
                  File.Delete(sTargetFilename);
                }

              }
              else
              {
                myLog.Log(myLog.LogLevelLittle, "Download <" + Path.GetFileName(sTargetFilename) + ">... abgeschlossen." + Environment.NewLine);
              }
            }
            catch (System.Net.HttpListenerException ex)
            {
              myLog.Log(myLog.LogLevelAll, Environment.NewLine + "doDownloadFile System.Net.HttpListenerException " + ex.Message.ToString());
              m_bErrorDownloading = true;
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelLittle, "Fehler beim Download - " + ex.Message.ToString() + "..." + Environment.NewLine);
            }
            catch (System.Net.ProtocolViolationException ex)
            {
              myLog.Log(myLog.LogLevelAll, Environment.NewLine + "doDownloadFile System.Net.ProtocolViolationException " + ex.Message.ToString());
              m_bErrorDownloading = true;
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelLittle, "Fehler beim Download - " + ex.Message.ToString() + "..." + Environment.NewLine);
            }
            catch (System.Net.WebException ex)
            {
              myLog.Log(myLog.LogLevelAll, Environment.NewLine + "doDownloadFile System.Net.WebException " + ex.Message.ToString());
              m_bErrorDownloading = true;
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelLittle, "Fehler beim Download - " + ex.Message.ToString() + "..." + Environment.NewLine);
            }
            catch (Exception ex)
            {
              m_bErrorDownloading = true;
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelAll, Environment.NewLine + "doDownloadFile Exception " + ex.Message.ToString());
              myLog.Log(myLog.LogLevelLittle, "Fehler beim Download - " + ex.Message.ToString() + "..." + Environment.NewLine);
            }
        }

        private void wcProgressChanged(object sender,
                                       DownloadProgressChangedEventArgs e)
        {
          myLog.LogReplace(myLog.LogLevelLittle, e.ProgressPercentage.ToString() + "%");
        }

        private void wcCompleted(object sender,
                                 AsyncCompletedEventArgs e)
        {
            myLog.Log(myLog.LogLevelLittle, "Status: " + e.UserState.ToString() + Environment.NewLine);
        }

        private void wc_DownloadDataCompleted(object sender,
                                              DownloadDataCompletedEventArgs e)
        {
            myLog.Log(myLog.LogLevelLittle, "Result: " + e.Result + " State:" + e.UserState.ToString() + Environment.NewLine);
        }

        private void wc_DownloadStringCompleted(object sender,
                                                DownloadStringCompletedEventArgs e)
        {
            myLog.Log(myLog.LogLevelLittle, "Result: " + e.Result + " State:" + e.UserState.ToString() + Environment.NewLine);
        }

        private void wc_DownloadProgressChanged(object sender,
                                                DownloadProgressChangedEventArgs e)
        {
            // The percentage is the bytes received divided by one hundredth of the total, e.g. 512
            // of 2048 gives 512 / 20.48 = 25. An unknown length, reported as -1, gives a negative
            // value.
            double bytesIn = double.Parse(e.BytesReceived.ToString());
            double totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            double percentage = bytesIn / (totalBytes / 100);

            myLog.LogReplace(myLog.LogLevelLittle, ((int)percentage).ToString() + "%");
        }
        
        /// <summary>
        /// Fetches the link page, then fetches it again and looks in that copy for a file URL with
        /// doDecryptFileNameURL. A URL that is found is saved under m_strTargetPath by its name
        /// parameter, unless that file already exists. Errors set m_bErrorDownloading and, unless
        /// the user stopped the run, show a message box.
        /// </summary>
        public void readDownloadWebsite(string strUrl)
        {
            myLog.Log(myLog.LogLevelLittle, "Download Webseite einlesen <" + strUrl + ">...");

            try
            {
                WebClient wc = new WebClient();
                wc.Proxy = null;
                // Each new WebClient starts with no headers, so the user-agent is added again
                // before the second request.
                wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                byte[] dataOfPage = wc.DownloadData(strUrl);
                UTF8Encoding myEncoderUTF8 = new UTF8Encoding();
                string sPageText = myEncoderUTF8.GetString(dataOfPage);
                myLog.Log(myLog.LogLevelAll, "sPageText = " + sPageText + Environment.NewLine);

                ArrayList sURLs = new ArrayList();

                if (strUrl.Contains("yourfiles.to/") == true)
                {
                    sURLs.Add(strUrl);
                }
                else
                {
                    sURLs.Add(strUrl);
                }

                string[] sList = new string[sURLs.Count];
                int iCounter = 0;
                foreach (String item in sURLs)
                {
                    string sUrl = sURLs[iCounter].ToString();

                    sList[iCounter] = sUrl;

                    wc = new WebClient();
                    wc.Proxy = null;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");

                    dataOfPage = wc.DownloadData(sUrl);
                    myEncoderUTF8 = new UTF8Encoding();
                    string sPageTextA = myEncoderUTF8.GetString(dataOfPage);
                    // An empty result means no file link was found, and the else branch below then
                    // logs which known page text matched.
                    string sFileURL = doDecryptFileNameURL(item, sPageTextA);

                    myLog.Log(myLog.LogLevelAll, "Datei-URL = " + sFileURL + Environment.NewLine);

                    if (sFileURL != "")
                    {
                        // The name is taken from after the last &name= and URL-decoded, then cut
                        // after its last \, / or :, so no path part reaches the target. For
                        // example, &name=a%2Fb.mp3 decodes to a/b.mp3 and becomes b.mp3. Without
                        // &name=, LastIndexOf gives -1 and the name starts at index 5 of the URL.
                        string sFilename = HttpUtility.UrlDecode(sFileURL.Substring(sFileURL.LastIndexOf("&name=") + 6));
                        sFilename = sFilename.Substring(sFilename.LastIndexOfAny(new char[] { '\\', '/', ':' }) + 1);
                        string sTargetFilename = m_strTargetPath + @"\" + sFilename;

                        // An existing file is never overwritten; it is only reported, and it
                        // doesn't count as an error.
                        if (!File.Exists(sTargetFilename))
                        {
                          doDownloadFile(sFileURL,
                                         sTargetFilename);

                          if (InstanceRef.StopAction == true)
                          {
                            return;
                          }
                        }
                        else
                        {
                            myLog.Log(myLog.LogLevelLittle, "HINWEIS: Datei <" + sTargetFilename + "> (URL: " + sFileURL + ")" + Environment.NewLine + "bereits vorhanden!" + Environment.NewLine);
                        }
                    }
                    else
                    {
                      // These literal page texts only choose the log message, and none of them
                      // sets m_bErrorDownloading.
                      if (sPageTextA.Contains("You have got max allowed download sessions from the same IP!"))
                      {
                        myLog.Log(myLog.LogLevelLittle, "HINWEIS: Downloadlimit erreicht ('You have got max allowed download sessions from the same IP!')" + Environment.NewLine);
                      }
                      else
                      {
                        if (sPageTextA.Contains("Die angefragte Datei wurde nicht gefunden."))
                        {
                          myLog.Log(myLog.LogLevelLittle, "HINWEIS: Fehler beim Download - Datei nicht (mehr) vorhanden!" + Environment.NewLine);
                        }
                        else
                        {
                          myLog.Log(myLog.LogLevelLittle, "HINWEIS: Fehler beim Download:" + Environment.NewLine + sPageTextA + Environment.NewLine);
                        }
                      }
                    }
                    iCounter = iCounter + 1;

                    if (InstanceRef.StopAction == true)
                    {
                      break;
                    }
                }
            }
            catch (WebException ex)
            {
              // The flag is set before the stop check, so a failed page counts as an error even
              // during a stop.
              m_bErrorDownloading = true;
              myLog.Log(myLog.LogLevelAll, Environment.NewLine + "HINWEIS: Fehler readDownloadWebsite System.Net.WebException " + ex.Message.ToString());
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
              m_bErrorDownloading = true;
              if (InstanceRef.StopAction == true)
              {
                return;
              }

              myLog.Log(myLog.LogLevelAll, Environment.NewLine + "HINWEIS: Fehler readDownloadWebsite Exception " + ex.Message.ToString());
              MessageBox.Show(ex.Message.ToString());
            }
        }

        private string doDecryptFileNameURL(string sSourceURL,
                                            string sHTML)
        {
            try
            {
                string href = "";

                if (sHTML.Contains("http://http:/") == false)
                {
                    return href;
                }

                Regex frameRegExp = new Regex(@"http://http:/");
                string[] frameSplitted = frameRegExp.Split(sHTML);

                foreach (String frameMatch in frameSplitted)
                {
                    Regex hrefRegExp = new Regex(@"'");
                    string[] hrefSplitted = hrefRegExp.Split(frameMatch);

                    foreach (String hrefMatch in hrefSplitted)
                    {
                        href = hrefMatch;
                        break;
                    }

                    if (InstanceRef.StopAction == true)
                    {
                      break;
                    }
                }

                // The source URL is lowercased before both checks, so case doesn't matter, and
                // both replacements apply if it contains both words.
                if (sSourceURL.ToLower().Contains("yourfiles") == true)
                {
                    href = href.Replace("dumdidum", "");
                }

                if (sSourceURL.ToLower().Contains("shareplace") == true)
                {
                    // Two filler strings are removed before decoding and the third after it, so a
                    // third filler that appears only in encoded form is stripped as well.
                    href = href.Replace("vvvvvvvvv", "");
                    href = href.Replace("lllllllll", "");
                    href = HttpUtility.UrlDecode(href);
                    href = href.Replace("teletubbies", "");
                }

                return href;
            }
            catch (Exception ex)
            {
              if (InstanceRef.StopAction == true)
              {
                return "";
              }

              MessageBox.Show(ex.Message.ToString());
              return "";
            }
        }

        /// <summary>
        /// Creates the folder and any missing parents. Any failure is ignored here and surfaces on
        /// the first write into the folder.
        /// </summary>
        private void CreatePath(string sPath)
        {
            try
            {
                if (Directory.Exists(sPath) == false)
                {
                    Directory.CreateDirectory(sPath);
                }
            }
            catch (Exception)
            {
                
            }
        }
       
        /// <summary>
        /// Streams one URL into a file while updating Form1's progress bar. It returns true only
        /// when the stream ended without a stop. On a stop or any exception, the partial file is
        /// deleted and false is returned; exceptions are logged, not rethrown.
        /// </summary>
        public bool doDownloadOneFile(Object vParams)
        {
            string sRetDownFile = "";
            Stream webStream = null;
            Stream fileStream = null;

            try
            {
                // vParams must be an array whose slot 1 is the URL and slot 2 the target path.
                // Anything else throws, and the catch reports it as a failed download.
                Array ParamArrray = (Array)vParams;

                // start is always 0 here, so the Range header asks for the file from byte 0 and
                // the file is created fresh rather than appended to.
                int start = 0;
                string sFileURL = (string)ParamArrray.GetValue(1);
                sRetDownFile = (string)ParamArrray.GetValue(2);

                myLog.Log(myLog.LogLevelLittle, "Download der Datei <" + sRetDownFile + "> wird gestartet..." + Environment.NewLine);

                HttpWebRequest request;
                HttpWebResponse response;

                int range = start;
                request = (HttpWebRequest)WebRequest.Create(sFileURL);
                request.Proxy = null;
                // The 120000 ms limit gives the request two minutes to get a response.
                request.Timeout = 120000;
                request.AddRange(range);
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;
                response = (HttpWebResponse)request.GetResponse();

                // ContentLength is -1 when the server sends no length. In that case allBytes is
                // not positive and the percentage stays at 0.
                long totalBytes = response.ContentLength;
                webStream = response.GetResponseStream();

                /* create or append file */
                if (range == 0)
                {
                    fileStream = new FileStream(sRetDownFile, FileMode.Create, FileAccess.Write, FileShare.None);
                }
                else
                {
                    fileStream = new FileStream(sRetDownFile, FileMode.Append, FileAccess.Write, FileShare.None);
                }

                long bytesRead = 0;
                byte[] buffer = new byte[2048];
                // allBytes adds the range start back so the percentage refers to the whole file.
                // With start 0 it equals ContentLength.
                long allBytes = (totalBytes + range);
                int iLastPercent = 0;

                myLog.LogReplace(myLog.LogLevelLittle, "Download läuft...");
                InstanceRef.Form1ProgressBarVisibleState = true;
                InstanceRef.Form1ProgressBarMaxValue = 100;
                InstanceRef.Form1ProgressBarLabelCount = "0%";

                try
                {
                  // Read returns 0 at the end of the response, which ends the loop.
                  while ((bytesRead = webStream.Read(buffer, 0, buffer.Length)) > 0)
                  {
                    // On a stop, the file is closed and deleted and the loop is left. The check
                    // after the loop then closes the web stream and returns false.
                    if (InstanceRef.StopAction == true)
                    {
                      request.Timeout = 1;
                      MessageBox.Show("StopAction = TRUE");
                      fileStream.Close();
                      if (File.Exists(sRetDownFile))
                      {
                        File.Delete(sRetDownFile);
                      }

                      InstanceRef.Form1ProgressBarVisibleState = false;
                      break;
                    }

                    fileStream.Write(buffer, 0, (int)bytesRead);
                    // The file length counts every byte written so far. For example, 1024 of 4096
                    // bytes gives 100 * 1024 / 4096 = 25. Math.Min caps the value at 100 if the
                    // server sends more than it announced.
                    long allReadBytes = fileStream.Length;
                    int iPercent = 0;
                    if (allBytes > 0)
                    {
                      iPercent = (int)Math.Min(100, 100 * allReadBytes / allBytes);
                    }

                    // The form is updated only when the percentage grows, not for every 2048-byte
                    // block.
                    if (iPercent > iLastPercent)
                    {
                      InstanceRef.Form1ProgressBarValue = iPercent;
                      InstanceRef.Form1ProgressBarLabelCount = iPercent.ToString() + "%";
                    }
                    iLastPercent = iPercent;
                  }
                }
                catch (System.Threading.ThreadAbortException)
                {
                  // Runs when the thread executing the download is aborted. Both streams are
                  // closed so the partial file can be deleted before false is returned.
                  request.Timeout = 1;

                  webStream.Close();
                  fileStream.Close();

                  if (File.Exists(sRetDownFile))
                  {
                    File.Delete(sRetDownFile);
                  }

                  return false;
                }

                if (InstanceRef.StopAction == true)
                {
                  /* clean up the file streams */
                  webStream.Close();
                  fileStream.Close();
                  InstanceRef.Form1ProgressBarLabelCount = "";
                  if (File.Exists(sRetDownFile))
                  {
                    File.Delete(sRetDownFile);
                  }

                  return false;
                }                

                // The bar is hidden only on the success path, and the label is then cleared.
                InstanceRef.Form1ProgressBarLabelCount = "100%";

                webStream.Close();
                fileStream.Close();

                InstanceRef.Form1ProgressBarVisibleState = false;
                InstanceRef.Form1ProgressBarLabelCount = "";

                return true;
            }
            catch (Exception ex)
            {
                // The progress bar is hidden first, so a failure doesn't leave it showing.
                InstanceRef.Form1ProgressBarVisibleState = false;

                // The streams are closed first, since an open file can't be deleted.
                if (webStream != null)
                    webStream.Close();
                if (fileStream != null)
                    fileStream.Close();
                if (File.Exists(sRetDownFile))
                {
                    File.Delete(sRetDownFile);
                }

                myLog.Log(myLog.LogLevelAll, Environment.NewLine + "downloadFile Exception " + ex.Message.ToString());
                myLog.Log(myLog.LogLevelLittle, "Fehler beim Download der Datei - " + ex.Message.ToString() + "..." + Environment.NewLine);

                return false;
            }
        }
    }
}
