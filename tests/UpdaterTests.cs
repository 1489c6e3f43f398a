/*
 * Integration tests that run a Python script from stubs/ as an HTTP update server over a temporary
 * folder, then check the updater in two ways: by calling GSUpdater directly, and by launching the
 * built executable through start.sh and answering its dialogs with xdotool. UpdateServer builds
 * the folder with updates/ and game/ subfolders, picks a loopback port, starts the script and
 * reads its URL; Dispose kills the script and deletes the folder. Each test checks which revisions
 * were downloaded into game/, and in what order, under a German culture with a decimal comma.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace GamestudioUpdater.Tests
{
    /// <summary>
    /// The update server stand-in of stubs/ on a free port, serving revisions 1, 2 and 3 with two files each
    /// and revision 2.5 with one file in a subfolder.
    /// </summary>
    public sealed class UpdateServer : IDisposable
    {
        /// <summary>
        /// Walks up from the test binaries' folder until it finds the one that holds start.sh.
        /// </summary>
        public static readonly string RepoRoot = FindRepoRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// A random name under the temp path gives each server instance its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly string Updates;
        public readonly string Game;
        public readonly string Url;
        private readonly Process server;

        public UpdateServer()
        {
            Updates = Path.Combine(Folder, "updates");
            Game = Path.Combine(Folder, "game");
            Directory.CreateDirectory(Game);
            for (int rev = 1; rev <= 3; rev++)
            {
                string version = Directory.CreateDirectory(Path.Combine(Updates, "version" + rev)).FullName;
                File.WriteAllText(Path.Combine(version, "file" + rev + "a.txt"), rev + "a");
                File.WriteAllText(Path.Combine(version, "file" + rev + "b.txt"), rev + "b");
            }
            // Revision 2.5 keeps its only file in sub/, so a download must create nested folders,
            // giving game/sub/file2.5c.txt.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Updates, "version2.5", "sub")).FullName, "file2.5c.txt"), "2.5c");

            // Port 0 makes the OS choose a free port, and the listener is stopped again so the
            // script can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("python3", $"\"{RepoRoot}/stubs/update_server.py\" \"{Updates}\" {port}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The constructor blocks here until the script answers, so Url is usable as soon as
            // the object exists.
            Url = server.StandardOutput.ReadLine(); // printed once it listens
        }

        private static string FindRepoRoot(string dir)
        {
            // Trimming the slash matters: GetDirectoryName("/a/b/") returns "/a/b", but
            // GetDirectoryName("/a/b") returns "/a".
            return File.Exists(Path.Combine(dir, "start.sh")) ? dir : FindRepoRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
        }

        public void Dispose()
        {
            // The script is killed before the folder it serves is deleted.
            server.Kill();
            Directory.Delete(Folder, true);
        }
    }

    public class UpdaterTests
    {
        [Fact]
        public void GSUpdaterDownloadsNewerRevisionsInsideTheTargetPath()
        {
            using (var server = new UpdateServer())
            {
                // version3.php lists "..\x" (made by touch: Mono maps a backslash to a folder); its URL is updates/x
                Process.Start("touch", $"\"{server.Updates}/version3/..\\x\"").WaitForExit();
                File.WriteAllText(Path.Combine(server.Updates, "x"), "outside");
                // Starting revision 1 means only revisions above 1 are fetched, into game/ with a
                // trailing slash.
                var updater = new GSUpdater(server.Url, server.Game + "/", 1f);
                var progress = new List<string>();
                var finished = new ManualResetEvent(false);
                // Each event is recorded as "revision/file number", formatted with the invariant
                // culture so 2.5 reads "2.5" under any culture.
                updater.DownloadProcess += (sender, e) => progress.Add(e.Revision.ToString(CultureInfo.InvariantCulture) + "/" + e.FileNumber);
                updater.DownloadFinished += (sender, e) => finished.Set();

                // the revisions keep their decimal point under a culture with a decimal comma
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
                try
                {
                    updater.Start();
                    // Waits at most 30 seconds for DownloadFinished, which can fire on another
                    // thread.
                    Assert.True(finished.WaitOne(30000));
                }
                finally
                {
                    // Resetting the default culture keeps de-DE out of later tests.
                    CultureInfo.DefaultThreadCurrentCulture = null;
                }
                // Revisions come in ascending order with file numbers from 0; revision 3 has three
                // entries because the touched "..\x" file is listed too.
                Assert.Equal(new[] { "2/0", "2/1", "2.5/0", "3/0", "3/1", "3/2" }, progress);
                Assert.Equal(3f, updater.ActualRevision);
                foreach (string name in new[] { "2a", "2b", "3a", "3b" })
                    Assert.Equal(name, File.ReadAllText(Path.Combine(server.Game, "file" + name + ".txt")));
                Assert.Equal("2.5c", File.ReadAllText(Path.Combine(server.Game, "sub", "file2.5c.txt")));
                // Revision 1 equals the starting revision, so its files stay absent.
                Assert.False(File.Exists(Path.Combine(server.Game, "file1a.txt")));
                // game/../x would resolve to Folder/x, so this checks the listed "..\x" entry did
                // not leave the target path.
                Assert.False(File.Exists(Path.Combine(server.Folder, "x")));
            }
        }

        [Theory]
        [InlineData("game.sh")]
        [InlineData("missing.sh")]
        public void UpdaterWindowUpdatesFromTheVersionFileAndStartsTheGame(string gameFile)
        {
            using (var server = new UpdateServer())
            {
                // The version file sets the starting revision to 1.5, so 2, 2.5 and 3 are newer
                // and 1 is not.
                File.WriteAllText(Path.Combine(server.Game, "version.txt"), "1.5");
                // The script writes its arguments to started.txt, showing both that the game ran
                // and how GameParams was split.
                File.WriteAllText(Path.Combine(server.Game, "game.sh"), "#!/bin/sh\necho \"$@\" > started.txt\n");
                Process.Start("chmod", $"+x \"{server.Game}/game.sh\"").WaitForExit();
                string exe = Path.Combine(server.Folder, "GamestudioUpdater.exe");
                // The copied assembly is paired with the rewritten config of the same name plus
                // ".config".
                File.Copy(typeof(GSUpdater).Assembly.Location, exe);
                var settings = new Dictionary<string, string>
                {
                    ["UpdaterURL"] = server.Url,
                    ["UpdaterPath"] = server.Game + "/",
                    ["AppTitle"] = "Updater test",
                    ["GameFile"] = gameFile,
                    ["GameParams"] = "-fast \"two words\""
                };
                XDocument config = XDocument.Load(Path.Combine(UpdateServer.RepoRoot, "src", "App.config"));
                // Only settings named in the dictionary are overwritten; all others keep their
                // App.config values.
                foreach (XElement setting in config.Descendants("setting"))
                    if (settings.TryGetValue((string)setting.Attribute("name"), out string value))
                        setting.Element("value").Value = value;
                config.Save(exe + ".config");

                Process updater = Process.Start(new ProcessStartInfo("bash", $"\"{UpdateServer.RepoRoot}/start.sh\" \"{exe}\"")
                {
                    WorkingDirectory = server.Game,
                    UseShellExecute = false,
                    EnvironmentVariables = { ["LANG"] = "de_DE.UTF-8" } // decimal comma
                });
                try
                {
                    // Waits until a window titled exactly with AppTitle exists.
                    Assert.Equal(0, XDoTool("search --sync --name \"^Updater test$\""));
                    Press("Yes");
                    // With missing.sh the game cannot start, so a second dialog appears and is
                    // confirmed with OK.
                    if (gameFile == "missing.sh")
                        Press("OK");
                    Assert.True(updater.WaitForExit(30000));
                }
                finally
                {
                    // A hung updater is killed so Dispose can delete the folder.
                    if (!updater.HasExited)
                        updater.Kill();
                }

                Assert.Equal(0, updater.ExitCode);
                Assert.True(File.Exists(Path.Combine(server.Game, "file2a.txt")));
                Assert.True(File.Exists(Path.Combine(server.Game, "file3b.txt")));
                Assert.False(File.Exists(Path.Combine(server.Game, "file1a.txt")));
                if (gameFile == "game.sh")
                    Assert.Equal("-fast two words\n", File.ReadAllText(Path.Combine(server.Game, "started.txt")));
                else
                    Assert.False(File.Exists(Path.Combine(server.Game, "started.txt")));
            }
        }

        private static void Press(string button)
        {
            // Waits for the window with that exact title and gives it focus before Return is sent.
            Assert.Equal(0, XDoTool($"search --sync --name ^{button}$ windowfocus --sync"));
            Assert.Equal(0, XDoTool("key Return"));
        }

        private static int XDoTool(string arguments)
        {
            // a search fails when a window closes while xdotool looks at it, so xdotool runs again
            Process xdotool = Process.Start("timeout", "30 sh -c 'until xdotool " + arguments + "; do sleep 0.1; done'");
            xdotool.WaitForExit();
            return xdotool.ExitCode;
        }
    }
}
