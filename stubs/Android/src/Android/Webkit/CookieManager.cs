// Stand-in for Mono.Android's Android.Webkit cookie store: cookies by host (path "/"), kept in
// cookies.json in the device's data folder when synced and read back on first use.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        static CookieManager instance;

        Dictionary<string, Dictionary<string, string>> hosts = new Dictionary<string, Dictionary<string, string>>();
        bool accept = true;

        public static CookieManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var path = StandIn.DataPath("cookies.json");
                    instance = new CookieManager();
                    if (File.Exists(path))
                    {
                        instance.hosts = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));
                    }
                }
                return instance;
            }
        }

        public bool AcceptCookie() => accept;

        public void SetAcceptCookie(bool accept) => this.accept = accept;

        /// <summary>
        /// value is "name=value" with optional attributes after ';', as in a Set-Cookie header.
        /// </summary>
        public void SetCookie(string url, string value)
        {
            // Only the name=value pair is kept. Domain, Path, Expires and the other attributes are
            // dropped, so a cookie goes only to its exact host and never expires. Android honours
            // these attributes.
            var pair = value.Split(';')[0].Split('=', 2);
            lock (hosts)
            {
                var host = new System.Uri(url).Host;
                if (!hosts.TryGetValue(host, out var cookies))
                {
                    hosts[host] = cookies = new Dictionary<string, string>();
                }
                cookies[pair[0].Trim()] = pair.Length > 1 ? pair[1].Trim() : string.Empty;
            }
        }

        public string GetCookie(string url)
        {
            lock (hosts)
            {
                return hosts.TryGetValue(new System.Uri(url).Host, out var cookies) && cookies.Count > 0
                    ? string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value))
                    : null;
            }
        }

        public void RemoveAllCookie()
        {
            lock (hosts)
            {
                hosts.Clear();
            }
        }

        internal void Save()
        {
            lock (hosts)
            {
                File.WriteAllText(StandIn.DataPath("cookies.json"), JsonSerializer.Serialize(hosts));
            }
        }
    }

    public class CookieSyncManager : Java.Lang.Object
    {
        public static CookieSyncManager Instance { get; } = new CookieSyncManager();

        public void Sync() => CookieManager.Instance.Save();
    }
}
