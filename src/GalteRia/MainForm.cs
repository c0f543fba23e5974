using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using GalteRia.Classes;
using GalteRia.Classes.PreReq;
using GalteRia.pub_ws_garvidex;

namespace GalteRia
{
    /// <summary>
    /// The installer window: runs the prerequisite checks, logs the customer in through the web
    /// service, then hands over to the Installer control.
    /// </summary>
    public partial class MainForm : Form
    {
        private bool closeRequested;
        private bool busy;

        public MainForm()
        {
            InitializeComponent();
            installer.onCheckCancel += delegate () { return closeRequested; };
            installer.onSetBusy += delegate (bool IsBusy) { busy = IsBusy; };
            installer.OnClose += delegate (object sender, EventArgs e) { Close(); };
            installer.OnComplete += installer_OnComplete;
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            btnInstall.Enabled = false;
            lstChecks.Items.Clear();
            bgChecks.RunWorkerAsync(new string[] { txtLogin.Text, txtPassword.Text });
        }

        /// <summary>
        /// Runs the checks in turn, then logs in. Leaves an error message as the result.
        /// </summary>
        private void bgChecks_DoWork(object sender, DoWorkEventArgs e)
        {
            IReqCheck[] checks = { new CheckPermissions(), new CheckWebAccess(), new CheckServerConnectivity() };
            foreach (IReqCheck check in checks)
            {
                check.onCheckCancel += delegate () { return closeRequested; };
                bgChecks.ReportProgress(0, check.StepName + ": checking");
                try
                {
                    if (!check.RunCheck(installer.options))
                    {
                        bgChecks.ReportProgress(100, check.StepName + ": cancelled");
                        e.Result = "The installation was cancelled.";
                        return;
                    }
                }
                catch (Exception ex)
                {
                    bgChecks.ReportProgress(100, check.StepName + ": failed");
                    e.Result = ex.Message;
                    return;
                }
                bgChecks.ReportProgress(100, check.StepName + ": passed");
            }

            string[] credentials = (string[])e.Argument;
            ResponseOfAccount response = CodeHelper.GarvidexClient.AuthorizeByLogin(credentials[0], credentials[1]);
            if (response.IsError)
            {
                e.Result = response.ErrorMessage;
                return;
            }
            installer.options["SystemInfo"] = response.DataObject;
            installer.options["Login"] = credentials[0];
            installer.options["Password"] = credentials[1];
        }

        /// <summary>
        /// A check's first report adds its row; its result replaces that row.
        /// </summary>
        private void bgChecks_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
                lstChecks.Items.Add(e.UserState);
            else
                lstChecks.Items[lstChecks.Items.Count - 1] = e.UserState;
        }

        private void bgChecks_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string error = e.Error != null ? e.Error.Message : (string)e.Result;
            if (closeRequested)
                return;
            if (error != null)
            {
                MessageBox.Show(error, "Garvidex installation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnInstall.Enabled = true;
                return;
            }
            installer.Visible = true;
            installer.BringToFront();
            installer.Install();
        }

        /// <summary>
        /// Saves the install log beside the uninstaller and says where Garvidex went, unless the
        /// Installer has shown its error already. A close asked for during the install ends here.
        /// </summary>
        private void installer_OnComplete(object sender, EventArgs e)
        {
            if (closeRequested)
            {
                Close();
                return;
            }
            string LocalPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Directory.CreateDirectory(LocalPath + @"\GalteRia");
            File.WriteAllText(LocalPath + @"\GalteRia\install.log", (string)installer.options["Log"]);
            if (installer.options["Failed"] == null)
                MessageBox.Show("Garvidex has been installed: " + installer.options["exe"], "Garvidex installation", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A close while the install runs asks it to stop; the form closes once it has completed.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            closeRequested = true;
            e.Cancel = busy;
        }
    }
}
