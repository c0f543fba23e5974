/*
 * Prerequisite check that the installer can reach the database. It first asks the webservice for a
 * connection string, then opens a SQL connection with it and runs a query, retrying up to ten
 * times. Failures in either phase surface as exceptions carrying troubleshooting advice; success
 * returns true.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

namespace GalteRia.Classes.PreReq
{
    class CheckServerConnectivity : IReqCheck
    {
        #region IReqCheck Members

        

        public bool RunCheck(Hashtable opt)
        {
            String connStr = "";
            try
            {
                var resp = CodeHelper.GarvidexClient.GetConnectionCheckString("installer");
                // An error response counts as a pass: the check returns true without testing the
                // database.
                if (resp.IsError)
                    return true;
                connStr = resp.DataObject;
            }
            catch
            {
                // Any exception from the service call is replaced by this message; its details are
                // not carried over.
                throw new Exception("Could not get built-in connectivity check. Webservice not available.\r\n\r\nSuggestion: \r\n1) Ensure you have internet connection\r\n2) Is the Check Web Connectivity check point passed?\r\n3) Try installing with firewall turned off or add port 1433 TCP and 1434 UDP to the list of allowed ports\r\n4) Try running the installer as Administrator, by right clicking on the installer executable and selecting Run As Administrator");
            }

            try
            {
                int attempts = 0;
                // Allows up to 10 attempts, and success sets attempts to 99 to leave the loop. The tenth
                // failure is rethrown and wrapped with advice.
                while (attempts < 10)
                {
                    try
                    {
                        using (SqlConnection conn = new SqlConnection(connStr))
                        {
                            conn.Open();
                            // ExecuteNonQuery runs the SELECT without reading rows; it only has to
                            // succeed against the readme table.
                            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT * FROM [readme]", conn);
                            cmd.ExecuteNonQuery();
                            attempts = 99;
                            conn.Close();
                        }
                    }
                    catch
                    {
                        // Retries start at once with no pause; on the tenth failure attempts
                        // reaches 10 and the exception is rethrown to the outer handler.
                        attempts++;
                        if (attempts >= 10)
                            throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to connect to the data cloud. " + ex.Message + "\r\n\r\nSuggestion: \r\n1) Ensure you have internet connection\r\n2)Is the Check Web Connectivity check point passed?\r\n3) Try installing with firewall turned off or add port 1433 TCP and 1434 UDP to the list of allowed ports\r\n4) Try running the installer as Administrator, by right clicking on the installer executable and selecting Run As Administrator");
            }
            return true;
        }

        public string StepName
        {
            get { return "Check connectivity with the data cloud"; }
        }
        #endregion

        #region IReqCheck Members


        /// <summary>
        /// RunCheck never raises this event, so cancellation is not polled during this check.
        /// </summary>
        public event CheckCancel onCheckCancel;

        #endregion
    }
}
