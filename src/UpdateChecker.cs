using System;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace syronor
{
    public class UpdateChecker
    {
        private const string VersionUrl = "http://updates.example/program/versiune.txt";

        // Verifică dacă există o actualizare disponibilă comparând versiunile
        public static bool IsUpdateAvailable(string currentVersion)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    string latestVersion = client.DownloadString(VersionUrl);
                    // Any text that differs from the current version, older ones included, counts
                    // as an update. Trim drops a trailing newline from the file.
                    return latestVersion.Trim() != currentVersion;
                }
            }
            catch (Exception ex)
            {
                // Every failure is reported as no update, so the program keeps starting normally.
                Console.WriteLine("Eroare la verificarea actualizării: " + ex.Message);
                return false;
            }
        }

        // Descarcă actualizarea automat
        public static void DownloadUpdate()
        {
            // Exit happens only after the download and launch both succeed. On any error the
            // message goes only to the console and the caller continues.
            try
            {
                // URL-ul fișierului .exe
                string exeUrl = "http://updates.example/program/program.exe";

                // Calea locală unde va fi salvat fișierul descărcat
                string localPath = Path.Combine(Path.GetTempPath(), "actualizare.exe");

                // Descărcare fișier .exe de la URL-ul specificat
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(exeUrl, localPath);
                }

                // Pornire fișierul descărcat
                Process.Start(localPath);

                // Închide aplicația curentă
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Eroare la descărcarea actualizării: " + ex.Message);
            }
        }
    }
}
