/*
 * Checks two shell integrations. The Explorer menu items create and then delete a key under
 * HKEY_CLASSES_ROOT for all file types, whose command runs the executable with the clicked file.
 * ShellAddRecent's recent-documents list is read back from a text file in HOME.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ShellLib;
using Xunit;

namespace SeriesEpisodeAutoRename.Tests
{
    public class ShellTests
    {
        [Fact]
        public void ContextMenuItemsAddAndRemoveTheExplorerEntry()
        {
            const string key = @"*\shell\Autorename for TV Series";
            Form1 form = Ui.StartForm1();
            Ui.MenuItem(form, "inExplorerKontextMenüIntegrierenToolStripMenuItem").PerformClick();
            using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(key + @"\command"))
            {
                // Both the executable path and %1 are quoted, so paths with spaces reach the
                // program as one argument.
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command.GetValue(""));
            }

            Ui.MenuItem(form, "ausExplorerKontextMenüEntfernenToolStripMenuItem").PerformClick();
            // Removal deletes the whole key, not only its command subkey.
            Assert.Null(Registry.ClassesRoot.OpenSubKey(key));
            form.Close();
        }

        [Fact]
        public void RecentDocumentsListTakesPathsAndIsCleared()
        {
            // where the shell32 stand-in keeps the list
            string list = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".recent-documents.txt");
            // Clearing first makes the list independent of earlier runs.
            ShellAddRecent.ClearList();

            ShellAddRecent.AddToList("/tmp/a.mkv");
            Assert.Equal(new[] { "/tmp/a.mkv" }, File.ReadAllLines(list));
            // Non-ASCII paths are kept verbatim, one line per path, in the order added.
            ShellAddRecent.AddToList("/tmp/Größe – b.mkv");
            Assert.Equal(new[] { "/tmp/a.mkv", "/tmp/Größe – b.mkv" }, File.ReadAllLines(list));

            ShellAddRecent.ClearList();
            // After clearing the file still exists, empty; ReadAllLines would throw if it were
            // missing.
            Assert.Empty(File.ReadAllLines(list));
        }
    }
}
