using Newtonsoft.Json.Linq;

namespace RennoNo
{
    public class LicenseCooperaUser
    {
        private static JObject localJsonObj;

        /// <summary>
        /// 授权请求信息体 生成格式：
        /// {"soft":"软件ID","regcode":"注册码","ide":"vs2012"}
        /// </summary>
        /// <param name="SoftId">软件ID</param>
        /// <param name="RegCode">注册码</param>
        /// <param name="Ide">开发环境</param>
        /// <returns></returns>
        public static string GenSendJsonStr(string SoftId, string RegCode, string Ide)
        {
            return "{\"soft\":\"" + SoftId + "\",\"regcode\":\"" + RegCode + "\",\"ide\":\"" + Ide + "\"}";
        }

        /// <summary>
        /// Json解释类 返回授权JSON数据
        /// </summary>
        public static JObject JsonObj
        {
            get { return localJsonObj; }
            set { localJsonObj = value; }
        }
    }
}
