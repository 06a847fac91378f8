using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeriesEpisodeAutoRename.Tests
{
    /// <summary>
    /// Drives the program's forms from a test: finds controls by name, pumps the message loop and
    /// answers the message boxes the code opens.
    /// </summary>
    internal static class Ui
    {
        public static string ExeDir
        {
            get { return Path.GetDirectoryName(Application.ExecutablePath); }
        }

        /// <summary>Deletes the three key lists, so the next Form1 writes the code's defaults.</summary>
        public static void ResetKeyFiles()
        {
            foreach (string name in new[] { "SearchKeys.csv", "SearchKeysWeb.csv", "SearchKeysSeriesName.csv" })
            {
                File.Delete(Path.Combine(ExeDir, name));
            }
        }

        public static Form1 StartForm1()
        {
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripMenuItem MenuItem(Form1 form, string name)
        {
            return (ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// True once the rename worker has ended; closing the form before that asks whether to
        /// cancel it.
        /// </summary>
        public static bool RenameWorkerEnded(Form1 form)
        {
            FieldInfo worker = typeof(Form1).GetField("threadAutoRenameFiles", BindingFlags.Instance | BindingFlags.NonPublic);
            return !((System.Threading.Thread)worker.GetValue(form)).IsAlive;
        }

        public static string Output(Form1 form)
        {
            return Find<TextBox>(form, "textBoxOutput").Text;
        }

        public static void PumpUntil(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers every modal form (message box or dialog) opened while action runs by clicking
        /// its button whose text is among answers; returns the texts of the forms answered.
        /// </summary>
        public static string Answering(Action action, params string[] answers)
        {
            string seen = "";
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (open.Modal && open.Visible)
                    {
                        Button button = open.Controls.OfType<Button>().FirstOrDefault(b => answers.Contains(b.Text));
                        if (button != null)
                        {
                            // Mono's message box draws its text, kept in a private field
                            FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                            seen += (text == null ? open.Text : (string)text.GetValue(open)) + "\n";
                            button.PerformClick();
                        }
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sear-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The files under folder, as relative paths in ordinal order.</summary>
        public static string[] Names(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        public static string Touch(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, name);
            return path;
        }
    }
}
