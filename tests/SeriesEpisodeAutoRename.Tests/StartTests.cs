/*
 * Tests that a first start with no key files writes all three default CSVs next to the executable
 * and loads their defaults. A file changed between starts is read by the next Form1.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SeriesEpisodeAutoRename.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWritesDefaultKeyListsAndReadsAChangedFileAtTheNextStart()
        {
            Ui.ResetKeyFiles();
            Form1 form = Ui.StartForm1();
            Assert.Equal("Auto Renamer for TV-Series", form.Text);
            Assert.Contains("hdtv", form.sSearchFor);
            Assert.Contains("DoctorWho_2005", form.sWebReplaceWith);
            Assert.Contains("Doctor Who 2005", form.sSeriesNameReplaceWith);
            foreach (string name in new[] { "SearchKeys.csv", "SearchKeysWeb.csv", "SearchKeysSeriesName.csv" })
            {
                Assert.True(File.Exists(Path.Combine(Ui.ExeDir, name)), name);
            }
            form.Close();

            // Quotes are stripped, the blank line is skipped and a third column is ignored, giving
            // foo/bar and baz/qux.
            File.WriteAllText(Path.Combine(Ui.ExeDir, "SearchKeys.csv"), "\"foo\";\"bar\"\n\nbaz;qux;ignored\n");
            Form1 again = Ui.StartForm1();
            Assert.Equal(new[] { "foo", "baz" }, again.sSearchFor);
            Assert.Equal(new[] { "bar", "qux" }, again.sReplaceWith);
            again.Close();
            // Removes the edited file, so later tests get the defaults again.
            Ui.ResetKeyFiles();
        }
    }
}
