/*
 * Checks that SignedZip.GetFile refuses each kind of bad signed update made by SignedUpdateFiles,
 * and that the SecurityException message says which check failed.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Sage.Ssdp.Security.Client;
using Xunit;

namespace CalbeTro.Tests
{
    public class SignedZipTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temporary folder.
        /// The constructor creates it and Dispose deletes it with its contents.
        /// </summary>
        readonly string _strFolder = Path.Combine(Path.GetTempPath(), "signedzip-" + Guid.NewGuid().ToString("N"));

        public SignedZipTests() { Directory.CreateDirectory(_strFolder); }
        public void Dispose() { Directory.Delete(_strFolder, true); }

        string Reject(bool bTamper, bool bSigner)
        {
            string strZip = Path.Combine(_strFolder, "update.zip");
            SignedUpdateFiles.Write(strZip, "setup.sh", Encoding.ASCII.GetBytes("#!/bin/sh\nexit 0\n"), bTamper, bSigner);
            // The second argument is the Base64 text of the bytes 1, 2, 3.
            var oSigned = new SignedZip(new ZipFile(strZip), Convert.ToBase64String(new byte[] { 1, 2, 3 }));
            // The message is returned so each test can check which refusal was hit.
            return Assert.Throws<SecurityException>(() => oSigned.GetFile()).Message;
        }

        [Fact]
        public void ATamperedPayloadIsRejected()
        {
            Assert.Contains("Manifest incorrect", Reject(true, true));
        }

        [Fact]
        public void ACertificateThePrincipalsSignatureDoesNotAllowIsRejected()
        {
            // Payload and signature are intact here, so the refusal comes from the self-made
            // certificate.
            Assert.Contains("Not a Sage certificate", Reject(false, true));
        }

        [Fact]
        public void ASignatureBlockWithNoSignerIsRejected()
        {
            Assert.Contains("No signer", Reject(false, false));
        }
    }
}
