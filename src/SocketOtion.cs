/*
 * Wraps a TCP connection to an IPv4 address and port. The constructor starts an asynchronous
 * connect, blocks until the callback signals or the timeout passes, and records the outcome in
 * ConnState. SendData starts an asynchronous send and records SendState. ReceiveData blocks,
 * collecting bytes until they parse as one JSON object. Neither method checks ConnState first.
 */
using System;
using System.Text;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace RennoNo
{
    public class SocketOtion
    {
        //与远程主机建立连接的Socket对象
        private Socket mSocket = null;
        //连接超时设置
        private ManualResetEvent m_ConnectTimeoutEvent = new ManualResetEvent(false);
        //建立连接状态：0 未开始连接，1 正在连接，-1 连接失败。
        private int m_iConnState = 0;
        public int ConnState { get { return m_iConnState; } set { m_iConnState = value; } }
        private int m_iSendState = 0;
        public int SendState { get { return m_iSendState; } set { m_iSendState = value; } }
        public SocketOtion(string ip, int port, int timeoutMilliseconds)
        {
            try
            {
                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                mSocket.BeginConnect(System.Net.IPAddress.Parse(ip), port, new AsyncCallback(ConnectCallBack), mSocket);
                // The wait ends when the callback sets the event, on success or failure, or when
                // the timeout passes; a connect still pending then reads as not connected, giving
                // -1.
                m_ConnectTimeoutEvent.WaitOne(timeoutMilliseconds);
                this.ConnState = mSocket.Connected ? 1 : -1;
            }
            catch
            {
                this.ConnState = -1;
            }
        }
        public void SendData(String jsonstr)
        {
            try
            {
                Byte[] data = Encoding.Default.GetBytes(jsonstr);
                // With no callback, SendState 1 means only that the send was started.
                mSocket.BeginSend(data, 0, data.Length, 0, null, null);
                this.SendState = 1;
            }
            catch
            {
                this.SendState = -2;
            }
        }
        private void ConnectCallBack(IAsyncResult ar)
        {
            try
            {
                Socket connSocket = (Socket)ar.AsyncState;
                connSocket.EndConnect(ar);
                m_ConnectTimeoutEvent.Set();
            }
            catch
            {
                // Signalling on failure too wakes the constructor at once instead of after the
                // full timeout.
                m_ConnectTimeoutEvent.Set();
            }
        }
        public JObject ReceiveData()
        {
            try
            {
                byte[] buffer = new byte[StateObject.BUFFER_SIZE];
                System.IO.MemoryStream received = new System.IO.MemoryStream();
                while (true)
                {
                    //应答可能分几次到达，读到能解析为完整JSON或对方关闭连接为止
                    int count = mSocket.Receive(buffer);
                    received.Write(buffer, 0, count);
                    // The whole collected buffer is decoded each pass, so a reply split across
                    // reads, such as {"a": then 1}, parses once the second part arrives.
                    string reply = Encoding.Default.GetString(received.ToArray());
                    try
                    {
                        return JObject.Parse(reply);
                    }
                    catch (Newtonsoft.Json.JsonReaderException)
                    {
                        // A zero-byte read means the peer closed; with the data still unparsable,
                        // null is returned instead of looping forever.
                        if (count == 0) return null;
                    }
                }
            }
            catch
            {
                return null;
            }
        }
    }
    public class StateObject
    {
        public const int BUFFER_SIZE = 1024;//接收数据缓存大小

        //client socket.工作线程Socket
        public Socket workSocket = null;

        // 接收数据缓存
        public byte[] buffer = null;

        // Received data string. (接收到的数据字串)
        public StringBuilder sb = null;
    }
}
