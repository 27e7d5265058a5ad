////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE SERVICE SETTINGS INTERFACE - ISoftwareUpdateServiceSettings.cs
//
//The service settings interface.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;
    using System.Collections.Generic;

    using CalbeTro.Platform.Common;
    using CalbeTroPlatformInterfaces;    

    ////////////////////////////////////////////////////////////////////////////
    // Delegate(s)
    ////////////////////////////////////////////////////////////////////////////
    public delegate void RepositoryChangedHandler(object oSender, RepositoryChangedEventArgs oArgs);

    /// <summary>
    /// Settings for update behaviour: check, download and install flags, a confirmation flag, the
    /// installation checkpoint, and a repository string whose changes are announced by an event.
    /// Two read-only dictionaries map string keys to the platform's Attributes, and applications
    /// are added and removed by product ID.
    /// </summary>
    public interface ISoftwareUpdateServiceSettings
    {
        #region Event(s)
        /// <summary>
        /// Listeners receive RepositoryChangedEventArgs, whose Repository property carries the
        /// string.
        /// </summary>
        event RepositoryChangedHandler RepositoryChanged;
        #endregion

        #region Accessor(s)
        bool AutoCheck
        {
            get;
            set;
        }

        bool AutoDownload
        {
            get;
            set;
        }

        bool AutoInstall
        {
            get;
            set;
        }

        bool DisplayConfirmation
        {
            get;
            set;
        }

        ApplicationCheckpoint InstallationCheckpoint
        {
            get;
            set;
        }

        /// <summary>
        /// Get-only, so the dictionary itself cannot be replaced through this interface, but any
        /// holder of it can still add or remove entries.
        /// </summary>
        Dictionary<string, Attributes> ApplicationUpdateCheckInformation
        {
            get;
        }

        Dictionary<string, Attributes> RegisteredApplications
        {
            get;
        }

        string Repository
        {
            get;
            set;
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// Takes the product as a string key and its attributes as ISBDAttributes2, while the
        /// dictionaries store the platform's own Attributes type; UnregisterApplication needs only
        /// the key.
        /// </summary>
        void RegisterApplication(string strProductID, ISBDAttributes2 oISBDAttributes);
        void UnregisterApplication(string strProductID);
        #endregion
    }
}
