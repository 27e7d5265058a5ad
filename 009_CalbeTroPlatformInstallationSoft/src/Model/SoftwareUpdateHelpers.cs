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
    using CalbeTro.Platform.Persistence;

    public class SoftwareUpdateServiceSettingsHelper
    {
        private const string SAGE = "Sage";
        private const string DALRONO_SOFTWARE_UPDATES = "DALRONO Software Updates";
        public const string SETTINGS_FILENAME = "SoftwareUpdateSettings.dat";

        /// <summary>
        /// The repository folder: the Persistence data root, else the common application data folder.
        /// </summary>
        public string GetRepository()
        {
            string strPath;
            IPersistence oReg = new PersistenceHelper();
            if (oReg.CheckForStorageKeyPath(KeyPath.DALRONO_Platform_DataRoot))
            {
                strPath = oReg.GetRegistryValue(KeyPath.DALRONO_Platform_DataRoot);
            }
            else
            {
                strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), SAGE);
                strPath = Path.Combine(strPath, DALRONO_SOFTWARE_UPDATES);
            }
            return GetFolder(strPath);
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
            string strPath = Path.Combine(GetRepository(), SETTINGS_FILENAME);
            File.Delete(strPath);
            BinarySerialisationHelper.SerialiseObject(strPath, oSettings);
        }

        public ISoftwareUpdateServiceSettings GetSoftwareUpdateServiceSettings()
        {
            return BinarySerialisationHelper.DeserialiseObject(Path.Combine(GetRepository(), SETTINGS_FILENAME)) as ISoftwareUpdateServiceSettings;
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
            File.Delete(GetPath());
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
