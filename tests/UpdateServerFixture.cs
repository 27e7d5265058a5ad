using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;

namespace CalbeTro.Tests
{
    /// <summary>
    /// The stand-in update server on the loopback port that the test configuration names, with a
    /// catalogue and files made by the test.
    /// </summary>
    public class UpdateServerFixture : IDisposable
    {
        public readonly string Files;
        public readonly UpdateServer.Server Server;

        public UpdateServerFixture(TestEnvironment env, string strCatalogue)
        {
            Files = env.Make("server");
            File.WriteAllText(Path.Combine(Files, "catalogue.xml"), "<catalogue>" + strCatalogue + "</catalogue>");
            // The test configuration points the program's server setting at this port.
            int iPort = new Uri(ConfigurationManager.AppSettings[SoftwareUpdateFacade.SERVER_SETTING]).Port;
            Server = new UpdateServer.Server(iPort, Path.Combine(Files, "catalogue.xml"), Files);
            Server.Start();
        }

        public static string Update(string strProduct, string strVersion, string strFile)
        {
            return "<update product=\"" + strProduct + "\" version=\"" + strVersion + "\" name=\"" + strProduct + " update\" file=\"" + strFile + "\" signature=\"AQID\">Fixes</update>";
        }

        /// <summary>
        /// A plain zip holding one installer script, as the server's files are laid out.
        /// </summary>
        public void AddPlainZip(string strFile, string strInstaller, int iBytes = 100)
        {
            using (var oZip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(Path.Combine(Files, strFile))))
            {
                oZip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(strInstaller));
                byte[] oData = Encoding.ASCII.GetBytes("#!/bin/sh\n#" + new string('x', iBytes) + "\nexit 0\n");
                oZip.Write(oData, 0, oData.Length);
            }
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}
