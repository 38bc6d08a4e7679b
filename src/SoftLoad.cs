/*
 * Sets up a client by keeping a persistent installation ID, sending three requests to a remote
 * server, and acting on the version the server reports. LoadServerInfo has to run first. It fills
 * AppStatic with the ID, registration code, path, name and server address, and it stores the
 * server's JSON replies in SoftInfo, LicenseCooperaUser and SysInfo. AppUpdate then reads the
 * Version and UpGrade fields from SoftInfo.JsonObj, so it depends on an earlier successful load.
 * Both methods can end the process with Environment.Exit instead of returning.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using RennoNo.Forms;
using RennoNo.Method;
using Newtonsoft.Json.Linq;

namespace RennoNo
{
    public class SoftLoad
    {
        /// <summary>
        /// A normal return means all three sends succeeded and the software and system replies
        /// arrived; any other outcome shows an error message and exits.
        /// </summary>
        public static void LoadServerInfo(string Ide, int ContactTimeout, string ProductVersion, string Promotion, string AppPath, string AppName)
        {
            string commonDataPath;
            string localDataPath;
            Guid sid;
            string iniPath;
            IniHelper ini;
            string iniSoftId;
            string localSoftId;
            StringBuilder content;
            string localIdPath;
            SocketOtion SoftSocket;
            string jsonSendMessage;
            string osInfo;
            string systemInfo;
            SocketOtion LicenseCUser;
            string softSendMessage;
            bool socketState;
            SocketOtion SysSocket;
            string sysSendMessage;

            AppStatic.Ide = Ide;
            AppStatic.AppPath = AppPath;
            AppStatic.AppName = AppName;
            commonDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            localDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The same ID is kept twice: once machine-wide in an ini section named after Ide, and
            // once per user as a bare encrypted string.
            iniPath = commonDataPath + @"\" + Ide + @"\" + Ide + ".ini";
            localIdPath = localDataPath + @"\" + Ide + @"\" + Ide + ".ini";
            sid = Guid.NewGuid();

            // If both files exist, the decrypted copies are compared, and only a non-empty match
            // loads the ID and the FRcode registration code. If only the ini exists, the user copy
            // is restored from it. If neither exists, a new GUID is written to both. If only the
            // user file exists, no branch runs, so SoftId is not assigned here.
            if (File.Exists(iniPath) && File.Exists(localIdPath))
            {
                ini = new IniHelper(iniPath, "");
                iniSoftId = Privacy.DESDecrypt(ini.GetValue(Ide, "SoftID"), SConfig.SoftIdKey);
                localSoftId = Privacy.DESDecrypt(File.ReadAllText(localIdPath), SConfig.SoftIdKey);
                if (iniSoftId == localSoftId && !string.IsNullOrEmpty(localSoftId))
                {
                    AppStatic.SoftId = iniSoftId;
                    AppStatic.RegCode = ini.GetValue(Ide, "FRcode");
                }
            }
            else if (File.Exists(iniPath))
            {
                Directory.CreateDirectory(localDataPath + @"\" + Ide);
                ini = new IniHelper(iniPath, "");
                // The encrypted ini value is copied unchanged, so the user file holds the same
                // ciphertext that the first branch decrypts and compares on a later run.
                File.WriteAllText(localIdPath, ini.GetValue(Ide, "SoftID"));
                AppStatic.SoftId = Privacy.DESDecrypt(ini.GetValue(Ide, "SoftID"), SConfig.SoftIdKey);
            }
            else if (!File.Exists(localIdPath))
            {
                content = new StringBuilder();
                content.Append("[" + Ide + "]\r\n");
                // The ini text is built by hand with a single section and a single key, and
                // RegCode is not assigned on this path.
                content.Append("SoftID=" + Privacy.DESEncrypt(sid.ToString(), SConfig.SoftIdKey));
                Directory.CreateDirectory(commonDataPath + @"\" + Ide);
                Directory.CreateDirectory(localDataPath + @"\" + Ide);
                File.WriteAllText(localIdPath, Privacy.DESEncrypt(sid.ToString(), SConfig.SoftIdKey));
                File.WriteAllText(iniPath, content.ToString());
                AppStatic.SoftId = sid.ToString();
            }

            // A second host domain is tried once when the first socket's ConnState is not 1.
            // ContactTimeout is multiplied by 1000, so 5 becomes 5000.
            AppStatic.ServerIp = Function.GetServerIp(SConfig.ServerHostDomain);
            SoftSocket = new SocketOtion(AppStatic.ServerIp, AppStatic.ServerPort, ContactTimeout * 1000);
            if (SoftSocket.ConnState != 1)
            {
                AppStatic.ServerIp = Function.GetServerIp(SConfig.ServerHostDomain1);
                SoftSocket = new SocketOtion(AppStatic.ServerIp, AppStatic.ServerPort, ContactTimeout * 1000);
            }

            // The CPU name, memory size and board type are joined with line breaks into one text
            // that is sent alongside the OS description.
            systemInfo = ClientPcInfo.GetCPUName();
            systemInfo = systemInfo + "\r\n内存大小:" + ClientPcInfo.GetPhysicalMemory() + "M";
            systemInfo = systemInfo + "\r\n主板型号:" + ClientPcInfo.GetBoardType();
            osInfo = ClientPcInfo.GetSystemInfo();
            softSendMessage = SoftInfo.GenSendJsonStr(AppStatic.SoftId, Ide, Promotion, ProductVersion, osInfo, systemInfo);
            SoftSocket.SendData(softSendMessage);
            if (SoftSocket.SendState == 1)
            {
                SoftInfo.JsonObj = SoftSocket.ReceiveData();
            }

            // Each request opens its own socket to the address chosen above. A reply is read only
            // when SendState is 1; otherwise that JsonObj keeps whatever value it held before.
            LicenseCUser = new SocketOtion(AppStatic.ServerIp, AppStatic.ServerPort, ContactTimeout * 1000);
            jsonSendMessage = LicenseCooperaUser.GenSendJsonStr(AppStatic.SoftId, AppStatic.RegCode, Ide);
            LicenseCUser.SendData(jsonSendMessage);
            if (LicenseCUser.SendState == 1)
            {
                LicenseCooperaUser.JsonObj = LicenseCUser.ReceiveData();
            }

            SysSocket = new SocketOtion(AppStatic.ServerIp, AppStatic.ServerPort, ContactTimeout * 1000);
            sysSendMessage = SysInfo.GenSendJsonStr("SysVersion");
            SysSocket.SendData(sysSendMessage);
            if (SysSocket.SendState == 1)
            {
                SysInfo.JsonObj = SysSocket.ReceiveData();
            }

            // An empty JSON object from the software request counts as failure, and so does a null
            // system reply. For the license request, only the send result is checked, not the
            // reply.
            socketState = SoftSocket.SendState == 1
                && SoftInfo.JsonObj != null
                && SoftInfo.JsonObj.ToString() != @"{}"
                && LicenseCUser.SendState == 1
                && SysSocket.SendState == 1
                && SysInfo.JsonObj != null
                && !string.IsNullOrEmpty(AppStatic.SoftId);
            if (socketState) return;

            Messagem.Error("你的手滑了,数据一下子丢失了!");
            Environment.Exit(0);
        }

        /// <summary>
        /// A CheckVersion result of 1 forces an update. Results 2 and 3 offer an optional one and
        /// pass 1 or 2 to the dialog. Any other result returns without doing anything.
        /// </summary>
        public static void AppUpdate(Icon appIco, string ProductVersion, string ConfigIniPath, string Section)
        {
            string str, savedVersion;
            int status;

            IniHelper ini = new IniHelper(ConfigIniPath, "");
            savedVersion = ini.GetValue(Section, "Version");
            status = Function.CheckVersion(SoftInfo.JsonObj["Version"].ToString(), ProductVersion);
            if (status == 1)
            {
                ForceUpdateTip forceUpdateTip = new ForceUpdateTip(appIco, "更新程序" + AppStatic.AppName + "发现新版本程序.");
                forceUpdateTip.ShowDialog();
                // The forced path passes a URL built from MainDomain and Ide to Process.Start,
                // then exits whatever happened in the dialog.
                Process.Start(SConfig.MainDomain + @"/" + AppStatic.Ide + @"/Soft/Update.exe");
                Environment.Exit(0);
            }
            else if (status == 2 || status == 3)
            {
                // A version the user chose not to be reminded about is saved under
                // Section/Version, so the same server version skips the prompt while a different
                // one prompts again.
                if (savedVersion == SoftInfo.JsonObj["Version"].ToString()) return;
                str = "软件需要更新," + "\r\n更新内容" + SoftInfo.JsonObj["Version"].ToString() + "\r\n建议您更新！";
                OptionalUpdateTip optionalUpdateTip = new OptionalUpdateTip(appIco, str, status == 2 ? 1 : 2);
                optionalUpdateTip.ShowDialog();
                if (optionalUpdateTip.IsNoPrompt)
                {
                    ini.SetValue(Section, "Version", SoftInfo.JsonObj["Version"].ToString());
                }
                if (optionalUpdateTip.IsUpdate)
                {
                    var psi = new ProcessStartInfo();
                    psi.FileName = AppStatic.AppPath + @"\update.exe";
                    // The arguments are the UpGrade value plus a backslash, then the app path
                    // twice, each followed by a space, then the running executable's full path
                    // plus a backslash.
                    psi.Arguments = SoftInfo.JsonObj["UpGrade"].ToString() + @"\";
                    psi.Arguments = psi.Arguments + AppStatic.AppPath + " ";
                    psi.Arguments = psi.Arguments + AppStatic.AppPath + " ";
                    psi.Arguments = psi.Arguments + Process.GetCurrentProcess().MainModule.FileName + @"\";
                    psi.WorkingDirectory = AppStatic.AppPath + @"\";
                    Process.Start(psi);
                    Environment.Exit(0);
                }
            }
        }
    }
}
