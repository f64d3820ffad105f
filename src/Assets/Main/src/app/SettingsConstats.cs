namespace Assets.Main.src.app
{
    public static class SettingsConstats
    {
        /// <summary>
        /// This build's version: the store assets' version, sent to the config server and compared
        /// with the version the server requires.
        /// </summary>
        public const int APP_VERSION = 15;
    }
}
