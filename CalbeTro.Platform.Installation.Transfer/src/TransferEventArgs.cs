using System;

namespace CalbeTro.Platform.Installation.Transfer
{
    /// <summary>
    /// Carries the statistics of the transfer that completed.
    /// </summary>
    public class TransferCompletedEventArgs : EventArgs
    {
        public TransferCompletedEventArgs(ITransferStatistics oStatistics) { Statistics = oStatistics; }
        public ITransferStatistics Statistics { get; private set; }
    }

    /// <summary>
    /// Carries the statistics of the transfer that failed; ErrorCode and ErrorDescription say why.
    /// </summary>
    public class TransferErrorEventArgs : EventArgs
    {
        public TransferErrorEventArgs(ITransferStatistics oStatistics) { Statistics = oStatistics; }
        public ITransferStatistics Statistics { get; private set; }
    }

    /// <summary>
    /// Carries a snapshot of a running transfer.
    /// </summary>
    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(ITransferStatistics oStatistics) { Statistics = oStatistics; }
        public ITransferStatistics Statistics { get; private set; }
    }
}
