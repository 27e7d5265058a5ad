//SOFTWARE UPDATE HELPERS - SoftwareUpdateHelpers.cs
//
//The factory of the facade, and the helpers that save the settings, tickets and lists in the
//repository so that the desktop's service and a later start of the program share them.
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    // Import Statement(s)
    using System;
    using System.Collections.Generic;
    using System.IO;
    using CalbeTro.Platform.Common;
    using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

    public class SoftwareUpdateServiceSettingsHelper
    {
        /// <summary>
        /// The repository folder, by the same rule that RegisteredApplicationsHelper reads it:
        /// the Persistence data root, else the common application data folder.
        /// </summary>
        public string GetRepository()
        {
            return GetFolder(new RegisteredApplicationsHelper().GetRepository());
        }

        /// <summary>
        /// The folder the pages' images are read from.
        /// </summary>
        public string GetResourcesPath()
        {
            return GetFolder(Path.Combine(GetRepository(), UI.MainForm.RESOURCES));
        }

        internal static string GetFolder(string strPath)
        {
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        public void SetSoftwareUpdateServiceSettings(ISoftwareUpdateServiceSettings oSettings)
        {
            // The folder is made first; the file is the one RegisteredApplicationsHelper reads.
            GetRepository();
            BinarySerialisationHelper.SerialiseObject(new RegisteredApplicationsHelper().GetSoftwareUpdateServiceSettingsMementoPath(), oSettings);
        }

        public ISoftwareUpdateServiceSettings GetSoftwareUpdateServiceSettings()
        {
            return BinarySerialisationHelper.DeserialiseObject(new RegisteredApplicationsHelper().GetSoftwareUpdateServiceSettingsMementoPath()) as ISoftwareUpdateServiceSettings;
        }
    }

    /// <summary>
    /// The saved tickets and the two lists of chosen updates.
    /// </summary>
    [Serializable]
    public class SoftwareUpdateFacadeMemento
    {
        public Dictionary<Guid, ISoftwareUpdateTicket> SoftwareUpdateTickets;
        public List<Guid> SoftwareUpdatesToDownload;
        public List<Guid> SoftwareUpdatesToInstall;
    }

    public class SoftwareUpdateFacadeHelper
    {
        public const string TICKETS_FILENAME = "SoftwareUpdateTickets.dat";

        private string GetPath()
        {
            return Path.Combine(new SoftwareUpdateServiceSettingsHelper().GetRepository(), TICKETS_FILENAME);
        }

        public void SetSoftwareUpdateFacade(ISoftwareUpdateFacade oFacade)
        {
            SoftwareUpdateFacadeMemento oMemento = new SoftwareUpdateFacadeMemento
            {
                SoftwareUpdateTickets = oFacade.SoftwareUpdateTickets,
                SoftwareUpdatesToDownload = oFacade.SoftwareUpdatesToDownload,
                SoftwareUpdatesToInstall = oFacade.SoftwareUpdatesToInstall
            };
            BinarySerialisationHelper.SerialiseObject(GetPath(), oMemento);
        }

        public void GetSoftwareUpdateFacade(ISoftwareUpdateFacade oFacade)
        {
            SoftwareUpdateFacadeMemento oMemento = BinarySerialisationHelper.DeserialiseObject(GetPath()) as SoftwareUpdateFacadeMemento;
            if (oMemento != null)
            {
                oFacade.SoftwareUpdateTickets = oMemento.SoftwareUpdateTickets;
                oFacade.SoftwareUpdatesToDownload = oMemento.SoftwareUpdatesToDownload;
                oFacade.SoftwareUpdatesToInstall = oMemento.SoftwareUpdatesToInstall;
            }
        }
    }

    public class SoftwareUpdateFactory
    {
        private static readonly SoftwareUpdateFactory _oInstance = new SoftwareUpdateFactory();

        public static SoftwareUpdateFactory Instance
        {
            get { return _oInstance; }
        }

        /// <summary>
        /// A facade with the saved settings, tickets and both lists loaded.
        /// </summary>
        public ISoftwareUpdateFacade CreateSoftwareUpdateFacade()
        {
            SoftwareUpdateFacade oFacade = new SoftwareUpdateFacade();
            ISoftwareUpdateServiceSettings oSettings = new SoftwareUpdateServiceSettingsHelper().GetSoftwareUpdateServiceSettings();
            if (oSettings != null)
            {
                oFacade.Settings = oSettings;
            }
            new SoftwareUpdateFacadeHelper().GetSoftwareUpdateFacade(oFacade);
            return oFacade;
        }
    }
}
