/*
 * Locates the software update settings file and reads the registered applications from it. The
 * folder comes from a persisted data-root setting when one exists, and otherwise from the common
 * application data folder. The file is read with BinarySerialisationHelper, and its
 * RegisteredApplications property is fetched by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Persistence;

namespace CalbeTro.Platform.Common
{
    public class RegisteredApplicationsHelper
    {
        private const string DALRONO_SOFTWARE_UPDATES = "DALRONO Software Updates";
        private const string SETTINGS_FILENAME = "SoftwareUpdateSettings.dat";
        
        #region Paths
        
        public string GetRepository()
        {
            string strPath = string.Empty;
            
            CalbeTro.Platform.Persistence.IPersistence oReg = new CalbeTro.Platform.Persistence.PersistenceHelper();
            // Example: with no stored data root, the path is CommonApplicationData combined with
            // the SAGE field and then DALRONO_SOFTWARE_UPDATES.
            if (oReg.CheckForStorageKeyPath(KeyPath.DALRONO_Platform_DataRoot))
            {
                strPath = oReg.GetRegistryValue(KeyPath.DALRONO_Platform_DataRoot);
            }
            else
            {
                strPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                strPath = Path.Combine(strPath, SAGE);
                strPath = Path.Combine(strPath, DALRONO_SOFTWARE_UPDATES);
            }
            
            return strPath;
        }
       
        public string GetSoftwareUpdateServiceSettingsMementoPath()
        { 
            string strPath = GetRepository();
            
            //replace file with full path
            string strFilePath = Path.Combine(strPath, SETTINGS_FILENAME);
            
            return strFilePath;
        }
        
        #endregion
        
        #region Methods
        
        public Dictionary<string, Attributes> GetRegisteredApplications()
        {
            Dictionary<string, Attributes> oRegisteredApps = null;

            string strMementoPath = GetSoftwareUpdateServiceSettingsMementoPath();
            object oSUMgrMemento = BinarySerialisationHelper.DeserialiseObject(strMementoPath);
            if (oSUMgrMemento == null)
            {
                return oRegisteredApps;
            }

            // Reading the property by name lets any deserialized type that exposes
            // RegisteredApplications be used without this class referencing that type.
            PropertyInfo oPropertyInfo = oSUMgrMemento.GetType().GetProperty("RegisteredApplications");
            if (oPropertyInfo != null)
            {
                object oObject = oPropertyInfo.GetValue(oSUMgrMemento, null);
                if (oObject != null)
                {
                    // The cast throws InvalidCastException if the property holds anything other
                    // than Dictionary<string, Attributes>.
                    oRegisteredApps = (Dictionary<string, Attributes>)oObject;
                }
            }

            // Null comes back when the file is missing or unreadable, or when the property is
            // absent or null.
            return oRegisteredApps;
        }
        
        #endregion

        #region Private Members

        /// <summary>
        /// An instance field, initialised before any method runs, that supplies the fallback folder
        /// name.
        /// </summary>
        private string SAGE = "Sage";
        
        #endregion
    }
}
