// Not part of the engine: the stand-ins' reading of the STUB_HOSTS setting (comma-separated
// `host[:port]=127.0.0.1:PORT`), which sends the URLs the game names to the servers stand-in.
using System;

namespace StandIn
{
    internal static class StubHosts
    {
        // A URL whose host (and port, where the entry gives one) is listed goes to the entry's
        // address instead, https as http and wss as ws; any other URL is returned as it is.
        internal static string Map(string url)
        {
            string hosts = Environment.GetEnvironmentVariable("STUB_HOSTS");
            if (string.IsNullOrEmpty(hosts) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                return url;
            }
            foreach (string entry in hosts.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string host = entry.Substring(0, eq).Trim();
                string target = entry.Substring(eq + 1).Trim();
                int port = -1;
                int colon = host.LastIndexOf(':');
                if (colon >= 0 && int.TryParse(host.Substring(colon + 1), out int p))
                {
                    port = p;
                    host = host.Substring(0, colon);
                }
                if (!string.Equals(host, uri.Host, StringComparison.OrdinalIgnoreCase) || (port >= 0 && port != uri.Port))
                {
                    continue;
                }
                string scheme = uri.Scheme == "https" ? "http" : uri.Scheme == "wss" ? "ws" : uri.Scheme;
                return scheme + "://" + target + uri.PathAndQuery;
            }
            return url;
        }
    }
}
