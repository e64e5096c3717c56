namespace MilaLio.Setup
{
    internal static class SetupConfig
    {
        /// <summary>
        /// Whatever this URL's file name, the download is saved as MilaLio.appinstaller.
        /// </summary>
        public const string AppInstallerUrl =
            "https://downloads.vendor.example/AppPackages/WindowsApp/App.appinstaller";
    }
}
