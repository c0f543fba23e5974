/*
 * Prerequisite check that the webservice answers: RunCheck calls GetUpdaterVersion, returns true
 * if it completes and throws an advice message if it fails.
 */
using System;
using System.Collections;
using GalteRia.pub_ws_garvidex;

namespace GalteRia.Classes.PreReq
{
    public class CheckWebAccess : IReqCheck
    {
        #region IReqCheck Members
        public bool RunCheck(Hashtable opt)
        {
            try
            {
                // The returned version is discarded; only whether the call succeeds matters.
                CodeHelper.GarvidexClient.GetUpdaterVersion();
            }
            catch
            {
                // Any failure is replaced by this message, losing the original exception.
                throw new Exception("Could not establish communication with the webservice. \r\n\r\nSuggestion: \r\n1) Ensure you have internet connection\r\n2) Make sure the firewall is not blocking the installer, you may need to add Garvidex application to the list of allowed application after the installation as well,\r\n3) If you are behind a proxy server, enter your proxy details and rerun the check\r\n4)Try running the installer as Administrator, by right clicking on the installer executable and selecting Run As Administrator");
            }
            return true;
        }

        public string StepName
        {
            get { return "Check web access"; }
        }
        #endregion

        #region IReqCheck Members


        /// <summary>
        /// Declared for the interface; RunCheck never raises it.
        /// </summary>
        public event CheckCancel onCheckCancel;

        #endregion
    }
}
