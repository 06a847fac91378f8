/*
 * Looks up an episode title by downloading a series' page from an online episode guide and
 * scanning its HTML text for a season-episode marker. GetInfosFromWebsite normalises the numbers
 * and series name, downloads the page, and shifts the numbering for a few series depending on
 * which partner URL the page credits. It then hands the page text and a marker string to
 * SearchForEpisodeInString, and tries a second marker format if the first finds nothing. Callers
 * set myLog and InstanceRef first. Both methods swallow errors and return a one-element array
 * holding an empty string when no title is found.
 */
using System;
using System.Globalization;
using System.Net;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SeriesEpisodeAutoRename
{
    class MyWeb
    {
        /// <summary>
        /// Logger used by both lookup methods, including inside their catch blocks, so it must be
        /// set before any call.
        /// </summary>
        private MyLogging m_myLog;
        /// <summary>
        /// Main form whose search and replace lists sWebSearchFor and sWebReplaceWith, read in
        /// parallel by index, map a file's series name to the name used in the page address. It is
        /// also passed on to the logger.
        /// </summary>
        private Form1 m_InstanceRef;
        private TextBox m_TextBoxOutput;

        public MyLogging myLog
        {
            set { m_myLog = value; }
            get { return m_myLog; }
        }

        public Form1 InstanceRef
        {
            set { m_InstanceRef = value; }
            get { return m_InstanceRef; }
        }

        public TextBox TextBoxOutput
        {
            set { m_TextBoxOutput = value; }
            get { return m_TextBoxOutput; }
        }
        
        /// <summary>
        /// sucht den Episodentitel zu Serie, Season und Episode auf <epguides.com>
        /// </summary>
        /// <param name="sSeriesName">Serienname</param>
        /// <param name="sSeasonNumber">Season-Nummer</param>
        /// <param name="sEpisodeNumber">Episoden-Nummer</param>
        /// <returns>Array mit dem gefundenen Titel im ersten Element (leer, wenn nicht gefunden)</returns>
        public string[] GetInfosFromWebsite(string sSeriesName, string sSeasonNumber, string sEpisodeNumber)
        {
            // Default result is a single empty string, which callers read as "not found". Every
            // failure path returns it unless the retry below replaces it.
            string[] aEpisodeData = { "" };

            try
            {
                string sSeasonNumberTemp = sSeasonNumber;
                string sEpisodeNumberTemp = sEpisodeNumber;
                string sSeriesNameTemp = sSeriesName;

                // Only one leading zero is removed: "05" becomes "5", "00" becomes "0" and "005"
                // becomes "05". An empty number makes Substring throw, which the general catch
                // logs before the empty result is returned.
                if (sSeasonNumber.Substring(0,1) == @"0")
                {
                    sSeasonNumberTemp = sSeasonNumber.Substring(1, sSeasonNumber.Length - 1);
                }
            
                if (sEpisodeNumber.Substring(0,1) == @"0")
                {
                    sEpisodeNumberTemp = sEpisodeNumber.Substring(1, sEpisodeNumber.Length - 1);
                }
            	
                // fuer aktuelle Forms-Instanz
                myLog.InstanceRef = InstanceRef;
                myLog.Log(myLog.LogLevelMore, @"Titel für Serie <" + sSeriesNameTemp + " / S" + sSeasonNumberTemp + "E" + sEpisodeNumberTemp + "> im Internet suchen...");
                // prüfe die gegebenenfalls zu ersetzenden Suchwerte hier!!!
                for (int iSeries = 0; iSeries < InstanceRef.sWebSearchFor.Count(); iSeries++)
                {
                    // The first case-insensitive exact match in the search list replaces the
                    // series name with the entry at the same index of the replace list, so both
                    // lists must stay aligned. For example, a search entry "my show" matching "My
                    // Show" yields whatever replace entry shares its index.
                    string sSearchValueTemp = InstanceRef.sWebSearchFor[iSeries];
                    myLog.Log(myLog.LogLevelDebug, @"Suchwert sSearchValue[" + iSeries + "] <" + sSearchValueTemp + "> prüfen...");
                    if (sSeriesNameTemp.ToLower() == sSearchValueTemp.ToLower())
                    {
                        sSeriesNameTemp = InstanceRef.sWebReplaceWith[iSeries];
                        myLog.Log(myLog.LogLevelDebug, @"Suchwert sSeriesNameTemp auf <" + sSeriesNameTemp + "> geändert...");
                        break;
                    }
                }

                // Spaces are dropped because the page address uses the name run together, e.g. "My
                // Show" becomes "MyShow".
                if (sSeriesNameTemp.Contains(@" "))
                {
                    sSeriesNameTemp = sSeriesNameTemp.Replace(@" ", @"");
                    myLog.Log(myLog.LogLevelMore, @"Leerzeichen aus Serienname entfernt (" + sSeriesNameTemp + ")");
                }
            	
                WebClient client = new WebClient();
                // A null proxy makes WebClient connect directly instead of using the system proxy
                // settings.
                client.Proxy = null;

                // nehme die Episodendaten von http://epguides.com
                string sWebPathURL = @"http://epguides.com/" + sSeriesNameTemp + @"/";

                myLog.Log(myLog.LogLevelLittle, @"Suchanfrage <" + sWebPathURL + "> gestartet");
                myLog.Log(myLog.LogLevelAll, @"Suchanfrage <" + sWebPathURL + "> gestartet - Download der Daten gestartet (" + System.DateTime.Now + ")");
                
                // hole einen Byte-Stream
                byte[] datastream = client.DownloadData(sWebPathURL);

                myLog.Log(myLog.LogLevelAll, @"Suchanfrage <" + sWebPathURL + "> gestartet - Download der Daten abgeschlossen (" + System.DateTime.Now + ")");

                // erzeuge UTF8-en-/decoder
                UTF8Encoding utf8 = new UTF8Encoding();

                // erzeuge UTF8-String
                string sPageText = utf8.GetString(datastream);
                myLog.Log(myLog.LogLevelAll, @"Suchanfrage <" + sWebPathURL + "> gestartet - Inhalt ermittelt (" + System.DateTime.Now + ")");

                if (sWebPathURL.StartsWith(@"http://epguides.com/", true, CultureInfo.CurrentCulture))
                {
                    string sHomenoteText = "";
                    // The page's homenote block names the source its listing was taken from, and
                    // the two partner URLs below are looked for only inside it.
                    string sHomenoteTag = "<div id=\"homenote\">";
                    string sTVcomURL = @"http://www.TV.com/";
                    string sTVRageURL = @"http://www.TVRage.com/";

                    // prüfe, von welcher Partner-Site die Daten stammen (Nummerierung weicht teilweise ab)
                    if (sPageText.Contains(sHomenoteTag))
                    {
                        // The text after the first homenote tag is cut at the first closing div,
                        // which isolates that block.
                        string[] aSplit = sPageText.Split(new string[] { sHomenoteTag }, StringSplitOptions.None);
                        sHomenoteText = aSplit[1].ToString();
                        aSplit = sHomenoteText.Split(new string[] { "</div>" }, StringSplitOptions.None);
                        sHomenoteText = aSplit[0].ToString();

                        if (sHomenoteText.Contains(sTVcomURL))
                        {
                            myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Auf Datenquelle prüfen... Ist Partner-Site TV.com");
                            // Names are compared after space removal and lowering, so the cases
                            // are written run together. Convert.ToInt16 parses the stripped
                            // number, and the shift affects only the search, e.g. episode "9"
                            // becomes "10". A non-numeric value throws and ends in the general
                            // catch.
                            switch (sSeriesNameTemp.ToLower())
                            {
                                case "penguinsofmadagascar":
                                    myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Auf Datenquelle prüfen... Ist Partner-Site TV.com - Für die Serie <The Penguins Of Madagascar> die Episode für Suche um 1 erhöhen!");
                                    sEpisodeNumberTemp = (Convert.ToInt16(sEpisodeNumberTemp.ToString()) + 1).ToString();
                                    break;
                                case "sanctuary":
                                    myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Auf Datenquelle prüfen... Ist Partner-Site TV.com - Für die Serie <Sanctuary> die Season für Suche um 1 erhöhen!");
                                    sSeasonNumberTemp = (Convert.ToInt16(sSeasonNumberTemp.ToString()) + 1).ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (sHomenoteText.Contains(sTVRageURL))
                        {
                            myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Auf Datenquelle prüfen... Ist Partner-Site TVRage.com");
                            // For this one series the episode is shifted down, e.g. "1" becomes
                            // "0".
                            if (sSeriesNameTemp.ToLower() == "tronuprising")
                            {
                                myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Auf Datenquelle prüfen... Ist Partner-Site TVRage.com - Für die Serie <TRON Uprising> die Episode für Suche um 1 veringern!");
                                sEpisodeNumberTemp = (Convert.ToInt16(sEpisodeNumberTemp.ToString()) - 1).ToString();
                            }
                        }
                    }

                    // bei epguides.com muss der Suchstring bei Staffeln wie <.   4-10> aufgefüllt werden
                    string sSearchEpisodeLine = @"." + sSeasonNumberTemp.PadLeft(4, ' ') + "-" + sEpisodeNumberTemp.PadLeft(2, ' ');
                    // Primary marker: a dot, the season right-aligned in four spaces, a dash and
                    // the episode right-aligned in two. For example, season "4" and episode "5"
                    // give ".   4- 5".
                    myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + ">");
                    aEpisodeData = SearchForEpisodeInString(sSearchEpisodeLine, sPageText);

                    // alternative Suche im Format " 27-12 "
                    if (aEpisodeData[0] == "")
                    {
                        // Fallback marker with the episode zero-padded and a space on both sides,
                        // e.g. season "27" and episode "5" give " 27-05 ". It is tried only when
                        // the first search returned the empty string.
                        sSearchEpisodeLine = @" " + sSeasonNumberTemp + "-" + sEpisodeNumberTemp.PadLeft(2, '0') + @" ";
                        myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Alternative Suche!");
                        aEpisodeData = SearchForEpisodeInString(sSearchEpisodeLine, sPageText);
                    }
                }
            }
                
            catch (System.Net.WebException webEx)
            {
                // Only a 404 on a name starting with "the " (any case) is retried. The method
                // calls itself with the first four characters removed and the original, unstripped
                // numbers, e.g. "The Show" retries as "Show". Each retry is shorter, so the
                // recursion ends. Any other web error is only logged.
                if (sSeriesName.StartsWith("the ", true, CultureInfo.CurrentCulture))
                {
                    HttpWebResponse webResponse = webEx.Response as HttpWebResponse;
                    if (webResponse != null && webResponse.StatusCode == HttpStatusCode.NotFound)
                    {
                        myLog.Log(myLog.LogLevelLittle, @"Suchanfrage - Fehler! Seite nicht gefunden - Alternativsuche ohne <The> im Seriennamen wird gestartet..." + Environment.NewLine);
                        aEpisodeData = GetInfosFromWebsite(sSeriesName.Substring(4), sSeasonNumber, sEpisodeNumber);
                    }
                    else
                    {
                        myLog.Log(myLog.LogLevelLittle, @"Suchanfrage - Fehler! " + webEx.Message);
                    }
                }
                else
                {
                    myLog.Log(myLog.LogLevelLittle, @"Suchanfrage - Fehler! " + webEx.Message);
                }
            }
            catch (Exception excep)
            {
                // fehler ausgeben
                myLog.Log(myLog.LogLevelLittle, @"Suchanfrage - Fehler! " + excep.Message);
            }
            // Holds the search result, the retry result or the default empty element.
            return aEpisodeData;
        }

        /// <summary>
        /// Extracts the text between the first '&gt;' after the marker and the next '&lt;', the
        /// link text on that line of the listing. Example: in ".   4-10 &lt;a
        /// href='x'&gt;Pilot&lt;/a&gt;" the marker is found, the text after its first character is
        /// scanned to the '&gt;' that closes the anchor tag, and "Pilot" is cut out and
        /// title-cased. Any exception is logged and the empty default is returned.
        /// </summary>
        public string[] SearchForEpisodeInString(string sSearchEpisodeLine, string sPageText)
        {
            string[] aEpisodeData = { "" };

            try
            {
                // suche nach dem passenden Textstring
                int iPos = sPageText.IndexOf(sSearchEpisodeLine);
                if (iPos > -1)
                {
                    myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Daten gefunden!");
                    
                    // hole alle Daten ab der Textposition im Web
                    string sMAX = sPageText.Substring(iPos + 1); 
                    // Starting one character past the match keeps the marker's leading '.' or
                    // space out of the remainder. The first '>' found ends the tag that precedes
                    // the title.
                    int iPosStart = sMAX.IndexOf(">");
                    if (iPosStart > -1)
                    {
                        string sTitle = sMAX.Substring(iPosStart + 1);
                        
                        // prüfe auf der Seite <epguides.com> - <.301-1></a> <img src=" <-- muss aus dem String raus - IMG-Tag
                        string sTitleTemp = sTitle.ToLower();
                        // Some lines have an image tag right after the marker's link, and then the
                        // title is taken from the next anchor, skipping past its opening tag. If
                        // no anchor follows, the text still starts with '<', so the end search
                        // below finds it at index 0 and the title is empty.
                        bool bPosIMGTag = sTitleTemp.StartsWith(@"<img src");
                        if (bPosIMGTag)
                        { 
                            myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Daten gefunden! - IMG-Tag gefunden - muss ignoriert werden!");

                            int iPosStartImg = sTitle.IndexOf(@"<a href");
                            if (iPosStartImg > -1)
                            {
                                myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Daten gefunden! - nächstes A HREF nach IMG-Tag gefunden!");
                                sTitle = sTitle.Substring(iPosStartImg + 1);
                                int iPosStartHref = sTitle.IndexOf(">");
                                if (iPosStartHref > -1)
                                {
                                    myLog.Log(myLog.LogLevelMore, @"Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Daten gefunden! - Ende Tag von A HREF nach IMG-Tag gefunden!");
                                    sTitle = sTitle.Substring(iPosStartHref + 1);
                                }
                            }
                        }
                        
                        // prüfe auf Ende des Titels im Text
                        int iPosEnd = sTitle.IndexOf("<");
                        // If no '<' follows the title, the default empty result is kept.
                        if (iPosEnd>-1)
                        {
                            aEpisodeData = new string[] { sTitle.Substring(0, iPosEnd) };
                            myLog.Log(myLog.LogLevelMore, "Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Titel <" + aEpisodeData[0] + "> gefunden!");

                            // ToTitleCase uses the current thread's culture and capitalises each
                            // word's first letter, e.g. "the long night" becomes "The Long Night".
                            // Words written entirely in capitals are left as they are.
                            CultureInfo myCI = Thread.CurrentThread.CurrentCulture;
                            TextInfo ti = myCI.TextInfo;
                            aEpisodeData = new string[] { ti.ToTitleCase(aEpisodeData[0]) };
                            myLog.Log(myLog.LogLevelMore, "Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Titel <" + aEpisodeData[0] + "> gefunden!");
                        }
                        else
                        {
                            myLog.Log(myLog.LogLevelMore, "Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Titel nicht gefunden!");	
                        }
                    }
                    else
                    {
                        myLog.Log(myLog.LogLevelMore, "Suchanfrage - Nach angeforderten Daten suchen <" + sSearchEpisodeLine + "> - Titel nicht gefunden!");
                    }
                }
            }
            catch (Exception excep)
            {
                myLog.Log(myLog.LogLevelLittle, "Suchanfrage - Fehler bei Titelsuche! " + excep.Message);
            }
            return aEpisodeData;
        }


        /// <summary>
        /// Laden der WebContent in String
        /// </summary>
        /// <param name="sURL">URL der Webseite</param>
        /// <returns>Rueckgegebener String vom der WebSeite</returns>
        public string GetWebPageHTML(string sURL)
        {
            // Unlike the lookup above, nothing is caught here, so download errors such as
            // WebException reach the caller. A null proxy again means a direct connection.
            WebClient client = new WebClient();
            client.Proxy = null;

            // HTML-Code lesen
            string sContent = client.DownloadString(sURL);
            return sContent;
        }
    }
}
