/*
 * Starts a Python process for each test, points the default web proxy at it, and checks how
 * MainForm and UpdateChecker react to files written into a temp folder that is passed to the
 * process on its command line. The constructor finds a free port, launches the process and waits
 * until it accepts connections, and Dispose kills the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace syronor
{
    // Each test runs the first commit's classes against the update server stand-in in stubs/.
    public class UpdateTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process server;

        public UpdateTests()
        {
            Directory.CreateDirectory(folder);
            // Binding to port 0 lets the OS pick a free port, and the listener is stopped so the
            // server process can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/update_server.py");
            server = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + port + " \"" + folder + "\"") { UseShellExecute = false });
            // Requests that use the default proxy now go to the local server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            // Tries up to 100 times, 100 ms apart; on the 101st failure the filter is false and
            // the SocketException escapes the constructor.
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(folder, true);
        }

        // Starts the form as Program.Main does and answers the message box it shows; returns the box's caption.
        private static string StartAndAnswerBox()
        {
            string caption = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // OpenForms is copied first because closing a form changes that collection
                    // during enumeration.
                    foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        caption = form.Text;
                        form.Close();
                    }
                };
                timer.Start();
                // The form is built and disposed without Application.Run, so the timer has to be
                // running already for its ticks to close any forms opened in the meantime.
                new MainForm().Dispose();
            }
            return caption;
        }

        [Fact]
        public void StartWithCurrentVersionSaysNoUpdate()
        {
            File.WriteAllText(Path.Combine(folder, "versiune.txt"), "1.1\n");

            Assert.Equal("Nicio actualizare disponibilă", StartAndAnswerBox());
        }

        [Fact]
        public void StartWithNewVersionDownloadsUpdate()
        {
            string target = Path.Combine(Path.GetTempPath(), "actualizare.exe");
            File.Delete(target);
            File.WriteAllText(Path.Combine(folder, "versiune.txt"), "1.2");
            File.WriteAllText(Path.Combine(folder, "program.exe"), "versiunea noua");

            Assert.Equal("Actualizare disponibilă", StartAndAnswerBox());
            Assert.Equal("versiunea noua", File.ReadAllText(target));
        }

        [Fact]
        public void MissingFilesOnServerAreNoUpdateAndNoCrash()
        {
            Assert.False(UpdateChecker.IsUpdateAvailable("1.1"));

            UpdateChecker.DownloadUpdate();
        }
    }
}
