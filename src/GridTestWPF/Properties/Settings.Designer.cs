namespace GridTestWPF.Properties
{
    /// <summary>
    /// User settings kept across runs: Corpus is "medical" (医療文書) or "patient" (闘病記).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("patient")]
        public string Corpus
        {
            get
            {
                return ((string)(this["Corpus"]));
            }
            set
            {
                this["Corpus"] = value;
            }
        }
    }
}
