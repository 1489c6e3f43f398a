using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GamestudioUpdater
{
    /// <summary>
    /// This is the main class which is used to run a updater.
    /// </summary>
    public class GSUpdater
    {
        /// <summary>
        /// Created once per instance, so Start may be called only once; a second Thread.Start
        /// throws.
        /// </summary>
        private Thread updaterThread;

        private string baseadress = "";
        private string targetPath = "";
        private float actualRevision;

        /// <summary>
        /// Holds only the file list of the revision being processed; null until the first newer
        /// revision is read.
        /// </summary>
        private string[] fileList;
        private float[] revisions;

        public delegate void DownloadFinishedEventHandler(object sender, EventArgs e);
        public delegate void DownloadProcessEventHandler(object sender, DownloadEventArgs e);

        /// <summary>
        /// Is thrown when the full download process is finished.
        /// </summary>
        public event DownloadFinishedEventHandler DownloadFinished;

        /// <summary>
        /// Is thrown when a file is downloaded and indicates how many files are already transferred.
        /// </summary>
        public event DownloadProcessEventHandler DownloadProcess;

        /// <summary>
        /// The base adress which points to the updater directory.
        /// </summary>
        public string BaseAdress
        {
            get { return baseadress; }
            set { baseadress = value; }
        }

        /// <summary>
        /// The path where the updater will transfer the files.
        /// </summary>
        public string TargetPath
        {
            get { return targetPath; }
            set { targetPath = value; }
        }

        /// <summary>
        /// The actual revision number of the game.
        /// </summary>
        public float ActualRevision
        {
            get { return actualRevision; }
            set { actualRevision = value; }
        }

        /// <summary>
        /// A list of all files which every got a update.
        /// </summary>
        public string[] Files
        {

            get { return fileList; }
            set { fileList = value; }
        }

        /// <summary>
        /// A list of all revisions in the updater.
        /// </summary>
        public float[] Revisions
        {
            get { return revisions; }
            set { revisions = value; }
        }

        /// <summary>
        /// Initializes the updater.
        /// </summary>
        /// <param name="baseadress">The adress url of the updater directory.</param>
        /// <param name="targetPath">The target path where all downloaded files will be moved to.</param>
        public GSUpdater(string baseadress, string targetPath)
        {
            this.baseadress = baseadress;
            this.targetPath = targetPath;

            // Set up updater thread
            updaterThread = new Thread(GSUpdaterStartDownload);

        }

        /// <summary>
        /// Initializes the updater with a additional revision number.
        /// </summary>
        /// <param name="baseadress">The adress url of the updater directory.</param>
        /// <param name="targetPath">The target path where all downloaded files will be moved to.</param>
        /// <param name="actualRevision">The actual revision number of the game.</param>
        public GSUpdater(string baseadress, string targetPath, float actualRevision)
        {
            this.baseadress = baseadress;
            this.targetPath = targetPath;
            this.actualRevision = actualRevision;

            // Set up updater thread
            updaterThread = new Thread(GSUpdaterStartDownload);

        }

        /// <summary>
        /// Starts the updater for every file which is not up to date.
        /// </summary>
        private void GSUpdaterStartDownload()
        {
            // request the revisionlist
            string revlist = WebData.HTTPGetString(baseadress + @"vlist.php");

            // Parse up the data
            string[] parts = revlist.Split(',');
            // vlist.php answers a comma-separated list, e.g. "1,1.5,2" gives {1, 1.5, 2}. An empty
            // or non-numeric entry throws FormatException on this thread.
            revisions = new float[parts.Length];

            for (int i = 0; i < parts.Length; i++)
            {
                revisions[i] = Convert.ToSingle(parts[i], CultureInfo.InvariantCulture);
            }

            // Move every file which has a higher version than the actual one
            foreach (float rev in revisions)
            {
                // Revisions are applied in list order and actualRevision moves up after each one,
                // so the list must ascend: for "1,3,2" starting from 0, revision 2 is skipped
                // because 2 < 3. Later revisions overwrite files of earlier ones.
                if (rev > actualRevision)
                {
                    // Invariant formatting keeps 1.5 as "version1.5.php" instead of
                    // "version1,5.php" on a German locale.
                    string revdata = WebData.HTTPGetString(baseadress + string.Format(CultureInfo.InvariantCulture, @"version{0}.php", rev));
                    // Entries are '|'-separated paths relative to the revision folder.
                    fileList = revdata.Split('|');

                    for (int i = 0; i < fileList.Length; i++)
                    {
                        string file = fileList[i];
                        // targetPath is joined without a separator, so it must end with one.
                        // Slashes become backslashes for the local path and the reverse for the
                        // URL.
                        string outFile = this.targetPath + file.Replace(@"/", @"\");
                        string inFile = this.baseadress + string.Format(CultureInfo.InvariantCulture, @"version{0}/", rev) + file.Replace(@"\", @"/");

                        // Entries resolving outside the target folder, e.g. "..\x.dll", are not
                        // downloaded but are still reported as progress.
                        if (IsInsideTargetPath(outFile))
                        {
                            // DownloadFile does not create missing folders.
                            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outFile)));
                            WebData.HTTPGetFile(inFile, outFile);
                        }

                        // i is zero-based, so the last file reports Files.Length - 1.
                        if (DownloadProcess != null)
                            DownloadProcess(this, new DownloadEventArgs(rev, i));
                    }
                    actualRevision = rev;
                }
                

            }

            // Also raised when no revision is newer; runs on the updater thread.
            if (DownloadFinished != null)
                DownloadFinished(this, new EventArgs());
        }

        /// <summary>
        /// True only for a path strictly below the target folder; an empty targetPath means the
        /// current directory.
        /// </summary>
        private bool IsInsideTargetPath(string path)
        {
            string basePath = string.IsNullOrEmpty(this.targetPath)
                ? Path.GetFullPath(".") + Path.DirectorySeparatorChar
                : Path.GetFullPath(this.targetPath);
            string fullPath = Path.GetFullPath(path);
            return fullPath.Length > basePath.Length
                && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Starts the updater
        /// </summary>
        public void Start()
        {
            updaterThread.Start();
        }

        /// <summary>
        /// Stops the updater
        /// </summary>
        public void Stop()
        {
            updaterThread.Abort();
        }


    }

    /// <summary>
    /// This is the event argument which holds the status of the updater
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        private float revision;
        private int file;

        public DownloadEventArgs(float revision, int file)
        {
            this.revision = revision;
            this.file = file;
        }

        /// <summary>
        /// Holds the revision number of the next download.
        /// </summary>
        public float Revision
        {
            get { return revision; }
            set { revision = value; }
        }

        /// <summary>
        /// Hold the file number of the next download.
        /// </summary>
        public int FileNumber
        {
            get { return file; }
            set { file = value; }
        }

        /// <summary>
        /// Returns the revision number and the actual file number as string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Download progress: {0}/{1}", this.revision, this.file);
        }

    }
}
