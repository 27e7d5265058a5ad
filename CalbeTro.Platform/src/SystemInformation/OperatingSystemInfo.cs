/*
 * Reports operating system details. The OS name, version, computer name and Windows directory are
 * read once from management values in the constructor and cached, so later reads return those
 * values. OSName2, Is64Bit and the framework version list are worked out again on every read, the
 * last by listing registry subkey names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using Microsoft.Win32;


namespace CalbeTro.Platform.SystemInformation
{
    public class OperatingSystemInfo : ManagementObjectInfo
    {
        private string _OSName;
        private string _OSVersion;
        private string _computerName;
        private string _windowsDir;

        public OperatingSystemInfo()
            : base(InfoTypeEnum.OperatingSystem)
        {
            // These values are fetched only here, so changes after construction are not seen.
            _OSName = GetValue("name");
            _OSVersion = GetValue("version");
            _computerName = GetValue("csname");
            _windowsDir = GetValue("windowsdirectory");
        }

        [System.ComponentModel.Category("Operating System")]
        public string OSName
        {
            get { return _OSName; }
        }

        [System.ComponentModel.Category("Operating System")]
        public string OSName2
        {
            // Comes from the runtime's Environment rather than from the management query.
            get { return System.Environment.OSVersion.VersionString; }
        }

        [System.ComponentModel.Category("Operating System")]
        public string OSVersion
        {
            get { return _OSVersion; }
        }

        [System.ComponentModel.Category("Operating System")]
        public string ComputerName
        {
            get { return _computerName; }
        }

        [System.ComponentModel.Category("Operating System")]
        public string WindowsDir
        {
            get { return _windowsDir; }
        }

        /// <summary>
        /// Browsable(true) keeps this override in PropertyGatherer's output; the value is the base
        /// class's, unchanged.
        /// </summary>
        [System.ComponentModel.Category("Operating System")]
        [System.ComponentModel.Browsable(true)]
        public override bool Is64Bit
        {
            get
            {
                return base.Is64Bit;
            }
        }

        [System.ComponentModel.Category("Operating System")]
        public string DotNetFrameworkVersions
        {
            get
            {
                // Each name is followed by a semicolon, so names a and b give "a;b;" and an empty
                // list gives "".
                List<string> versions = GetDotNetFrameworkVersions();
                StringBuilder sb = new StringBuilder();
                foreach (string version in versions)
                {
                    sb.Append(version + ";");
                }
                return sb.ToString();
            }
        }

        private List<string> GetDotNetFrameworkVersions()
        {
            // Only subkey names are collected; if the key is missing, OpenSubKey returns null and
            // the next line throws.
            RegistryKey installed_versions = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\NET Framework Setup\\NDP");
            string[] versionKeyNames = installed_versions.GetSubKeyNames();
            // The key is closed right after its names are copied into the array, which stays
            // usable afterwards.
            installed_versions.Close();
            List<string> versions = new List<string>();
            foreach (string versionKeyName in versionKeyNames)
            {
                versions.Add(versionKeyName);
            }
            return versions;
        }
    }
}
