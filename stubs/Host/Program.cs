// Stand-in for the web server that hosts the screen: a short HttpListener program on 127.0.0.1.
// For each request it builds a System.Web.HttpContext from the query string and the posted form,
// runs UID02803BUI's OnInit, Process and Render, and answers with the HTML. On start it makes the
// database from the schema scripts and the demo data when the file is missing.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject.Database;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.Host
{
    public static class Program
    {
        /// <summary>Serves the screen on the port of the argument, or of setting Port.</summary>
        public static void Main(string[] args)
        {
            string cPort = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"];
            CreateDatabase(ZZGeneral.DbName());
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://127.0.0.1:" + cPort + "/");
            oListener.Start();
            Console.WriteLine("UID02803B on http://127.0.0.1:" + cPort + "/");
            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                try
                {
                    if (oContext.Request.Url.AbsolutePath != "/")
                    {
                        oContext.Response.StatusCode = 404;
                    }
                    else
                    {
                        string cForm = new StreamReader(oContext.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        byte[] oHtml = Encoding.UTF8.GetBytes(Serve(oContext.Request.Url.Query.TrimStart('?'), cForm));
                        oContext.Response.ContentType = "text/html; charset=utf-8";
                        oContext.Response.OutputStream.Write(oHtml, 0, oHtml.Length);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    oContext.Response.StatusCode = 500;
                }
                oContext.Response.Close();
            }
        }

        /// <summary>Makes the database file from the scripts beside the program, when it is missing.</summary>
        public static void CreateDatabase(string cDbName)
        {
            if (File.Exists(cDbName)) return;
            foreach (string cScript in new[] { "schema.sql", "framework.sql", "seed.sql" })
            {
                SqliteDb.RunScript(cDbName, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cScript));
            }
        }

        /// <summary>Runs the screen for one request and returns its HTML.</summary>
        public static string Serve(string cQuery, string cForm)
        {
            HttpContext oHttpContext = new HttpContext(new FormRequest(cQuery, cForm));
            HttpContext.Current = oHttpContext;
            UID02803BUI oAction = new UID02803BUI();
            oAction.OnInit(oHttpContext);
            oAction.Process();
            StringWriter oWriter = new StringWriter();
            oAction.Render(new HtmlTextWriter(oWriter));
            return oWriter.ToString();
        }
    }

    /// <summary>A posted request: its query string and its url-encoded form.</summary>
    internal class FormRequest : HttpWorkerRequest
    {
        private string _Query;
        private byte[] _Form;

        public FormRequest(string cQuery, string cForm)
        {
            _Query = cQuery;
            _Form = Encoding.UTF8.GetBytes(cForm);
        }

        public override string GetUriPath() { return "/"; }
        public override string GetQueryString() { return _Query; }
        public override string GetRawUrl() { return "/?" + _Query; }
        public override string GetHttpVerbName() { return "POST"; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override int GetRemotePort() { return 0; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return 0; }
        public override byte[] GetPreloadedEntityBody() { return _Form; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override string GetKnownRequestHeader(int iIndex)
        {
            if (iIndex == HeaderContentType) return "application/x-www-form-urlencoded";
            if (iIndex == HeaderContentLength) return _Form.Length.ToString();
            return null;
        }

        public override void SendStatus(int iStatusCode, string cDescription) { }
        public override void SendKnownResponseHeader(int iIndex, string cValue) { }
        public override void SendUnknownResponseHeader(string cName, string cValue) { }
        public override void SendResponseFromMemory(byte[] oData, int iLength) { }
        public override void SendResponseFromFile(string cFile, long lOffset, long lLength) { }
        public override void SendResponseFromFile(IntPtr oHandle, long lOffset, long lLength) { }
        public override void FlushResponse(bool bFinal) { }
        public override void EndOfRequest() { }
    }
}
