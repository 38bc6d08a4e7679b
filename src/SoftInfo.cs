using System;
using Newtonsoft.Json.Linq;

namespace RennoNo
{
    public class SoftInfo
    {
        /// <summary>
        /// Shared process-wide static state read and written through JsonObj; it stays null until
        /// something assigns it.
        /// </summary>
        private static JObject localJsonObj;

        /// <summary>
        /// 软件请求信息体 生成格式：
        /// {"soft":"rennono","promotion":"pc","ide":"vs2012","version":"2.1.0.1","system":"Win 7 专业版 x86 (32 位) ,Service Pack 1  (内部版本 7601)","hardware":"AMD Athlon(tm) 64 X2 Dual Core Processor 4600+ (Cores:2)"}
        /// </summary>
        /// <param name="SoftId">软件ID</param>
        /// <param name="Ide">开发环境</param>
        /// <param name="Promotion">推广ID</param>
        /// <param name="Version">软件发布版本号</param>
        /// <param name="System">系统版本号</param>
        /// <param name="HardWare">硬件版本号</param>
        /// <returns></returns>
        public static string GenSendJsonStr(string SoftId, string Ide, string Promotion, string Version, string System, string HardWare) {
            // The JSON keys come out as soft, promotion, ide, version, system, hardware, so Ide
            // and Promotion appear in the opposite order from the parameters.
            string SendJsonStr = "{\"soft\":\"" + SoftId + "\",\"promotion\":\"" + Promotion + "\",\"ide\":\"" + Ide + "\",\"version\":\"" + Version + "\",\"system\":\"" + System + "\",\"hardware\":\"" + HardWare + "\"}";
            return SendJsonStr;
        }

        /// <summary>
        /// Json解释类 返回JSON数据
        /// </summary>
        public static JObject JsonObj
        {
            get { return localJsonObj; }
            set { localJsonObj = value; }
        }

        private static string localSoftInfoStr;

        public static string a
        {
            get { return localSoftInfoStr; }
            set { localSoftInfoStr = value; }
        }

    }
}
