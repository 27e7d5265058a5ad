////////////////////////////////////////////////////////////////////////////////
//Software Update TRANSFER STATE - SoftwareUpdateTransferState.cs
//
//The software update transfer state.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;

    /// <summary>
    /// Four states of one transfer, used by ISoftwareUpdateTransferDetails.State; Waiting has value
    /// 0, so it is the default of an unset field, and [Serializable] allows serialization.
    /// </summary>
    [Serializable]
    public enum SoftwareUpdateTransferState
    {
        Waiting,
        Downloading,
        Downloaded,
        Failed
    };
}
