/*
 * Holds the program's user-scoped settings through ApplicationSettingsBase: the SQL Server name,
 * instance and database, two database file names and two folder paths. Each value is kept per
 * Windows user and falls back to its declared default until a value has been saved.
 * MySettings.Default and MySettingsProperty.Settings return the same single instance, and
 * MyApplication saves that instance at shutdown.
 */
using System.Configuration;

namespace IWOWUtilities.My
{
    // My.Settings: the user settings the form reads at load and writes after a job.
    internal sealed class MySettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that its values can be read and set from more
        /// than one thread. Every accessor hands out this object, so a value set anywhere is the
        /// one Save writes.
        /// </summary>
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting(), DefaultSettingValue("localhost")]
        public string server
        {
            // Returns the saved value for this user, or "localhost" from the attribute until a
            // value has been saved.
            get { return (string)this["server"]; }
            set { this["server"] = value; }
        }

        [UserScopedSetting(), DefaultSettingValue("SQLExpress")]
        public string instance
        {
            get { return (string)this["instance"]; }
            set { this["instance"] = value; }
        }

        [UserScopedSetting(), DefaultSettingValue("GOIWOWOAS")]
        public string DB
        {
            get { return (string)this["DB"]; }
            set { this["DB"] = value; }
        }

        [UserScopedSetting(), DefaultSettingValue("")]
        public string PDBFile
        {
            get { return (string)this["PDBFile"]; }
            set { this["PDBFile"] = value; }
        }

        [UserScopedSetting(), DefaultSettingValue("")]
        public string TDBFile
        {
            get { return (string)this["TDBFile"]; }
            set { this["TDBFile"] = value; }
        }

        [UserScopedSetting(), DefaultSettingValue("")]
        public string DataBaseFilesFolderPath
        {
            get { return (string)this["DataBaseFilesFolderPath"]; }
            set { this["DataBaseFilesFolderPath"] = value; }
        }

        [UserScopedSetting(), DefaultSettingValue("")]
        public string DocumentStoreFolderPath
        {
            get { return (string)this["DocumentStoreFolderPath"]; }
            set { this["DocumentStoreFolderPath"] = value; }
        }
    }

    internal static class MySettingsProperty
    {
        internal static MySettings Settings
        {
            get { return MySettings.Default; }
        }
    }
}
