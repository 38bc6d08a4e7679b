using System.Management;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RennoNo
{
    public class SysInfo
    {
        /// <summary>
        /// Frames the field as "$$##" + field + "$$": "abc" gives "$$##abc$$", and null or empty
        /// gives "$$##$$".
        /// </summary>
        public static string GenSendJsonStr(string fieLd)
        {
            string strRet = "";
            strRet = "$$#";
            strRet += "#";
            strRet += fieLd;
            strRet += "$$";
            return strRet;
        }

        private static JObject _JsonObj;

        public static JObject JsonObj
        {
            get { return _JsonObj; }
            set { _JsonObj = value; }
        }

    }
}
