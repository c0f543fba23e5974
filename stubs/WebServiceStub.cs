// Stand-in for the Garvidex web service (SOAP 1.1, namespace http://tempuri.org/), on Mono's
// HttpListener: GetUpdaterVersion, GetConnectionCheckString and AuthorizeByLogin, answered from
// App.config and accounts.csv, and a GET of the package's path, zipped from package/ when asked.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace GarvidexStubs
{
    class WebServiceStub
    {
        static readonly XNamespace Tns = "http://tempuri.org/";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly NameValueCollection settings;
        readonly List<Dictionary<string, string>> accounts;
        readonly HttpListener listener = new HttpListener();
        readonly string dataCloud;

        public WebServiceStub(NameValueCollection settings, List<Dictionary<string, string>> accounts)
        {
            this.settings = settings;
            this.accounts = accounts;
            dataCloud = settings["SqlServerHost"] + "," + settings["SqlServerPort"];
        }

        public void Start()
        {
            listener.Prefixes.Add(settings["WebServicePrefix"]);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == settings["PackagePath"])
                    Send(response, 200, "application/zip", Package());
                else if (context.Request.HttpMethod == "POST")
                    Soap11(context.Request, response);
                else
                    Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
            }
            catch (Exception ex)
            {
                Send(response, 500, "text/xml; charset=utf-8", Envelope(new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message))));
            }
        }

        void Soap11(HttpListenerRequest request, HttpListenerResponse response)
        {
            XElement call = XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First();
            string method = call.Name.LocalName;
            Func<string, string> arg = name => (string)call.Element(Tns + name);
            object result;
            switch (method)
            {
                case "GetUpdaterVersion":
                    result = settings["UpdaterVersion"];
                    break;
                case "GetConnectionCheckString":
                    if (arg("client") != settings["CheckClient"])
                    {
                        result = Response("Unknown client: " + arg("client"), null);
                        break;
                    }
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                    builder.DataSource = dataCloud;
                    builder.InitialCatalog = settings["CheckDatabase"];
                    builder.UserID = settings["CheckLogin"];
                    builder.Password = settings["CheckPassword"];
                    result = Response(null, builder.ConnectionString);
                    break;
                case "AuthorizeByLogin":
                    Dictionary<string, string> account = accounts.FirstOrDefault(a =>
                        string.Equals(a["login"], arg("login"), StringComparison.OrdinalIgnoreCase) && a["password"] == arg("password"));
                    result = account == null
                        ? Response("The login or password is not correct.", null)
                        : Response(null, new object[] {
                            new XElement(Tns + "DatabaseServer", dataCloud),
                            new XElement(Tns + "DatabaseReference", account["database_reference"]),
                            new XElement(Tns + "DatabaseUsername", account["database_username"]),
                            new XElement(Tns + "DatabasePassword", account["database_password"]),
                            new XElement(Tns + "sid_registration", account["sid_registration"]) });
                    break;
                default:
                    throw new InvalidOperationException("Server did not recognize the value of the request: " + method);
            }
            Send(response, 200, "text/xml; charset=utf-8",
                Envelope(new XElement(Tns + (method + "Response"), new XElement(Tns + (method + "Result"), result))));
        }

        /// <summary>
        /// The service's response object: IsError, ErrorMessage and DataObject.
        /// </summary>
        static object[] Response(string error, object data)
        {
            return new object[] {
                new XElement(Tns + "IsError", error != null ? "true" : "false"),
                error != null ? new XElement(Tns + "ErrorMessage", error) : null,
                data != null ? new XElement(Tns + "DataObject", data) : null };
        }

        static byte[] Envelope(XElement body)
        {
            XElement envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", body));
            return Encoding.UTF8.GetBytes(new XDeclaration("1.0", "utf-8", null) + envelope.ToString(SaveOptions.DisableFormatting));
        }

        byte[] Package()
        {
            string zip = Path.GetTempFileName();
            File.Delete(zip);
            ZipFile.CreateFromDirectory(settings["PackageFolder"], zip);
            byte[] bytes = File.ReadAllBytes(zip);
            File.Delete(zip);
            return bytes;
        }

        static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
