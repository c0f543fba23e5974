/*
 * Installs the application in the background and reports progress in this control. Install starts
 * a BackgroundWorker. Its DoWork handler works through the steps in order: it prepares folders,
 * downloads and extracts a package, picks an executable variant, adjusts the patch number, tests
 * the database with retries, writes the connection settings and registry values, creates shortcuts
 * and copies the running executable as an uninstaller. The caller supplies the account, login and
 * password through the shared options Hashtable and reads results back from it. Before most steps
 * the code asks the host through onCheckCancel whether to stop. RunWorkerCompleted reports any
 * error and raises OnComplete.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using System.Data.SqlClient;

using GalteRia.pub_ws_garvidex;
using System.Collections;
using GalteRia.Classes;

namespace GalteRia.Controls
{
    public partial class Installer : UserControl
    {
        /// <summary>
        /// Animates inside panelSpinner. It is started by Install and stopped only when the worker
        /// completes.
        /// </summary>
        ControlSpinner spinner;

        public event EventHandler OnComplete;
        public event EventHandler OnClose;
        /// <summary>
        /// Raised with true when work begins and false when it ends. The true call comes from the
        /// worker thread, so a handler must marshal any UI access itself.
        /// </summary>
        public event SetBusy onSetBusy;
        public event CheckCancel onCheckCancel;


        /// <summary>
        /// Shared in-out state. The caller must put an Account under "SystemInfo" and values under
        /// "Login" and "Password" before calling Install. The worker and completion handler write
        /// "exe", "Failed" and "InstallError", and CodeHelper receives the table for log entries.
        /// </summary>
        public Hashtable options = new Hashtable();

        public Installer()
        {
            InitializeComponent();
            // The spinner needs panelSpinner, so it can only be built after InitializeComponent
            // has created that panel.
            this.spinner = new ControlSpinner(this.panelSpinner);
        }
        /// <summary>
        /// Calling this again while the worker is still busy makes RunWorkerAsync throw
        /// InvalidOperationException, so the host must not start a second run.
        /// </summary>
        public void Install()
        {
            this.spinner.Start();
            this.bgInstaller.RunWorkerAsync();
        }

        private void bgInstaller_DoWork(object sender, DoWorkEventArgs e)
        {
            // onSetBusy and onCheckCancel are invoked without null checks, so the host must
            // subscribe to both before calling Install.
            this.onSetBusy(true);

            // Holds the name of the last step started, so the outer catch can say where a failure
            // happened.
            string step = "";

            string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string LocalPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string StartMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            string InstallDir = LocalPath + @"\Linn Systems\Garvidex";


            Account account = (Account)this.options["SystemInfo"];

            CodeHelper.AddLogEntry("Desktop location: " + Desktop, this.options);
            CodeHelper.AddLogEntry("Local location: " + LocalPath, this.options);
            CodeHelper.AddLogEntry("Start menu location: " + StartMenu, this.options);
            CodeHelper.AddLogEntry("Install dir location: " + InstallDir, this.options);
            CodeHelper.AddLogEntry("====Installation steps log=========", this.options);

            try
            {
                // Returning early on cancel leaves e.Result null, so the completion handler treats
                // the run as finished without an error dialog.
                if (onCheckCancel())
                    return;
                bgInstaller.ReportProgress(0, "Preparing installation directories");

                // Deleting the staging folder recursively first means a partial download from an
                // earlier run cannot be extracted again.
                step = "Create install directory. Delete: " + LocalPath + @"\Linn Systems\Garvidex Install";
                CodeHelper.AddLogEntry(step, this.options);
                if (Directory.Exists(LocalPath + @"\Linn Systems\Garvidex Install"))
                    Directory.Delete(LocalPath + @"\Linn Systems\Garvidex Install", true);

                if (onCheckCancel())
                    return;
                step = "Create install directory. Create: " + LocalPath + @"\Linn Systems\Garvidex Install"; 
                CodeHelper.AddLogEntry(step, this.options);
                if (onCheckCancel())
                    return;
                Directory.CreateDirectory(LocalPath + @"\Linn Systems\Garvidex Install");

                if (!Directory.Exists(InstallDir))
                    Directory.CreateDirectory(InstallDir);

                if (onCheckCancel())
                    return;
                Downloader downloader = new Downloader();
                // The downloader's progress is passed through ReportProgress, so ProgressChanged
                // updates the bar and label on the UI thread.
                downloader.OnProgress += delegate(int Percentage, string Action) { bgInstaller.ReportProgress(Percentage, Action); };
                downloader.OnCancelCheck  += delegate ()
                {
                    return this.onCheckCancel();
                };

                if (onCheckCancel())
                    return;

                bgInstaller.ReportProgress(0, "Downloading installation package");
                step = "Start installation file download from " + Consts.DownloadPackageURL + " to " + LocalPath + @"\Linn Systems\Garvidex Install\garvidex.zip";
                CodeHelper.AddLogEntry(step, options);
                downloader.OnCancelCheck += new CheckCancel(downloader_OnCancelCheck);
                // Init runs before the next cancel check and the extraction, so the zip is
                // expected to be complete when Init returns.
                downloader.Init(Consts.DownloadPackageURL, LocalPath + @"\Linn Systems\Garvidex Install\garvidex.zip", "Garvidex Installation Package");

                if (onCheckCancel())
                    return;

                step = "Completed download.";
                CodeHelper.AddLogEntry(step, this.options);

                bgInstaller.ReportProgress(100, "Extracting files");
                step = "Extract files from " + LocalPath + @"\Linn Systems\Garvidex Install\garvidex.zip into " + InstallDir;
                CodeHelper.AddLogEntry(step, this.options);
                // Extraction takes the same cancel callback, so a long extraction can stop
                // partway.
                CodeHelper.ExtractZip(LocalPath + @"\Linn Systems\Garvidex Install\garvidex.zip", InstallDir, delegate() { return this.onCheckCancel(); });

                if (onCheckCancel())
                    return;

                step =  "Check current version number";
                CodeHelper.AddLogEntry(step, this.options);
                bgInstaller.ReportProgress(100, step);
                // Reads the patch number of the files just extracted, so it can be compared with
                // the number stored in the database's settings.
                int CurrentPatch = ralrirexConfigurator.CurrentPatch(InstallDir);

                int SetPatch;
                try
                {
                    SetPatch = ralrirexConfigurator.GetAppSettingsPatchNumber(account);
                }
                catch (Exception ex)
                {
                    // Wraps the failure with a clearer message. The outer catch then turns that
                    // message into e.Result, with step still naming the previous step.
                    throw new Exception(
                        String.Format("Failed to retrieve patch number from database with error: {0}", 
                                      ex.Message));
                }
                if (onCheckCancel())
                    return;

                // When the package contains a second executable variant, only one variant is kept,
                // and which one depends on whether the current user is an administrator.
                if(File.Exists(InstallDir+"/ralrirexStockControl_noadmin.exe"))
                {
                    bool IsAdmin = false;
                    try
                    {
                        WindowsIdentity identity = WindowsIdentity.GetCurrent();
                        WindowsPrincipal principal = new WindowsPrincipal(identity);
                        // Any failure to check the role is swallowed, so IsAdmin stays false and
                        // the non-admin variant is used.
                        IsAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                    }
                    catch { }

                    if(!IsAdmin)
                    {
                        step = "Installing no admin version";
                        File.Delete(InstallDir + "/ralrirexStockControl.exe");
                        // Use the nonadmin version
                        File.Move(InstallDir + "/ralrirexStockControl_noadmin.exe", InstallDir + "/ralrirexStockControl.exe");
                    }
                    else
                    {
                        step = "Deleting no admin version";
                        // Get rid of the extra exe;
                        File.Delete(InstallDir + "/ralrirexStockControl_noadmin.exe");
                    }

                }


                step = "Set current patch number " + SetPatch.ToString();
                CodeHelper.AddLogEntry(step, this.options);
                // The installed patch number is only ever lowered. For example, extracted 12 and
                // database 9 records 9, while database 15 leaves 12 in place.
                if(SetPatch < CurrentPatch)
                    ralrirexConfigurator.SetCurrentPatch(InstallDir, SetPatch);


                if (onCheckCancel())
                    return;

                bool migration = false;

                if (onCheckCancel())
                    return;

                step = "Test Database connection";
                CodeHelper.AddLogEntry(step, this.options);

                // The builder escapes the account values into a valid connection string, so
                // special characters in the password do not break it.
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
                connectionBuilder.DataSource = account.DatabaseServer;
                connectionBuilder.InitialCatalog = account.DatabaseReference;
                connectionBuilder.UserID = account.DatabaseUsername;
                connectionBuilder.Password = account.DatabasePassword;
                string connectionString = connectionBuilder.ConnectionString;



                // Allows up to ten connection attempts. i only increases on failure, and success
                // sets it to 99 to leave the loop. For example, three failures then a success
                // gives i = 1, 2, 3, then 99. A tenth failure rethrows to the outer catch.
                for (int i = 0; i < 10; )
                {
                    try
                    {
                        using (SqlConnection con = new SqlConnection(connectionString))
                        {
                            con.Open();
                            {

                                // Test Database
                                SqlCommand cmd = new SqlCommand("SELECT 1 FROM [Order];", con);
                                cmd.ExecuteNonQuery();

                                if (migration)
                                {
                                    cmd = new SqlCommand(@"UPDATE AppSettings
    SET 
	    SettingValue = 'True'
    WHERE SettingName= 'SETUP_TEMPLATES' AND settingCategory='SETUP';

    if @@rowcount=0
	    INSERT INTO AppSettings (settingname, settingCategory, settingValue)
	    VALUES ('SETUP_TEMPLATES','SETUP','True');", con);
                                    cmd.ExecuteNonQuery();
                                }


                                i = 99;
                            }

                            con.Close();
                        }
                    }
                    catch
                    {
                        if (++i == 10)
                            throw;
                    }
                }
                CodeHelper.AddLogEntry("Database test completed", this.options);
            
     


                step = "Configure connection string";
                CodeHelper.AddLogEntry(step, this.options);
                bgInstaller.ReportProgress(100, "Configuring the system");
                // The database name and user name are stored in lower case, while the server and
                // password are stored as given.
                ralrirexConfigurator.SetConnectionDetails(InstallDir,
                account.DatabaseServer,
                account.DatabaseReference.ToLower(),
                account.DatabasePassword,
                account.DatabaseUsername.ToLower());


                step = "Set registry";
                CodeHelper.AddLogEntry(step, this.options);
                // ToString on the Login and Password entries throws if either key is missing. That
                // error is caught below and reported under this step.
                ralrirexConfigurator.SetRegistry(this.options["Login"].ToString(),
                        this.options["Password"].ToString(),
                        account.sid_registration.ToString(),
                        "");

                bgInstaller.ReportProgress(100, "Create shortcuts");
                step = "Create desktop shortcuts";
                CodeHelper.AddLogEntry(step, this.options);
                // The same shortcut helper is used for the desktop and the Start menu, with the
                // third argument as the target folder.
                CodeHelper.appShortcutToDesktop("Garvidex Order Management", InstallDir + "\\ralrirexStockControl.exe", Desktop);

                step = "Create Start menu folder structure";
                CodeHelper.AddLogEntry(step, this.options);

                if (!Directory.Exists(StartMenu + @"\Linn Systems\Garvidex"))
                    Directory.CreateDirectory(StartMenu + @"\Linn Systems\Garvidex");

                step = "Create Start menu shortcuts";
                CodeHelper.AddLogEntry(step, this.options);
                CodeHelper.appShortcutToDesktop("Garvidex Order Management", InstallDir + "\\ralrirexStockControl.exe", StartMenu + @"\Linn Systems\Garvidex");
                CodeHelper.appShortcutToDesktop("EPOS", InstallDir + "\\garvidex.epos.exe", StartMenu + @"\Linn Systems\Garvidex");
                CodeHelper.appShortcutToDesktop("Garvidex Analytics", InstallDir + "\\PeldevioQB.exe", StartMenu + @"\Linn Systems\Garvidex");

                step = "Create Start Garvidex tools folder structure";
                CodeHelper.AddLogEntry(step, this.options);
                if (!Directory.Exists(StartMenu + @"\Linn Systems\Garvidex\Tools"))
                    Directory.CreateDirectory(StartMenu + @"\Linn Systems\Garvidex\Tools");

                CodeHelper.appShortcutToDesktop("Garvidex Order Management", InstallDir + "\\ralrirexStockControl.exe", StartMenu + @"\Linn Systems\Garvidex");
                CodeHelper.appShortcutToDesktop("Data Import", InstallDir + "\\ImportUI.exe", StartMenu + @"\Linn Systems\Garvidex\Tools");
                CodeHelper.appShortcutToDesktop("Data Utility", InstallDir + "\\DatabaseUtility.exe", StartMenu + @"\Linn Systems\Garvidex\Tools");


                // Uninstaller errors are only logged, so failing to copy the executable does not
                // fail an otherwise complete install.
                try
                {
                    string CurrentExe = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    if (!Directory.Exists(LocalPath + @"\GalteRia"))
                        Directory.CreateDirectory(LocalPath + @"\GalteRia");

                    // Copies this program's own executable with overwrite enabled, so running the
                    // install again replaces an older copy.
                    File.Copy(CurrentExe, LocalPath + @"\GalteRia" + @"\Uninstall.exe", true);
                    CodeHelper.appShortcutToDesktop("Uninstall Garvidex", LocalPath + @"\GalteRia" + @"\Uninstall.exe", StartMenu + @"\Linn Systems\Garvidex\Tools");

                }
                catch (Exception ex)
                {
                    CodeHelper.AddLogEntry("Failed to create uninstaller: " + ex.Message, this.options);
                }

                // Tells the host which executable to launch after a successful install.
                this.options["exe"] = InstallDir + "\\ralrirexStockControl.exe";
                this.onCheckCancel();

            }
            catch (Exception ex)
            {
                // Setting a non-null Result is the only way the completion handler learns of a
                // failure, because the exception never reaches the worker.
                e.Result = "Step: " + step + " : Error : " + ex.Message;
                CodeHelper.AddError("Step: " + ex.Message, this.options);
            }


        }

        /// <summary>
        /// Subscribed to the downloader in addition to the anonymous delegate above, and defers to
        /// the host's cancel callback.
        /// </summary>
        private bool downloader_OnCancelCheck()
        {
            return this.onCheckCancel();
        }

        private void bgInstaller_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Negative percentages are shown as 0. Every ReportProgress call in this class passes
            // a string as the user state for the label.
            this.progressBar1.Value = Math.Max(0, e.ProgressPercentage);
            this.lblProgress.Text = e.UserState.ToString();
        }

        private void bgInstaller_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.onSetBusy(false);
            this.spinner.Stop();
            
            // A null Result means success or cancellation. Otherwise the message is shown and
            // recorded in options for the host.
            if (e.Result != null)
            {
                MessageBox.Show(e.Result.ToString(),
                "Installation error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                this.options["Failed"] = true;
                this.options["InstallError"] = e.Result;
            }

            // Raised on both success and failure, so handlers must check options["Failed"] to tell
            // them apart.
            this.OnComplete(this, EventArgs.Empty);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only raises OnClose. Stopping a running worker is left to the host, which can do so
            // through onCheckCancel.
            this.OnClose(this, EventArgs.Empty);
        }
    }
}
