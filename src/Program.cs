/*
 * Bootstraps an app package install by adding a certificate embedded in the assembly to the
 * machine's TrustedPeople store, downloading the .appinstaller file into a MilaLio folder under
 * common application data, and then opening it through explorer.exe. Main runs these steps in
 * order, so the download happens only after the certificate step succeeds. Any exception is shown
 * in one error dialog and Main returns 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace MilaLio.Setup
{
    internal static class Program
    {
        private const string Title = "MilaLio Kurulum";

        [STAThread]
        private static int Main()
        {
            Application.EnableVisualStyles();

            try
            {
                TrustCertificate();
                var appInstallerPath = DownloadAppInstaller();
                // The path is quoted so that a path with spaces reaches explorer.exe as one
                // argument.
                Process.Start("explorer.exe", "\"" + appInstallerPath + "\"");
                return 0;
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                    "Kurulum yapılamadı.\n\n" + exception.Message,
                    Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return 1;
            }
        }

        private static void TrustCertificate()
        {
            byte[] certBytes;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MilaLio.cer"))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                certBytes = memory.ToArray();
            }

            var certificate = new X509Certificate2(certBytes);
            // Writing to the LocalMachine store generally needs administrator rights.
            var store = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);

            try
            {
                // The thumbprint lookup keeps a rerun from adding a duplicate, and false matches
                // certificates whether or not they are currently valid.
                var existing = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);
                if (existing.Count == 0)
                {
                    store.Add(certificate);
                }
            }
            finally
            {
                store.Close();
            }
        }

        private static string DownloadAppInstaller()
        {
            // The OR adds TLS 1.2 and keeps any protocols that are already enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            var downloadRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MilaLio");
            Directory.CreateDirectory(downloadRoot);
            var appInstallerPath = Path.Combine(downloadRoot, "MilaLio.appinstaller");

            try
            {
                using (var client = new WebClient())
                {
                    // Each run overwrites the earlier download at the same fixed path.
                    client.DownloadFile(SetupConfig.AppInstallerUrl, appInstallerPath);
                }
            }
            catch (Exception exception)
            {
                // The original error is kept as the inner exception.
                throw new Exception(
                    "Kurulum dosyası indirilemedi: " + SetupConfig.AppInstallerUrl + "\n" + exception.Message,
                    exception);
            }

            return appInstallerPath;
        }
    }
}
