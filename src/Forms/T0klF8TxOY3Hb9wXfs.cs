namespace T0klF8TxOY3Hb9wXfs
{
    internal class OVQEIUbGdg5HtbWZCl
    {
        /// <summary>
        /// 模块初始化钩子（Forms/License 的静态构造函数调用）：无需初始化任何内容，故为空
        /// </summary>
        internal static void HO7mknJzPAu3h()
        {
        }
    }
}
