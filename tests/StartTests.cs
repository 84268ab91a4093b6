/*
 * Checks that a value a job saves into My settings comes back in a new frmMain once the settings
 * are saved and reloaded, then presses Create Login again with GOIWOWOAS so the saved name is left
 * at that value.
 */
using System.Windows.Forms;
using Xunit;

namespace IWOWUtilities.Tests
{
    public class StartTests : FormTest
    {
        [Fact]
        public void ValuesSavedByAJobShowInTheNextWindow()
        {
            form.txtDatabaseName.Text = "ERS";
            // Index 2 is the last of Create Login's three messages.
            Assert.Equal("New Login Prcessed Completely", Press(form.btnCreateLogin)[2]);
            My.MySettingsProperty.Settings.Save();
            My.MySettingsProperty.Settings.Reload();
            using (var next = new frmMain())
            {
                next.Show();
                Assert.Equal("ERS", next.txtDatabaseName.Text);
                Assert.Equal("localhost", next.txtServer.Text);
            }
            form.txtDatabaseName.Text = "GOIWOWOAS";
            Press(form.btnCreateLogin);
        }
    }
}
