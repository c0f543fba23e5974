/*
 * Runs the installer's three prerequisite checks and the login call against a locally running web
 * service and database. Each check is driven through RunCheck with an empty Hashtable. The failing
 * cases go through WithServiceAt, which points the shared static web service client at another
 * URL, returns the exception the check throws and then restores the URL. That URL is process-wide
 * state, so the assembly attribute below turns off parallel test runs, and no other test sees the
 * swapped address.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GalteRia.Classes;
using GalteRia.Classes.PreReq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalteRia.Tests
{
    /// <summary>
    /// The three prerequisite checks and the login, against the stand-ins that stubs/start.sh runs.
    /// </summary>
    public class CheckTests
    {
        [Fact]
        public void CheckPermissions_PassesOnWritableFolders_AndReturnsFalseOnCancel()
        {
            // The desktop folder may not exist under the test account; CreateDirectory makes it
            // and does nothing when it is already there.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            CheckPermissions check = new CheckPermissions();
            bool cancel = false;
            // The handler reads the captured local each time it is asked, so setting it to true
            // below makes the same check instance return false on its second run without
            // subscribing again.
            check.onCheckCancel += () => cancel;
            Assert.True(check.RunCheck(new Hashtable()));

            cancel = true;
            Assert.False(check.RunCheck(new Hashtable()));
        }

        [Fact]
        public void CheckWebAccess_PassesAgainstTheService_AndAdvisesWhenItCannotBeReached()
        {
            Assert.True(new CheckWebAccess().RunCheck(new Hashtable()));

            // Nothing listens on the port FreePort returns, so the client's call fails to connect
            // and the check throws. WithServiceAt hands that exception back instead of letting it
            // end the test.
            Exception ex = WithServiceAt("http://localhost:" + FreePort() + "/", () => new CheckWebAccess().RunCheck(new Hashtable()));
            Assert.StartsWith("Could not establish communication with the webservice.", ex.Message);
        }

        [Fact]
        public void CheckServerConnectivity_PassesWithTheDataCloud_AndAdvisesWhenTheLoginIsRefused()
        {
            Assert.True(new CheckServerConnectivity().RunCheck(new Hashtable()));

            // A service that hands out the check's connection string with a wrong password.
            SqlConnectionStringBuilder wrong = new SqlConnectionStringBuilder(CodeHelper.GarvidexClient.GetConnectionCheckString("installer").DataObject);
            // The connection string comes from a real call to the service, so only the password
            // differs from what the check normally receives.
            wrong.Password = "not-the-password";
            // A hand-written SOAP 1.1 reply in the shape the client reads. SecurityElement.Escape
            // turns characters such as & and < in the connection string into entities so the XML
            // stays well formed.
            string envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<GetConnectionCheckStringResponse xmlns=\"http://tempuri.org/\"><GetConnectionCheckStringResult>"
                + "<IsError>false</IsError><DataObject>" + System.Security.SecurityElement.Escape(wrong.ConnectionString) + "</DataObject>"
                + "</GetConnectionCheckStringResult></GetConnectionCheckStringResponse></soap:Body></soap:Envelope>";
            string prefix = "http://localhost:" + FreePort() + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                // BeginGetContext answers only the first request that arrives. The status code is
                // left at HttpListenerResponse's default of 200.
                listener.BeginGetContext(result =>
                {
                    HttpListenerResponse response = listener.EndGetContext(result).Response;
                    byte[] body = Encoding.UTF8.GetBytes(envelope);
                    response.ContentType = "text/xml; charset=utf-8";
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                }, null);

                // The check gets the altered connection string from this listener and its SQL
                // login is refused. Its message therefore starts with the check's own advice,
                // followed by the server's login error.
                Exception ex = WithServiceAt(prefix, () => new CheckServerConnectivity().RunCheck(new Hashtable()));
                Assert.StartsWith("Failed to connect to the data cloud. Login failed for user", ex.Message);
            }
        }

        [Fact]
        public void Login_GivesTheCustomersAccount_AndRefusesAWrongPassword()
        {
            // The expected values are those of the test account in the service's account data.
            var accepted = CodeHelper.GarvidexClient.AuthorizeByLogin(TestLogin.Login, TestLogin.Password);
            Assert.False(accepted.IsError);
            Assert.Equal("Garvidex_Demo", accepted.DataObject.DatabaseReference);
            Assert.Equal("Demo_User", accepted.DataObject.DatabaseUsername);
            Assert.Equal(1001, accepted.DataObject.sid_registration);

            var refused = CodeHelper.GarvidexClient.AuthorizeByLogin(TestLogin.Login, "wrong");
            Assert.True(refused.IsError);
            Assert.Equal("The login or password is not correct.", refused.ErrorMessage);
            Assert.Null(refused.DataObject);
        }

        /// <summary>
        /// The finally block puts the old URL back even when run throws or an assert fails, so
        /// later tests reach the real service. Record.Exception returns the thrown exception, or
        /// null when run completes.
        /// </summary>
        static Exception WithServiceAt(string url, Action run)
        {
            string saved = CodeHelper.GarvidexClient.Url;
            CodeHelper.GarvidexClient.Url = url;
            try
            {
                return Record.Exception(run);
            }
            finally
            {
                CodeHelper.GarvidexClient.Url = saved;
            }
        }

        internal static int FreePort()
        {
            // Binding to port 0 lets the operating system pick an unused loopback port. The
            // listener is stopped straight away, so the caller can listen on the port or use it as
            // an address with no server behind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>
    /// The customer login that stubs/accounts.csv holds.
    /// </summary>
    static class TestLogin
    {
        /// <summary>
        /// These values must match a row of the service's account file, which AuthorizeByLogin
        /// searches with a case-insensitive login and an exact password.
        /// </summary>
        public const string Login = "demo@garvidex.test";
        public const string Password = "Demo-Pass1";
    }
}
