/*
 * Tests that each of the three key-list editors opened from Form1's menu writes its grid rows to
 * its CSV in the executable's folder on save, that the next rename applies them, and that
 * cancelling changes neither the file nor Form1's loaded arrays. The constructor deletes the key
 * files before starting Form1, so every test begins from the default lists. Dispose deletes them
 * again, so edits made here don't reach later tests. The helpers open an editor, add a row and
 * press a button, then rename one file by calling AutoRenameFiles directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SeriesEpisodeAutoRename.Tests
{
    /// <summary>
    /// Opens each key-list editor from Form1's Extras menu, edits its rows and saves or cancels.
    /// </summary>
    public class KeyListEditorTests : IDisposable
    {
        private readonly string dir = Ui.NewTempDir();
        private readonly Form1 form;

        public KeyListEditorTests()
        {
            Ui.ResetKeyFiles();
            form = Ui.StartForm1();
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(dir, true);
            Ui.ResetKeyFiles();
        }

        private DataGridView OpenEditor(string menuItem, Type editorType)
        {
            Ui.MenuItem(form, menuItem).PerformClick();
            Application.DoEvents();
            // Exactly one open form of the editor's type is expected; Single throws if none or
            // several are open.
            Form editor = Application.OpenForms.Cast<Form>().Single(f => f.GetType() == editorType);
            Assert.False(form.Visible);
            return Ui.Find<DataGridView>(editor, "dataGridViewKeys");
        }

        private void AddRowAndClick(DataGridView grid, string search, string replace, string button)
        {
            grid.Rows.Add(search, replace);
            Ui.Find<Button>(grid.FindForm(), button).PerformClick();
            Application.DoEvents();
            // Form1 is hidden while the editor is open and shown again after either button.
            Assert.True(form.Visible);
        }

        private string Rename(string name)
        {
            string file = Ui.Touch(dir, name);
            form.AutoRenameFiles(new[] { file });
            // Single only holds while the temp folder has one file, so each test renames once.
            return Path.GetFileName(Directory.GetFiles(dir).Single());
        }

        private static string Csv(string name)
        {
            return File.ReadAllText(Path.Combine(Ui.ExeDir, name));
        }

        [Fact]
        public void SavedKeyListEditReachesItsFileAndTheNextRename()
        {
            DataGridView grid = OpenEditor("suchUndErsetztlisteBearbeitenToolStripMenuItem", typeof(FormSearchAndReplace));
            Assert.Equal("x264", grid.Rows[0].Cells[0].Value);
            // Blanking the search cell of the default x264 row removes that row from the saved
            // file. The expected rename keeps ".x264" untagged as a result.
            grid.Rows[0].Cells[0].Value = "";
            AddRowAndClick(grid, "repack", "[REPACK]", "buttonSave");

            Assert.Contains("repack;[REPACK]" + Environment.NewLine, Csv("SearchKeys.csv"));
            Assert.DoesNotContain("x264;", Csv("SearchKeys.csv"));
            Assert.Equal("Show Name - S01E01 - Pilot [REPACK].x264.mkv", Rename("Show.Name.S01E01.repack.x264.mkv"));
        }

        [Fact]
        public void SavedWebListEditChangesTheNameLookedUpOnTheGuide()
        {
            AddRowAndClick(OpenEditor("websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem", typeof(Form3)), "my show", "RealShow", "buttonSave");

            Assert.Contains("my show;RealShow" + Environment.NewLine, Csv("SearchKeysWeb.csv"));
            // The series name in the result stays "My Show" as the file gives it, while the title
            // is expected only through the new web-list entry.
            Assert.Equal("My Show - S03E04 - Found By The Web List.mkv", Rename("My.Show.S03E04.mkv"));
        }

        [Fact]
        public void SavedSeriesNameEditChangesTheSeriesNameInTheResult()
        {
            AddRowAndClick(OpenEditor("websucheSuchUndErsetzlisteBearbeitenToolStripMenuItem1", typeof(Form4)), "Show Name", "Renamed_Show", "buttonSave");

            Assert.Contains("Show Name;Renamed_Show" + Environment.NewLine, Csv("SearchKeysSeriesName.csv"));
            // The replacement "Renamed_Show" comes out as "Renamed Show", so underscores in this
            // list become spaces in the result.
            Assert.Equal("Renamed Show - S01E01 - Pilot.mkv", Rename("Show.Name.S01E01.mkv"));
        }

        [Fact]
        public void CancelledEditChangesNothing()
        {
            string before = Csv("SearchKeys.csv");
            DataGridView grid = OpenEditor("suchUndErsetztlisteBearbeitenToolStripMenuItem", typeof(FormSearchAndReplace));
            grid.Rows[0].Cells[1].Value = "changed";
            AddRowAndClick(grid, "repack", "[REPACK]", "buttonCancel");

            Assert.Equal(before, Csv("SearchKeys.csv"));
            Assert.DoesNotContain("repack", form.sSearchFor);
            // "[x264]" is the default first replacement, so Form1 kept its loaded lists despite
            // the cell edited before cancelling.
            Assert.Equal("[x264]", form.sReplaceWith[0]);
        }
    }
}
