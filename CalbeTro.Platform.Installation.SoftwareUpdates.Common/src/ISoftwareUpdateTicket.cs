////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE TICKET INTERFACE - ISoftwareUpdateTicket.cs
//
//The software update ticket interface.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;
    using System.Collections.Generic;
    using CalbeTro.Platform.Common;

    /// <summary>
    /// One update being tracked, with its source, file, signature, product and the lifecycle state
    /// it has reached.
    /// </summary>
    public interface ISoftwareUpdateTicket
    {
        #region Accessor(s)
        /// <summary>
        /// The only read-only member; TransferID is separate and settable.
        /// </summary>
        Guid ID { get;}

        Guid TransferID { get; set; }

        string UpdateID { get; set; }

        string FriendlyName { get; set; }

        string Description { get; set; }

        string ProductID { get; set; }

        string VersionNumber { get; set; }

        string URI { get; set; }

        string Filename { get; set; }

        /// <summary>
        /// A long, so files of 2 GB or more fit.
        /// </summary>
        long Filesize { get; set; }

        /// <summary>
        /// The signature and its type are kept as strings alongside the file details.
        /// </summary>
        string SoftwareUpdateSignature { get; set; }

        string SoftwareUpdateSignatureType { get; set; }

        List<CalbeTro.Platform.Common.Attribute> Attributes { get; set; }

        bool ForegroundDownload { get; set; }

        SoftwareUpdateTicketState State { get; set; }
        #endregion

        #region Method(s)
        String ToString();
        #endregion
    }

    /// <summary>
    /// Lifecycle in declared order: awaiting download, downloading, downloaded, validating, then
    /// validated or invalid, then installing, installed or failed. A download that fails ends
    /// in transfer failed, declared last.
    /// </summary>
    public enum SoftwareUpdateTicketState
    {
        AwaitingDownload,
        Downloading,
        Downloaded,
        Validating,
        Validated,
        Invalid,
        Installing,
        Installed,
        Failed,
        TransferFailed
    }
}
