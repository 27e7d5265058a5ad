using System;

namespace CalbeTro.Platform.Installation.Transfer
{
    /// <summary>
    /// Lists the states a transfer can report, mostly named after BITS job states. The members
    /// carry no explicit values, so each one's number depends on its position. Keep the existing
    /// order, or add new members at the end, if these values are ever stored or compared as
    /// integers.
    /// </summary>
    public enum TransferState
    {
        /// <summary>
        /// Transfer Acknowledged by BITS service state.
        /// </summary>
        Acknowledged,
        /// <summary>
        /// Transfer Cancelled by BITS service state.
        /// </summary>
        Cancelled,
        /// <summary>
        /// Connecting to transfer server state.
        /// </summary>
        Connecting,
        /// <summary>
        /// Transfer error state.
        /// </summary>
        Errors,
        /// <summary>
        /// Transfer Queued state.
        /// </summary>
        Queued,
        /// <summary>
        /// Transferring is suspended state.
        /// </summary>
        Suspended,
        /// <summary>
        /// Transfer Complete state.
        /// </summary>
        Transferred,
        /// <summary>
        /// Transferring state.
        /// </summary>
        Transferring,
        /// <summary>
        /// Transient transfer error state.
        /// </summary>
        TransientError,
    }

    /// <summary>
    /// Holds one snapshot of a transfer's statistics. Every member has a setter, so the interface
    /// never enforces agreement between the totals, remaining values and rate. The timing members
    /// measure from StartTime, when BITS acknowledged the job. Whoever fills the snapshot should
    /// guard the DownloadRate division, since TimeElapsed can still be zero at that point.
    /// </summary>
    public interface ITransferStatistics
    {
        /// <summary>
        /// Local ID correlation
        /// </summary>
        Guid TransferID { get; set;  }
        /// <summary>
        /// Human Readable name associated with the transfer
        /// </summary>
        string FriendlyName { get; set; }
        /// <summary>
        /// Human Readable description associated with the transfer
        /// </summary>
        string Description { get; set; }
        /// <summary>
        /// The current state of the transfer
        /// </summary>
        TransferState TransferState { get; set; }
        /// <summary>
        /// Approximate current time
        /// </summary>
        DateTime Now { get; set; }
        /// <summary>
        /// The time the transfer was acknowledged as successfully staged with BITS.
        /// </summary>
        DateTime StartTime { get; set; }
        /// <summary>
        /// Total time elapsed to date since acknowledgement
        /// </summary>
        double TimeElapsed { get; set; }
        /// <summary>
        /// Estimated time remaining for completion (can be adversely impacted by slow connections)
        /// </summary>
        double TimeRemaining { get; set; }
        /// <summary>
        /// Total transfer time expected
        /// </summary>
        double TimeTotal { get; set; }
        /// <summary>
        /// Total bytes to transfer for all files in this transfer job
        /// </summary>
        decimal BytesTotal { get; set; }
        /// <summary>
        /// Total bytes transferred so far
        /// </summary>
        decimal BytesTransferred { get; set; }
        /// <summary>
        /// Remaining bytes to transfer
        /// </summary>
        decimal BytesRemaining { get; set; }
        /// <summary>
        /// Download rate
        /// </summary>
        /// <remarks>BytesTransferred / TimeElapsed</remarks>
        double DownloadRate { get; set; }
        /// <summary>
        /// Error Code, if one was detectable on the client side
        /// </summary>
        uint ErrorCode { get; set; }
        /// <summary>
        /// Error Description, if one was detectable on the client side
        /// </summary>
        string ErrorDescription { get; set; }
    }
}
