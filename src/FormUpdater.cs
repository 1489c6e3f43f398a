/*
 * Shows a progress bar while a GSUpdater downloads newer revisions on its own thread, then ends
 * the process. The constructor reads the stored revision, wires both updater events and starts the
 * download only once the window handle exists. Progress events arrive on the worker thread and
 * reach the UI thread through Invoke.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace GamestudioUpdater
{
    public partial class FormUpdater : Form
    {
        GSUpdater updater;

        public FormUpdater()
        {
            InitializeComponent();
            this.Text = Properties.Settings.Default.AppTitle; //Changes the Title which is displayed on the window

            // Set up the updater process
            updater = new GSUpdater(Properties.Settings.Default.UpdaterURL, Properties.Settings.Default.UpdaterPath);

            // Without a version file the revision stays 0, so every server revision above 0 is
            // downloaded.
            if (File.Exists(Properties.Settings.Default.VersionFile))
            {
                string revision = File.ReadAllText(Properties.Settings.Default.VersionFile);
                // Invariant culture makes "1.5" parse the same on any locale; non-numeric content
                // throws out of the constructor.
                updater.ActualRevision = Convert.ToSingle(revision, CultureInfo.InvariantCulture);
            }
            
            updater.DownloadFinished += updater_DownloadFinished;
            updater.DownloadProcess += updater_DownloadProcess;

            // Start the updater process once the window handle exists, which Invoke needs
            CreateHandle();
            updater.Start();
        }

        private delegate void DownloadProcessVisualDelegate(float revision, int file);
        private void DownloadProcessVisual(float revision, int file)
        {
            // Files holds the current revision's list, so the bar restarts per revision. Example:
            // 5 files give lastFile 4, and index 2 shows 50; one file gives lastFile 0 and shows
            // 100 without dividing by zero.
            int lastFile = updater.Files.Length - 1;
            progressBarFiles.Value = lastFile > 0 ? (int)(100f * ((float)file / lastFile)) : 100;
        }
        void updater_DownloadProcess(object sender, DownloadEventArgs e)
        {
            DownloadProcessVisualDelegate del = DownloadProcessVisual;
            // Invoke blocks the worker until the bar is set, so Files still holds the same
            // revision's list.
            this.Invoke(del, new object[] { e.Revision, e.FileNumber });
        }

        void updater_DownloadFinished(object sender, EventArgs e)
        {
            if(Properties.Settings.Default.AskForGameStart)
            {
                if (MessageBox.Show(Properties.Settings.Default.FinishedMessage, Properties.Settings.Default.AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Start the game executable
                    try
                    {
                        Process game = new Process();
                        game.StartInfo.Arguments = Properties.Settings.Default.GameParams;
                        game.StartInfo.FileName = Properties.Settings.Default.GameFile;
                        game.Start();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Could not execute the game!" + Environment.NewLine + "Check if the settings are correct and try again!", Properties.Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Exits whether the user declined, the game started or its start failed.
                Environment.Exit(0);
            }
            else
            {
                MessageBox.Show(Properties.Settings.Default.FinishedMessage, Properties.Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }
        }
    }
}
