/*
 * Creates the My.Computer, My.Application and My.User objects the first time each is read, and
 * defines the application object that Program.Main runs. That object builds frmMain as the main
 * form, ends the program when that form closes, and saves the user settings on the way out.
 */
using Microsoft.VisualBasic.ApplicationServices;

namespace IWOWUtilities.My
{
    // The Visual Basic My namespace, as the form uses it: My.Computer, My.Application and My.User.
    internal static class MyProject
    {
        private static Microsoft.VisualBasic.Devices.Computer m_Computer;
        private static MyApplication m_Application;
        private static User m_User;

        internal static Microsoft.VisualBasic.Devices.Computer Computer
        {
            get { return m_Computer ?? (m_Computer = new Microsoft.VisualBasic.Devices.Computer()); }
        }

        internal static MyApplication Application
        {
            get { return m_Application ?? (m_Application = new MyApplication()); }
        }

        internal static User User
        {
            get { return m_User ?? (m_User = new User()); }
        }
    }

    internal class MyApplication : WindowsFormsApplicationBase
    {
        /// <summary>
        /// Windows authentication makes My.User report the signed-in Windows account, and with
        /// single instance off, several copies of the program may run at once.
        /// </summary>
        public MyApplication() : base(AuthenticationMode.Windows)
        {
            IsSingleInstance = false;
            EnableVisualStyles = true;
            SaveMySettingsOnExit = true;
            ShutdownStyle = ShutdownMode.AfterMainFormCloses;
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new frmMain();
        }

        protected override void OnShutdown()
        {
            // The constructor sets this flag to true, so every normal exit writes the changed
            // MySettings values before the base shutdown runs.
            if (SaveMySettingsOnExit)
            {
                MySettingsProperty.Settings.Save();
            }
            base.OnShutdown();
        }
    }
}
