/*
 * Checks a zip laid out like a signed JAR (META-INF/MANIFEST.MF, a .SF signature file and a .DSA
 * CMS block) and extracts its first entry outside META-INF. GetFile walks the entries once,
 * handing each to ReadManifest, ReadSignatureFile, ReadSignatureBlock or ReadFile, which leave
 * digests, parsed maps, the rebuilt .SF bytes and the parsed block in instance fields. It then
 * compares these in a fixed order and checks every signer certificate: its DN against
 * principalsSig and its issuers against keyStore. A failed check closes the extracted stream and
 * raises SecurityException. The output directory and principal signature must be set before
 * GetFile.
 */
using System.Collections;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;


namespace Sage.Ssdp.Security.Client {
    public class SignedZip : SignedFile
    {          
        ZipFile zipFile;
        X509Store keyStore;
        string outputDir;
        /// <summary>
        /// Entry name to Base64 SHA-1 digest: taken from the manifest's Name/SHA1-Digest pairs,
        /// from the .SF file's pairs, and computed from the extracted bytes by ReadFile.
        /// VerifyManifest compares the manifest map with the computed one.
        /// </summary>
        Dictionary<string, string> manFileToDigest;
        Dictionary<string, string> sigFileToDigest;
        /// <summary>
        /// Created once per instance, so a second GetFile on the same instance fails in ReadFile's
        /// Add for the same entry name, reported as "Failed to read file".
        /// </summary>
        Dictionary<string, string> inFileToDigest = new Dictionary<string, string>();
        /// <summary>
        /// Digests computed over the manifest (whole file and main section), paired with the values
        /// the .SF file claims for them; GetFile requires each pair to be non-null and equal.
        /// </summary>
        string manifestDigest;
        string manifestMainDigest;
        string sigMfDigest;
        string sigMfMainDigest;
		/// <summary>
		/// Parsed .DSA block and the .SF bytes as rebuilt line by line; GetFile requires the
		/// block's signed content to equal these bytes exactly.
		/// </summary>
		CmsSignedData sigBlock;
		byte[] sigFileBytes;
        /// <summary>
        /// Base64 raw RSA signature over the signer's reversed subject DN. isAllowedCert decodes
        /// it, so while it is null GetFile fails at the certificate stage with "Failed to access
        /// certificates".
        /// </summary>
        string principalsSig;
        char[] divider = { ',' };

        /// <summary>
        /// RSA public key (exponent 65537) that isAllowedCert applies to principalsSig to recover
        /// the expected DN.
        /// </summary>
        static BigInteger princCertModulus = new BigInteger("99443240988417157310430502518936377037895825469015096289230098898996841069150956092645529818219128424869201317164285522734294937863643140420041680201496114012823166739993355861209284642480838759976223595683065874106106668326931279062216467972454431523795486896886943178256538412605886079936261638765830431691");
        static BigInteger princCertPubExp = new BigInteger("65537");

        private static string META_INF = "META-INF";
        private static string MANIFEST = "MANIFEST.MF";
        /// <summary>
        /// Each prefix ends in ": ", so a "SHA1-Digest-Manifest: " line never matches
        /// SHA1_DIGEST_PREFIX and is not taken for a per-entry digest.
        /// </summary>
        private static string SHA1_DIGEST_PREFIX = "SHA1-Digest: ";
        private static string SHA1_DIGEST_MANIFEST = "SHA1-Digest-Manifest: ";
        private static string SHA1_DIGEST_MANIFEST_MAIN_ATTS = "SHA1-Digest-Manifest-Main-Attributes: ";
        private static string FILENAME_PREFIX = "Name: ";
        /// <summary>
        /// ReadLine strips line endings and the code appends CRLF again. Computed digests and
        /// rebuilt .SF bytes therefore match the stored ones only when those entries use CRLF
        /// endings.
        /// </summary>
        private static string CRLF = "\r\n";
        private static string DSA_EXTENSION = ".DSA";
        private static string SIG_FILE_EXTENSION = ".SF";
        
        /// <summary>
        /// Field initializers run before the constructor body, so this construction sets up the
        /// static event log and resets the switch before the constructor may call EnableLogger. The
        /// Logger.Info/Error calls below go to the static methods.
        /// </summary>
        private Logger Logger = new Logger();

        public SignedZip(ZipFile zf) : this(zf, null) { }

