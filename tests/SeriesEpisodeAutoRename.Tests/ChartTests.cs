/*
 * Each test gets a new Form1 and temporary folder, drives the menus, the options form or the chart
 * methods against pages at localhost, and checks folder listings, the text Ui.Answering returns
 * and the form's output. Dispose closes the form, steps out of the folder before deleting it and
 * reloads the settings, so values a test set without saving do not reach the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using SeriesEpisodeAutoRename.Properties;
using Xunit;

namespace SeriesEpisodeAutoRename.Tests
{
    /// <summary>
    /// Options, the weekly chart download from the chart-site stand-in and the rename of a chart
    /// folder from its saved page.
    /// </summary>
    public class ChartTests : IDisposable
    {
        /// <summary>
        /// The $ fields are filled from the chart date; e.g. 14 December 2026 gives
        /// .../charts/14.12.2026.htm, as the download test builds by hand.
        /// </summary>
        private const string ChartUrl = "http://localhost/charts/$DD.$MM.$YYYY.htm";
        private readonly string dir = Ui.NewTempDir();
        private readonly Form1 form;

        public ChartTests()
        {
            form = Ui.StartForm1();
        }

        public void Dispose()
        {
            form.Close();
            // the chart code makes the chart folder's parent the current directory
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(dir, true);
            Settings.Default.Reload();
        }

        /// <summary>
        /// Index 2 of the level list maps to LogLevelAll. Reload after OK shows the values were
        /// saved, not just held in memory, and Reset plus Save put the defaults back for other
        /// tests.
        /// </summary>
        [Fact]
        public void OptionsAreSavedAndSetTheLogLevel()
        {
            Ui.MenuItem(form, "optionenToolStripMenuItem").PerformClick();
            Application.DoEvents();
            Form options = Application.OpenForms.OfType<FormOptions>().Single();
            // Opening the options hides Form1; the options form's FormClosed must show it again.
            Assert.False(form.Visible);
            Ui.Find<ComboBox>(options, "comboBoxLogLevel").SelectedIndex = 2;
            Ui.Find<TextBox>(options, "textBoxCannaPowerDir").Text = dir;
            Ui.Find<TextBox>(options, "textBoxCannaPowerURL").Text = ChartUrl;
            Ui.Find<Button>(options, "buttonOK").PerformClick();
            Application.DoEvents();

            Assert.True(form.Visible);
            Assert.Equal(form.myLog.LogLevelAll, form.myLog.CurrentLogLevel);
            Settings.Default.Reload();
            Assert.Equal(form.myLog.LogLevelAll, Settings.Default.LogLevel);
            Assert.Equal(dir, Settings.Default.CannaPowerDir);
            Assert.Equal(ChartUrl, Settings.Default.CannaPowerURLWeeklyCharts);

            Settings.Default.Reset();
            Settings.Default.Save();
        }

        /// <summary>
        /// The date and the filled URL are joined by '#', and Yes answers whether to go on after a
        /// download error. Two songs end up named by chart position, artist and title, and the page
        /// is kept under _Infos. track03.mp3 keeps its name and is listed as not processed, and the
        /// log reports a missing file.
        /// </summary>
        [Fact]
        public void DownloadFetchesTheWeeksSongsAndRenamesThem()
        {
            Settings.Default.CannaPowerDir = dir;
            DateTime date = new DateTime(2026, 12, 14);
            string boxes = Ui.Answering(() => form.CannapowerDownload(date.ToShortDateString() + "#" + ChartUrl.Replace("$DD.$MM.$YYYY", "14.12.2026")), "Yes", "OK");

            Assert.Contains("Fehler beim Download der Dateien! Fortsetzen mit umbennen der Dateien?", boxes);
            Assert.Contains("Fortsetzen mit umbennen der Dateien?", boxes);
            string chartDir = Path.Combine(dir, "German TOP100 Single Charts 2026-12-14 - Neueinsteiger");
            Assert.Equal(new[] {
                "001 - Artist One - First Song.mp3",
                "007 - Simon & Garfunkel - The Boxer.mp3",
                Path.Combine("_Infos", "German TOP100 Single Charts 2026-12-14 - Neueinsteiger.htm"),
                "track03.mp3" }, Ui.Names(chartDir));
            Assert.StartsWith("ID3 stand-in file: Artist_One_-_First_Song.mp3", File.ReadAllText(Path.Combine(chartDir, "001 - Artist One - First Song.mp3")));
            string output = Ui.Output(form);
            Assert.Contains("Datei nicht (mehr) vorhanden", output);
            Assert.Contains("track03.mp3", output.Substring(output.IndexOf("konnten nicht automatisch verarbeitet werden:")));
        }

        /// <summary>
        /// A saved .mht page of the chart drives the rename. Its folder is named after the chart
        /// title and date, and the songs in cd1 and cd2 move up, named by position. The page and
        /// release.nfo go to _Infos, and the unmatched unknown_track.mp3 stays and is reported.
        /// </summary>
        [Fact]
        public void SavedPageRenamesItsFolderGathersInfosAndRenamesTheSongs()
        {
            string page = new WebClient().DownloadString("http://localhost/charts/14.12.2026.htm");
            string chartDir = Path.Combine(dir, "Charts 14.12.2026");
            string mht = Ui.Touch(chartDir, "Single-Charts Neueinsteiger vom 14.12.2026.mht");
            // a title with a character that Windows bars from file names
            File.WriteAllText(mht, page.Replace("First Song", "First Song?"));
            Ui.Touch(chartDir, Path.Combine("cd1", "Artist_One_-_First_Song.mp3"));
            Ui.Touch(chartDir, Path.Combine("cd1", "release.nfo"));
            Ui.Touch(chartDir, Path.Combine("cd2", "Simon_and_Garfunkel_-_The_Boxer.mp3"));
            Ui.Touch(chartDir, "unknown_track.mp3");

            form.AutoRenameFiles(new[] { mht });

            Assert.False(Directory.Exists(chartDir));
            string renamed = Path.Combine(dir, "German TOP100 Single Charts 2026-12-14 - Neueinsteiger");
            // The '?' put into the title comes out as '_' in the file name.
            Assert.Equal(new[] {
                "001 - Artist One - First Song_.mp3",
                "007 - Simon & Garfunkel - The Boxer.mp3",
                Path.Combine("_Infos", "Single-Charts Neueinsteiger vom 14.12.2026.mht"),
                Path.Combine("_Infos", "release.nfo"),
                "unknown_track.mp3" }, Ui.Names(renamed));
            string output = Ui.Output(form);
            Assert.Contains("unknown_track.mp3", output.Substring(output.IndexOf("konnten nicht automatisch verarbeitet werden:")));
        }

        /// <summary>
        /// An empty folder setting stops CannapowerDownload with a message box. With the folder set
        /// but an empty URL, the menu command writes its message to the output instead. Neither run
        /// creates anything in the folder.
        /// </summary>
        [Fact]
        public void EmptyFolderOrUrlSettingStopsTheDownloadWithTheCodesMessage()
        {
            Settings.Default.CannaPowerDir = "";
            string boxes = Ui.Answering(() => form.CannapowerDownload(DateTime.Today.ToShortDateString() + "#http://localhost/charts/x.htm"), "OK");
            Assert.Contains("Das Zielverzeichnis wurde nicht in den Optionen eingetragen!", boxes);

            Settings.Default.CannaPowerDir = dir;
            Settings.Default.CannaPowerURLWeeklyCharts = "";
            Ui.Answering(() => Ui.MenuItem(form, "toolStripMenuItemcannaPowerGetCurrentCharts").PerformClick(), "OK");
            Assert.Contains("Cannapower URL wurde nicht in Optionen eingetragen!", Ui.Output(form));
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }
    }
}
