/*
 * Contract for an archive whose payload is handed out only after signature checks. Callers can
 * replace the certificate store, choose the output directory and supply the principal signature
 * before asking for the extracted file. They can also ask for its name or the archive length.
 */
namespace Sage.Ssdp.Security.Client {
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;


using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip;
   
   

    public interface SignedFile
    {
        void SetKeyStore(X509Store ks);

        FileStream GetFile();
        string GetFileName();

        void SetOutputDirectory(string dir);
        long Length();

        void SetPrincipalsSignature(string sig);
    }
}