        public SignedZip(ZipFile zf, string sig)
        {
            // Must come after the field initializer's Logger construction, which turned logging
            // off.
            if (App.Default.enableLogging)
                Logger.EnableLogger();

            if (zf == null)
                throw new Exception("The zip file must not be null");

            Logger.Info("Constructor called with " + zf.Name);
            
            // The zip must have been opened from a path that exists, since only its Name is
            // checked here.
            if (!File.Exists(zf.Name))
                throw new FileNotFoundException("No such file: " + zf.Name);
            
            this.zipFile = zf;
            this.principalsSig = sig;

            // The default store is the local machine Root store, opened read-only and kept open
            // until SetKeyStore closes it.
            this.keyStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            this.keyStore.Open(OpenFlags.ReadOnly);
        }

        #region SignedFile Members

        public FileStream GetFile()
        {
            Logger.Info("getFile start");
            bool manifestOK = false;
            bool sigFileOK = false;
            bool sigBlockOK = false;
            string fileName = null;
            FileStream ungzipped = null;

            // Single pass over the entries. A later .DSA or .SF entry overwrites what an earlier
            // one stored, other META-INF entries are ignored, and only the first entry outside
            // META-INF is extracted. ReadFile writes it to disk during this pass, before any check
            // below runs.
            IEnumerator ident = zipFile.GetEnumerator();

            while (ident.MoveNext())
            {
                ZipEntry ze = (ZipEntry)ident.Current;
                string fname = ze.Name;

                Logger.Info("ZE: " + fname);

                // The manifest is matched by exact name, while .SF and .DSA entries are matched by
                // case-sensitive prefix and suffix.
                if (ze.Name.Equals(META_INF + "/" + MANIFEST))
                {
                    manifestOK = ReadManifest(ze);
                }
                else if (fname.StartsWith(META_INF) && (fname.EndsWith(DSA_EXTENSION)))
                {
                    sigBlockOK = ReadSignatureBlock(ze);
                }
                else if (fname.StartsWith(META_INF) && fname.EndsWith(SIG_FILE_EXTENSION))
                {
                    sigFileOK = ReadSignatureFile(ze);
                }
                else
                {
                    if ((ungzipped == null) && (!fname.StartsWith(META_INF)))
                    {
                        ungzipped = (FileStream)ReadFile(ze);
                        fileName = ze.Name;
                    }
                }
            }
            // Each Read method returns true or throws, so a false flag means that kind of entry
            // was absent. With several missing, the manifest is reported first, then the .SF, then
            // the .DSA.
            if (!(manifestOK && sigFileOK && sigBlockOK && ungzipped != null))
            {
                // The extracted file's stream is closed before every throw from here on, so the
                // caller never receives an open handle after a failed check.
                if (ungzipped != null)
                    ungzipped.Close();
                if (!manifestOK)
                    throw new SecurityException("Invalid file - manifest file not ok");
                else if (!sigFileOK)
                    throw new SecurityException("Invalid file - signature file not ok");
                else if (!sigBlockOK)
                    throw new SecurityException("Invalid file - signature block not ok");
                else if (ungzipped == null)
                    throw new SecurityException("Invalid file - update file missing");
            }
            // Check Signature File 
            if ((manifestDigest == null) || (sigMfDigest == null) || !manifestDigest.Equals(sigMfDigest))
            {
                ungzipped.Close();
                throw new SecurityException("Manifest file changed " + "manifestDigest = " + manifestDigest + " sigMfDigest = " + sigMfDigest);
            }

            // Same test for the main section: the .SF value must equal the digest ReadManifest
            // computed over the manifest lines up to the first empty line.
            if ((manifestMainDigest == null) || (sigMfMainDigest == null) || !manifestMainDigest.Equals(sigMfMainDigest))
            {
                ungzipped.Close();
                throw new SecurityException("Manifest file changed manifestMainDigest = " + manifestMainDigest + " sigMfMainDigest = " + sigMfMainDigest);
            }

            // Check Manifest 
            try
            {
                // Compares the digest computed while extracting with the manifest's digest for the
                // same exact entry name.
                VerifyManifest(fileName);
            }
            catch (SecurityException ex)
            {
                ungzipped.Close();
                throw ex;
            }
            
            Logger.Info("getFile manifest ok");

            // Check Signature Block Encoding 
            if (sigBlock == null || sigFileBytes == null)
            {
            	ungzipped.Close();
            	throw new SecurityException("Missing signature block");
            }
            // Writes the content carried inside the CMS block. It must equal the .SF bytes, which
            // ties the block's signature to the manifest digests already checked.
            MemoryStream sigFile = new MemoryStream();
            sigFile.Position = 0;
            try {
            	sigBlock.SignedContent.Write(sigFile);
            } catch (CmsException ex) {
            	ungzipped.Close();
            	throw new SecurityException("Failed to access signature block", ex);
            }
            byte[] sigFileBytesInBlock = sigFile.ToArray();
            if (!(EncodingHelper.ArraysEqual(sigFileBytes, sigFileBytesInBlock)))
            {
            	ungzipped.Close();
            	throw new SecurityException("Invalid signature block");
            }
            
            Logger.Info("getFile signature block ok");

            // Check Signer's Certificate 
            bool signerChecked = false;
            try {
	            // "Collection" selects the certificates embedded in the CMS block; signer and
	            // issuer certificates are looked up only there, while keyStore is consulted only
	            // by IsTrustedCA.
	            IX509Store certs = sigBlock.GetCertificates("Collection");
	            X509CertStoreSelector targetConstraints = new X509CertStoreSelector();
	
	            SignerInformationStore signers = sigBlock.GetSignerInfos();
	            ArrayList c = (ArrayList) signers.GetSigners();
	            IEnumerator it = c.GetEnumerator();
	            // Every signer needs at least one certificate matching its issuer and serial
	            // number, and every match must pass all checks; signerChecked records that at
	            // least one did.
	            while (it.MoveNext())
	            {
	                SignerInformation signer = (SignerInformation) it.Current;
					Logger.Info("getFile signer: " + signer.SignerID);
	                targetConstraints.Issuer = signer.SignerID.Issuer;
	                targetConstraints.SerialNumber = signer.SignerID.SerialNumber;
	                ICollection certCollection = certs.GetMatches(targetConstraints);
	
	                //Verify certificate
	                IEnumerator certEnum = certCollection.GetEnumerator();
                    while (certEnum.MoveNext())
                    {
                        X509Certificate signerCert = (X509Certificate)certEnum.Current;
                        Logger.Info("getFile checking cert " + signerCert.ToString());

                        // Checks the CMS signature with this certificate's public key.
                        if (!signer.Verify(signerCert))
                        {
                            throw new SecurityException("Verify failed for " + signerCert.SubjectDN.ToString());
                        }
                        // CheckValidity throws a BouncyCastle certificate exception for an expired
                        // or not-yet-valid certificate. The generic catch below wraps it as
                        // "Failed to access certificates" instead of the date message.
                        signerCert.CheckValidity();
                        Logger.Info("check validity of expiration: " + signerCert.NotAfter);
                        Logger.Info("check validity of effective Date: " + signerCert.NotBefore);
                        if (!signerCert.IsValidNow)
                        {
                            throw new SecurityException("certificates dates not valid " + signerCert.NotBefore + " " + signerCert.NotAfter);
                        }
                        // The subject DN must match what principalsSig decrypts to under the
                        // embedded key.
                        if (!isAllowedCert(signerCert))
                        {
                            throw new SecurityException("Not a Sage certificate " + signerCert.IssuerDN);
                        }

                        //Verify certificate is from a trusted CA
                        Logger.Info("getFile checking issuer is trusted " + signerCert.IssuerUniqueID);
                        // Issuers are found by subject DN among the block's certificates. Each one
                        // found must have signed signerCert, be within its dates and pass
                        // IsTrustedCA. signerCert.Verify throws on a bad signature, which also
                        // lands in the generic catch.
                        X509CertStoreSelector issuerConstraints = new X509CertStoreSelector();
                        issuerConstraints.Subject = signerCert.IssuerDN;
                        ICollection issuerCollection = certs.GetMatches(issuerConstraints);
                        if (issuerCollection.Count == 0)
                        {
                            throw new SecurityException("CA certificate not present " + signerCert.IssuerDN);
                        }
                        foreach (X509Certificate issuer in issuerCollection)
                        {
                            Logger.Info("getFile checking cert " + issuer.ToString());
                            signerCert.Verify(issuer.GetPublicKey());

                            issuer.CheckValidity();
                            Logger.Info("check validity of expiration: " + issuer.NotAfter);
                            Logger.Info("check validity of effective Date: " + issuer.NotBefore);
                            if (!issuer.IsValidNow)
                            {
                                throw new SecurityException("certificates dates not valid " + issuer.NotBefore + " " + issuer.NotAfter);
                            }
                            if (!IsTrustedCA(issuer))
                            {
                                throw new SecurityException("Not a trusted CA certificate " + signerCert.IssuerDN);
                            }
                        }
                        signerChecked = true;
                    }
                    // Checked after the certificate loop, so a signer with no certificate fails
                    // even when earlier signers passed.
                    if (certCollection.Count == 0)
                    {
                        throw new SecurityException("No certificate for signer " + signer.SignerID);
                    }
                }
                if (!signerChecked)
                {
                    throw new SecurityException("No signer certificate was verified");
                }
            } catch (SecurityException ex) {
            	ungzipped.Close();
            	throw ex;
            } catch (Exception ex) {
            	ungzipped.Close();
            	throw new SecurityException("Failed to access certificates", ex);
            }

            return ungzipped;
        }

