//SOFTWARE UPDATE FACADE SETTINGS - SoftwareUpdateFacadeSettings.cs
//
//The saved settings of the software update service: registered applications, their last checks
//and the repository. AutoCheck, AutoDownload and AutoInstall are the shared-data values that the
//common options dialog writes.
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    // Import Statement(s)
    using System;
    using System.Collections.Generic;
    using CalbeTro.Platform.Common;
    using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
    using CalbeTroPlatformInterfaces;

    /// <summary>
    /// The event field is marked NonSerialized so that serializing the settings leaves out its
    /// subscribers.
    /// </summary>
    [Serializable]
    public class SoftwareUpdateFacadeSettings : ISoftwareUpdateServiceSettings
    {
        /// <summary>
        /// These are keys in each application's ApplicationUpdateCheckInformation entry, written by
        /// CheckForSoftwareUpdates.
        /// </summary>
        public const string LASTSOFTWAREUPDATECHECK = "LASTSOFTWAREUPDATECHECK";
        public const string AUTOMATEDCHECKFREQUENCY = "AUTOMATEDCHECKFREQUENCY";

        [field: NonSerialized]
        public event RepositoryChangedHandler RepositoryChanged;

        private readonly Dictionary<string, Attributes> _oApplicationUpdateCheckInformation = new Dictionary<string, Attributes>();
        private readonly Dictionary<string, Attributes> _oRegisteredApplications = new Dictionary<string, Attributes>();
        /// <summary>
        /// Left empty, this makes the facade fall back to the helper's repository.
        /// </summary>
        private string _strRepository = string.Empty;
        private bool _bDisplayConfirmation = true;

        private static bool GetSharedValue(string strKey, bool bDefault)
        {
            // Read from shared data on every access and never cached. A missing value gives the
            // default, and a string that is neither true nor false makes Convert.ToBoolean throw.
            object oValue = new SharedDataHelper().GetValue(strKey);
            return oValue == null ? bDefault : Convert.ToBoolean(oValue);
        }

        private static void SetSharedValue(string strKey, bool bValue)
        {
            // Each assignment writes the value and serialises the shared data at once.
            SharedDataHelper oHelper = new SharedDataHelper();
            oHelper.SetValue(strKey, bValue);
            oHelper.Serialise();
        }

        public bool AutoCheck
        {
            // By default checking is on, while downloading and installing are off.
            get { return GetSharedValue(SharedDataHelper.AUTO_CHECK_KEY, true); }
            set { SetSharedValue(SharedDataHelper.AUTO_CHECK_KEY, value); }
        }

        public bool AutoDownload
        {
            get { return GetSharedValue(SharedDataHelper.AUTO_DOWNLOAD_KEY, false); }
            set { SetSharedValue(SharedDataHelper.AUTO_DOWNLOAD_KEY, value); }
        }

        public bool AutoInstall
        {
            get { return GetSharedValue(SharedDataHelper.AUTO_INSTALL_KEY, false); }
            set { SetSharedValue(SharedDataHelper.AUTO_INSTALL_KEY, value); }
        }

        public bool DisplayConfirmation
        {
            // Unlike the Auto properties, this is held in a field and saved with the object
            // itself.
            get { return _bDisplayConfirmation; }
            set { _bDisplayConfirmation = value; }
        }

        public ApplicationCheckpoint InstallationCheckpoint { get; set; }

        public Dictionary<string, Attributes> ApplicationUpdateCheckInformation
        {
            get { return _oApplicationUpdateCheckInformation; }
        }

        public Dictionary<string, Attributes> RegisteredApplications
        {
            get { return _oRegisteredApplications; }
        }

        public string Repository
        {
            get { return _strRepository; }
            set
            {
                // The event fires only on a real change. The ordinal string comparison treats null
                // and empty as different.
                if (_strRepository != value)
                {
                    _strRepository = value;
                    if (RepositoryChanged != null)
                    {
                        RepositoryChanged(this, new RepositoryChangedEventArgs(value));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any earlier registration for the product. Null attribute values become empty
        /// strings, and null attributes give an empty registration.
        /// </summary>
        public void RegisterApplication(string strProductID, ISBDAttributes2 oISBDAttributes)
        {
            Attributes oAttributes = new Attributes();
            if (oISBDAttributes != null)
            {
                foreach (string strKey in oISBDAttributes.Keys)
                {
                    object oValue = oISBDAttributes[strKey];
                    oAttributes.Add(strKey, oValue == null ? string.Empty : oValue.ToString());
                }
            }
            _oRegisteredApplications[strProductID] = oAttributes;
        }

        public void UnregisterApplication(string strProductID)
        {
            // Removing an unknown product does nothing, and the product's last-check information
            // is kept.
            _oRegisteredApplications.Remove(strProductID);
        }
    }
}
