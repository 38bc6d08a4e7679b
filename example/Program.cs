/*
 * Starts a demo host: it sets both server host domains to localhost, calls the library's
 * server-info and update routines, then builds one form holding a record list, a pager, a register
 * button and a licensed-feature button. The pager's page-change event refills the list with ten
 * numbered records for the chosen page. The feature button gives SoftLicense.LicenseExecute103 two
 * callbacks, one showing a granted message and one showing a refused message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RennoNo;
using RennoNo.Control;
using RennoNo.Forms;

namespace RennoNo.Example
{
    /// <summary>
    /// The host's part: points the library at this machine, starts it, and shows a main window.
    /// </summary>
    public static class Program
    {
        private const string Ide = "RennoNoExample";

        [STAThread]
        public static void Main()
        {
            SConfig.ServerHostDomain = "localhost";
            SConfig.ServerHostDomain1 = "localhost";
            SoftLoad.LoadServerInfo(Ide, 3, Application.ProductVersion, "example", Application.StartupPath, "RennoNo Example");
            SoftLoad.AppUpdate(SystemIcons.Application, Application.ProductVersion, Path.Combine(Application.StartupPath, "Example.ini"), "Update");

            Form main = new Form { Text = "RennoNo Example " + AppStatic.SoftId, ClientSize = new Size(720, 250) };
            ListBox records = new ListBox { Location = new Point(10, 10), Size = new Size(700, 160) };
            // Five pages of fifty records matches the ten records per page that ShowPage writes.
            PageControl pager = new PageControl { Location = new Point(10, 180), PageCount = 5, RecordCount = 50, PageIndex = 1 };
            // The handler ignores its sender and reads the page number from the pager itself.
            pager.PageIndexChange += sender => ShowPage(records, pager.PageIndex);
            Button register = new Button { Text = "注册", Location = new Point(10, 215) };
            register.Click += (sender, e) => new License().ShowDialog();
            Button feature = new Button { Text = "高级功能", Location = new Point(100, 215), Width = 100 };
            feature.Click += (sender, e) => SoftLicense.LicenseExecute103(() => MessageBox.Show("已授权，执行高级功能"), () => MessageBox.Show("未授权，高级功能不可用"));
            main.Controls.Add(records);
            main.Controls.Add(pager);
            main.Controls.Add(register);
            main.Controls.Add(feature);
            // The list is filled for page 1 here, before the window opens, instead of waiting for
            // the pager to raise its event.
            ShowPage(records, 1);
            pager.RefreshControl();
            Application.Run(main);
        }

        private static void ShowPage(ListBox records, int page)
        {
            records.Items.Clear();
            for (int i = 1; i <= 10; i++)
            {
                // Record numbers run on across pages: page 3 with i = 1 gives (3 - 1) * 10 + 1 =
                // 21, so page 3 lists records 21 to 30.
                records.Items.Add("记录 " + ((page - 1) * 10 + i));
            }
        }
    }
}