        public string GetFileName()
        {
            // Same rule as GetFile: the first entry whose name does not start with META-INF, or
            // null when there is none; nothing is read or checked.
            string fileName = null;

            IEnumerator ident = zipFile.GetEnumerator();

            while (ident.MoveNext())
            {
                ZipEntry ze = (ZipEntry)ident.Current;
                if (!ze.Name.StartsWith(META_INF))
                {
                    fileName = ze.Name;
                    break;
                }
            }
            Logger.Info("getFileName returning " + fileName);

            return fileName;
        }

        public void SetOutputDirectory(string dir)
        {
            // The directory must already exist; ReadFile turns it into a full path and confines
            // extraction to it.
            if (!Directory.Exists(dir))
                throw new FileNotFoundException("Directory does not exist: " + Path.GetFullPath(dir));
            
            Logger.Info("setOutputDirectory dir = " + Path.GetFullPath(dir));
            
            this.outputDir = dir;
        }

        public void SetKeyStore(X509Store ks)
        {   
            // The current store is closed before replacement. The method does not open the new
            // store; IsTrustedCA reads its Certificates as given.
            keyStore.Close();
            Logger.Info("Keystore set");
            
            this.keyStore = ks;
        }

        public void SetPrincipalsSignature(string sig)
        {
            this.principalsSig = sig;
        }

