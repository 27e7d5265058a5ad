////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE SERVICE INTERFACE - ISoftwareUpdateService.cs
//
//The live software update interface.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;

    ////////////////////////////////////////////////////////////////////////////
    // Interop Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////    
    using CalbeTroPlatformInterfaces;

    /// <summary>
    /// COM-visible interface with a fixed interface Guid that extends ISBDService, so a service
    /// object reached through COM also exposes the update facade and four more calls, three of
    /// which take the host's ISBDApplication.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("0f1d7dda-132f-4347-aabb-a7cc82fde655")]
    public interface ISoftwareUpdateService : ISBDService
    {
        #region Accessor(s)
        /// <summary>
        /// Settable, so the facade doing the update work can be swapped on a live service object.
        /// </summary>
        ISoftwareUpdateFacade Facade
        {
            get;
            set;
        }
        #endregion

        #region Method(s)
        void ShowCheckForUpdates(ISBDApplication oApplication);
        /// <summary>
        /// Takes a data path and the current version as strings and answers with a bool; how
        /// versions are parsed and compared rests with the implementation.
        /// </summary>
        bool IsVersionValid(string strDataPath, string strCurrentVersion);
        /// <summary>
        /// Takes ISBDAttributes2, the same type ISoftwareUpdateServiceSettings.RegisterApplication
        /// accepts.
        /// </summary>
        void RegisterAttributes(ISBDApplication oApplication, ISBDAttributes2 oAttributes);        
        void CloseDesktop(ISBDApplication oApplication);
        #endregion
    }
}
