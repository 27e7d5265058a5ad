//SOFTWARE UPDATE FACADE - SoftwareUpdateFacade.cs
//
//Checks the update server for the registered applications, transfers the chosen updates,
//validates their signed files and installs them.
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    // Import Statement(s)
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Xml;
    using CalbeTro.Platform.Common;
    using CalbeTro.Platform.Installation.Install;
    using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
    using CalbeTro.Platform.Installation.Transfer;
    using ICSharpCode.SharpZipLib.Zip;
    using Sage.Ssdp.Security.Client;

    /// <summary>
    /// Tracks update tickets through their states: AwaitingDownload, Downloading, Downloaded or
    /// TransferFailed, Validating, Validated or Invalid, Installing, and Installed or Failed. Each
    /// public step ends with Save so that the states survive a restart.
    /// </summary>
    public class SoftwareUpdateFacade : ISoftwareUpdateFacade
    {
        /// <summary>
        /// The application setting naming the update server's address.
        /// </summary>
        public const string SERVER_SETTING = "SoftwareUpdateServer";
        /// <summary>
        /// Carried by the SoftwareUpdateException that CheckForSoftwareUpdates throws when the
        /// server query or the parse of its answer fails.
        /// </summary>
        public const uint ERROR_SERVICE_NOT_CONTACTABLE = 3;
        /// <summary>
        /// These three names are subfolders of the repository, resolved through GetFolder, that
        /// hold the downloaded, unpacked and installed files.
        /// </summary>
        private const string DOWNLOADS = "Downloads";
        private const string INSTALL = "Install";
        private const string INSTALLED = "Installed";

        /// <summary>
        /// Both events are raised on the background thread that StartTransferringSoftwareUpdates
        /// starts, so their handlers run on that thread.
        /// </summary>
        public event SoftwareUpdateDownloadedHandler SoftwareUpdatesTransferred;
        public event SoftwareUpdateTransferErrorHandler SoftwareUpdatesTransferError;

        /// <summary>
        /// One manager is shared by every transfer run, so CancelSoftwareUpdateTransfers and
        /// GetSoftwareUpdateTransferDetails reach whatever this instance is transferring now.
        /// </summary>
        private readonly TransferManager _oTransferManager = new TransferManager();
        /// <summary>
        /// The setting is read once, when the instance is built. If the setting is missing, this is
        /// null and the Uri built in CheckForSoftwareUpdates throws inside its try block, which
        /// surfaces as ERROR_SERVICE_NOT_CONTACTABLE.
        /// </summary>
        private readonly string _strServer = ConfigurationManager.AppSettings[SERVER_SETTING];

        public SoftwareUpdateFacade()
        {
            Settings = new SoftwareUpdateFacadeSettings();
            SoftwareUpdateTickets = new Dictionary<Guid, ISoftwareUpdateTicket>();
            SoftwareUpdatesToDownload = new List<Guid>();
            SoftwareUpdatesToInstall = new List<Guid>();
        }

        public ISoftwareUpdateServiceSettings Settings { get; set; }
        /// <summary>
        /// The keys are each ticket's ID, not its UpdateID, and the two Guid lists select tickets
        /// by that same ID.
        /// </summary>
        public Dictionary<Guid, ISoftwareUpdateTicket> SoftwareUpdateTickets { get; set; }
        public List<Guid> SoftwareUpdatesToDownload { get; set; }
        public List<Guid> SoftwareUpdatesToInstall { get; set; }

        private string GetFolder(string strName)
        {
            // An empty or null Settings.Repository falls back to the helper's repository, so the
            // folders resolve either way.
            string strRepository = string.IsNullOrEmpty(Settings.Repository) ? new SoftwareUpdateServiceSettingsHelper().GetRepository() : Settings.Repository;
            return SoftwareUpdateServiceSettingsHelper.GetFolder(Path.Combine(strRepository, strName));
        }

        /// <summary>
        /// The downloaded signed file of a ticket, named as on the server.
        /// </summary>
        private string GetDownloadPath(ISoftwareUpdateTicket oTicket)
        {
            return Path.Combine(GetFolder(DOWNLOADS), Path.GetFileName(new Uri(oTicket.URI).AbsolutePath));
        }

        private void Save()
        {
            // Persists the whole facade (tickets, lists and settings) through the helper.
            new SoftwareUpdateFacadeHelper().SetSoftwareUpdateFacade(this);
        }

        private bool HasTicketIn(params SoftwareUpdateTicketState[] oStates)
        {
            foreach (ISoftwareUpdateTicket oTicket in SoftwareUpdateTickets.Values)
            {
                // True as soon as any ticket is in any of the given states; no tickets, or no
                // states given, gives false.
                if (Array.IndexOf(oStates, oTicket.State) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public IWebProxy GetWebProxy()
        {
            return new ProxySettingsHelper().GetWebProxy();
        }

        #region Check

        public List<ISoftwareUpdateTicket> CheckForSoftwareUpdates(bool bForegroundDownload)
        {
            List<ISoftwareUpdateTicket> oFound = new List<ISoftwareUpdateTicket>();
            // Each registered application is queried in turn. Product ACC with the attribute
            // Version=2.1 gives check?product=ACC&Version=2.1, with every key and value escaped.
            foreach (KeyValuePair<string, Attributes> oApplication in Settings.RegisteredApplications)
            {
                string strQuery = "check?product=" + Uri.EscapeDataString(oApplication.Key);
                foreach (KeyValuePair<string, string> oAttribute in oApplication.Value)
                {
                    strQuery += "&" + Uri.EscapeDataString(oAttribute.Key) + "=" + Uri.EscapeDataString(oAttribute.Value ?? string.Empty);
                }

                XmlDocument oAnswer = new XmlDocument();
                try
                {
                    WebClient oClient = new WebClient { Proxy = GetWebProxy() };
                    oAnswer.LoadXml(oClient.DownloadString(new Uri(new Uri(_strServer), strQuery)));
                }
                catch (Exception oException)
                {
                    // The first application that fails stops the whole check, so later
                    // applications go unchecked and nothing is saved at the end. Tickets already
                    // added stay only in memory.
                    throw new SoftwareUpdateException(ERROR_SERVICE_NOT_CONTACTABLE, oException.Message, oException);
                }

                // Expects an updates root element with update children. An absent attribute reads
                // as an empty string, and an empty or non-numeric size makes Convert.ToInt64 throw
                // a FormatException that is not wrapped in a SoftwareUpdateException.
                foreach (XmlElement oUpdate in oAnswer.SelectNodes("/updates/update"))
                {
                    // An update whose id is already held in any state is skipped, including one
                    // that is installed but not yet cleaned up. Once CleanUpSoftwareUpdateTickets
                    // removes a ticket, the server's same id is offered again.
                    if (FindTicket(oUpdate.GetAttribute("id")) != null)
                    {
                        continue;
                    }

                    SoftwareUpdateTicket oTicket = new SoftwareUpdateTicket
                    {
                        UpdateID = oUpdate.GetAttribute("id"),
                        ProductID = oApplication.Key,
                        FriendlyName = oUpdate.GetAttribute("name"),
                        VersionNumber = oUpdate.GetAttribute("version"),
                        Description = oUpdate.InnerText,
                        URI = oUpdate.GetAttribute("url"),
                        Filename = oUpdate.GetAttribute("file"),
                        Filesize = Convert.ToInt64(oUpdate.GetAttribute("size")),
                        SoftwareUpdateSignature = oUpdate.GetAttribute("signature"),
                        SoftwareUpdateSignatureType = oUpdate.GetAttribute("signaturetype"),
                        ForegroundDownload = bForegroundDownload,
                        State = SoftwareUpdateTicketState.AwaitingDownload
                    };
                    // The ticket keeps a copy of the registration attributes that were sent with
                    // the query.
                    foreach (KeyValuePair<string, string> oAttribute in oApplication.Value)
                    {
                        oTicket.Attributes.Add(new CalbeTro.Platform.Common.Attribute(oAttribute.Key, oAttribute.Value));
                    }
                    SoftwareUpdateTickets.Add(oTicket.ID, oTicket);
                    oFound.Add(oTicket);
                }

                Attributes oInformation;
                if (!Settings.ApplicationUpdateCheckInformation.TryGetValue(oApplication.Key, out oInformation))
                {
                    oInformation = new Attributes();
                    Settings.ApplicationUpdateCheckInformation.Add(oApplication.Key, oInformation);
                }
                ((Dictionary<string, string>)oInformation)[SoftwareUpdateFacadeSettings.LASTSOFTWAREUPDATECHECK] = DateTime.Now.ToString("s");
                if (oApplication.Value.ContainsKey(SoftwareUpdateFacadeSettings.AUTOMATEDCHECKFREQUENCY))
                {
                    ((Dictionary<string, string>)oInformation)[SoftwareUpdateFacadeSettings.AUTOMATEDCHECKFREQUENCY] = oApplication.Value[SoftwareUpdateFacadeSettings.AUTOMATEDCHECKFREQUENCY];
                }
            }

            // Only reached once every application has been checked. The service settings are saved
            // first, then the facade with its new tickets.
            new SoftwareUpdateServiceSettingsHelper().SetSoftwareUpdateServiceSettings(Settings);
            Save();
            return oFound;
        }

        private ISoftwareUpdateTicket FindTicket(string strUpdateID)
        {
            // A linear search that returns the first ticket with that UpdateID.
            foreach (ISoftwareUpdateTicket oTicket in SoftwareUpdateTickets.Values)
            {
                if (oTicket.UpdateID == strUpdateID)
                {
                    return oTicket;
                }
            }
            return null;
        }

        #endregion

        #region Transfer

        public bool CanTransferSoftwareUpdates()
        {
            // Failed transfers count as transferable again, alongside those never started.
            return HasTicketIn(SoftwareUpdateTicketState.AwaitingDownload, SoftwareUpdateTicketState.TransferFailed);
        }

        public void StartTransferringSoftwareUpdates()
        {
            // Passes no worker, so no progress is reported and only CancelSoftwareUpdateTransfers
            // can stop the run.
            Thread oThread = new Thread(delegate()
            {
                List<ISoftwareUpdateTicket> oTickets = Transfer(null, null);
                // Only the first failed ticket's statistics go into the error event. A cancelled
                // run leaves its ticket at AwaitingDownload, so unless an earlier ticket failed it
                // raises SoftwareUpdatesTransferred.
                ISoftwareUpdateTicket oFailed = oTickets.Find(delegate(ISoftwareUpdateTicket t) { return t.State == SoftwareUpdateTicketState.TransferFailed; });
                if (oFailed != null)
                {
                    ITransferStatistics oStatistics = _oTransferManager.GetStatistics(oFailed.TransferID);
                    SoftwareUpdateTransferErrorEventArgs oArgs = new SoftwareUpdateTransferErrorEventArgs { SoftwareUpdateTickets = oTickets };
                    oArgs.ErrorCode = oStatistics.ErrorCode;
                    oArgs.ErrorDescription = oStatistics.ErrorDescription;
                    if (SoftwareUpdatesTransferError != null)
                    {
                        SoftwareUpdatesTransferError(this, oArgs);
                    }
                }
                else if (SoftwareUpdatesTransferred != null)
                {
                    SoftwareUpdatesTransferred(this, new SoftwareUpdateDownloadedEventArgs { SoftwareUpdateTickets = oTickets });
                }
            });
            // Being a background thread, it does not keep the process alive once the foreground
            // threads end.
            oThread.IsBackground = true;
            oThread.Start();
        }

        public List<ISoftwareUpdateTicket> TransferSoftwareUpdates(Object sender, DoWorkEventArgs e)
        {
            // Meant as a BackgroundWorker DoWork body. A sender that is not a BackgroundWorker
            // becomes null, which turns off both progress and cancellation checks.
            return Transfer(sender as BackgroundWorker, e);
        }

        private List<ISoftwareUpdateTicket> Transfer(BackgroundWorker oWorker, DoWorkEventArgs e)
        {
            List<ISoftwareUpdateTicket> oTickets = new List<ISoftwareUpdateTicket>();
            _oTransferManager.Reset();
            // One proxy is fetched per run and is used for every ticket in it.
            _oTransferManager.Proxy = GetWebProxy();
            // The 1-based position of the ticket being transferred, captured by the progress
            // handler. The third ticket reports 3 as ReportProgress's percent argument, so it is a
            // count and not a percentage.
            int iIndex = 0;

            TransferProgressHandler oProgress = delegate(object oSender, TransferProgressEventArgs oArgs)
            {
                if (oWorker == null)
                {
                    return;
                }
                if (oWorker.CancellationPending)
                {
                    // A cancellation request made during a download cancels it, and the manager
                    // then returns Cancelled, which the loop below handles.
                    _oTransferManager.CancelAll();
                }
                // ReportProgress throws InvalidOperationException unless the worker has
                // WorkerReportsProgress set.
                oWorker.ReportProgress(iIndex, GetSoftwareUpdateTransferDetails(oArgs.Statistics.TransferID));
            };
            _oTransferManager.TransferProgress += oProgress;
            try
            {
                // Tickets are downloaded one at a time in list order, whatever their current
                // state. IDs with no ticket are skipped and are not counted in iIndex.
                foreach (Guid oID in SoftwareUpdatesToDownload)
                {
                    ISoftwareUpdateTicket oTicket;
                    if (!SoftwareUpdateTickets.TryGetValue(oID, out oTicket))
                    {
                        continue;
                    }
                    // Checked before each ticket, so a request made between downloads stops the
                    // run without starting another.
                    if (oWorker != null && oWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    iIndex++;
                    // A fresh TransferID for each attempt keeps the statistics of an earlier
                    // attempt from being looked up.
                    oTicket.TransferID = Guid.NewGuid();
                    oTicket.State = SoftwareUpdateTicketState.Downloading;
                    ITransferStatistics oStatistics = _oTransferManager.Transfer(oTicket.TransferID, oTicket.FriendlyName,
                        new Uri(oTicket.URI), GetDownloadPath(oTicket));
                    // Added before the outcome is known, so a cancelled or failed ticket is still
                    // in the returned list.
                    oTickets.Add(oTicket);

                    if (oStatistics.TransferState == TransferState.Transferred)
                    {
                        oTicket.State = SoftwareUpdateTicketState.Downloaded;
                    }
                    else if (oStatistics.TransferState == TransferState.Cancelled)
                    {
                        // The cancelled ticket goes back to AwaitingDownload, and the tickets
                        // after it are left untouched.
                        oTicket.State = SoftwareUpdateTicketState.AwaitingDownload;
                        if (e != null)
                        {
                            e.Cancel = true;
                        }
                        break;
                    }
                    else
                    {
                        // Any other outcome marks only this ticket failed, and the loop goes on to
                        // the next one.
                        oTicket.State = SoftwareUpdateTicketState.TransferFailed;
                    }
                }
            }
            finally
            {
                // Detaching the handler in finally stops handlers from piling up across runs. The
                // save also happens when a transfer throws, which can leave a ticket saved as
                // Downloading.
                _oTransferManager.TransferProgress -= oProgress;
                Save();
            }
            return oTickets;
        }

        public void CancelSoftwareUpdateTransfers()
        {
            _oTransferManager.CancelAll();
        }

        public ISoftwareUpdateTransferDetails GetSoftwareUpdateTransferDetails(Guid oTransferID)
        {
            ITransferStatistics oStatistics = _oTransferManager.GetStatistics(oTransferID);
            if (oStatistics == null)
            {
                // Null when the manager holds no statistics for that ID, for example one from
                // before its last Reset.
                return null;
            }

            SoftwareUpdateTransferDetails oDetails = new SoftwareUpdateTransferDetails
            {
                FriendlyName = oStatistics.FriendlyName,
                TimeTotal = oStatistics.TimeTotal,
                TimeRemaining = oStatistics.TimeRemaining,
                ErrorCode = oStatistics.ErrorCode,
                ErrorDescription = oStatistics.ErrorDescription,
                BytesTransferred = oStatistics.BytesTransferred,
                BytesRemaining = oStatistics.BytesRemaining,
                BytesTotal = oStatistics.BytesTotal,
                DownloadRate = oStatistics.DownloadRate,
                PercentageComplete = oStatistics.BytesTotal > 0 ? (int)(100 * oStatistics.BytesTransferred / oStatistics.BytesTotal) : 0
            };
            switch (oStatistics.TransferState)
            {
                case TransferState.Transferred: oDetails.State = SoftwareUpdateTransferState.Downloaded; break;
                // A cancelled transfer shows as Failed here, even though its ticket returns to
                // AwaitingDownload.
                case TransferState.Errors: case TransferState.Cancelled: oDetails.State = SoftwareUpdateTransferState.Failed; break;
                case TransferState.Transferring: oDetails.State = SoftwareUpdateTransferState.Downloading; break;
                default: oDetails.State = SoftwareUpdateTransferState.Waiting; break;
            }
            return oDetails;
        }

        #endregion

        #region Validate and install

        public bool CanValidateSoftwareUpdates()
        {
            return HasTicketIn(SoftwareUpdateTicketState.Downloaded);
        }

        public bool ValidateSoftwareUpdates(out ISoftwareUpdateTicket oFailedSoftwareUpdateTicket)
        {
            oFailedSoftwareUpdateTicket = null;
            // Stops at the first Downloaded ticket that fails and returns it. The tickets after it
            // stay Downloaded, and with no Downloaded tickets the result is true.
            foreach (ISoftwareUpdateTicket oTicket in new List<ISoftwareUpdateTicket>(SoftwareUpdateTickets.Values))
            {
                if (oTicket.State == SoftwareUpdateTicketState.Downloaded && !ValidateSoftwareUpdate(oTicket))
                {
                    oFailedSoftwareUpdateTicket = oTicket;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the downloaded signed file against the ticket's signature and extracts its
        /// update (the ticket's Filename) into the installation folder; a rejected file leaves the
        /// ticket invalid, and the update it unpacked is deleted.
        /// </summary>
        public bool ValidateSoftwareUpdate(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            oSoftwareUpdateTicket.State = SoftwareUpdateTicketState.Validating;
            string strUnpacked = null;
            try
            {
                // Opens the file at the same path that Transfer wrote to.
                ZipFile oZipFile = new ZipFile(GetDownloadPath(oSoftwareUpdateTicket));
                try
                {
                    SignedZip oSignedZip = new SignedZip(oZipFile, oSoftwareUpdateTicket.SoftwareUpdateSignature);
                    string strInstall = GetFolder(INSTALL);
                    oSignedZip.SetOutputDirectory(strInstall);
                    // strUnpacked is set only once the output folder and the file name are known,
                    // so a failure before this point leaves nothing to delete.
                    strUnpacked = Path.Combine(strInstall, oSignedZip.GetFileName());
                    oSignedZip.GetFile().Close();
                }
                finally
                {
                    // Closing in finally releases the downloaded file whether or not the signature
                    // is accepted.
                    oZipFile.Close();
                }
                oSoftwareUpdateTicket.State = SoftwareUpdateTicketState.Validated;
            }
            catch (Exception oException)
            {
                // Any exception during validation is written to both logs and makes the ticket
                // Invalid.
                string strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.Model.SoftwareUpdateFacade.ValidateSoftwareUpdate: Exception: " + oException.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, strMessage);
                oSoftwareUpdateTicket.State = SoftwareUpdateTicketState.Invalid;
                if (strUnpacked != null)
                {
                    File.Delete(strUnpacked);
                }
            }
            // Saved on both outcomes, so the Validated or Invalid state persists.
            Save();
            return oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.Validated;
        }

        public bool CanInstallSoftwareUpdates()
        {
            return HasTicketIn(SoftwareUpdateTicketState.Validated);
        }

        public int InstallSoftwareUpdates(Object sender, DoWorkEventArgs e)
        {
            BackgroundWorker oWorker = sender as BackgroundWorker;
            // Installs from the Install folder that ValidateSoftwareUpdate unpacks into, and
            // records results under Installed.
            InstallController oController = new InstallController { InstallationRepository = GetFolder(INSTALL), InstalledRepository = GetFolder(INSTALLED) };
            int iIndex = 0;
            int iInstalled = 0;
            foreach (Guid oID in SoftwareUpdatesToInstall)
            {
                ISoftwareUpdateTicket oTicket;
                // Only listed tickets that are Validated are installed; anything else is skipped
                // without counting.
                if (!SoftwareUpdateTickets.TryGetValue(oID, out oTicket) || oTicket.State != SoftwareUpdateTicketState.Validated)
                {
                    continue;
                }

                iIndex++;
                if (oWorker != null)
                {
                    // Reports the running count of attempted tickets, with the ticket itself as
                    // the user state; the same WorkerReportsProgress rule applies.
                    oWorker.ReportProgress(iIndex, oTicket);
                }
                oTicket.State = SoftwareUpdateTicketState.Installing;
                if (oController.Install(oTicket))
                {
                    oTicket.State = SoftwareUpdateTicketState.Installed;
                    iInstalled++;
                }
                else
                {
                    // Failed is not reset by ReviewSoftwareUpdates and is not in any Can* check,
                    // so the ticket is not tried again.
                    oTicket.State = SoftwareUpdateTicketState.Failed;
                }
            }
            Save();
            // Returns only the successful installs, so 3 attempts with 1 failure gives 2.
            return iInstalled;
        }

        #endregion

        #region Review and clean-up

        /// <summary>
        /// Puts back the tickets whose step was interrupted, such as by closing the program.
        /// </summary>
        public void ReviewSoftwareUpdates()
        {
            // Each in-progress state goes back to the state its step starts from, and other states
            // are unchanged. No Can* check counts Downloading, Validating or Installing, so
            // without this review such tickets would stall.
            foreach (ISoftwareUpdateTicket oTicket in SoftwareUpdateTickets.Values)
            {
                if (oTicket.State == SoftwareUpdateTicketState.Downloading)
                {
                    oTicket.State = SoftwareUpdateTicketState.AwaitingDownload;
                }
                else if (oTicket.State == SoftwareUpdateTicketState.Validating)
                {
                    oTicket.State = SoftwareUpdateTicketState.Downloaded;
                }
                else if (oTicket.State == SoftwareUpdateTicketState.Installing)
                {
                    oTicket.State = SoftwareUpdateTicketState.Validated;
                }
            }
            Save();
        }

        /// <summary>
        /// Removes the installed tickets and their downloaded files.
        /// </summary>
        public void CleanUpSoftwareUpdateTickets()
        {
            // Iterating over a copy lets Remove change the dictionary without breaking the
            // enumeration.
            foreach (ISoftwareUpdateTicket oTicket in new List<ISoftwareUpdateTicket>(SoftwareUpdateTickets.Values))
            {
                if (oTicket.State == SoftwareUpdateTicketState.Installed)
                {
                    SoftwareUpdateTickets.Remove(oTicket.ID);
                    SoftwareUpdatesToDownload.Remove(oTicket.ID);
                    // File.Delete does not throw when the downloaded file is already gone.
                    File.Delete(GetDownloadPath(oTicket));
                }
            }
            Save();
        }

        #endregion
    }
}
