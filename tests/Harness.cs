/*
 * Provides the shared run setup and the per-test helpers for the form tests. Host makes a
 * temporary working folder, points IWOW_MACHINE and IWOW_COMMAND_LOG at files in it, starts the
 * SqlServer program under dotnet there and waits for its first output line; xUnit builds one Host
 * for the "program" collection and disposes it, killing the server, after the last test. FormTest
 * gives each test a fresh, shown frmMain and closes modUtilities' connections afterwards. Press
 * clicks buttons while a timer answers message boxes, and the other helpers make database files,
 * run queries and read the server's state file and the command log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IWOWUtilities.Tests
{
    // One working folder for the program and the SQL Server stand-in, which runs for the whole test run.
    public class Host : IDisposable
    {
        /// <summary>
        /// Four levels up from the test assembly's folder, the folder that holds tests and db,
        /// which the Root-based paths use.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "..", "..", "..", ".."));
        /// <summary>
        /// Set by the Host constructor; every helper that builds a path from it needs the fixture
        /// created first.
        /// </summary>
        public static string Work;
        readonly Process server;

        public Host()
        {
            Work = Path.Combine(Path.GetTempPath(), "iwow-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Work);
            // Relative paths used by the program resolve inside Work.
            Environment.CurrentDirectory = Work;
            Environment.SetEnvironmentVariable("IWOW_MACHINE", Path.Combine(Work, "machine.txt"));
            Environment.SetEnvironmentVariable("IWOW_COMMAND_LOG", Path.Combine(Work, "commands.log"));
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(Root, "stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll") + "\" SQLEXPRESS state")
            { WorkingDirectory = Work, UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server writes its first line, so no test connects before it is
            // ready.
            server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // Kill ends the server; WaitForExit makes sure it is gone before the run finishes.
            server.Kill();
            server.WaitForExit();
        }
    }

    /// <summary>
    /// Every FormTest class joins this collection, so their tests share one Host and run one at a
    /// time, never in parallel.
    /// </summary>
    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<Host> { }

    [Collection("program")]
    public abstract class FormTest : IDisposable
    {
        protected readonly frmMain form;

        protected FormTest()
        {
            // Reads the My application object before the form is built, so whatever its getter
            // creates exists when frmMain's code runs.
            _ = My.MyProject.Application;
            form = new frmMain();
            form.Show();
            // Show runs the form's Load handler; DoEvents lets pending window messages finish
            // before the test reads controls.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            // The connections live on modUtilities, not on the form, so disposing the form alone
            // would leave them open for the next test.
            modUtilities.cn.Close();
            modUtilities.cnTr.Close();
        }

        // Presses a button as a user would (its tab shown first) and answers each message box in turn
        // (OK when no answer is left); gives back the message boxes' texts.
        protected static List<string> Press(Button button, params DialogResult[] answers)
        {
            var texts = new List<string>();
            var queue = new Queue<DialogResult>(answers);
            // Walks from the button up through its parents and selects every TabPage on the way,
            // so a button on a hidden tab is shown before it is clicked.
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            // A Windows Forms timer ticks on the UI thread, and an open message box's modal loop
            // keeps pumping messages, so the handler runs while the click is still blocked in that
            // box.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Boxes already given a DialogResult but not yet closed are skipped, so a text is
                // never recorded twice.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    // The text comes from the box's private msgbox_text field, so this read
                    // depends on that field's name.
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    // Setting DialogResult closes the modal box; answers are used in order, e.g.
                    // answers (No) with two boxes give No to the first and OK to the second.
                    box.DialogResult = queue.Count > 0 ? queue.Dequeue() : DialogResult.OK;
                }
            };
            timer.Start();
            // The finally disposes the timer even when the click throws, as it does for an unknown
            // database in the shrink test.
            try { button.PerformClick(); }
            finally { timer.Dispose(); }
            return texts;
        }

        protected static string NewFolder()
        {
            string path = Path.Combine(Host.Work, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        // A data file made from db/ERS.sql, and an empty log file beside it.
        protected static (string, string) NewDatabaseFiles(string sql = "")
        {
            // Each call gets its own folder, so the fixed names ERS.mdf and ERS_log.ldf never
            // collide between calls.
            string folder = NewFolder(), mdf = Path.Combine(folder, "ERS.mdf"), ldf = Path.Combine(folder, "ERS_log.ldf");
            var p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + mdf + "\"") { UseShellExecute = false, RedirectStandardInput = true });
            // The schema from db/ERS.sql and the extra SQL reach sqlite3 on standard input;
            // closing it ends the input, and WaitForExit holds until the file is written.
            p.StandardInput.Write(File.ReadAllText(Path.Combine(Host.Root, "db/ERS.sql")) + sql);
            p.StandardInput.Close();
            p.WaitForExit();
            File.WriteAllText(ldf, "");
            return (mdf, ldf);
        }

        protected static DataTable Query(string db, string sql)
        {
            // With pooling off, each query opens and closes its own connection instead of leaving
            // one in a pool.
            using (var c = new SqlConnection(@"Data Source=localhost\SQLExpress;Pooling=false;Initial Catalog=" + db + ";Integrated Security=True"))
            {
                var t = new DataTable();
                // Fill opens the closed connection itself and closes it again.
                new SqlDataAdapter(sql, c).Fill(t);
                return t;
            }
        }

        protected static string[] State()
        {
            return File.ReadAllLines(Path.Combine(Host.Work, "state", "state.txt"));
        }

        protected static string[] Commands(int count)
        {
            string log = Path.Combine(Host.Work, "commands.log");
            // Waits up to 100 × 50 ms, that is 5 seconds, for the log to hold count lines; with
            // count 0 and no log the full 5 seconds pass and an empty array comes back, which
            // tests use to show that nothing ran.
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++) Thread.Sleep(50);
            string[] lines = File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            // Deleting the log means the next call sees only commands written after this one.
            File.Delete(log);
            return lines;
        }

        // The login and database the jobs work on: IWOWAdmin through Create Login, then a database attached.
        protected void Attach(string name, string sql = "")
        {
            // Create Login runs first, so Restore can sign in as IWOWAdmin.
            Press(form.btnCreateLogin);
            var (mdf, ldf) = NewDatabaseFiles(sql);
            form.txtDatabaseName.Text = name;
            form.txtDBFilePath.Text = mdf;
            form.txtDBTrFilePath.Text = ldf;
            // Yes answers the replace question when a database of that name is already attached;
            // the last message must be the creation one.
            Assert.Equal("Database [" + name + "] Created Succesfully", Press(form.btnRestoreDatabase, DialogResult.Yes).Last());
            // SqlClient's pool answers with its last failed sign-in (the database not yet attached) for a few seconds.
            SqlConnection.ClearAllPools();
        }
    }
}
