/*
 * Reads string settings from one registry key under the current user. The text of a KeyPath after
 * its last underscore names the registry value; GetRegistryValue returns that value as text or
 * null, and CheckForStorageKeyPath reports whether the text is non-empty.
 */
using System;
using Microsoft.Win32;

namespace CalbeTro.Platform.Persistence
{
    /// <summary>
    /// The folders the installer records under HKEY_CURRENT_USER\Software\Sage\DALRONO\Platform;
    /// the part of the name after the last underscore is the registry value's name.
    /// </summary>
    public enum KeyPath
    {
        DALRONO_Platform_Local,
        DALRONO_Platform_DataRoot
    }

    public interface IPersistence
    {
        bool CheckForStorageKeyPath(KeyPath oKeyPath);

        string GetRegistryValue(KeyPath oKeyPath);
    }

    public class PersistenceHelper : IPersistence
    {
        public const string PLATFORM_KEY = @"Software\Sage\DALRONO\Platform";

        private static string GetValueName(KeyPath oKeyPath)
        {
            string strName = oKeyPath.ToString();
            // For DALRONO_Platform_DataRoot the last underscore comes just before DataRoot, so the
            // value name is DataRoot. A name without an underscore gives -1 + 1 = 0 and is kept
            // whole.
            return strName.Substring(strName.LastIndexOf('_') + 1);
        }

        public bool CheckForStorageKeyPath(KeyPath oKeyPath)
        {
            return string.IsNullOrEmpty(GetRegistryValue(oKeyPath)) == false;
        }

        public string GetRegistryValue(KeyPath oKeyPath)
        {
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(PLATFORM_KEY))
            {
                // A missing key or a missing value gives null, and a non-string value such as a
                // DWORD comes back as its ToString text.
                object oValue = (oKey == null) ? null : oKey.GetValue(GetValueName(oKeyPath));
                return (oValue == null) ? null : oValue.ToString();
            }
        }
    }
}
