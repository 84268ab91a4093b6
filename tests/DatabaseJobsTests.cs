/*
 * Presses frmMain's database buttons against the server started by Host and checks two things: the
 * message-box texts Press returns, and the tab-separated lines of the server's state file, such as
 * "database\tNAME\tmdf\tldf\tONLINE" or "login\tIWOWAdmin\tsysadmin". Each test fills the form's
 * text boxes, usually after Attach has made the IWOWAdmin login and a fresh database. The order of
 * presses inside a test matters, since later presses rely on what earlier ones left. Databases
 * stay attached on the shared server after a test ends, so tests that need a fixed name remove it
 * first.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace IWOWUtilities.Tests
{
    public class DatabaseJobsTests : FormTest
    {
        static void Forget(string db)
        {
            // Detaches only when the state file lists the name; the tab after the name keeps "ERS"
            // from matching a line for a database such as "ERSX".
            if (State().Any(l => l.StartsWith("database\t" + db + "\t")))
                Query("master", "EXEC sp_detach_db '" + db + "', 'true'");
        }

        [Fact]
        public void CreateLoginLetsTheProgramSignIn()
        {
            // With IWOWAdmin dropped, the first Restore cannot sign in and reports only that.
            Query("master", "IF  EXISTS (SELECT * FROM sys.server_principals WHERE name = N'IWOWAdmin') DROP LOGIN [IWOWAdmin]");
            var (mdf, ldf) = NewDatabaseFiles();
            form.txtDatabaseName.Text = "LOGINTEST";
            form.txtDBFilePath.Text = mdf;
            form.txtDBTrFilePath.Text = ldf;
            Assert.Equal(new[] { "Database Server Cannot be connected, Try Creating login first" }, Press(form.btnRestoreDatabase));
            Assert.Equal(new[] { "Existing Login Dropeed", "New Login Created", "New Login Prcessed Completely" }, Press(form.btnCreateLogin));
            Assert.Contains("login\tIWOWAdmin\tsysadmin", State());
            // SqlClient's pool still holds the failed sign-in from the first Restore; clearing it
            // lets the second Restore sign in with the login just created.
            SqlConnection.ClearAllPools();
            Assert.Equal(new[] { "Database [LOGINTEST] Created Succesfully" }, Press(form.btnRestoreDatabase));
        }

        [Fact]
        public void RestoreAsActiveDatabaseAttachesAndReplacesOnlyAfterYes()
        {
            // The data file check comes first, so no login or database is needed yet.
            form.txtDBFilePath.Text = Path.Combine(Host.Work, "none.mdf");
            Assert.Equal(new[] { "The file " + form.txtDBFilePath.Text + " does not exists" }, Press(form.btnRestoreDatabase));
            Attach("ACTIVE", "INSERT INTO tblEmailSave VALUES (1, 'first', NULL);");
            // Attach left txtDBFilePath on a real data file, so only the log path is missing here
            // and the second file check is the one reached.
            form.txtDBTrFilePath.Text = Path.Combine(Host.Work, "none.ldf");
            Assert.Equal(new[] { "The file " + form.txtDBTrFilePath.Text + " does not exists" }, Press(form.btnRestoreDatabase));
            // Neither failed check touched ACTIVE: its row is still there.
            Assert.Equal("first", Query("ACTIVE", "select short_name from tblEmailSave").Rows[0][0]);

            var (mdf, ldf) = NewDatabaseFiles();
            form.txtDBFilePath.Text = mdf;
            form.txtDBTrFilePath.Text = ldf;
            // Because ACTIVE exists and can be connected, Restore asks first; No ends the job
            // after that one question and the old row stays.
            Assert.Single(Press(form.btnRestoreDatabase, DialogResult.No));
            Assert.Single(Query("ACTIVE", "select * from tblEmailSave").Rows);
            // Yes runs take offline, detach and attach in that order; the state line and the empty
            // table that follow show the new files in use.
            Assert.Equal(new[] { "The Required Database already exists and can be connected\r\nDO YOU WANT TO DETACH THIS DATABASE AND ATTACH NEW?",
                "Database [ACTIVE] gone offline succesfully", "Database [ACTIVE] detached succesfully", "Database [ACTIVE] Created Succesfully" },
                Press(form.btnRestoreDatabase, DialogResult.Yes));
            Assert.Contains("database\tACTIVE\t" + mdf + "\t" + ldf + "\tONLINE", State());
            Assert.Empty(Query("ACTIVE", "select * from tblEmailSave").Rows);
        }

        [Fact]
        public void DetachDatabaseAfterYes()
        {
            Attach("DETACHME");
            // Restore on the name Attach just made asks its question and, on No, does nothing
            // more.
            Assert.Single(Press(form.btnRestoreDatabase, DialogResult.No));
            // Button1 asks before detaching; No leaves the database listed.
            Assert.Single(Press(form.Button1, DialogResult.No));
            Assert.Contains(State(), l => l.StartsWith("database\tDETACHME\t"));
            // Skip(1) drops the confirmation question, leaving the two progress messages.
            Assert.Equal(new[] { "Database [DETACHME] gone offline succesfully", "Database [DETACHME] Detached succesfully" }, Press(form.Button1, DialogResult.Yes).Skip(1));
            Assert.DoesNotContain(State(), l => l.StartsWith("database\tDETACHME\t"));
            // Pressed again, the job reaches the server's error for a database that is gone; index
            // 1 is the text after the question.
            Assert.StartsWith("User does not have permission to alter database 'DETACHME', the database does not exist", Press(form.Button1, DialogResult.Yes)[1]);
            // The program's pooled connection to the detached database is gone, so Restore attaches it again.
            Assert.Equal(new[] { "Database [DETACHME] Created Succesfully" }, Press(form.btnRestoreDatabase));
        }

        [Fact]
        public void ShrinkDatabase()
        {
            // Inserting a 100,000-character value and then deleting it grows the data file and
            // leaves free space inside it for the shrink to release.
            Attach("SHRINKME", "INSERT INTO tblEmailSave VALUES (1, '" + new string('x', 100000) + "', NULL); DELETE FROM tblEmailSave;");
            // txtDBFilePath still names the data file Attach created.
            long before = new FileInfo(form.txtDBFilePath.Text).Length;
            Assert.Equal(new[] { "database Shrink completed" }, Press(form.btShrinkDB));
            Assert.True(new FileInfo(form.txtDBFilePath.Text).Length < before);
            form.txtDatabaseName.Text = "NOSUCHDB";
            // For an unknown name the SqlException is not handled inside the click, so Press
            // throws it instead of returning messages.
            Assert.StartsWith("Could not find database 'NOSUCHDB'", Assert.Throws<SqlException>(() => Press(form.btShrinkDB)).Message);
        }

        [Fact]
        public void DatabaseNameRenamesErs()
        {
            // Both names are cleared so neither an ERS nor a GOIWOWOAS left by another test blocks
            // the rename.
            Forget("GOIWOWOAS");
            Forget("ERS");
            Attach("ERS");
            // Button2 renames ERS to GOIWOWOAS; the state line then shows the same data file under
            // the new name.
            Assert.Equal(new[] { "Ranamed" }, Press(form.Button2));
            Assert.Contains(State(), l => l.StartsWith("database\tGOIWOWOAS\t" + form.txtDBFilePath.Text));
            // A second press, with ERS already renamed, raises SqlException.
            Assert.Throws<SqlException>(() => Press(form.Button2));
        }

        [Fact]
        public void SetPathsChecksTheAdminPasswordAndSavesThePaths()
        {
            // The Admin row holds the password as modUtilities.Encrypt produces it, so the button
            // is checked against that form of "s3cret".
            Attach("SETPATHS", "INSERT INTO tblLoginDetails VALUES ('Admin', '" + modUtilities.Encrypt("s3cret") + "');");
            form.txtDBPath.Text = "localhost";
            form.txtDBName.Text = "";
            // An empty database name gets its own message and nothing else.
            Assert.Equal(new[] { "Enter Database Name" }, Press(form.cmdChangeDB));
            form.txtDBName.Text = "SETPATHS";
            form.txtAdminPass.Text = "wrong";
            Assert.Equal(new[] { "Admin Login Details are not correct, please retry again" }, Press(form.cmdChangeDB));
            form.txtAdminPass.Text = "";
            // A wrong password and an empty one give the same message.
            Assert.Equal(new[] { "Admin Login Details are not correct, please retry again" }, Press(form.cmdChangeDB));
            form.txtAdminPass.Text = "s3cret";
            Assert.Equal(new[] { "Database Details Changed, Please Re-Run the Software" }, Press(form.cmdChangeDB));
            // On success the form hides.
            Assert.False(form.Visible);
            // The three values are written under both the 64-bit and the Wow6432Node registry
            // views; the instance value "SQLExpress" does not come from any box this test fills.
            foreach (string key in new[] { @"HKEY_LOCAL_MACHINE\Software\SYDETIA\IMDB", @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\SYDETIA\IMDB" })
                Assert.Equal(new object[] { "localhost", "SQLExpress", "SETPATHS" }, new[] { "DBPath", "DBSQLInstance", "DBName" }.Select(v => Registry.GetValue(key, v, null)));
        }

        [Fact]
        public void RestoreDatabaseFromABackupFile()
        {
            // The data file made from the schema plus one row is used as the backup to restore.
            var (backup, _) = NewDatabaseFiles("INSERT INTO tblEmailSave VALUES (1, 'backed up', NULL);");
            form.txtRestoreDBPath.Text = backup;
            // The folder is removed so the first press finds it missing.
            if (Directory.Exists(@"D:\iwow\data")) Directory.Delete(@"D:\iwow\data");
            Assert.Equal(new[] { @"D:\iwow\Data not exists" }, Press(form.Button3));
            Directory.CreateDirectory(@"D:\iwow\data");
            // A successful restore shows no message box at all.
            Assert.Empty(Press(form.Button3));
            // The restore attaches under GOIWOWOAS, with files named ERS.mdf and ERS_log.ldf in
            // D:\IWOW\Data.
            Assert.Contains("database\tGOIWOWOAS\tD:\\IWOW\\Data\\ERS.mdf\tD:\\IWOW\\Data\\ERS_log.ldf\tONLINE", State());
            Assert.Equal("backed up", Query("GOIWOWOAS", "select short_name from tblEmailSave").Rows[0][0]);
            form.txtRestoreDBPath.Text = backup + ".missing";
            // A missing backup file gets its own message.
            Assert.Equal(new[] { "Path does not exists" }, Press(form.Button3));
        }
    }
}
