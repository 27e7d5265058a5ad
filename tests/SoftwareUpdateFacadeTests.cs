/*
 * Takes the software-update facade through its stages against an update server fixture: check,
 * transfer, validate and install, plus saving and loading. RegisteredFacade creates a facade from
 * the factory singleton and registers one product. Transfer runs the facade's transfer on a
 * BackgroundWorker the way a window would and collects the progress it reports. Tickets move from
 * AwaitingDownload to Downloaded, then Validated and Installed, or else to TransferFailed or
 * Invalid; each test asserts the states along its own path. Waits are capped at 30 seconds so a
 * stuck worker fails the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using Xunit;

namespace CalbeTro.Tests
{
    [Collection("platform")]
    public class SoftwareUpdateFacadeTests
    {
        /// <summary>
        /// A null strVersion registers the product with no version attribute at all.
        /// </summary>
        internal static ISoftwareUpdateFacade RegisteredFacade(string strProduct, string strVersion = null)
        {
            ISoftwareUpdateFacade oFacade = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
            var oAttributes = new CalbeTro.Platform.DotNet.Attributes();
            if (strVersion != null)
            {
                object oVersion = strVersion;
                // Add takes its value by ref, hence the object local.
                oAttributes.Add("version", ref oVersion);
            }
            oFacade.Settings.RegisterApplication(strProduct, oAttributes);
            return oFacade;
        }

        /// <summary>
        /// Runs the facade's transfer on a BackgroundWorker as the update window does, and
        /// returns the indices it reported.
        /// </summary>
        internal static List<int> Transfer(ISoftwareUpdateFacade oFacade, bool bCancel, out RunWorkerCompletedEventArgs oCompleted)
        {
            var oIndices = new List<int>();
            RunWorkerCompletedEventArgs oResult = null;
            var oDone = new ManualResetEvent(false);
            var oWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // Cancellation is requested before the transfer starts, so the facade sees a pending
            // cancel from its first check.
            oWorker.DoWork += (s, e) => { if (bCancel) oWorker.CancelAsync(); e.Result = oFacade.TransferSoftwareUpdates(s, e); };
            // Only transfer-detail reports count. ProgressPercentage is read as the ticket's index
            // and recorded once, however many reports carry it. Handlers may run on other threads,
            // hence the lock.
            oWorker.ProgressChanged += (s, e) => { lock (oIndices) if (e.UserState is ISoftwareUpdateTransferDetails && !oIndices.Contains(e.ProgressPercentage)) oIndices.Add(e.ProgressPercentage); };
            oWorker.RunWorkerCompleted += (s, e) => { oResult = e; oDone.Set(); };
            oWorker.RunWorkerAsync();
            Assert.True(oDone.WaitOne(30000));
            // Progress handlers queued before completion may still be running, and the pause lets
            // them finish before the list is returned.
            Thread.Sleep(200);
            oCompleted = oResult;
            return oIndices;
        }

        [Fact]
        public void CheckGivesTicketsForTheRegisteredProductOnlyAndFailsWhenTheServerIsGone()
        {
            using (var env = new TestEnvironment())
            {
                // The fixture offers two versions of one product and one of another. Registering
                // at 1.1 should leave only the 1.2 update.
                using (var server = new UpdateServerFixture(env, UpdateServerFixture.Update("Accounts", "1.1", "a11.zip")
                    + UpdateServerFixture.Update("Accounts", "1.2", "a12.zip") + UpdateServerFixture.Update("Payroll", "2.0", "p20.zip")))
                {
                    server.AddPlainZip("a11.zip", "setup-a11.sh");
                    server.AddPlainZip("a12.zip", "setup-a12.sh");
                    server.AddPlainZip("p20.zip", "setup-p20.sh");

                    ISoftwareUpdateFacade oFacade = RegisteredFacade("Accounts", "1.1");
                    List<ISoftwareUpdateTicket> oTickets = oFacade.CheckForSoftwareUpdates(true);

                    ISoftwareUpdateTicket oTicket = Assert.Single(oTickets);
                    Assert.Equal("Accounts", oTicket.ProductID);
                    Assert.Equal("1.2", oTicket.VersionNumber);
                    // Filename is the installer inside the zip, while Filesize is the length of
                    // the zip on the server.
                    Assert.Equal("setup-a12.sh", oTicket.Filename);
                    Assert.Equal(new FileInfo(Path.Combine(server.Files, "a12.zip")).Length, oTicket.Filesize);
                    Assert.Equal(SoftwareUpdateTicketState.AwaitingDownload, oTicket.State);
                    Assert.True(oFacade.CanTransferSoftwareUpdates());
                    // A successful check records its time under LASTSOFTWAREUPDATECHECK for the
                    // product.
                    Assert.True(oFacade.Settings.ApplicationUpdateCheckInformation["Accounts"].ContainsKey(SoftwareUpdateFacadeSettings.LASTSOFTWAREUPDATECHECK));
                }

                ISoftwareUpdateFacade oOther = RegisteredFacade("Payroll");
                // The server fixture has been disposed by now, so this check cannot reach it.
                var oError = Assert.Throws<SoftwareUpdateException>(() => oOther.CheckForSoftwareUpdates(true));
                Assert.Equal(3u, oError.ErrorCode);
            }
        }

        [Fact]
        public void TransferReportsEachTicketAndStopsWhenCancelled()
        {
            using (var env = new TestEnvironment())
            using (var server = new UpdateServerFixture(env, UpdateServerFixture.Update("Accounts", "1.1", "a11.zip") + UpdateServerFixture.Update("Accounts", "1.2", "a12.zip")))
            {
                server.AddPlainZip("a11.zip", "setup-a11.sh", 300000);
                server.AddPlainZip("a12.zip", "setup-a12.sh", 300000);
                ISoftwareUpdateFacade oFacade = RegisteredFacade("Accounts");
                // Ordering by version text puts 1.1 before 1.2, which fixes which ticket is index
                // 1.
                foreach (ISoftwareUpdateTicket oTicket in oFacade.CheckForSoftwareUpdates(true).OrderBy(t => t.VersionNumber))
                    oFacade.SoftwareUpdatesToDownload.Add(oTicket.ID);

                RunWorkerCompletedEventArgs oCompleted;
                // A cancelled run reports nothing, ends Cancelled and leaves every ticket awaiting
                // download, so the same facade can transfer again.
                Assert.Empty(Transfer(oFacade, true, out oCompleted));
                Assert.True(oCompleted.Cancelled);
                Assert.All(oFacade.SoftwareUpdateTickets.Values, t => Assert.Equal(SoftwareUpdateTicketState.AwaitingDownload, t.State));

                // The second run reports index 1, then index 2. Its Result is the list of tickets
                // moved.
                Assert.Equal(new[] { 1, 2 }, Transfer(oFacade, false, out oCompleted));
                var oTickets = (List<ISoftwareUpdateTicket>)oCompleted.Result;
                Assert.Equal(2, oTickets.Count);
                Assert.All(oTickets, t => Assert.Equal(SoftwareUpdateTicketState.Downloaded, t.State));
                // The second ticket's transfer details show it fully complete.
                Assert.Equal(100, oFacade.GetSoftwareUpdateTransferDetails(oTickets[1].TransferID).PercentageComplete);
                Assert.True(oFacade.CanValidateSoftwareUpdates());
            }
        }

        [Fact]
        public void AMissingFileEndsTheTransferWithTheNotFoundCode()
        {
            using (var env = new TestEnvironment())
            using (var server = new UpdateServerFixture(env, UpdateServerFixture.Update("Accounts", "1.1", "a11.zip")))
            {
                server.AddPlainZip("a11.zip", "setup-a11.sh");
                ISoftwareUpdateFacade oFacade = RegisteredFacade("Accounts");
                ISoftwareUpdateTicket oTicket = oFacade.CheckForSoftwareUpdates(false).Single();
                // The file is removed after the ticket is issued, so the check succeeds and only
                // the download fails.
                File.Delete(Path.Combine(server.Files, "a11.zip"));

                SoftwareUpdateTransferErrorEventArgs oError = null;
                var oDone = new ManualResetEvent(false);
                oFacade.SoftwareUpdatesTransferError += (s, e) => { oError = e; oDone.Set(); };
                oFacade.SoftwareUpdatesToDownload.Add(oTicket.ID);
                // This call returns at once and the error arrives through
                // SoftwareUpdatesTransferError, which is why the test waits on an event.
                oFacade.StartTransferringSoftwareUpdates();

                Assert.True(oDone.WaitOne(30000));
                Assert.Equal(0x80190194u, oError.ErrorCode);
                Assert.Equal(SoftwareUpdateTicketState.TransferFailed, oTicket.State);
            }
        }

        [Fact]
        public void AnUnsignedDownloadIsInvalidAndLeavesNothingToInstall()
        {
            using (var env = new TestEnvironment())
            using (var server = new UpdateServerFixture(env, UpdateServerFixture.Update("Accounts", "1.1", "a11.zip")))
            {
                server.AddPlainZip("a11.zip", "setup-a11.sh");
                ISoftwareUpdateFacade oFacade = RegisteredFacade("Accounts");
                foreach (ISoftwareUpdateTicket oTicket in oFacade.CheckForSoftwareUpdates(true))
                    oFacade.SoftwareUpdatesToDownload.Add(oTicket.ID);
                RunWorkerCompletedEventArgs oCompleted;
                Transfer(oFacade, false, out oCompleted);

                ISoftwareUpdateTicket oFailed;
                // Validation hands back the failing ticket through oFailed.
                Assert.False(oFacade.ValidateSoftwareUpdates(out oFailed));
                Assert.Equal(SoftwareUpdateTicketState.Invalid, oFailed.State);
                Assert.False(oFacade.CanInstallSoftwareUpdates());
                // Nothing from the invalid download is placed in the repository's Install folder.
                Assert.Empty(Directory.GetFiles(Path.Combine(new SoftwareUpdateServiceSettingsHelper().GetRepository(), "Install")));
            }
        }

        [Fact]
        public void InstallRunsTheValidatedInstallersInTheChosenOrder()
        {
            using (var env = new TestEnvironment())
            {
                ISoftwareUpdateFacade oFacade = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
                string strInstall = Path.Combine(new SoftwareUpdateServiceSettingsHelper().GetRepository(), "Install");
                Directory.CreateDirectory(strInstall);
                string strMarker = Path.Combine(env.Root, "order.txt");
                // Tickets are added with 1.10 first, and string order would also keep 1.10 before
                // 1.2, so only numeric order can reverse them.
                foreach (string strVersion in new[] { "1.10", "1.2" })
                {
                    var oTicket = new SoftwareUpdateTicket { VersionNumber = strVersion, Filename = "setup-" + strVersion + ".sh", State = SoftwareUpdateTicketState.Validated };
                    FoundationTests.WriteInstaller(strInstall, oTicket.Filename, 0, strMarker);
                    oFacade.SoftwareUpdateTickets.Add(oTicket.ID, oTicket);
                }
                // System.Version compares minor parts as numbers, 2 against 10, so 1.2 comes
                // first. The install list built here decides the run order.
                foreach (ISoftwareUpdateTicket oTicket in oFacade.SoftwareUpdateTickets.Values.OrderBy(t => new Version(t.VersionNumber)))
                    oFacade.SoftwareUpdatesToInstall.Add(oTicket.ID);

                var oReported = new List<string>();
                var oDone = new ManualResetEvent(false);
                var oWorker = new BackgroundWorker { WorkerReportsProgress = true };
                oWorker.DoWork += (s, e) => e.Result = oFacade.InstallSoftwareUpdates(s, e);
                // Each report is kept as "index:version"; the user state is the ticket being
                // installed.
                oWorker.ProgressChanged += (s, e) => { lock (oReported) oReported.Add(e.ProgressPercentage + ":" + ((ISoftwareUpdateTicket)e.UserState).VersionNumber); };
                oWorker.RunWorkerCompleted += (s, e) => oDone.Set();
                oWorker.RunWorkerAsync();
                Assert.True(oDone.WaitOne(30000));
                Thread.Sleep(200);

                // The marker file shows the order in which the scripts actually ran.
                Assert.Equal(new[] { "setup-1.2.sh", "setup-1.10.sh" }, File.ReadAllLines(strMarker));
                // Reports are sorted because handlers may arrive out of order. What matters is
                // that 1.2 got index 1 and 1.10 got index 2.
                Assert.Equal(new[] { "1:1.2", "2:1.10" }, oReported.OrderBy(r => r));
                Assert.All(oFacade.SoftwareUpdateTickets.Values, t => Assert.Equal(SoftwareUpdateTicketState.Installed, t.State));
            }
        }

        [Fact]
        public void SavedSettingsAndTicketsAreFoundByTheNextStart()
        {
            using (var env = new TestEnvironment())
            {
                ISoftwareUpdateFacade oFacade = RegisteredFacade("Accounts", "1.1");
                // The settings saved here hold the registration, which GetRegisteredApplications
                // reads back together with its version attribute.
                new SoftwareUpdateServiceSettingsHelper().SetSoftwareUpdateServiceSettings(oFacade.Settings);
                var oTicket = new SoftwareUpdateTicket { FriendlyName = "Accounts update", VersionNumber = "1.2", State = SoftwareUpdateTicketState.Validated };
                oFacade.SoftwareUpdateTickets.Add(oTicket.ID, oTicket);
                oFacade.SoftwareUpdatesToInstall.Add(oTicket.ID);
                // Saving the facade stores its tickets and install list for the next facade the
                // factory creates.
                new SoftwareUpdateFacadeHelper().SetSoftwareUpdateFacade(oFacade);

                Dictionary<string, Attributes> oRegistered = new RegisteredApplicationsHelper().GetRegisteredApplications();
                Assert.Equal("1.1", oRegistered["Accounts"]["version"]);

                ISoftwareUpdateFacade oNext = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
                Assert.Equal(new[] { oTicket.ID }, oNext.SoftwareUpdatesToInstall);
                // A ticket's text is its friendly name followed by its version.
                Assert.Equal("Accounts update 1.2", oNext.SoftwareUpdateTickets[oTicket.ID].ToString());
                // A loaded Validated ticket on the install list is enough for installing to be
                // allowed.
                Assert.True(oNext.CanInstallSoftwareUpdates());
            }
        }
    }
}
