/*
 * Downloads files over HTTP on the caller's thread and keeps one live statistics object per
 * transfer ID, which GetStatistics can hand to other threads. Transfer registers the statistics
 * under a lock and copies the response into the destination in 16 KB chunks. After each chunk it
 * recalculates the rate and estimates and raises TransferProgress, then sets the outcome to
 * Transferred, Cancelled or Errors. CancelAll sets a shared flag that stops the running loop and
 * each later Transfer until Reset clears it. Exceptions inside the download become BITS-style
 * codes on the statistics instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace CalbeTro.Platform.Installation.Transfer
{
    /// <summary>
    /// One snapshot of a transfer's statistics.
    /// </summary>
    public class TransferStatistics : ITransferStatistics
    {
        public Guid TransferID { get; set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public TransferState TransferState { get; set; }
        public DateTime Now { get; set; }
        public DateTime StartTime { get; set; }
        public double TimeElapsed { get; set; }
        public double TimeRemaining { get; set; }
        public double TimeTotal { get; set; }
        public decimal BytesTotal { get; set; }
        public decimal BytesTransferred { get; set; }
        public decimal BytesRemaining { get; set; }
        public double DownloadRate { get; set; }
        public uint ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
    }

    /// <summary>
    /// Transfers files over HTTP, one job per file, reporting BITS-style states and error codes.
    /// </summary>
    public class TransferManager
    {
        /// <summary>
        /// This is the base plus the HTTP status: 0x80190000 + 404 (0x194) = 0x80190194.
        /// </summary>
        public const uint BG_E_HTTP_ERROR_404 = 0x80190194;
        public const uint BG_E_HTTP_ERROR_BASE = 0x80190000;
        public const uint BG_E_NETWORK_DISCONNECTED = 0x80200010;
        public const uint ERROR_DISK_FULL = 0x80070070;

        /// <summary>
        /// This is shared between the thread that runs Transfer and callers of GetStatistics, so
        /// every access locks it.
        /// </summary>
        private readonly Dictionary<Guid, TransferStatistics> _oTransfers = new Dictionary<Guid, TransferStatistics>();
        /// <summary>
        /// The flag is volatile so the download loop sees a cancel set from another thread.
        /// </summary>
        private volatile bool _bCancelled;

        public event TransferCompletedHandler TransferCompleted;
        public event TransferErrorHandler TransferError;
        public event TransferProgressHandler TransferProgress;

        public IWebProxy Proxy { get; set; }

        public ITransferStatistics GetStatistics(Guid oTransferID)
        {
            lock (_oTransfers)
            {
                TransferStatistics oStatistics;
                // The same object that Transfer keeps updating is returned, and unknown IDs give
                // null.
                return _oTransfers.TryGetValue(oTransferID, out oStatistics) ? oStatistics : null;
            }
        }

        /// <summary>
        /// Stops the running transfer and every later one, until Reset is called.
        /// </summary>
        public void CancelAll()
        {
            // If Reset is not called, a later Transfer still connects and creates its file, skips
            // the loop, then deletes the file and returns Cancelled.
            _bCancelled = true;
        }

        public void Reset()
        {
            _bCancelled = false;
        }

        /// <summary>
        /// Downloads the source into the destination file and returns its final statistics.
        /// </summary>
        public ITransferStatistics Transfer(Guid oTransferID, string strFriendlyName, Uri oSource, string strDestination)
        {
            TransferStatistics oStatistics = new TransferStatistics { TransferID = oTransferID, FriendlyName = strFriendlyName,
                Description = oSource.ToString(), TransferState = TransferState.Connecting, StartTime = DateTime.Now, Now = DateTime.Now };
            lock (_oTransfers)
            {
                // Reusing a transfer ID replaces its earlier statistics.
                _oTransfers[oTransferID] = oStatistics;
            }

            try
            {
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(oSource);
                oRequest.Proxy = Proxy;
                using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
                using (Stream oInput = oResponse.GetResponseStream())
                using (FileStream oOutput = File.Create(strDestination))
                {
                    oStatistics.TransferState = TransferState.Transferring;
                    // If the server sends no length, ContentLength is -1, so BytesRemaining stays
                    // 0 and no time remaining is estimated.
                    oStatistics.BytesTotal = oResponse.ContentLength;
                    byte[] oBuffer = new byte[16384];
                    int iRead;
                    while (!_bCancelled && (iRead = oInput.Read(oBuffer, 0, oBuffer.Length)) > 0)
                    {
                        oOutput.Write(oBuffer, 0, iRead);
                        oStatistics.BytesTransferred += iRead;
                        Update(oStatistics);
                        if (TransferProgress != null)
                        {
                            // Handlers run on this thread inside the try, so an exception from a
                            // handler ends the transfer in the Errors state.
                            TransferProgress(this, new TransferProgressEventArgs(oStatistics));
                        }
                    }
                }

                // This check comes after the using blocks have closed the file, so it can be
                // deleted; a cancelled transfer raises no completed or error event.
                if (_bCancelled)
                {
                    oStatistics.TransferState = TransferState.Cancelled;
                    File.Delete(strDestination);
                    return oStatistics;
                }

                oStatistics.TransferState = TransferState.Transferred;
                Update(oStatistics);
                if (TransferCompleted != null)
                {
                    TransferCompleted(this, new TransferCompletedEventArgs(oStatistics));
                }
            }
            catch (Exception oException)
            {
                oStatistics.TransferState = TransferState.Errors;
                oStatistics.ErrorCode = GetErrorCode(oException);
                oStatistics.ErrorDescription = oException.Message;
                if (TransferError != null)
                {
                    TransferError(this, new TransferErrorEventArgs(oStatistics));
                }
            }
            return oStatistics;
        }

        private static void Update(TransferStatistics oStatistics)
        {
            oStatistics.Now = DateTime.Now;
            oStatistics.TimeElapsed = (oStatistics.Now - oStatistics.StartTime).TotalSeconds;
            oStatistics.BytesRemaining = Math.Max(0, oStatistics.BytesTotal - oStatistics.BytesTransferred);
            // For example, 250,000 of 1,000,000 bytes after 5 seconds gives a rate of 50,000 per
            // second, 15 seconds remaining and 20 in total.
            oStatistics.DownloadRate = oStatistics.TimeElapsed > 0 ? (double)oStatistics.BytesTransferred / oStatistics.TimeElapsed : 0;
            oStatistics.TimeRemaining = oStatistics.DownloadRate > 0 ? (double)oStatistics.BytesRemaining / oStatistics.DownloadRate : 0;
            oStatistics.TimeTotal = oStatistics.TimeElapsed + oStatistics.TimeRemaining;
        }

        private static uint GetErrorCode(Exception oException)
        {
            WebException oWebException = oException as WebException;
            if (oWebException != null)
            {
                HttpWebResponse oResponse = oWebException.Response as HttpWebResponse;
                // An HTTP failure with a response gives base plus status, so 404 gives 0x80190194;
                // a WebException without an HTTP response gives BG_E_NETWORK_DISCONNECTED.
                return oResponse == null ? BG_E_NETWORK_DISCONNECTED : BG_E_HTTP_ERROR_BASE + (uint)oResponse.StatusCode;
            }
            // Any other exception gives its HRESULT, read as an unsigned value.
            return unchecked((uint)System.Runtime.InteropServices.Marshal.GetHRForException(oException));
        }
    }
}
