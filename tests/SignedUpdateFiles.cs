/*
 * Builds a signed update zip in the layout the client checks. It holds a manifest listing the
 * payload's SHA-1, a signature file holding digests of the manifest, and a CMS signature over that
 * file. Write first builds the text, then makes a fresh key and self-signed certificate on every
 * call and signs. Only then does it write the zip, so tampering applied at that point makes the
 * payload disagree with digests already taken.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

namespace CalbeTro.Tests
{
    /// <summary>
    /// Makes signed update files (a zip holding the payload, META-INF/MANIFEST.MF, a .SF and a .DSA
    /// signature block) signed by a certificate made here; the maker's key is never made.
    /// </summary>
    public static class SignedUpdateFiles
    {
        /// <summary>
        /// Base64 of the SHA-1 hash, the digest form written into the manifest and the signature
        /// file.
        /// </summary>
        static string Sha1(byte[] data) { using (var sha = SHA1.Create()) return Convert.ToBase64String(sha.ComputeHash(data)); }

        public static void Write(string strZipPath, string strName, byte[] oPayload, bool bTamper = false, bool bSigner = true)
        {
            string strMain = "Manifest-Version: 1.0\r\nCreated-By: tests\r\n\r\n";
            // The manifest is the main section plus one named entry. Both digests in the signature
            // file are taken over these exact UTF-8 bytes, so any change to this text must come
            // before they are computed.
            string strManifest = strMain + "Name: " + strName + "\r\nSHA1-Digest: " + Sha1(oPayload) + "\r\n\r\n";
            string strSf = "Signature-Version: 1.0\r\nSHA1-Digest-Manifest-Main-Attributes: " + Sha1(Encoding.UTF8.GetBytes(strMain))
                + "\r\nSHA1-Digest-Manifest: " + Sha1(Encoding.UTF8.GetBytes(strManifest)) + "\r\n\r\n";
            byte[] oSf = Encoding.ASCII.GetBytes(strSf);

            var oKeys = new RsaKeyPairGenerator();
            // A new 1024-bit RSA pair is made on every call, so no two files share a signing key.
            oKeys.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair oPair = oKeys.GenerateKeyPair();
            var oCertGen = new X509V3CertificateGenerator();
            var oDn = new X509Name("CN=Update Signer,O=Tests");
            oCertGen.SetSerialNumber(BigInteger.One);
            oCertGen.SetIssuerDN(oDn);
            oCertGen.SetSubjectDN(oDn);
            // The certificate is valid from a day before now until thirty days after, so small
            // clock differences around now do not make it fail.
            oCertGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            oCertGen.SetNotAfter(DateTime.UtcNow.AddDays(30));
            oCertGen.SetPublicKey(oPair.Public);
            X509Certificate oCert = oCertGen.Generate(new Asn1SignatureFactory("SHA256WithRSA", oPair.Private));

            var oGen = new CmsSignedDataGenerator();
            // Without bSigner, the block still carries the certificate but no signer information.
            if (bSigner)
                oGen.AddSigner(oPair.Private, oCert, CmsSignedDataGenerator.DigestSha256);
            oGen.AddCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new ArrayList { oCert })));
            // Passing true encapsulates the signature file's bytes inside the block.
            byte[] oBlock = oGen.Generate(new CmsProcessableByteArray(oSf), true).GetEncoded();

            using (var oZip = new ZipOutputStream(File.Create(strZipPath)))
            {
                Add(oZip, "META-INF/MANIFEST.MF", Encoding.UTF8.GetBytes(strManifest));
                Add(oZip, "META-INF/SIGNER.SF", oSf);
                Add(oZip, "META-INF/SIGNER.DSA", oBlock);
                if (bTamper)
                    oPayload = Encoding.ASCII.GetBytes("tampered " + Encoding.ASCII.GetString(oPayload));
                Add(oZip, strName, oPayload);
            }
        }

        /// <summary>
        /// Writes one complete entry: open it, write all the bytes, close it.
        /// </summary>
        static void Add(ZipOutputStream oZip, string strName, byte[] oData)
        {
            oZip.PutNextEntry(new ZipEntry(strName));
            oZip.Write(oData, 0, oData.Length);
            oZip.CloseEntry();
        }
    }
}
