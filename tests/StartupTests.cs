/*
 * Starts the library against the stub licence server, as the shipped example does, and checks what
 * the start leaves behind. That covers the device id kept in two ini files, the server date, the
 * latest version and the refused licence. It also covers reading a reply that arrives in pieces,
 * falling back to a second host, the silent update check and version comparison. The stub thread
 * is started once and shared by every test that calls Start.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using RennoNo.Method;
using RennoNo.Stubs;
using Xunit;

namespace RennoNo.Tests
{
    public class StartupTests
    {
        internal const string Ide = "RennoNoTests";
        private const string StubVersion = "2.1.0.0";
        /// <summary>
        /// Lazy starts the stub on its fixed port only once, since a second listener on that port
        /// would fail.
        /// </summary>
        private static readonly Lazy<Thread> Stub = new Lazy<Thread>(() => LicenseServer.Start(StubVersion, "http://localhost/upgrade"));

        /// <summary>
        /// A start of the library against the stub server, as the example makes it.
        /// </summary>
        internal static void Start(string serverHostDomain = "localhost", string serverHostDomain1 = "localhost")
        {
            Assert.True(Stub.Value.IsAlive);
            SConfig.ServerHostDomain = serverHostDomain;
            SConfig.ServerHostDomain1 = serverHostDomain1;
            // Clearing the id means the value after Start can only come from LoadServerInfo.
            AppStatic.SoftId = null;
            // Run is given no answers, so any window is closed; 0 asserts that the start opened
            // none.
            Assert.Equal(0, Windows.Run(() => SoftLoad.LoadServerInfo(Ide, 3, StubVersion, "tests", AppDomain.CurrentDomain.BaseDirectory, "RennoNo Tests")));
        }

        /// <summary>
        /// Makes the next start the device's first: removes the files that LoadServerInfo keeps the device id in.
        /// </summary>
        internal static void DeleteDeviceFiles()
        {
            foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolder.LocalApplicationData })
            {
                File.Delete(DeviceFile(folder));
            }
        }

        /// <summary>
        /// The file in folder that LoadServerInfo keeps the device id in.
        /// </summary>
        internal static string DeviceFile(Environment.SpecialFolder folder)
        {
            // The path is joined with backslashes, so this matches Windows paths only.
            return Environment.GetFolderPath(folder) + @"\" + Ide + @"\" + Ide + ".ini";
        }

        [Fact]
        public void FirstStartCreatesTheDeviceIdAndLaterStartsReadItBack()
        {
            DeleteDeviceFiles();
            Start();
            string first = AppStatic.SoftId;
            Start();
            Assert.True(Guid.TryParse(first, out _));
            Assert.Equal(first, AppStatic.SoftId);
            Assert.Equal(StubVersion, SoftInfo.JsonObj["Version"].ToString());
            Assert.NotNull(SysInfo.JsonObj["Date"]);
            // The stub closes licence connections without an answer, so no licence object is set.
            Assert.Null(LicenseCooperaUser.JsonObj);

            // the file under LocalApplicationData is lost (as for another user of the machine): it gets the same id back
            string local = DeviceFile(Environment.SpecialFolder.LocalApplicationData);
            // Only the CommonApplicationData copy is left, yet the recreated local file holds the
            // same id, DES-encrypted under SConfig.SoftIdKey.
            File.Delete(local);
            Start();
            Assert.Equal(first, Privacy.DESDecrypt(File.ReadAllText(local), SConfig.SoftIdKey));
            Start();
            Assert.Equal(first, AppStatic.SoftId);
        }

        [Fact]
        public void ReplyIsReadWholeWhenItIsLongAndComesInPieces()
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint below.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The 2000-character address makes the reply long. It is sent as 10 bytes, then the
            // rest 200 ms later, so one read cannot return it whole.
            string reply = new JObject(new JProperty("Version", StubVersion), new JProperty("UpGrade", "http://localhost/" + new string('u', 2000))).ToString();
            Thread server = new Thread(() =>
            {
                using (Socket client = listener.AcceptSocket())
                {
                    byte[] bytes = Encoding.Default.GetBytes(reply);
                    client.Send(bytes, 0, 10, SocketFlags.None);
                    Thread.Sleep(200);
                    client.Send(bytes, 10, bytes.Length - 10, SocketFlags.None);
                }
            });
            server.Start();
            SocketOtion socket = new SocketOtion("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 3000);
            // The null-conditional turns a missing reply into a failed comparison rather than an
            // exception.
            Assert.Equal(reply, socket.ReceiveData()?.ToString());
            server.Join();
            listener.Stop();
        }

        [Fact]
        public void StartTriesTheSecondServerWhenTheFirstDoesNotConnect()
        {
            // Clearing the previous answer makes the version checked below come from this start.
            SoftInfo.JsonObj = null;
            Start("nothing.invalid", "localhost/app");
            Assert.Equal("127.0.0.1", AppStatic.ServerIp);
            Assert.Equal(StubVersion, SoftInfo.JsonObj["Version"].ToString());
        }

        [Fact]
        public void UpdateCheckIsSilentWhenUpToDateOrNotToBeReminded()
        {
            Start();
            string ini = Path.Combine(Path.GetTempPath(), Ide + "-update.ini");
            File.Delete(ini);
            // The running version equals the stub's latest, so no window opens.
            Assert.Equal(0, Windows.Run(() => SoftLoad.AppUpdate(null, StubVersion, ini, "Update")));
            new IniHelper(ini, "").SetValue("Update", "Version", StubVersion);
            Assert.Equal(0, Windows.Run(() => SoftLoad.AppUpdate(null, "2.0.0.0", ini, "Update")));
        }

        [Fact]
        public void CheckVersionTellsForcedFromOptionalUpdates()
        {
            // A differing first part gives 1, the second 2, and only the fourth 3; equal or older
            // gives 0.
            Assert.Equal(1, Function.CheckVersion("2.0.0.0", "1.9.9.9"));
            Assert.Equal(2, Function.CheckVersion("1.3.0.0", "1.2.9.9"));
            Assert.Equal(3, Function.CheckVersion("1.2.0.1", "1.2.0.0"));
            Assert.Equal(0, Function.CheckVersion("1.2.0.0", "1.2.0.0"));
            Assert.Equal(0, Function.CheckVersion("1.9.0.0", "2.0.0.0"));
        }

        [Fact]
        public void LicenceGateRefusesAfterTheStubServerRefused()
        {
            Start();
            string ran = null;
            // After the stub's refusal the gate returns 0 and runs the refusal delegate.
            Assert.Equal(0, SoftLicense.LicenseExecute103(() => ran = "ok", () => ran = "no"));
            Assert.Equal("no", ran);
        }
    }
}
