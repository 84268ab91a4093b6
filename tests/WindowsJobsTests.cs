/*
 * Presses frmMain's buttons that change machine settings and checks the outcome in three places:
 * the registry, the machine file named by IWOW_MACHINE with its tab-separated protocol and service
 * lines, and the command log read through Commands. Browse answers a folder dialog with a timer,
 * the way Press answers message boxes. The share and folder-security tests give the buttons fresh
 * folders from NewFolder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace IWOWUtilities.Tests
{
    public class WindowsJobsTests : FormTest
    {
        /// <summary>
        /// The whole file as one string, so the checks below match a line as a substring.
        /// </summary>
        static string Machine() => File.ReadAllText(Path.Combine(Host.Work, "machine.txt"));

        [Fact]
        public void EnableRemoteConnectionSetsLoginMode()
        {
            Assert.Equal(new[] { "SQL server remote setting added, will be effective on restart" }, Press(form.btnEnableRemote));
            // The button writes LoginMode 2 under the MSSQL10.SQLEXPRESS server key.
            Assert.Equal(2, Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL10.SQLEXPRESS\MSSQLServer", "LoginMode", null));
        }

        [Fact]
        public void EnableTcpEnablesTheProtocolAndRestartsTheService()
        {
            Assert.Equal(new[] { "SQL Server TCP connection Enabled, Restarting Server", "SQL Server Resarted" }, Press(form.btnEnableTCP));
            Assert.Contains("protocol\tSQLEXPRESS\tTcp\tTrue", Machine());
            Assert.Contains("service\tMSSQL$SQLEXPRESS\tAuto\tRunning", Machine());

            // For an instance the machine file does not have, the first message is the failure
            // text.
            form.txtInstance.Text = "NOSUCH";
            Assert.Equal("SQL Server TCP connection Failed, try mannually", Press(form.btnEnableTCP)[0]);
        }

        [Fact]
        public void EnableSqlBrowserChangesStartModeAndStartsOnce()
        {
            // The first press switches the start mode and starts the service; the second finds
            // both done and says so, so the service is started only once.
            Assert.Equal(new[] { "Changing Startup Mode for SQLBrowser", "SQLBrowser is starting." }, Press(form.btnEnableSQLBrowser));
            Assert.Contains("service\tSQLBrowser\tAutomatic\tRunning", Machine());
            Assert.Equal(new[] { "Startup Mode for SQLBrowser is already Automatic", "SQLBrowser is already enabled and running." }, Press(form.btnEnableSQLBrowser));
        }

        [Fact]
        public void AddFirewallExceptionsRunsTheCommandsAndSaysWhatIsNotFound()
        {
            // Both texts report a program not found at its default install location.
            var texts = Press(form.btnAddFirewall);
            Assert.StartsWith("SQL server installation default location of\r\nC:\\Program Files\\Microsoft SQL Server\\MSSQL10.SQLExpress\\MSSQL\\Binn\\sqlservr.exe", texts[0]);
            Assert.StartsWith("SQL Browser Program installation default location of", texts[1]);
            // Commands polls because the command lines may be written after Press returns.
            var lines = Commands(4);
            Assert.Contains("sc config sqlbrowser start= auto", lines);
            Assert.Contains("net start sqlbrowser", lines);
            Assert.Contains("netsh firewall set portopening protocol = TCP port = 1433 name = SQLPort mode = ENABLE scope = SUBNET profile = CURRENT", lines);
            // The trailing space is part of the logged line.
            Assert.Contains("gpupdate ", lines);
        }

        // Presses a Browse button and, in the folder dialog it opens, picks the folder and presses OK.
        static void Browse(Button button, FolderBrowserDialog dialog, string folder)
        {
            // The OK button comes from the dialog's private okButton field.
            var ok = (Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Waits until the dialog is open; stopping the timer before the click makes
                    // the handler act only once.
                    if (!ok.Visible) return;
                    timer.Stop();
                    dialog.SelectedPath = folder;
                    ok.PerformClick();
                };
                timer.Start();
                // Press clicks Browse, and the dialog's modal loop keeps this timer ticking.
                Press(button);
            }
        }

        [Fact]
        public void BrowseShowsTheChosenFolderInItsBox()
        {
            string db = NewFolder(), docs = NewFolder();
            Browse(form.btnBrowseDBFiles, form.FolderBrowserDialog1, db);
            Assert.Equal(db, form.txtDBFilesFolderPath.Text);
            Browse(form.btnBrowseDocuments, form.FolderBrowserDialog2, docs);
            Assert.Equal(docs, form.txtDocumentStoreFolderPath.Text);
        }

        [Fact]
        public void FolderSecurityGrantsOnTheFoldersInTheBoxes()
        {
            string db = NewFolder(), docs = NewFolder();
            form.txtDBFilesFolderPath.Text = db;
            form.txtDocumentStoreFolderPath.Text = docs;
            Press(form.btnDBFolderSec);
            // Ordering by length gives a fixed order whatever order the lines were logged in: the
            // folder line is shortest, then "\ERS.mdf", then "\ERS_log.ldf".
            Assert.Equal(new[] { "Icacls " + db + " /grant Everyone:RX", "Icacls " + db + "\\ERS.mdf /grant Everyone:RX", "Icacls " + db + "\\ERS_log.ldf /grant Everyone:RX" }, Commands(3).OrderBy(l => l.Length));
            Press(form.btnDocFoldersecurity);
            // The document folder gets full control (F), while the data folder gets only RX.
            Assert.Equal(new[] { "Icacls " + docs + " /grant Everyone:F" }, Commands(1));

            form.txtDBFilesFolderPath.Text = db + "-missing";
            // A missing data folder stops the job at a message before any command runs;
            // Commands(0) then waits its 5 seconds and finds nothing.
            Assert.Equal(new[] { "The Document Store Folder at \r\n" + db + "-missing\r\n Does not Exists" }, Press(form.btnDBFolderSec));
            Assert.Empty(Commands(0));
        }

        [Fact]
        public void ShareTheFoldersRecreatesTheSharesAfterYesOnly()
        {
            string db = NewFolder(), docs = NewFolder();
            form.txtDBFilesFolderPath.Text = db;
            form.txtDocumentStoreFolderPath.Text = docs;
            // No ends the job after the question and runs no command.
            Assert.Single(Press(form.btnShareFolders, DialogResult.No));
            Assert.Empty(Commands(0));
            // Index 1 is the message after the confirmation question.
            Assert.Equal("IWOW$ and DataFiles$ shares Created", Press(form.btnShareFolders, DialogResult.Yes)[1]);
            var lines = Commands(4);
            Assert.Contains("NET SHARE iwow$=" + docs + " /GRANT:Everyone,Full", lines);
            Assert.Contains("NET SHARE DataFiles$=" + db + " /GRANT:Everyone,Read", lines);
            // An existing iwow$ share is deleted before it is made again.
            Assert.Contains("net share iwow$ /Delete", lines);
        }
    }
}
