/*
 * Runs the registration dialog against the stub server from a device's first start: it types a
 * code, clicks register and dismisses the error box that follows. It then checks that the refused
 * code was still stored and is read back by the next start.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RennoNo.Tests
{
    public class LicenseFormTests
    {
        [Fact]
        public void RegisterSendsTheCodeReportsTheRefusalAndSavesTheCodeForTheNextStart()
        {
            StartupTests.DeleteDeviceFiles();
            StartupTests.Start();
            string machineCode = null, box = null;
            // Windows.Run hands the first window (the dialog) to the first answer and the second
            // (the error box) to the second, so 2 means no other window opened.
            int opened = Windows.Run(() => new Forms.License().ShowDialog(), dialog =>
            {
                machineCode = dialog.Controls.Find("machineCodeTextBox", true)[0].Text;
                dialog.Controls.Find("regCodeTextBox", true)[0].Text = "TEST-CODE-1";
                ((Button)dialog.Controls.Find("registerButton", true)[0]).PerformClick();
            }, failure =>
            {
                box = failure.Text;
                failure.Controls.OfType<Button>().First().PerformClick();
            });
            Assert.Equal(2, opened);
            Assert.Equal(AppStatic.SoftId, machineCode);
            Assert.Equal("错误", box);
            Assert.Equal("TEST-CODE-1", AppStatic.RegCode);
            // Clearing the code before starting again proves the value below comes from storage.
            AppStatic.RegCode = null;
            StartupTests.Start();
            Assert.Equal("TEST-CODE-1", AppStatic.RegCode);
        }
    }
}