        public long Length()
        {
            return (zipFile.Size);
        }

        #endregion

        #region private

        private bool isAllowedCert(X509Certificate cert)
        {
            Logger.Info("isAllowedCert start " + cert.ToString());

            char[] divider = { ',' };
            string certString = cert.SubjectDN.ToString();

            // Reverses the comma-separated RDN order, e.g. "C=US,O=X,CN=Y" becomes
            // "CN=Y,O=X,C=US".
            string [] x509Items = certString.Split(divider);
            string certDN = "";

            for (int i = x509Items.Length-1; i > -1; i--)
            {
                if (i > 0) certDN = certDN + x509Items[i] + ",";
                else certDN = certDN + x509Items[i];
            }

            // RsaEngine is raw RSA with no padding scheme. Init(false, public key) recovers the
            // value in principalsSig, which must then equal the ASCII bytes of the reversed DN
            // exactly.
            BufferedAsymmetricBlockCipher rsaCipher = new BufferedAsymmetricBlockCipher(new RsaEngine());
            {

                RsaKeyParameters princPubKey = new RsaKeyParameters(false,
                            princCertModulus,
                            princCertPubExp);

                rsaCipher.Init(false, princPubKey);

                byte[] certDNBytes = EncodingHelper.StrToByteArray(certDN);

                byte[] sigbytes = EncodingHelper.Decode(principalsSig);
                rsaCipher.ProcessBytes(sigbytes, 0, sigbytes.Length);

                byte[] decodedSig = rsaCipher.DoFinal();

                return (EncodingHelper.ArraysEqual(certDNBytes, decodedSig));
            }
        }

