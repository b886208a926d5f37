using System;
using System.Windows.Forms;

namespace syronor
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            // Must run first: it sets ClientSize, and the centering below reads this.Width and
            // this.Height from it.
            InitializeComponent();

            // Maximize the form first to determine the working area
            this.WindowState = FormWindowState.Maximized;

            System.Drawing.Rectangle workingArea = Screen.GetWorkingArea(this);
            // For a 1920-pixel-wide working area and a 300-pixel-wide form, centerX = (1920 - 300)
            // / 2 = 810.
            int centerX = (workingArea.Width - this.Width) / 2;
            int centerY = (workingArea.Height - this.Height) / 2;

            // Set the form to open at the center of the screen
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(centerX, centerY);

            // Check for updates after initializing the form
            CheckForUpdates();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This runs from the constructor, so its message box blocks before the form is first
        /// shown.
        /// </summary>
        private void CheckForUpdates()
        {
            if (UpdateChecker.IsUpdateAvailable("1.1"))
            {
                MessageBox.Show("Este disponibilă o actualizare. Se va descărca și instala automat.", "Actualizare disponibilă", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // When the update starts, this call ends the process. When it fails, it returns
                // and startup continues.
                UpdateChecker.DownloadUpdate();
            }
            else
            {
                MessageBox.Show("Nu sunt disponibile actualizări.", "Nicio actualizare disponibilă", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
