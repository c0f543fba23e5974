/*
 * Prerequisite check that the current user can write to the desktop, local application data and
 * Start Menu folders. RunCheck polls the onCheckCancel event before and between each folder test
 * and returns false as soon as it reports true. It throws an exception with the failing path and
 * advice on the first folder lacking write access, and returns true when all three pass.
 */
using System;
using System.Collections;
using System.Threading;

namespace GalteRia.Classes.PreReq
{
    public class CheckPermissions : IReqCheck
    {
        #region IReqCheck Members

        /// <summary>
        /// The event is invoked without a null check, so a handler must be subscribed before
        /// RunCheck is called.
        /// </summary>
        public bool RunCheck(Hashtable opt)
        {
            if(onCheckCancel())
                return false;
            Thread.Sleep(1000);
            String desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            String localDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            String startMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            if (onCheckCancel())
                return false;
            // Folders are tested in this order; only the first failure is reported.
            if (!CodeHelper.HasWritePermissionOnDir(desktopDir))
                throw new Exception("Do not have access to desktop " + desktopDir + "\r\n\r\nSuggestion: Try running the installation as Administrator, by right clicking on the garvidex_install.exe and Run As Administrator");
            if (onCheckCancel())
                return false;
            if (!CodeHelper.HasWritePermissionOnDir(localDir))
                throw new Exception("Do not have access to local application store " + localDir + "\r\n\r\nSuggestion: Try running the installation as Administrator, by right clicking on the garvidex_install.exe and Run As Administrator");
            if (onCheckCancel())
                return false;
            if (!CodeHelper.HasWritePermissionOnDir(startMenu))
                throw new Exception("Do not have access to start menu " + startMenu + "\r\n\r\nSuggestion: Try running the installation as Administrator, by right clicking on the garvidex_install.exe and Run As Administrator");
            if (onCheckCancel())
                return false;
            return true;
        }

        public string StepName
        {
            get { return "Permission to install"; }
        }
        #endregion

        #region IReqCheck Members


        public event CheckCancel onCheckCancel;

        #endregion
    }
}
