// Stand-in for the desktop platform's COM library CalbeTroPlatform: the registration of the
// configuration add-ins, read from HKEY_CURRENT_USER\Software\Sage\DALRONO\Platform\ConfigurationAddIns
// (one value an add-in, its data the add-in's ProgID).
using System.Collections.Generic;
using Microsoft.Win32;

namespace CalbeTroPlatform
{
    public class CConfigurationAddIn
    {
        public string ProgID { get; set; }
    }

    public class CConfigurationAddInRegistration
    {
        public const string KEY = @"Software\Sage\DALRONO\Platform\ConfigurationAddIns";
        private readonly List<CConfigurationAddIn> _oAddIns = new List<CConfigurationAddIn>();

        public CConfigurationAddInRegistration()
        {
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(KEY))
            {
                if (oKey == null)
                    return;
                foreach (string strName in oKey.GetValueNames())
                    _oAddIns.Add(new CConfigurationAddIn { ProgID = oKey.GetValue(strName).ToString() });
            }
        }

        public int Count
        {
            get { return _oAddIns.Count; }
        }

        public CConfigurationAddIn this[int Index]
        {
            get { return _oAddIns[Index]; }
        }
    }
}
