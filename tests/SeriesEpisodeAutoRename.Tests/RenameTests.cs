/*
 * Tests renaming through Form1 from three entry points: text in textBox1 plus button2, a Form1
 * constructed with a folder path, and a file drop on the window. The guide titles named in the
 * expected results are the ones answered for epguides.com lookups. Each test gets its own temp
 * folder and default key lists. Results are compared with Ui.Names, which gives relative paths in
 * ordinal order, so expected arrays are sorted that way and not in input order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeriesEpisodeAutoRename.Tests
{
    /// <summary>
    /// Renames through Form1 with the episode-guide stand-in answering for epguides.com.
    /// </summary>
    public class RenameTests : IDisposable
    {
        private readonly string dir = Ui.NewTempDir();
        private readonly Form1 form;

        public RenameTests()
        {
            Ui.ResetKeyFiles();
            form = Ui.StartForm1();
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>The files are listed as button1 does and button2 is clicked.</summary>
        private void RenameWithButton(params string[] names)
        {
            // One full path per line, joined with CRLF.
            Ui.Find<TextBox>(form, "textBox1").Text = string.Join("\r\n", names.Select(n => Ui.Touch(dir, n)));
            Ui.Find<Button>(form, "button2").PerformClick();
        }

        [Fact]
        public void ButtonRenamesWithTitlesFromTheGuideAndUndoGivesTheOldNamesBack()
        {
            // Covers the SxxEyy form with tags, the 1x03 form, and a double episode. Its two
            // titles are expected joined with " + ", and the tags 720p, HDTV and x264 become
            // bracketed suffixes.
            RenameWithButton("Show.Name.S01E02.720p.HDTV.x264.mkv", "Show.Name.1x03.avi", "Show.Name.S01E02E03.mkv");

            Assert.Equal(new[] {
                "Show Name - S01E02 - The Second One [720p][HDTV][x264].mkv",
                "Show Name - S01E02E03 - The Second One + The Third Part.mkv",
                "Show Name - S01E03 - The Third Part.avi" }, Ui.Names(dir));
            Assert.Contains("Fertig!", Ui.Output(form));
            Assert.Equal("", Ui.Find<TextBox>(form, "textBox1").Text);

            Button undo = Ui.Find<Button>(form, "buttonUndo");
            Assert.True(undo.Enabled);
            // Undo restores every file of the last run and then disables itself.
            undo.PerformClick();
            Assert.Equal(new[] { "Show.Name.1x03.avi", "Show.Name.S01E02.720p.HDTV.x264.mkv", "Show.Name.S01E02E03.mkv" }, Ui.Names(dir));
            Assert.False(undo.Enabled);

            // button3 empties the output box.
            Ui.Find<Button>(form, "button3").PerformClick();
            Assert.Equal("", Ui.Output(form));
        }

        [Fact]
        public void RightOrTakenNamesStayUnknownShowsGetNoTitleAndALeadingTheIsDroppedForTheLookup()
        {
            // Pre-creating this name makes it the taken target of Show.Name.S01E01.mkv. That file
            // is expected to stay as it is, with a FEHLER block naming it in the output.
            Ui.Touch(dir, "Show Name - S01E01 - Pilot.mkv");
            // The second name is already correct. The unknown show keeps its tag but gets an empty
            // title. The Office is looked up again without "The", yet the result keeps "The
            // Office".
            RenameWithButton("Show Name - S01E02 - The Second One.mkv", "Show.Name.S01E01.mkv", "Unknown.Show.S01E01.720p.mkv", "The.Office.S02E01.mkv");

            Assert.Equal(new[] {
                "Show Name - S01E01 - Pilot.mkv",
                "Show Name - S01E02 - The Second One.mkv",
                "Show.Name.S01E01.mkv",
                "The Office - S02E01 - The Dundies.mkv",
                "Unknown Show - S01E01 - [720p].mkv" }, Ui.Names(dir));
            string output = Ui.Output(form);
            Assert.Contains("Dateiname ist bereits korrekt", output);
            Assert.Contains("FEHLER:" + Environment.NewLine + "Datei <Show.Name.S01E01.mkv>", output);
            Assert.Contains("Alternativsuche ohne <The>", output);
        }

        [Fact]
        public void CommandLineStartRenamesTheFilesOfAFolderAndItsSubfolders()
        {
            Ui.Touch(dir, "Show.Name.S01E01.mkv");
            Ui.Touch(dir, Path.Combine("sub", "show.name.s02e10.HDTV.avi"));
            form.Close();

            // Passing the folder as an argument starts the rename worker without Show or a click.
            // The lower-case name in the subfolder is expected to come out in the same form as the
            // top-level file.
            Form1 started = new Form1(new[] { dir });
            Ui.PumpUntil(() => Ui.RenameWorkerEnded(started));
            Assert.Contains("Fertig!", Ui.Output(started));
            Assert.Equal(new[] { "Show Name - S01E01 - Pilot.mkv", Path.Combine("sub", "Show Name - S02E10 - A Later Episode [HDTV].avi") }, Ui.Names(dir));
            started.Close();
        }

        [Fact]
        public void FilesDroppedOnTheWindowAreRenamedAndUndoIsOffered()
        {
            string file = Ui.Touch(dir, "Show.Name.S01E01.mkv");
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
            DragEventArgs drop = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // a control touched from the rename worker's thread throws, as under .NET's debugger
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // OnDragDrop is protected, so it is invoked by reflection with a FileDrop of one
                // path.
                typeof(Form).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { drop });
                Ui.PumpUntil(() => Ui.RenameWorkerEnded(form), 10);
            }
            finally
            {
                // The flag is static and process-wide, so it is reset even when the drop or the
                // wait throws.
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            Assert.True(Ui.Find<Button>(form, "buttonUndo").Enabled);
            Assert.Equal(new[] { "Show Name - S01E01 - Pilot.mkv" }, Ui.Names(dir));
        }
    }
}
