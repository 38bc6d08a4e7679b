/*
 * Two static helpers. One resolves a host to its first IPv4 address. The other compares version
 * strings and grades how far the server version is ahead.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace RennoNo.Method
{
    public class Function
    {
        /// <summary>
        /// 解析域名（'/'之前的主机部分）的IPv4地址，解析不到返回""
        /// </summary>
        public static string GetServerIp(string domain)
        {
            try
            {
                // Everything from the first '/' onward is dropped before the lookup. IPv6 results
                // are skipped.
                foreach (IPAddress address in Dns.GetHostAddresses(domain.Split('/')[0]))
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork) return address.ToString();
                }
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// 版本比较
        /// </summary>
        /// <returns>1 主版本更高（强制更新） 2 次版本更高 3 之后的部分更高 0 服务器版本不更新</returns>
        public static int CheckVersion(string serverVersion, string localVersion)
        {
            // Malformed version strings throw here, since nothing catches them.
            Version server = new Version(serverVersion);
            Version local = new Version(localVersion);
            // Examples: 2.0 against 1.9 gives 1; 1.3 against 1.2.5 gives 2; 1.2.6 against 1.2.5
            // gives 3, because an equal major and minor leaves only later parts.
            if (server <= local) return 0;
            if (server.Major > local.Major) return 1;
            return server.Minor > local.Minor ? 2 : 3;
        }
    }
}
