namespace RennoNo
{
    /// <summary>
    /// Every value is a public static field, so any code can reassign it at run time.
    /// ServerHostDomain1 carries a path after the host, unlike the other domains.
    /// </summary>
    public class SConfig
    {
        /// <summary>
        /// 服务器域名
        /// </summary>
        public static string ServerHostDomain = "www.server-host.example";
        /// <summary>
        /// 服务器域名
        /// </summary>
        public static string ServerHostDomain1 = "files.server-host.example/app";
        /// <summary>
        /// 官网
        /// </summary>
        public static string MainDomain = "www.server-host.example";
        /// <summary>
        /// 推广id加密key
        /// </summary>
        public static string PromotionKey = "YOUR_PROMOTION_KEY";
        /// <summary>
        /// 软件id加密key
        /// </summary>
        public static string SoftIdKey = "YOUR_SOFT_ID_KEY";
        /// <summary>
        /// 设备id加密key
        /// </summary>
        public static string KeyA = "YOUR_PROMOTION_KEY";
        /// <summary>
        /// 软件id加密key
        /// </summary>
        public static string KeyB = "YOUR_KEY_B";
    }
}
