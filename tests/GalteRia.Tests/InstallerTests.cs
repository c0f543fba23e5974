/*
 * Drives the whole install the way the main form does. A login call fetches the Account, and
 * Install sets the same options on a new Installer control, starts it and pumps this thread's
 * messages until OnComplete. It then returns the options Hashtable for the asserts. Failures
 * surface as a message box, so those tests start a thread running CloseMessageBox before the
 * install; it closes the box and reports its caption. One test renames a table in the customer
 * database and puts it back in a finally block.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalteRia.Classes;
using GalteRia.Controls;
using GalteRia.pub_ws_garvidex;
using Microsoft.Win32;
using Xunit;

namespace GalteRia.Tests
{
    /// <summary>
    /// The install as the main form runs it: the Installer control with the options that the
    /// login sets, against the stand-ins. Needs a display (xvfb-run).
    /// </summary>
    public class InstallerTests
    {
        static readonly string LocalPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        static readonly string InstallDir = LocalPath + @"\Linn Systems\Garvidex";
        static readonly string StartMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Linn Systems\Garvidex";

        [Fact]
        public void Install_AgainstTheStandIns_InstallsAndConfiguresGarvidex()
        {
            Account account = CodeHelper.GarvidexClient.AuthorizeByLogin(TestLogin.Login, TestLogin.Password).DataObject;
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // Removing an earlier install means every file asserted below was written by this run.
            if (Directory.Exists(InstallDir))
                Directory.Delete(InstallDir, true);

            Hashtable options = Install(account, () => false);

            Assert.Null(options["Failed"]);
            // The installer records the main program's path in options["exe"]; the cancelled test
            // expects it to stay null.
            Assert.Equal(InstallDir + "\\ralrirexStockControl.exe", options["exe"]);
            foreach (string exe in new[] { "ralrirexStockControl.exe", "garvidex.epos.exe", "PeldevioQB.exe", "ImportUI.exe", "DatabaseUtility.exe" })
                Assert.True(File.Exists(InstallDir + "/" + exe), exe);
            Assert.False(File.Exists(InstallDir + "/ralrirexStockControl_noadmin.exe"));
            // The package is at patch 42 and the customer's database at 40: the patch is set back.
            Assert.Equal(40, ralrirexConfigurator.CurrentPatch(InstallDir));
            // The service returned the catalog and user name in mixed case, as CheckTests asserts,
            // yet the config file is expected to hold them in lower case.
            SqlConnectionStringBuilder written = new SqlConnectionStringBuilder(PackageTests.InstalledConnectionString(InstallDir));
            Assert.Equal("garvidex_demo", written.InitialCatalog);
            Assert.Equal("demo_user", written.UserID);
            // The login and the registration number are stored under the current user's registry
            // key, the number as a string.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Linn Systems\Garvidex"))
            {
                Assert.Equal(TestLogin.Login, key.GetValue("Login"));
                Assert.Equal("1001", key.GetValue("Registration"));
            }
            // The install is expected to write .url shortcuts on the desktop and in the Start
            // Menu, and to copy an uninstaller under local application data.
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Garvidex Order Management.url")));
            Assert.True(File.Exists(Path.Combine(StartMenu, "EPOS.url")));
            Assert.True(File.Exists(Path.Combine(StartMenu + @"\Tools", "Uninstall Garvidex.url")));
            Assert.True(File.Exists(LocalPath + @"\GalteRia\Uninstall.exe"));
            // The log holds the connection test's success line, which the failing test below
            // expects to be missing.
            Assert.Contains("Database test completed", (string)options["Log"]);
        }

        [Fact]
        public void Install_StopsAtOnceWhenCancelled_AndItsButtonAsksToClose()
        {
            Account account = CodeHelper.GarvidexClient.AuthorizeByLogin(TestLogin.Login, TestLogin.Password).DataObject;
            // Cancel is answered true from the first ask, so no exe is recorded and Failed stays
            // unset: a cancel is not reported as a failure.
            Hashtable options = Install(account, () => true);
            Assert.Null(options["exe"]);
            Assert.Null(options["Failed"]);

            // A fresh Installer that was never started still raises OnClose when its button1 is
            // clicked.
            using (Installer installer = new Installer())
            {
                bool closeAsked = false;
                installer.OnClose += (sender, e) => closeAsked = true;
                ((Button)installer.Controls.Find("button1", true)[0]).PerformClick();
                Assert.True(closeAsked);
            }
        }

        [Fact]
        public void Install_FailedStep_IsShownAsAnInstallationError()
        {
            Account account = CodeHelper.GarvidexClient.AuthorizeByLogin(TestLogin.Login, TestLogin.Password).DataObject;
            // A wrong database password makes the first database step, reading the current patch
            // number, fail its SQL login.
            account.DatabasePassword = "not-the-password";
            string caption = null;
            // The error is shown in a message box that blocks until it is closed, so the closing
            // thread must already be polling when Install starts. Join waits until it has reported
            // the caption.
            Thread closer = new Thread(() => caption = CloseMessageBox());
            closer.Start();

            Hashtable options = Install(account, () => false);
            closer.Join();

            Assert.Equal("Installation error", caption);
            Assert.Equal(true, options["Failed"]);
            Assert.StartsWith("Step: Check current version number : Error : Failed to retrieve patch number from database with error: Login failed for user",
                (string)options["InstallError"]);

            // A database that fails the connection test on every attempt stops the install.
            account = CodeHelper.GarvidexClient.AuthorizeByLogin(TestLogin.Login, TestLogin.Password).DataObject;
            // Renaming the Order table makes the connection test fail on every attempt. The
            // finally block renames it back, so later tests and runs find the table even if the
            // install throws.
            RunSql(account, "ALTER TABLE [Order] RENAME TO [OrderAway]");
            try
            {
                closer = new Thread(() => caption = CloseMessageBox());
                closer.Start();
                options = Install(account, () => false);
                closer.Join();
            }
            finally
            {
                RunSql(account, "ALTER TABLE [OrderAway] RENAME TO [Order]");
            }
            Assert.Equal("Installation error", caption);
            Assert.Equal(true, options["Failed"]);
            // With the right password the patch step passes, so the failure moves to the
            // connection test step.
            Assert.StartsWith("Step: Test Database connection : Error : ", (string)options["InstallError"]);
            Assert.DoesNotContain("Database test completed", (string)options["Log"]);
        }

        [Fact]
        public void MainForm_RunsTheChecks_AndRefusesAWrongLogin()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // A wrong password lets the form run all three checks and then refuse the login with a
            // message box.
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.Controls.Find("txtLogin", true)[0].Text = TestLogin.Login;
                form.Controls.Find("txtPassword", true)[0].Text = "wrong";
                Button install = (Button)form.Controls.Find("btnInstall", true)[0];
                string caption = null;
                Thread closer = new Thread(() => caption = CloseMessageBox());
                closer.Start();

                install.PerformClick();
                // The closer thread ends once it has closed the box or given up. Pumping messages
                // meanwhile lets the form's work and the box itself run on this thread.
                PumpUntil(() => !closer.IsAlive);

                Assert.Equal("Garvidex installation", caption);
                // After a refused login the list keeps its three passed lines, the installer
                // control stays hidden and the install button is enabled again.
                Assert.Equal(new[] { "Permission to install: passed", "Check web access: passed", "Check connectivity with the data cloud: passed" },
                    ((ListBox)form.Controls.Find("lstChecks", true)[0]).Items.Cast<string>());
                Assert.False(form.Controls.Find("installer", true)[0].Visible);
                Assert.True(install.Enabled);
            }
        }

        [Fact]
        public void Spinner_DisablesItsPanelWhileItSpins()
        {
            using (Panel panel = new Panel())
            {
                // On a panel that is never shown, Start and Stop change Enabled at once.
                ControlSpinner spinner = new ControlSpinner(panel);
                spinner.Start();
                Assert.False(panel.Enabled);
                spinner.Stop();
                Assert.True(panel.Enabled);
            }
            using (Form form = new Form())
            {
                form.Show();
                ControlSpinner spinner = new ControlSpinner(form);
                spinner.Start();
                // The sleep lets the first spin thread run before the second Start replaces it.
                Thread.Sleep(300);
                spinner.Start("Installing");
                Thread.Sleep(1000);
                // The second spin thread goes on after the first one's abort, and Stop ends it.
                Thread spin = (Thread)typeof(ControlSpinner).GetField("longTaskThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spinner);
                // The thread is read from the private longTaskThread field by reflection.
                // Join(2000) returns false if it is still running two seconds after Stop.
                Assert.True(spin != null && spin.IsAlive);
                spinner.Stop();
                Assert.True(spin.Join(2000));
            }
            // The spinner frames are resources named spinner_0 to spinner_11, and each must load
            // as an Image.
            for (int i = 0; i < 12; i++)
                Assert.IsAssignableFrom<System.Drawing.Image>(GalteRia.Images.SpinnerResource.ResourceManager.GetObject("spinner_" + i));
        }

        /// <summary>
        /// Runs Installer.Install() with the options that the main form sets after the login, until
        /// OnComplete.
        /// </summary>
        static Hashtable Install(Account account, CheckCancel cancel)
        {
            using (Installer installer = new Installer())
            {
                bool completed = false;
                // SystemInfo carries the Account from the login, with Login and Password beside
                // it.
                installer.options["SystemInfo"] = account;
                installer.options["Login"] = TestLogin.Login;
                installer.options["Password"] = TestLogin.Password;
                installer.onCheckCancel += cancel;
                installer.onSetBusy += busy => { };
                installer.OnComplete += (sender, e) => completed = true;
                installer.Install();
                // PumpUntil runs this thread's messages until OnComplete has set the flag, and
                // fails the test after 60 seconds. The options Hashtable is read after the control
                // is disposed, as a plain object.
                PumpUntil(() => completed);
                return installer.options;
            }
        }

        /// <summary>
        /// Pumps this thread's messages, where the forms and the Installer report, until done.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            // The deadline turns a hung install into a failed assert. DoEvents runs pending
            // messages, and the 20 ms sleep keeps the loop from spinning at full speed.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), "timed out");
        }

        static void RunSql(Account account, string sql)
        {
            // ConnectionString takes the server, the reference, the password and then the
            // username, an order unlike the Account's property order.
            using (SqlConnection con = new SqlConnection(ralrirexConfigurator.ConnectionString(account.DatabaseServer, account.DatabaseReference, account.DatabasePassword, account.DatabaseUsername)))
            {
                con.Open();
                new SqlCommand(sql, con).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Waits for a message box, closes it and returns its caption.
        /// </summary>
        static string CloseMessageBox()
        {
            // Polls up to 300 times with 100 ms sleeps, about 30 seconds, and returns null if no
            // box appears. The box is found in Application.OpenForms by a type name containing
            // MessageBox. It is closed through Invoke because it belongs to the thread that showed
            // it.
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
                foreach (Form form in Application.OpenForms)
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        string caption = form.Text;
                        form.Invoke(new MethodInvoker(form.Close));
                        return caption;
                    }
            return null;
        }
    }
}
