// Stand-in for the maker's library LicenceApiClient (CheckLicense, WebApiClient, UpdateManager): the licence
// server always refuses; the web client makes real HTTPS requests to the host it is given.
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LicenceApiClient
{
    public static class CheckLicense
    {
        /// <summary>Checks a licence of the product out for this machine and user. The stand-in of the licence server always refuses.</summary>
        public static bool CheckOut(IWin32Window owner, string productId, string machineName, string userName, bool showMessages, out string user)
        {
            user = null;
            return false;
        }
    }

    public static class WebApiClient
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static string basePath, host, port;

        public static void Initialize(string basePath, string host, string port)
        {
            WebApiClient.basePath = basePath;
            WebApiClient.host = host;
            WebApiClient.port = port;
        }

        /// <summary>Asks the server for its time (a date in JSON quotes); any failure gives "".</summary>
        public static Task<string> Ping() => Get("ping");

        /// <summary>https://host:port/basePath/path</summary>
        internal static Uri Url(string path) => new UriBuilder("https", host, int.Parse(port), basePath.Trim('/') + "/" + path).Uri;

        /// <summary>GET of Url(path); any failure gives "". Continues off the UI thread, so callers may wait synchronously.</summary>
        internal static async Task<string> Get(string path)
        {
            try
            {
                return await http.GetStringAsync(Url(path)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

    public static class UpdateManager
    {
        /// <summary>
        /// Asks the server of WebApiClient for the newest version of the product and compares it with the given one.
        /// When it is newer, the message asks whether to download it and the download opens in the browser.
        /// </summary>
        public static void CheckForUpdate(IWin32Window owner, string productId, string currentVersion, string message, string tooltip, out string newVersion, out bool noNewUpdateFound)
        {
            newVersion = WebApiClient.Get("version/" + Uri.EscapeDataString(productId)).GetAwaiter().GetResult().Trim().Trim('"');
            noNewUpdateFound = false;
            if (!Version.TryParse(newVersion, out var newest)) return;
            Version.TryParse(currentVersion, out var current);
            if (current != null && newest <= current)
            {
                noNewUpdateFound = true;
                return;
            }
            if (MessageBox.Show(owner, message + "\r\n\r\n" + newVersion, tooltip, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Process.Start(WebApiClient.Url("download/" + Uri.EscapeDataString(productId)).ToString());
        }
    }
}
