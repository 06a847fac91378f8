/*
 * Default is one shared instance wrapped by Synchronized, so every user of Settings.Default reads
 * and writes the same values, and threads take turns. Unsaved values stay in memory only; Reload
 * discards them, and Reset returns the declared defaults.
 */
namespace SeriesEpisodeAutoRename.Properties
{
    /// <summary>
    /// Benutzereinstellungen (Protokollstufe, CannaPower-Verzeichnis und URL-Vorlage der
    /// Wochencharts); Save() speichert sie im Benutzerprofil.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int LogLevel
        {
            // The cast relies on the default "0" being converted to int by the settings base.
            get { return (int)this["LogLevel"]; }
            set { this["LogLevel"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string CannaPowerDir
        {
            get { return (string)this["CannaPowerDir"]; }
            set { this["CannaPowerDir"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string CannaPowerURLWeeklyCharts
        {
            get { return (string)this["CannaPowerURLWeeklyCharts"]; }
            set { this["CannaPowerURLWeeklyCharts"] = value; }
        }
    }
}
