using System.Net.Sockets;

using Microsoft.Win32;

namespace RennoNo
{
    public class _SoftLoad
    {
        private string _SoftId;
        public string SoftId
        {
            get { return _SoftId; }
            set { _SoftId = value; }
        }

        private string _RegCode;
        public string RegCode
        {
            get { return _RegCode; }
            set { _RegCode = value; }
        }

        private string _ServerIp;
        public string ServerIp
        {
            get { return _ServerIp; }
            set { _ServerIp = value; }
        }

        /// <summary>
        /// Read-only and not stored per instance: every _SoftLoad returns the current
        /// AppStatic.ServerPort, so a change there shows in all of them.
        /// </summary>
        public int ServerPort
        {
            get { return AppStatic.ServerPort; }
        }

        private bool _IsLoadComplete;

        public bool IsLoadComplete
        {
            get { return _IsLoadComplete; }
            set { _IsLoadComplete = value; }
        }
        
    }
}
