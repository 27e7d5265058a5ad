////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE TRANSFER DETAILS - ISoftwareUpdateTransferDetails.cs
//
//The software update transfer details interface.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;

    /// <summary>
    /// Progress and error snapshot for one transfer, returned by the facade's
    /// GetSoftwareUpdateTransferDetails for a transfer Guid; every property is read-write.
    /// </summary>
    public interface ISoftwareUpdateTransferDetails
    {
        #region Accessor(s)
        String FriendlyName
        {
            get;
            set;
        }

        /// <summary>
        /// An int, while byte counts are decimal, so the percentage carries no fractional part.
        /// </summary>
        int PercentageComplete
        {
            get;
            set;
        }

        double TimeTotal
        {
            get;
            set;
        }

        double TimeRemaining
        {
            get;
            set;
        }

        SoftwareUpdateTransferState State
        {
            get;
            set;
        }

        /// <summary>
        /// A uint code with a text description, the same pair SoftwareUpdateTransferErrorEventArgs
        /// carries.
        /// </summary>
        uint ErrorCode
        {
            get;
            set;
        }

        string ErrorDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Byte counts are decimal; the interface does not tie transferred plus remaining to total,
        /// so readers should not assume they add up.
        /// </summary>
        decimal BytesTransferred
        {
            get;
            set;
        }

        decimal BytesRemaining
        {
            get;
            set;
        }

        decimal BytesTotal
        {
            get;
            set;
        }

        double DownloadRate
        {
            get;
            set;
        }
        #endregion
    }
}
