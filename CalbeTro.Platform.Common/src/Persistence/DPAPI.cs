/*
 * Wraps the Windows data protection API. Encrypt picks the user or machine scope from KeyType.
 * Decrypt always unprotects with the current user's scope and needs the same entropy bytes that
 * were given to Encrypt.
 */
using System;
using System.Security.Cryptography;

namespace CalbeTro.Platform.Persistence
{
    /// <summary>
    /// Encrypts data for the current user or machine through the data protection API.
    /// </summary>
    public class DPAPI
    {
        public enum KeyType
        {
            UserKey,
            MachineKey
        }

        public static byte[] Encrypt(KeyType oKeyType, byte[] oPlainText, byte[] oEntropy, string strDescription)
        {
            // UserKey maps to the current user's scope, and any other value (MachineKey) maps to
            // the local machine's.
            DataProtectionScope oScope = (oKeyType == KeyType.UserKey) ? DataProtectionScope.CurrentUser : DataProtectionScope.LocalMachine;
            return ProtectedData.Protect(oPlainText, oEntropy, oScope);
        }

        public static byte[] Decrypt(byte[] oCipherText, byte[] oEntropy, out string strDescription)
        {
            strDescription = string.Empty;
            return ProtectedData.Unprotect(oCipherText, oEntropy, DataProtectionScope.CurrentUser);
        }
    }
}
