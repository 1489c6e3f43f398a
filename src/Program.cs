/*
 * Runs the updater window and provides WebData, two static helpers that fetch a URL either as one
 * string or straight into a local file.
 */
using System;
using System.Windows.Forms;

namespace GamestudioUpdater
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormUpdater());
        }
    }

    class WebData
    {
        public static string HTTPGetString(string uri)
        {
            // The whole response is read as text, and both client and reader are disposed before
            // returning.
            using (System.Net.WebClient client = new System.Net.WebClient())
            using (System.IO.StreamReader reader = new System.IO.StreamReader(client.OpenRead(uri)))
                return reader.ReadToEnd();
        }

        public static void HTTPGetFile(string uri, string localfile)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.DownloadFile(uri, localfile);
        }
    }
}
