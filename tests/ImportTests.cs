/*
 * Tests frmMain's Excel import. Import puts a file path in the file label and a table in the combo
 * box, presses Import and returns the messages. Rows renders every row of a table as "|"-joined
 * values, with DBNull shown as "null", so results compare as plain strings. Each test attaches a
 * database with one row in tblEmailSave and imports workbooks from tests/data into it.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace IWOWUtilities.Tests
{
    public class ImportTests : FormTest
    {
        static readonly string Workbook = Path.Combine(Host.Root, "tests", "data", "import.xlsx");

        string[] Import(string file, string table)
        {
            form.lblFileName.Text = file;
            // A null item clears the selection, which the button reports as no table chosen.
            form.cmbTableNames.SelectedItem = table;
            return Press(form.btnImport).ToArray();
        }

        static string[] Rows(string db, string table)
        {
            return Query(db, "select * from " + table).Rows.Cast<System.Data.DataRow>()
                .Select(r => string.Join("|", r.ItemArray.Select(v => v is System.DBNull ? "null" : v.ToString()))).ToArray();
        }

        [Fact]
        public void ImportInsertsAndUpdatesTwoTablesInOneRun()
        {
            // The workbook's row with id 1 replaces this one and a second row is added, so one run
            // both updates and inserts.
            Attach("IMPORTS", "INSERT INTO tblEmailSave VALUES (1, 'Old', 'old@example.in');");
            Assert.Equal(new[] { " The Address Book is updated successfully" }, Import(Workbook, "tblEmailSave"));
            Assert.Equal(new[] { "1|Collector|o'brien@example.in", "2|Tahsildar|null" }, Rows("IMPORTS", "tblEmailSave"));
            Assert.Equal(new[] { " The Address Book is updated successfully" }, Import(Workbook, "tblSectionMaster"));
            Assert.Equal(new[] { "1|Accounts|Lekha|A|Clerk|F1|1|1" }, Rows("IMPORTS", "tblSectionMaster"));
        }

        [Fact]
        public void ImportRefusesWhatTheCodeChecksAndRollsBackAFailingRow()
        {
            Attach("REFUSALS", "INSERT INTO tblEmailSave VALUES (1, 'Old', 'old@example.in');");
            Assert.Equal(new[] { "the selected file do not exits" }, Import(Workbook + ".missing", "tblEmailSave"));
            Assert.Equal(new[] { "Data base Table Name not selected" }, Import(Workbook, null));
            // badrow.xlsx has no sheet named after tblAddress, so the sheet check fails first.
            Assert.Equal(new[] { "The File does not contain sheet names as: tblAddress" }, Import(Path.Combine(Host.Root, "tests", "data", "badrow.xlsx"), "tblAddress"));
            // The message names the mismatched column pair, and tblAddress stays empty.
            Assert.Equal(new[] { "Excel file invalid for import: the columns names do not match\r\nToWhom:Whom" }, Import(Workbook, "tblAddress"));
            Assert.Empty(Rows("REFUSALS", "tblAddress"));
            // A failing cell at row 3, column 4 stops the import with its position in the message;
            // the table holding only its old row afterwards shows that nothing from that run
            // stayed.
            Assert.StartsWith("A Error occured when processing data at Row: 3, Column: 4", Import(Path.Combine(Host.Root, "tests", "data", "badrow.xlsx"), "tblEmailSave")[0]);
            Assert.Equal(new[] { "1|Old|old@example.in" }, Rows("REFUSALS", "tblEmailSave"));
            // After the failure, a good import still succeeds.
            Assert.Equal(new[] { " The Address Book is updated successfully" }, Import(Workbook, "tblEmailSave"));
        }
    }
}
