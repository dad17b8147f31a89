using System.Configuration;

namespace Sage.CRE300.SetupInfrastructure.Properties
{
    /// <summary>
    /// The user's settings of the setup windows.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Whether the setup windows open maximized, as the last one closed was.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SetupMaximized
        {
            get { return (bool)this["SetupMaximized"]; }
            set { this["SetupMaximized"] = value; }
        }
    }
}