        private bool IsTrustedCA(X509Certificate caCert)
        {
            RsaKeyParameters rootPublicKey = null;
            X509Certificate2Collection CaKeystoreCollection = null;
            RSACryptoServiceProvider rsaKey = null;
            byte[] bModulus = null;
            byte[] bExponent = null;

            int signum = 1;
            bool trusted = false;
            Logger.Info("isTrustedCA start " + caCert.ToString());

            // The cast throws for a non-RSA CA key; GetFile turns that into "Failed to access
            // certificates".
            rootPublicKey = (RsaKeyParameters)caCert.GetPublicKey();
				
			try {
				// Keeps the store certificates whose validity period contains the current UTC
				// time; passing false means no chain check at this step.
				CaKeystoreCollection = keyStore.Certificates.Find (
					X509FindType.FindByTimeValid,
					DateTime.UtcNow,
					false);
			} catch (System.Security.Cryptography.CryptographicException ex) {
				try {
					Logger.Error(string.Format("Error attempting to FindByTimeValid certs {0}, {1}", ex.GetType(), ex.Message));
					return false;
				} catch (Exception exWhileLogging){
					/* this shouldn't be possible. ignoring exceptions when logging is disabled.
					That error will occure later when the 'certificates' below are enumerated.*/

				}
			}

            foreach (X509Certificate2 certificate in CaKeystoreCollection) {
                try {
                     Logger.Info(string.Format("Attempting to validate certificate: {0}, {1}, SigAlg:{2}, {3}", 
                         certificate.FriendlyName , 
                         certificate.Thumbprint , 
                         certificate.SignatureAlgorithm.FriendlyName,
                         Environment.NewLine));

					// Runs the platform's chain validation on the store certificate itself before
					// its key is compared.
					if (certificate.Verify ()) {

						//Support for RSA CryptoServiceProvider
						rsaKey = (certificate.PublicKey.Key as RSACryptoServiceProvider);
						if (rsaKey != null)
						{
							RSAParameters rsaParams = rsaKey.ExportParameters(false);
							bExponent = rsaParams.Exponent;
							bModulus = rsaParams.Modulus;
						}

                        // Signum 1 reads the big-endian bytes as unsigned, so a leading byte 0x80
                        // gives a positive value rather than a negative one.
                        BigInteger passedModulus = new BigInteger(signum, bModulus);
                        BigInteger passedExponent = new BigInteger(signum, bExponent);
							// The CA key must match a store key in both exponent and modulus; the
							// first match ends the search.
							if (rootPublicKey.Exponent.CompareTo(passedExponent) == 0 &&
								rootPublicKey.Modulus.CompareTo(passedModulus) == 0) 
							{
                                Logger.Info(string.Format("isTrustedCA found trusted CA certificate {0}, Issuer: {1}, SigAlg: {2}", certificate.ToString() , certificate.Issuer, certificate.SignatureAlgorithm.FriendlyName));

								trusted = true;
								break;
							}
						
					}


                } catch (Exception ex) {
                //certificate wasn't a good choice
					try {
						// A failure on one store certificate is logged and the loop moves on to
						// the next.
						String errorText = string.Format("isTrustedCA unable to evaluate certificate {0}. An exception of type {1} was thrown. {2}", certificate.Subject, ex.GetType(), ex.Message);
						Logger.Error(errorText);
					} catch (Exception exWhileLogging){
						/* ignoring exceptions when logging is disabled.
						   we continue the enumeration below */

					}
                }
            }
            if (!trusted)
                Logger.Error("isTrustedCA couldn't find a trusted CA certificate");

            return trusted;
        }

        private void VerifyManifest(string fileName)
        {
            // Lookup uses the entry name exactly as stored in the zip, so "app.bin" and "App.bin"
            // do not match.
            if (!inFileToDigest.ContainsKey(fileName))
                throw new SecurityException("Missing inFileToDigest - Manifest incorrect file = " + fileName);

            if (!manFileToDigest.ContainsKey(fileName))
                throw new SecurityException("Missing manFileToDigest - Manifest incorrect file = " + fileName);

            string inDigest = inFileToDigest[fileName];
            string mfDigest = manFileToDigest[fileName];

            if ((inDigest == null) || (mfDigest == null) || !inDigest.Equals(mfDigest))
                throw new SecurityException("Manifest incorrect file = " + fileName + ", inDigest = " + inDigest + " mfDigest = " + mfDigest);
        }

