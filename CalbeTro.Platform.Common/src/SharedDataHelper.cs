/*
 * Keeps a per-user dictionary of settings in a binary file, such as update options, web and
 * account credentials and advanced proxy settings. Each value is serialized to bytes and encrypted
 * through DPAPI. The dictionary loads lazily on first access to SharedData. GetValue and SetValue
 * work on it in memory only, and Serialise must be called to write it back to the file.
 */
using System;

using System.IO;
using CalbeTro.Platform.Persistence;

namespace CalbeTro.Platform.Common
{
    public class SharedDataHelper
    {
        public const string AUTO_CHECK_KEY = @"AUTOCHECK";
        public const string AUTO_DOWNLOAD_KEY = @"AUTODOWNLOAD";
        public const string AUTO_INSTALL_KEY = @"AUTOINSTALL";

        public const string WEBCREDENTIALS_HOST_KEY = @"HOST";
        public const string WEBCREDENTIALS_USERNAME_KEY = @"NAME";
        public const string WEBCREDENTIALS_PASSWORD_KEY = @"PWRD";

        public const string SAGE_REFERENCE_KEY = @"SAGEACCOUNTREFERENCE";
        public const string SAGE_HOST_KEY = @"SAGEHOST";
        public const string SAGE_USERNAME_KEY = @"SAGEUSERNAME";
        public const string SAGE_PASSWORD_KEY = @"SAGEPASSWORD";

        public const string USE_PROXY_KEY = @"USEADVANCEDPROXY";
        public const string PROXY_ADDRESS_KEY = @"ADVANCEDPROXYADDRESS";
        public const string USE_PROXY_CREDENTIALS_KEY = @"USEADVANCEDPROXYCREDENTIALS";
        public const string PROXY_DOMAIN_KEY = @"ADVANCEDPROXYDOMAIN";
        public const string PROXY_USERNAME_KEY = @"ADVANCEDPROXYUSERNAME";
        public const string PROXY_PASSWORD_KEY = @"ADVANCEDPROXYPASSWORD";

        private const string SAGE = "Sage";
        private const string DALRONO_COMMON = "DALRONO Common";
        private const string SHAREDDATA = @"shareddata";
        private const string DAT_EXTENSION = ".dat";

        #region Members

        /// <summary>
        /// Stays null until first read through SharedData or assigned through its setter.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _oSharedData;

        #endregion

        #region Properties

        public System.Collections.Generic.Dictionary<string, object> SharedData
        {
            get
            {
                if (_oSharedData == null)
                {
                    // A missing or unreadable file gives null, which is replaced below by an empty
                    // dictionary. A file holding another type makes the cast throw out of the
                    // getter.
                    _oSharedData = (System.Collections.Generic.Dictionary<string, object>)BinarySerialisationHelper.DeserialiseObject(GetPath());
                    
                    if (_oSharedData == null)
                    {
                        _oSharedData = new System.Collections.Generic.Dictionary<string, object>();
                    }
                }

                return _oSharedData;
            }
            set    
            {
                _oSharedData = value;
            }
        }

        #endregion

        #region Methods

        public string GetPath()
        {
            string strPath = string.Empty;

            CalbeTro.Platform.Persistence.IPersistence oReg = new CalbeTro.Platform.Persistence.PersistenceHelper();
            // Example: with no stored local path, the file is LocalApplicationData combined with
            // SAGE, DALRONO_COMMON and then "shareddata.dat".
            if (oReg.CheckForStorageKeyPath(KeyPath.DALRONO_Platform_Local))
            {
                strPath = oReg.GetRegistryValue(KeyPath.DALRONO_Platform_Local);
            }
            else
            {
                strPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                strPath = System.IO.Path.Combine(strPath, SAGE);
                strPath = System.IO.Path.Combine(strPath, DALRONO_COMMON);
            }

            // The folder is created if missing, so merely asking for the path can create a
            // directory.
            if (Directory.Exists(strPath) == false)
                Directory.CreateDirectory(strPath);

            strPath = Path.Combine(strPath, (SHAREDDATA + DAT_EXTENSION));

            return strPath;
        }

        public void Serialise()
        {
            string strPath = GetPath();
            // Writes the field directly, so it saves only a dictionary already loaded or assigned.
            // Call it after SetValue or another SharedData access.
            BinarySerialisationHelper.SerialiseObject(strPath, _oSharedData);
        }

        public object GetValue(string strKey)
        {
            object oValue = null;
            object oDecrypted = null;
            byte[] oEntropy = null;
            string strDescription = string.Empty;

            if (SharedData.ContainsKey(strKey))
            {
                try
                {
                    // Stored values are expected as encrypted byte arrays. Decryption uses null
                    // entropy, matching SetValue.
                    oValue = SharedData[strKey];

                    byte[] oEncrypted = oValue as byte[];
                    if (oEncrypted == null)
                    {
                        throw new Exception("Decrypted byte array is null");
                    }

                    byte[] oByteArray = DPAPI.Decrypt(oEncrypted, oEntropy, out strDescription);
                    oDecrypted = ObjectByteArrayConverter.ByteArrayToObject(oByteArray);
                    oValue = oDecrypted;
                }
                catch (Exception)
                {
                    // Any failure, including a stored value that is not a byte array, falls back
                    // to the stored value as it is.
                    oValue = null;
                    //Dont have a valid value - try and return the current value
                    oValue = SharedData[strKey];
                }
            }
            else
            {
                // A missing key returns null at once.
                return null;
            }

            return oValue;
        }

        public void SetValue(string strKey, object oValue)
        {
            byte[] Entropy = null;
            string strDescription = string.Empty;

            try
            {
                // Encryption uses the UserKey type and null entropy, and GetValue depends on the
                // same null entropy to decrypt.
                byte[] oByteArray = ObjectByteArrayConverter.ObjectToByteArray(oValue);
                byte[] oEncrypted = DPAPI.Encrypt(DPAPI.KeyType.UserKey, oByteArray, Entropy, strDescription);

                if (oEncrypted == null)
                {
                    throw new Exception("Encrypted Object is null");
                }

                //edit dictionary
                if (SharedData.ContainsKey(strKey) == false)
                {
                    // A new key is added and an existing key's value is replaced. Either change
                    // stays in memory until Serialise.
                    SharedData.Add(strKey, oEncrypted);
                }
                else
                {
                    SharedData[strKey] = oEncrypted;
                }
            }
            catch (Exception)
            {
                // A value that cannot be encrypted is not stored at all, so no secret is kept in
                // plain form; the caller learns that it was not saved.
                throw;
            }
        }

        #endregion
    }
}
