namespace MilaLio.Setup
{
    internal static class SetupConfig
    {
        /// <summary>
        /// Whatever this URL's file name, the download is saved as MilaLio.appinstaller.
        /// MILALIO_APPINSTALLER_URL, when set, takes the place of the vendor's URL.
        /// </summary>
        public static readonly string AppInstallerUrl =
            System.Environment.GetEnvironmentVariable("MILALIO_APPINSTALLER_URL") ??
            "https://downloads.vendor.example/AppPackages/WindowsApp/App.appinstaller";
    }
}