        private Stream ReadFile(ZipEntry ze)
        {
            Logger.Info("readFile " + ze.Name);
            
            InflaterInputStream iis = (InflaterInputStream)zipFile.GetInputStream(ze);
            FileStream fos = null;

            SHA1 sha1 = new SHA1Managed();
            try
            {
                string baseDir;
                // Extraction goes to outputDir when set, otherwise to the folder holding the zip
                // file.
                if(outputDir != null)
                    baseDir = Path.GetFullPath(outputDir);
                else
                    baseDir = Directory.GetParent(zipFile.Name).FullName;

                // ResolveEntryPath rejects names that escape baseDir; File.Create truncates any
                // existing file with that name.
                fos = File.Create(ResolveEntryPath(baseDir, ze.Name));

                byte[] buf = new byte[8192];
                int len;
                long totSize = 0;

                // Each chunk is written and hashed in the same pass, so the digest covers exactly
                // the bytes written.
                while ((len = iis.Read(buf, 0, 8192)) > 0)
                {
                    fos.Write(buf, 0, len);
                    sha1.TransformBlock(buf, 0, len, buf, 0);
                    totSize += buf.Length;
                }
                // The empty final block completes the SHA-1 computation; Hash can only be read
                // after it.
                sha1.TransformFinalBlock(Encoding.UTF8.GetBytes(string.Empty), 0, 0);
                inFileToDigest.Add(ze.Name, Convert.ToBase64String(sha1.Hash));
            }
            catch (Exception ex) {
                if (fos != null) fos.Close();
                throw new SecurityException("Failed to read file", ex);
            }
            finally
            {
                if (iis != null) iis.Close();
            }

            // Returned positioned at the end of the written data; the caller owns it, must close
            // it, and must seek to 0 before reading.
            return fos;
        }

