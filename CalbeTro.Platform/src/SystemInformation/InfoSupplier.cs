using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;

namespace CalbeTro.Platform.SystemInformation
{
    /// <summary>
    /// A named set of facts about this computer, read from its public properties.
    /// </summary>
    public interface IInfoSupplier
    {
        string Name { get; }

        Dictionary<string, string> ToDictionary();
    }

    public abstract class InfoSupplier : IInfoSupplier
    {
        [Browsable(false)]
        public abstract string Name { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return PropertyGatherer.AsDictionary(this);
        }
    }

    /// <summary>
    /// The WMI classes the suppliers read.
    /// </summary>
    public enum InfoTypeEnum
    {
        OperatingSystem,
        NetworkAdapter
    }

    /// <summary>
    /// A supplier over the first WMI object of its class (Win32_OperatingSystem, or the
    /// IP-enabled Win32_NetworkAdapterConfiguration).
    /// </summary>
    public class ManagementObjectInfo : InfoSupplier
    {
        private readonly InfoTypeEnum _type;
        private readonly ManagementObject _object;

        public ManagementObjectInfo(InfoTypeEnum type)
        {
            _type = type;
            string query = type == InfoTypeEnum.OperatingSystem ? "SELECT * FROM Win32_OperatingSystem"
                : "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE";
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            {
                foreach (ManagementObject found in searcher.Get())
                {
                    _object = found;
                    break;
                }
            }
        }

        [Browsable(false)]
        public override string Name
        {
            get { return _type.ToString(); }
        }

        /// <summary>
        /// The named property of the WMI object as text, or an empty string.
        /// </summary>
        public string GetValue(string name)
        {
            object value = _object == null ? null : _object[name];
            return value == null ? string.Empty : value.ToString();
        }

        [Browsable(false)]
        public virtual bool Is64Bit
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
