// Stand-in for the software update server. An HttpListener on 127.0.0.1 that answers
//   GET /check?product=P[&version=V][&other attributes]  with <updates><update .../></updates>
// from a catalogue file (<catalogue><update product version name file signature>description</update>),
// keeping the updates of that product newer than the version asked about, and
//   GET /files/NAME  with the file from the files folder.
// Each answer is computed from the request and the files: sizes are the files' real lengths and
// an update's installer name is read from its signed zip.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpdateServer
{
    public class Server
    {
        private readonly HttpListener _oListener = new HttpListener();
        private readonly string _strCatalogue;
        private readonly string _strFiles;

        public string Address { get; private set; }

        public Server(int iPort, string strCatalogue, string strFiles)
        {
            Address = "http://127.0.0.1:" + iPort + "/";
            _strCatalogue = Path.GetFullPath(strCatalogue);
            _strFiles = Path.GetFullPath(strFiles);
            _oListener.Prefixes.Add(Address);
        }

        public void Start()
        {
            _oListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _oListener.Close();
        }

        private void Serve()
        {
            while (_oListener.IsListening)
            {
                HttpListenerContext oContext;
                try { oContext = _oListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(oContext); }
                catch (Exception oException) { Console.Error.WriteLine(oException); }
                finally { oContext.Response.Close(); }
            }
        }

        private void Answer(HttpListenerContext oContext)
        {
            string strPath = oContext.Request.Url.AbsolutePath;
            Console.WriteLine(oContext.Request.HttpMethod + " " + oContext.Request.Url.PathAndQuery);
            if (strPath == "/check")
            {
                Send(oContext.Response, "text/xml", Encoding.UTF8.GetBytes(Check(oContext.Request.QueryString["product"], oContext.Request.QueryString["version"])));
                return;
            }
            string strFile = strPath.StartsWith("/files/") ? Path.Combine(_strFiles, Path.GetFileName(Uri.UnescapeDataString(strPath.Substring(7)))) : null;
            if (strFile == null || !File.Exists(strFile))
            {
                oContext.Response.StatusCode = 404;
                return;
            }
            Send(oContext.Response, "application/octet-stream", File.ReadAllBytes(strFile));
        }

        private static void Send(HttpListenerResponse oResponse, string strType, byte[] oData)
        {
            oResponse.ContentType = strType;
            oResponse.ContentLength64 = oData.Length;
            oResponse.OutputStream.Write(oData, 0, oData.Length);
        }

        public string Check(string strProduct, string strVersion)
        {
            XmlDocument oCatalogue = new XmlDocument();
            oCatalogue.Load(_strCatalogue);
            XmlDocument oAnswer = new XmlDocument();
            XmlElement oUpdates = (XmlElement)oAnswer.AppendChild(oAnswer.CreateElement("updates"));
            foreach (XmlElement oUpdate in oCatalogue.SelectNodes("/catalogue/update"))
            {
                if (oUpdate.GetAttribute("product") != strProduct)
                    continue;
                if (!string.IsNullOrEmpty(strVersion) && new Version(oUpdate.GetAttribute("version")) <= new Version(strVersion))
                    continue;
                string strFile = Path.Combine(_strFiles, oUpdate.GetAttribute("file"));
                if (!File.Exists(strFile))
                    continue;

                XmlElement oItem = (XmlElement)oUpdates.AppendChild(oAnswer.CreateElement("update"));
                oItem.SetAttribute("id", oUpdate.GetAttribute("product") + "-" + oUpdate.GetAttribute("version"));
                oItem.SetAttribute("name", oUpdate.GetAttribute("name"));
                oItem.SetAttribute("version", oUpdate.GetAttribute("version"));
                oItem.SetAttribute("url", Address + "files/" + Uri.EscapeDataString(oUpdate.GetAttribute("file")));
                oItem.SetAttribute("file", GetInstallerName(strFile));
                oItem.SetAttribute("size", new FileInfo(strFile).Length.ToString());
                oItem.SetAttribute("signature", oUpdate.GetAttribute("signature"));
                oItem.SetAttribute("signaturetype", "SHA1withRSA");
                oItem.InnerText = oUpdate.InnerText.Trim();
            }
            return oAnswer.OuterXml;
        }

        private static string GetInstallerName(string strZip)
        {
            using (ZipArchive oArchive = ZipFile.OpenRead(strZip))
            {
                foreach (ZipArchiveEntry oEntry in oArchive.Entries)
                {
                    if (!oEntry.FullName.StartsWith("META-INF"))
                        return oEntry.FullName;
                }
            }
            return Path.GetFileName(strZip);
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("UpdateServer PORT CATALOGUE FILES-FOLDER");
                Environment.Exit(2);
            }
            Server oServer = new Server(int.Parse(args[0]), args[1], args[2]);
            oServer.Start();
            Console.WriteLine("Update server listening on " + oServer.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
