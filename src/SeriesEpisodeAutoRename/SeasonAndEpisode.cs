/*
 * Turns a file name without extension into a normalised name. SeasonAndEpisodeHandling finds the
 * first season-episode marker, either the letter form like "S01E05" or the dotted form like
 * ".3x07", and passes it to BuildNewFileName. Names with neither are treated as films: they are
 * title-cased and given a bracketed year. BuildNewFileName splits the name around the marker,
 * gathers further episode numbers with DoMultiEpisodeHandling, fetches each title through
 * GetEpisodeName, which uses MyWeb, and assembles "Series - S01E05E06 - Title + Title rest". myLog
 * and InstanceRef must be set first. Errors are shown in a message box and the name passed in is
 * returned.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace SeriesEpisodeAutoRename
{
    class SeasonAndEpisode
    {
        private MyLogging m_myLog;
        /// <summary>
        /// Main form that supplies the series-name replace lists and the output box handed to each
        /// MyWeb instance.
        /// </summary>
        private Form1 m_InstanceRef;

        public MyLogging myLog
        {
            set { m_myLog = value; }
            get { return m_myLog;  }
        }

        public Form1 InstanceRef
        {
            set { m_InstanceRef = value; }
            get { return m_InstanceRef; }
        }
        
        /// <summary>
        /// analysiert den String für bekannte Season- und Episode-Muster und ersetzt diese durch die neue Ausgabe
        /// </summary>
        public string SeasonAndEpisodeHandling(string sFileNameWithoutExtNew)
        {
            string sFileNameWithoutExtNewTemp = "";

            // hole aktuelle Systemkultur
            CultureInfo myCI = Thread.CurrentThread.CurrentCulture;
            // ermittle das TextInfo-Objekt, das Strukturinformationen für die aktuelle CultureInfo enthält
            TextInfo ti = myCI.TextInfo;

            try
            {
                // Assigned first, so an exception later still returns the original name.
                sFileNameWithoutExtNewTemp = sFileNameWithoutExtNew;

                // prüfe erstmal auf Season und Episode (<S00E00>)
                Regex regExSeasonAndEpisode = new Regex(@"(S|s)(\d{1,2})(E|e)(\d{1,2})");
                // The letter form is checked before the dotted form, and only the first match is
                // used. Each number has one or two digits, so "S2E3" and "s01e05" both match.
                Match matchSeasonAndEpisode = regExSeasonAndEpisode.Match(sFileNameWithoutExtNewTemp);
                if (matchSeasonAndEpisode.Success)
                {
                    myLog.Log(myLog.LogLevelAll, @"Dateiname enthält Season- und Episode-Infos im Format <S00E00> (" + matchSeasonAndEpisode.Groups[0].Value + ")");
                    sFileNameWithoutExtNewTemp = BuildNewFileName(sFileNameWithoutExtNewTemp, matchSeasonAndEpisode.Groups[0].Value, "S00E00");
                }
                else
                {
                    // hier noch prüfen, ob das Format <00x00> enthalten ist
                    Regex regExSeasonAndEpisodeOld = new Regex(@"(\.)(\d{1,2})(X|x)(\d{1,2})");
                    // The dotted form needs a '.' right before the season, so "Show.3x07" matches
                    // but "Show 3x07" does not and falls through to the film path.
                    Match matchSeasonAndEpisodeOld = regExSeasonAndEpisodeOld.Match(sFileNameWithoutExtNewTemp);
                    if (matchSeasonAndEpisodeOld.Success)
                    {
                        myLog.Log(myLog.LogLevelAll, @"Dateiname enthält Season- und Episode-Infos im Format <00x00> (" + matchSeasonAndEpisodeOld.Groups[0].Value + ")");
                        sFileNameWithoutExtNewTemp = BuildNewFileName(sFileNameWithoutExtNewTemp, matchSeasonAndEpisodeOld.Groups[0].Value, "00X00");
                    }
                    else
                    {
                        myLog.Log(myLog.LogLevelAll, @"Dateiname enthält keine Season- und Episode-Infos - auf Jahreszahl prüfen (für Filme)");
                        string sSeasonAndEpisodePre = "";
                        string sSeasonAndEpisodePost = "";

                        // bei Filmen an <Titel (Jahr)> denken - also erstmal vor und nach der eckigen Klammer teilen
                        int iPos = -1;
                        // Text from the first '[' on, such as tag information, is kept as it is.
                        // Only the part before it is title-cased and searched for a year.
                        iPos = sFileNameWithoutExtNewTemp.IndexOf("[");
                        if (iPos>-1)
                        {
                            sSeasonAndEpisodePre = sFileNameWithoutExtNewTemp.Substring(0, iPos);
                            sSeasonAndEpisodePost = sFileNameWithoutExtNewTemp.Substring(iPos, sFileNameWithoutExtNewTemp.Length - iPos);
                        }
                        else
                        {
                            sSeasonAndEpisodePre = ti.ToTitleCase(sFileNameWithoutExtNewTemp.ToLower());
                            sSeasonAndEpisodePost = "";
                        }
                        
                        // jetzt noch den gefundenen Teil mit der Jahreszahl prüfen
                        sSeasonAndEpisodePre = ti.ToTitleCase(sSeasonAndEpisodePre.ToLower());

                        // überschreibe den Dateinamen immer mit dem Teil vor den eckigen Klammern und dem Rest
                        sFileNameWithoutExtNewTemp = sSeasonAndEpisodePre + sSeasonAndEpisodePost;

                        // A standalone four-digit number is taken as the year and wrapped in
                        // parentheses unless it already is, and spaces after it and before the tag
                        // part are trimmed. Example: "my movie 2010 [1080p]" splits at index 14,
                        // the year is found at 9 in "My Movie 2010 ", and the result is "My Movie
                        // (2010)[1080p]". Without a year, the title-cased name is kept.
                        Regex regExYear = new Regex(@"(\b)(\d{4})(\b)");
                        Match matchYear = regExYear.Match(sSeasonAndEpisodePre);
                        if (matchYear.Success)
                        {
                            string sYearNumber = matchYear.Groups[0].Value;
                            int iPosYear = sSeasonAndEpisodePre.IndexOf(sYearNumber);
                            string sYearLeft = sSeasonAndEpisodePre.Substring(0, iPosYear);
                            sYearLeft = ti.ToTitleCase(sYearLeft.ToLower());
                            string sYearRight = sSeasonAndEpisodePre.Substring(iPosYear + sYearNumber.Length);
                            if (sSeasonAndEpisodePre.Contains("(" + sYearNumber + ")"))
                            {
                                sFileNameWithoutExtNewTemp = sYearLeft + sYearNumber + sYearRight.TrimStart(' ') + sSeasonAndEpisodePost.TrimStart(' ');
                            }
                            else
                            {
                                sFileNameWithoutExtNewTemp = sYearLeft + @"(" + sYearNumber + @")" + sYearRight.TrimStart(' ') + sSeasonAndEpisodePost.TrimStart(' ');
                            }
                        }
                    }
                }
                
            }
            catch (Exception excep)
            {
                // fehler ausgeben
                MessageBox.Show(excep.ToString());
            }

            return sFileNameWithoutExtNewTemp;
        }

        /// <summary>
        /// - Baut den neuen String zusammen in der Form <SERIENNAME - S00E00 - EPISODENNAME...>
        /// - Der Serienname wird anhand der Ersetzungsliste des Hauptfensters gegebenenfalls ersetzt
        /// - Der Episodenname wird im Internet gesucht
        /// </summary>
        /// <param name="sFileNameWithoutExtNewTemp">Dateiname ohne Extension</param>
        /// <param name="sSeasonAndEpisodeValue">gefundener Season- und Episode-Teil</param>
        /// <param name="sType">Format des gefundenen Teils (<S00E00> oder <00X00>)</param>
        /// <returns>neuer Dateiname ohne Extension</returns>
        public string BuildNewFileName(string sFileNameWithoutExtNewTemp, string sSeasonAndEpisodeValue, string sType)
        {
            // Liste
            ArrayList aEpisodes = new ArrayList(); // neue ArrayList anlegen

            // hole aktuelle Systemkultur
            CultureInfo myCI = Thread.CurrentThread.CurrentCulture;
            // ermittle das TextInfo-Objekt, das Strukturinformationen für die aktuelle CultureInfo enthält
            TextInfo ti = myCI.TextInfo;

            string sEpisodeName = "";
            string sEpisodeNameTemp = "";
            string sSeasonNumber = "";
            string sSeasonAndEpisode = "";
            string sEpisodeNumber = "";
            string sSeasonAndEpisodePre = "";
            string sSeasonAndEpisodePost = "";

            try
            {
                // hole nun alles was vor und nach <S00E00, x00x00x00> ist
                int iSeasonAndEpisodePos = 0;
                sSeasonAndEpisode = sSeasonAndEpisodeValue;

                // vor <S00E00> suchen
                iSeasonAndEpisodePos = sFileNameWithoutExtNewTemp.IndexOf(sSeasonAndEpisode);
                // The marker is located again by its first occurrence, and the text before and
                // after it is trimmed. GetCleanedString then removes the separator characters next
                // to the marker.
                sSeasonAndEpisodePre = sFileNameWithoutExtNewTemp.Substring(0, iSeasonAndEpisodePos).Trim();

                // nach <S00E00> suchen
                sSeasonAndEpisodePost = sFileNameWithoutExtNewTemp.Substring(iSeasonAndEpisodePos + sSeasonAndEpisode.Length).Trim();

                // vor und hinter Serien- und Episodennamen 'unnötige' Zeichen entfernen
                sSeasonAndEpisodePre = GetCleanedString(sSeasonAndEpisodePre, "PRE");
                sSeasonAndEpisodePost = GetCleanedString(sSeasonAndEpisodePost, "POST");

                // für die Suche alle Punkte im Seriennamen mit Leerzeichen ersetzen
                sSeasonAndEpisodePre = sSeasonAndEpisodePre.Replace(@".", @" ").Trim();

                // prüfe auf keine/eine/multiple Episoden-Definition im Post-Teil
                if (sType == "S00E00") // ist die Suche <S00E00>
                {
                    // suche auf <E> und links ist Season- und rechts Episodenummer
                    int iPosNameEpisode = sSeasonAndEpisode.ToLower().IndexOf("e");
                    // In "S01E05" the first 'e' is at index 3, since the leading 'S' cannot be
                    // one. The season is therefore characters 1 to 2, "01", and the episode is the
                    // rest, "05".
                    sSeasonNumber = sSeasonAndEpisode.Substring(1, iPosNameEpisode - 1);
                    // hole den gültigen Wert bis zum Ende der Gruppe
                    aEpisodes.Add(sSeasonAndEpisode.Substring(iPosNameEpisode + 1, (sSeasonAndEpisode.Length - (iPosNameEpisode + 1))));

                    // Further episodes directly after the marker, as in "S01E05E06" or
                    // "S01E05-E06", are appended to aEpisodes and removed from the post part.
                    DoMultiEpisodeHandling(ref sSeasonAndEpisodePost, ref aEpisodes, @"^(E|e)(\d{1,2})", "S00E00E00");
                }
                else if (sType == "00X00") // ist die Suche <x00x00x00>
                {
                    // suche auf <X> und links ist Season- und rechts Episodenummer
                    int iPosNameEpisode = sSeasonAndEpisode.ToLower().IndexOf("x");
                    // The dotted match starts with '.', so in ".3x07" the 'x' is at index 2, the
                    // season is "3" and the episode is "07".
                    sSeasonNumber = sSeasonAndEpisode.Substring(1, iPosNameEpisode - 1);
                    // hole den gültigen Wert bis zum Ende der Gruppe
                    aEpisodes.Add(sSeasonAndEpisode.Substring(iPosNameEpisode + 1, (sSeasonAndEpisode.Length - (iPosNameEpisode + 1))));

                    DoMultiEpisodeHandling(ref sSeasonAndEpisodePost, ref aEpisodes, @"^(X|x)(\d{1,2})", "00x00x00");
                }

                // The marker is rebuilt with two-digit padding, and the first episode carries the
                // season: episodes "5" and "06" in season "3" give "S03E05E06". Each episode's
                // title is looked up separately with the season and episode text as found in the
                // name.
                int iCounter = 1;
                foreach (string sEpisode in aEpisodes)
                {
                    if (iCounter==1)
                    {
                        sEpisodeNumber = "S" + sSeasonNumber.PadLeft(2, '0') + "E" + sEpisode.PadLeft(2, '0');
                    }
                    else
                    {
                        sEpisodeNumber = sEpisodeNumber + "E" + sEpisode.PadLeft(2, '0');
                    }

                    sEpisodeNameTemp = GetEpisodeName(sSeasonAndEpisodePre, sSeasonNumber, sEpisode);

                    // Characters not allowed in Windows file names are deleted. Underscores, which
                    // GetEpisodeName makes from dots, become spaces, so a title "Part 1.5" ends up
                    // as "Part 1 5".
                    if (sEpisodeNameTemp != "")
                    {
                        // ersetze unerwünschte Zeichen
                        string[] sReplaceChars = { "<", ">", "?", "\"", ":", "|", "\\", "/", "*" };
                        string ersatzstring = "";

                        foreach (string achtung in sReplaceChars)
                        {
                            sEpisodeNameTemp = sEpisodeNameTemp.Replace(achtung, ersatzstring);
                        }

                        //auch "_" ersetzen
                        sEpisodeNameTemp = sEpisodeNameTemp.Replace("_", " ").Trim();

                        // steht der Episodenname bereits am Anfang des Post-Teils, diesen dort entfernen
                        if (sSeasonAndEpisodePost.Replace(@".", @" ").Replace(@"_", @" ").ToLower().StartsWith(sEpisodeNameTemp.ToLower()))
                        {
                            // If the old name already carries the title after the marker (dots and
                            // underscores read as spaces, any case), that many characters are cut
                            // off. For example, post "Pilot.720p" with title "Pilot" leaves
                            // ".720p".
                            sSeasonAndEpisodePost = sSeasonAndEpisodePost.Substring(sEpisodeNameTemp.Length, sSeasonAndEpisodePost.Length - sEpisodeNameTemp.Length);
                        }

                        // Titles of several episodes are joined with " + ", and a title that could
                        // not be found is left out.
                        if (sEpisodeName == "")
                        {
                            sEpisodeName = sEpisodeNameTemp;
                        }
                        else if (sEpisodeNameTemp != "")
                        {
                            sEpisodeName = sEpisodeName + @" + " + sEpisodeNameTemp;
                        }
                    }

                    iCounter = iCounter + 1;
                }

                myLog.Log(myLog.LogLevelDebug, "sEpisodeName <" + sEpisodeName + ">");

                if (sEpisodeName != "")
                {
                    // A space is added after the title unless the remaining post text begins with
                    // '.' or '_'. So "Pilot" + ".720p" stays "Pilot.720p", while "Pilot" + "720p"
                    // becomes "Pilot 720p".
                    if (sSeasonAndEpisodePost.StartsWith(".") | sSeasonAndEpisodePost.StartsWith("_"))
                    {
                        sEpisodeName = ti.ToTitleCase(sEpisodeName).ToString();
                    }
                    else
                    {
                        sEpisodeName = ti.ToTitleCase(sEpisodeName).ToString() + " ";
                    }
                }
                else
                {
                    myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - sSeasonAndEpisode <" + sSeasonAndEpisode + ">");
                    myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - sEpisodeName <" + sEpisodeName + ">");
                    myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - sSeasonAndEpisodePost <" + sSeasonAndEpisodePost + ">");
                    // prüfen, ob im Post noch Bildql/Audiql/Audio/Quellen-/Release-Info steckt ("[" gefunden?)
                    int iPosTags = sSeasonAndEpisodePost.IndexOf("[");
                    myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - iPosTags <" + iPosTags + ">");
                    // Without a title, the leftover text before a '[' is title-cased and the rest
                    // is kept. The split falls one character before the bracket, so that character
                    // goes to the right part: "some title [720p]" gives "Some Title" + " [720p]".
                    // A '[' at index 0 leaves the text unchanged, and no '[' title-cases all of
                    // it.
                    if (iPosTags > 0)
                    {
                        string sSeasonAndEpisodePostLeft = "";
                        string sSeasonAndEpisodePostRight = "";
                        sSeasonAndEpisodePostLeft = ti.ToTitleCase(sSeasonAndEpisodePost.Substring(0, iPosTags - 1).ToLower()).ToString();
                        sSeasonAndEpisodePostRight = sSeasonAndEpisodePost.Substring(iPosTags - 1, (sSeasonAndEpisodePost.Length - iPosTags) + 1);
                        sSeasonAndEpisodePost = sSeasonAndEpisodePostLeft + sSeasonAndEpisodePostRight;
                        myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - sSeasonAndEpisodePostLeft <" + sSeasonAndEpisodePostLeft + ">");
                        myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - sSeasonAndEpisodePostRight <" + sSeasonAndEpisodePostRight + ">");
                    }
                    else if (iPosTags != 0)
                    {
                        sSeasonAndEpisodePost = ti.ToTitleCase(sSeasonAndEpisodePost.ToLower()).ToString();
                    }
                    myLog.Log(myLog.LogLevelDebug, "kein Episodenname bzw in Post-Teil - sSeasonAndEpisodePost <" + sSeasonAndEpisodePost + ">");
                }

                //serien-namen einmalig noch anpassen
                sSeasonAndEpisodePre = ti.ToTitleCase(sSeasonAndEpisodePre);
                // The series name is replaced only now, after the lookups, so the web searches
                // used the name from the file. The first case-insensitive match in
                // sSeriesNameSearchFor selects the entry at the same index of
                // sSeriesNameReplaceWith.
                for (int iSeries = 0; iSeries < InstanceRef.sSeriesNameSearchFor.Count(); iSeries++)
                {
                    string sSearchValueTemp = InstanceRef.sSeriesNameSearchFor[iSeries];
                    if (sSeasonAndEpisodePre.ToLower() == sSearchValueTemp.ToLower())
                    {
                        sSeasonAndEpisodePre = InstanceRef.sSeriesNameReplaceWith[iSeries];
                        break;
                    }
                }
                
                // kompletten neuen Dateinamen aufbauen
                sFileNameWithoutExtNewTemp = sSeasonAndEpisodePre + @" - " + sEpisodeNumber + @" - " + sEpisodeName + sSeasonAndEpisodePost.Trim();
                // Assembles a name such as "My Show - S01E01 - Pilot.720p", and underscores left
                // from the original name become spaces. With no title and no rest, the name ends
                // in " - ".
                sFileNameWithoutExtNewTemp = sFileNameWithoutExtNewTemp.Replace("_", " ");
            }
            catch (Exception excep)
            {
                // fehler ausgeben
                MessageBox.Show(excep.ToString());
            }
            // On an exception the parameter still holds the unchanged input, so the original name
            // is returned.
            return sFileNameWithoutExtNewTemp;
        }

        /// <summary>
        /// A new MyWeb is built for each lookup and wired with this object's logger, form and
        /// output box. Dots in the title become underscores here, and BuildNewFileName turns them
        /// into spaces. Any exception, e.g. an unset InstanceRef, is shown and yields an empty
        /// name.
        /// </summary>
        public string GetEpisodeName(string sSeriesName, string sSeasonNumber, string sEpisodeNumber)
        {
            try
            {
                MyWeb MyWebObject = new MyWeb();
                MyWebObject.myLog = myLog;
                MyWebObject.InstanceRef = InstanceRef;
                MyWebObject.TextBoxOutput = InstanceRef.ctrlOutput;

                string[] sEpisodeData = MyWebObject.GetInfosFromWebsite(sSeriesName, sSeasonNumber, sEpisodeNumber);

                return sEpisodeData[0].ToString().Replace(@".", @"_");
            }
            catch (Exception excep)
            {
                // fehler ausgeben
                MessageBox.Show(excep.ToString());
            }
            return "";
        }

        /// <summary>
        /// Strips at most one of each separator, in the order '-', '.', '_', from the start
        /// ("POST") or the end ("PRE"), trimming after each. Any other option returns the text
        /// unchanged. Because of the fixed order, "._Title" is cleaned to "Title", but "_.Title"
        /// only loses the underscore and leaves ".Title".
        /// </summary>
        private string GetCleanedString(string sString, string sOption)
        {
            string[] sSubstrings = { "-", ".", "_" };

            foreach (string sSubstring in sSubstrings)
            {
                switch (sOption)
                {
                    case "POST" :
                        if (sString.StartsWith(sSubstring))
                        {
                            sString = sString.Substring(sSubstring.Length, sString.Length - sSubstring.Length).Trim();
                        }
                        break;
                    case "PRE":
                        if (sString.EndsWith(sSubstring))
                        {
                            sString = sString.Substring(0, sString.Length - sSubstring.Length).Trim();
                        }
                        break;
                    default:
                        break;
                }
            }
            return sString;
        }

        /// <summary>
        /// Repeatedly matches the pattern at the very start of the post text. Each hit adds its
        /// digits, all but the first character, to aEpisodes, is removed from the text, and leading
        /// separators are cleaned, until nothing matches. Example: post "E06.E07.Title" adds "06"
        /// and "07" and leaves "Title".
        /// </summary>
        private void DoMultiEpisodeHandling(ref string sSeasonAndEpisodePost, ref ArrayList aEpisodes, string sRegEx, string sType)
        {
            while (true)
            {
                Regex regExSeasonAndEpisodePost = new Regex(sRegEx);
                Match matchSeasonAndEpisodePost = regExSeasonAndEpisodePost.Match(sSeasonAndEpisodePost);
                if (matchSeasonAndEpisodePost.Success)
                {
                    string sSeasonAndEpisodePostTemp = "";
                    myLog.Log(myLog.LogLevelAll, @"Dateiname enthält mehrere Episoden im Format <" + sType + @"...> (" + matchSeasonAndEpisodePost.Groups[0].Value + ")");
                    sSeasonAndEpisodePostTemp = matchSeasonAndEpisodePost.Groups[0].Value;

                    aEpisodes.Add(sSeasonAndEpisodePostTemp.Substring(1, sSeasonAndEpisodePostTemp.Length - 1));
                    sSeasonAndEpisodePost = sSeasonAndEpisodePost.Substring(sSeasonAndEpisodePostTemp.Length, sSeasonAndEpisodePost.Length - sSeasonAndEpisodePostTemp.Length).Trim();

                    // Zeichen dahinter opt. trennen
                    sSeasonAndEpisodePost = GetCleanedString(sSeasonAndEpisodePost, "POST");
                }
                else
                {
                    break;
                }
            }
        }
    }
}
