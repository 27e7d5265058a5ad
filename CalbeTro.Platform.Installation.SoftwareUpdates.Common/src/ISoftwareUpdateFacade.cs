////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE FACADE INTERFACE - ISoftwareUpdateFacade.cs
//
//The software update facade interface, to be used for encapsulating service behaviour.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net;
    using System.Security;

    ////////////////////////////////////////////////////////////////////////////
    // Delegate(s)
    ////////////////////////////////////////////////////////////////////////////
    public delegate void SoftwareUpdateTransferErrorHandler(object oSender, SoftwareUpdateTransferErrorEventArgs oArgs);
    /// <summary>
    /// Contract for the object that drives updates as tickets keyed by Guid: a check returns
    /// tickets, Guid lists pick which to download and which to install, and transfer, validation
    /// and installation each pair a bool "Can" query with an action. Transfer and installation take
    /// (object, DoWorkEventArgs), the BackgroundWorker.DoWork parameter shape. The two events hand
    /// listeners ticket lists, and the error event adds a code and a description. Progress is
    /// looked up per transfer Guid, and the settings and web proxy are reached through the facade
    /// as well.
    /// </summary>
    public delegate void SoftwareUpdateDownloadedHandler(object oSender, SoftwareUpdateDownloadedEventArgs oArgs);

    public interface ISoftwareUpdateFacade
    {
        #region Event(s)
        event SoftwareUpdateDownloadedHandler SoftwareUpdatesTransferred;
        event SoftwareUpdateTransferErrorHandler SoftwareUpdatesTransferError;
        #endregion

        #region Accessor(s)
        ISoftwareUpdateServiceSettings Settings
        {
            get;
            set;
        }

        /// <summary>
        /// The Guid keys share their type with the download and install lists and with
        /// GetSoftwareUpdateTransferDetails; all four collections are settable, so a caller can
        /// replace a whole instance, not just its entries.
        /// </summary>
        Dictionary<Guid, ISoftwareUpdateTicket> SoftwareUpdateTickets
        {
            get;
            set;
        }

        List<Guid> SoftwareUpdatesToDownload
        {
            get;
            set;
        }

        List<Guid> SoftwareUpdatesToInstall
        {
            get;
            set;
        }
        #endregion

        #region Method(s)
        IWebProxy GetWebProxy();

        List<ISoftwareUpdateTicket> CheckForSoftwareUpdates(bool bForegroundDownload);

        bool CanTransferSoftwareUpdates();
        void StartTransferringSoftwareUpdates();
        /// <summary>
        /// Its parameters match DoWork, but it returns a list while DoWorkEventHandler returns
        /// void, so it cannot be attached to DoWork directly and needs a wrapping handler.
        /// </summary>
        List<ISoftwareUpdateTicket> TransferSoftwareUpdates(Object sender, DoWorkEventArgs e);

        void ReviewSoftwareUpdates();

        void CancelSoftwareUpdateTransfers();

        bool CanValidateSoftwareUpdates();
        /// <summary>
        /// On false the out parameter names the ticket reported as failing; being an out parameter,
        /// every implementation must assign it before returning, on success too.
        /// </summary>
        bool ValidateSoftwareUpdates(out ISoftwareUpdateTicket oFailedSoftwareUpdateTicket);
        bool ValidateSoftwareUpdate(ISoftwareUpdateTicket oSoftwareUpdateTicket);

        bool CanInstallSoftwareUpdates();
        /// <summary>
        /// Same DoWork-shaped parameters with an int result, so it also needs a wrapping handler to
        /// run from a BackgroundWorker.
        /// </summary>
        int InstallSoftwareUpdates(Object sender, DoWorkEventArgs e);

        ISoftwareUpdateTransferDetails GetSoftwareUpdateTransferDetails(Guid oTransferID);

        void CleanUpSoftwareUpdateTickets();
        #endregion
    }
}