        private static string ResolveEntryPath(string baseDir, string entryName)
        {
            // Trimming and re-adding one separator makes "C:\out" and "C:\out\" both give the
            // prefix "C:\out\", so "C:\outside\x" cannot pass the prefix test.
            string basePrefix = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(basePrefix + entryName);
            // For base "C:\out", entry "sub/a.bin" resolves to "C:\out\sub\a.bin" and passes,
            // while "..\x.exe" resolves to "C:\x.exe" and throws.
            if (!target.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
                throw new SecurityException("Entry is outside the output directory: " + entryName);
            return target;
        }

        private bool ReadManifest(ZipEntry ze)
        {
            Logger.Info("Reading the manifest: " + ze.Name);
            
            SHA1 sha = new SHA1Managed();
            SHA1 shaMan = new SHA1Managed();
            manFileToDigest = new Dictionary<string, string>(); 
            
            InflaterInputStream iis = (InflaterInputStream)zipFile.GetInputStream(ze);
            
            MemoryStream memStream = new MemoryStream();
            byte[] buf = new byte[4096];
            int len;

            try
            {
                // The whole entry is buffered in memory before parsing so the inflater stream can
                // be closed first.
                while ((len = iis.Read(buf, 0, buf.Length)) > 0)
                {
                    memStream.Write(buf, 0, len);
                }
            }
            finally
            {
                iis.Close();
            }

            if (memStream == null)
                throw new FileNotFoundException("Failed to get input stream for manifest file");
            
 			memStream.Position = 0;
            StreamReader reader = new StreamReader(memStream);

            string fileName = null;
            string digest = null;    
			string line;
 
			byte[] all = null;
			byte[] mainAtts = null;
			bool doneMain = false;
			try {
	            while ((line = reader.ReadLine()) != null)
	            {
	                // Each line plus CRLF feeds the whole-manifest digest; lines up to and
	                // including the first empty line also feed the main-section digest. For
	                // "Manifest-Version: 1.0", "", "Name: a.bin", "SHA1-Digest: x", the main
	                // digest covers the first two lines; a manifest with no empty line is covered
	                // entirely.
	                all = Encoding.UTF8.GetBytes(line + CRLF);
	                sha.TransformBlock(all, 0, all.Length, all, 0);
					if(!doneMain) {
						mainAtts = Encoding.UTF8.GetBytes(line + CRLF);
	           	        shaMan.TransformBlock(mainAtts, 0, mainAtts.Length, mainAtts, 0);
	            		if(line.Length == 0) {
	            			doneMain = true;
	            		}
	            	}
	            	// A Name line opens an entry and the next SHA1-Digest line closes it. A digest
	            	// with no preceding Name, or a repeated name, makes Add throw, reported as
	            	// "Failed to read manifest".
	            	if(line.StartsWith(FILENAME_PREFIX)) {
						fileName = line.Substring(FILENAME_PREFIX.Length);
	                }
					if(line.StartsWith(SHA1_DIGEST_PREFIX)) {
						digest = line.Substring(SHA1_DIGEST_PREFIX.Length);
						manFileToDigest.Add(fileName, digest);
						digest = null;
						fileName = null;
	                }
 	            
 				}
    		} catch (Exception ex) {
	                throw new SecurityException("Failed to read manifest", ex);
    		} finally {
	           reader.Close();
           }
           
           // Empty final blocks complete both digests; they are kept as Base64 so GetFile can
           // compare them as strings with the .SF values.
           sha.TransformFinalBlock(Encoding.UTF8.GetBytes(""), 0, 0);
           shaMan.TransformFinalBlock(Encoding.UTF8.GetBytes(""), 0, 0);
           manifestDigest = Convert.ToBase64String(sha.Hash);
           manifestMainDigest = Convert.ToBase64String(shaMan.Hash);

        	return true;
        }

        private bool ReadSignatureFile(ZipEntry ze)
        {
            Logger.Info("Reading the signature file: " + ze.Name);
            
            sigFileToDigest = new Dictionary<string, string>();

            InflaterInputStream iis = (InflaterInputStream)zipFile.GetInputStream(ze);

            if (iis == null)
                throw new FileNotFoundException("Failed to get input stream for signature file");

            MemoryStream outbuf = new MemoryStream();
            StreamReader reader = new StreamReader(iis);

            outbuf.Position = 0;
            
            string fileName = null;    
            string digest = null;    
			
			string line;
            try {
	            while ((line = reader.ReadLine()) != null)
	            {
	            	string o = line + CRLF;
	                // ASCII yields one byte per character, so o.Length is the byte count; the
	                // rebuilt bytes must later equal the CMS block's content.
	                outbuf.Write(EncodingHelper.StrToByteArray(o), 0, o.Length);
	                // The claimed manifest digests stay as Base64 text; a later line with the same
	                // prefix overwrites an earlier one.
	                if(line.StartsWith(SHA1_DIGEST_MANIFEST)) {
						sigMfDigest = line.Substring(SHA1_DIGEST_MANIFEST.Length);
	                }
	                if(line.StartsWith(SHA1_DIGEST_MANIFEST_MAIN_ATTS)) {
						sigMfMainDigest = line.Substring(SHA1_DIGEST_MANIFEST_MAIN_ATTS.Length);
	                }
	                if(line.StartsWith(FILENAME_PREFIX)) {
						fileName = line.Substring(FILENAME_PREFIX.Length);
	                }
					// Pairs are collected as in ReadManifest; a digest without a preceding Name
					// throws, reported as "Invalid signature file".
					if(line.StartsWith(SHA1_DIGEST_PREFIX)) {
						digest = line.Substring(SHA1_DIGEST_PREFIX.Length);
						sigFileToDigest.Add(fileName, digest);
						digest = null;
						fileName = null;
	                }
	            }
            } catch (Exception ex) {
                throw new SecurityException("Invalid signature file", ex);
            } finally {
            	reader.Close();
            }

            outbuf.Position = 0;
            sigFileBytes = outbuf.ToArray();
            return true;
        }

        private bool ReadSignatureBlock(ZipEntry ze)
        {
            Logger.Info("Reading the signature block: " + ze.Name);
            
            InflaterInputStream iis = (InflaterInputStream)zipFile.GetInputStream(ze);

            if (iis == null)
                throw new FileNotFoundException("Failed to get input stream for signature file");

            MemoryStream outbuf = new MemoryStream();
            byte[] buf = new byte[1024];
            int len;

            // The whole entry is buffered before parsing. Any CmsSignedData parse failure becomes
            // "Invalid signature block", and the buffer is closed either way.
            while ((len = iis.Read(buf, 0, buf.Length)) > 0)
            {
                outbuf.Write(buf, 0, len);
            }
            iis.Close();

            try
            {
                outbuf.Position = 0;
                sigBlock = new CmsSignedData(outbuf);
            }
            catch (Exception ex)
            {
                throw new SecurityException("Invalid signature block", ex);
            } finally {
            	outbuf.Close();
            }
            return true;
        }
        
        #endregion
    }
}
