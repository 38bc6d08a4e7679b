/*
 * Reads hardware and system descriptions from WMI. Each public getter passes a WMI class name and
 * a formatter to Query. Query reads only the first object returned and turns any exception,
 * including a null property being formatted, into an empty string.
 */
using System;
using System.Management;

namespace RennoNo.Method
{
    /// <summary>
    /// 客户端硬件与系统信息（WMI），WMI无应答时返回""
    /// </summary>
    public class ClientPcInfo
    {
        /// <summary>
        /// 如：AMD Athlon(tm) 64 X2 Dual Core Processor 4600+ (Cores:2)
        /// </summary>
        public static string GetCPUName()
        {
            return Query("Win32_Processor", mo => mo["Name"].ToString().Trim() + " (Cores:" + mo["NumberOfCores"] + ")");
        }

        /// <summary>
        /// 物理内存（MB）
        /// </summary>
        public static string GetPhysicalMemory()
        {
            // Bytes are divided by 1024 twice, so the result is whole megabytes with the remainder
            // dropped: 8589934592 becomes 8192.
            return Query("Win32_ComputerSystem", mo => (Convert.ToUInt64(mo["TotalPhysicalMemory"]) / 1024 / 1024).ToString());
        }

        public static string GetBoardType()
        {
            return Query("Win32_BaseBoard", mo => mo["Product"].ToString());
        }

        /// <summary>
        /// 如：Win 7 专业版 x86 (32 位) ,Service Pack 1  (内部版本 7601)
        /// </summary>
        public static string GetSystemInfo()
        {
            // A caption starting "Microsoft Windows 7" becomes "Win 7". The x64/x86 tag comes from
            // the running process environment, not from WMI.
            return Query("Win32_OperatingSystem", mo => mo["Caption"].ToString().Replace("Microsoft Windows", "Win").Trim()
                + (Environment.Is64BitOperatingSystem ? " x64" : " x86") + " (" + mo["OSArchitecture"] + ") ," + mo["CSDVersion"]
                + "  (内部版本 " + mo["BuildNumber"] + ")");
        }

        private static string Query(string wmiClass, Func<ManagementBaseObject, string> read)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM " + wmiClass))
                {
                    foreach (ManagementBaseObject mo in searcher.Get())
                    {
                        // Returning inside the loop keeps only the first instance. When there are
                        // no instances, the loop ends and "" is returned.
                        return read(mo);
                    }
                }
            }
            catch
            {
            }
            return "";
        }
    }
}
