/*
 * Drives the update program's page builder and its MainForm against a facade registered for
 * "Accounts". The page test adds tickets in several states and checks which ones each page lists
 * and which element ids it carries. The time test pins down CalculateTimeString and
 * CalculateImageName. The form test runs each command against an UpdateServerFixture and reads
 * which buttons stay visible.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI;
using Xunit;

namespace CalbeTro.Tests
{
    [Collection("platform")]
    public class UpdateProgramTests
    {
        /// <summary>
        /// Adds the ticket keyed by its own ID with fixed download details, so only the state
        /// passed in decides which pages list it.
        /// </summary>
        static SoftwareUpdateTicket AddTicket(ISoftwareUpdateFacade oFacade, string strVersion, SoftwareUpdateTicketState oState)
        {
            var oTicket = new SoftwareUpdateTicket { ProductID = "Accounts", FriendlyName = "Accounts update", VersionNumber = strVersion,
                URI = "http://127.0.0.1/files/a.zip", Filename = "setup.sh", Filesize = 2048, State = oState };
            oFacade.SoftwareUpdateTickets.Add(oTicket.ID, oTicket);
            return oTicket;
        }

        [Fact]
        public void PagesHoldWhatTheFormsReadBack()
        {
            using (var env = new TestEnvironment())
            {
                ISoftwareUpdateFacade oFacade = SoftwareUpdateFacadeTests.RegisteredFacade("Accounts");
                var oFirst = AddTicket(oFacade, "1.1", SoftwareUpdateTicketState.AwaitingDownload);
                var oSecond = AddTicket(oFacade, "1.2", SoftwareUpdateTicketState.TransferFailed);
                // The Installed 1.0 ticket is there to be left off the found-updates page.
                AddTicket(oFacade, "1.0", SoftwareUpdateTicketState.Installed);
                var oBuilder = new PageBuilder();

                // Only the awaiting-download and transfer-failed tickets are expected as checked
                // boxes; the regex reads each box's id back as a GUID.
                string strPage = oBuilder.BuildFoundUpdatesToTransfer(oFacade, false);
                var oIds = Regex.Matches(strPage, "type=\"checkbox\" checked=\"checked\" id=\"([^\"]+)\"").Cast<Match>().Select(m => new Guid(m.Groups[1].Value));
                Assert.Equal(new[] { oFirst.ID, oSecond.ID }.OrderBy(g => g), oIds.OrderBy(g => g));
                // Each listed update also has an sut: link whose path is the same GUID, so links
                // and checkboxes must name the same tickets.
                var oLinks = Regex.Matches(strPage, "href=\"(sut:[^\"]+)\"").Cast<Match>().Select(m => new Guid(new Uri(m.Groups[1].Value).AbsolutePath));
                Assert.Equal(oIds.OrderBy(g => g), oLinks.OrderBy(g => g));

                // Once Validated, the first ticket appears on the install page, while the
                // transfer-failed ticket is not offered for install.
                oFirst.State = SoftwareUpdateTicketState.Validated;
                Assert.Contains("id=\"" + oFirst.ID + "\"", oBuilder.BuildFoundUpdatesToInstallPage(oFacade, false));
                Assert.DoesNotContain(oSecond.ID.ToString(), oBuilder.BuildFoundUpdatesToInstallPage(oFacade, false));
                Assert.Contains("id=\"resetsettings\"", oBuilder.BuildFoundNoUpdatesPage(oFacade));

                // Transfer of update 1 of 2 at 40 percent. The page must carry the four progress
                // ids, and 40 maps to progress4.gif just as 55 maps to progress5.gif below.
                string strTransferring = oBuilder.BuildTransferringUpdatesPage(oFacade, new SoftwareUpdateTransferDetails { FriendlyName = "Accounts update", PercentageComplete = 40 }, 1, 2);
                Assert.Contains("<title>TransferringUpdates</title>", strTransferring);
                foreach (string strId in new[] { "downloadtext", "downloadimage", "downloadpercentage", "downloadtimeremaining" })
                    Assert.Contains("id=\"" + strId + "\"", strTransferring);
                Assert.Contains("progress4.gif", strTransferring);

                string strError = oBuilder.BuildServiceErrorPage(new SoftwareUpdateError { ErrorCode = 3, ErrorDescription = "refused" });
                // Error code 3 is shown as eight hex digits, 0x00000003, inside a details div that
                // starts hidden.
                Assert.Matches("<div id=\"errordetails\" style=\"visibility:hidden\">.*0x00000003.*refused", strError);
                Assert.Contains("id=\"errordetails\"", oBuilder.BuildErrorPage(oFacade, oSecond));
                Assert.Contains(oSecond.Description ?? "Accounts update 1.2", oBuilder.BuildUpdateDetailsPage(oSecond));
            }
        }

        [Fact]
        public void TimesAndProgressImagesAreNamedFromTheirValues()
        {
            using (var env = new TestEnvironment())
            {
                var oBuilder = new PageBuilder();
                // Trace: 5 s gives padded seconds; 90 s gives one minute and 30 seconds; 310 s
                // gives 5 minutes and 10 seconds; 5400 s gives 1 hour and 30 minutes; 10820 s
                // drops the spare 20 seconds and gives 3 hours; 259200 s gives 3 days; 40 days is
                // past every range.
                Assert.Equal("05 seconds.", oBuilder.CalculateTimeString(5));
                Assert.Equal("One minute and 30 seconds.", oBuilder.CalculateTimeString(90));
                Assert.Equal("5 minutes and 10 seconds.", oBuilder.CalculateTimeString(310));
                Assert.Equal("1 hour and 30 minutes.", oBuilder.CalculateTimeString(5400));
                Assert.Equal("3 hours.", oBuilder.CalculateTimeString(3 * 3600 + 20));
                Assert.Equal("3 days.", oBuilder.CalculateTimeString(3 * 86400));
                Assert.Equal("Longer period of time.", oBuilder.CalculateTimeString(40 * 86400));
                Assert.Equal("progress5.gif", oBuilder.CalculateImageName(55));
            }
        }

        /// <summary>
        /// Shows a MainForm for one command and pumps messages for up to 20 seconds until the
        /// caller's test accepts the sorted visible button texts. The last snapshot is returned
        /// even on timeout, so the assertion shows what was on screen.
        /// </summary>
        static string[] VisibleButtons(string strCommand, ISoftwareUpdateFacade oFacade, Func<string[], bool> oSettled)
        {
            using (var oForm = new MainForm { Command = strCommand, Facade = oFacade })
            {
                oForm.Show();
                string[] oVisible = null;
                DateTime tEnd = DateTime.Now.AddSeconds(20);
                do
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                    oVisible = oForm.Controls.OfType<Button>().Where(b => b.Visible).Select(b => b.Text).OrderBy(t => t).ToArray();
                } while (!oSettled(oVisible) && DateTime.Now < tEnd);
                oForm.Close();
                return oVisible;
            }
        }

        [Fact]
        public void EachCommandShowsTheButtonsOfItsPage()
        {
            using (var env = new TestEnvironment())
            using (var server = new UpdateServerFixture(env, UpdateServerFixture.Update("Accounts", "1.1", "a11.zip")))
            {
                server.AddPlainZip("a11.zip", "setup-a11.sh");
                ISoftwareUpdateFacade oFacade = SoftwareUpdateFacadeTests.RegisteredFacade("Accounts");
                // An empty command gives the same page as COMMAND_SHOWDOWNLOAD while the server
                // offers an update not yet downloaded.
                Assert.Equal(new[] { "Cancel.", "Download" }, VisibleButtons("", oFacade, v => v.Length > 0));
                Assert.Equal(new[] { "Cancel.", "Download" }, VisibleButtons(MainForm.COMMAND_SHOWDOWNLOAD, oFacade, v => v.Length > 0));

                // The check left exactly one ticket, the 1.1 update from the catalogue.
                ISoftwareUpdateTicket oTicket = oFacade.SoftwareUpdateTickets.Values.Single();
                oTicket.State = SoftwareUpdateTicketState.Validated;
                Assert.Equal(new[] { "Install later", "Install now" }, VisibleButtons(MainForm.COMMAND_SHOWINSTALL, oFacade, v => v.Length > 0));
                Assert.Equal(new[] { "Cancel.", "Install" }, VisibleButtons(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN, oFacade, v => v.Length > 0));
                oFacade.SoftwareUpdatesToInstall.Add(oTicket.ID);
                // A ticket marked Validated by hand ends on a page with only Close, and is
                // expected to be Failed afterward.
                Assert.Equal(new[] { "Close." }, VisibleButtons(MainForm.COMMAND_INSTALL, oFacade, v => v.Length > 0));
                Assert.Equal(SoftwareUpdateTicketState.Failed, oTicket.State);

                // An install that fails shows the error page and keeps the tickets.
                oTicket.State = SoftwareUpdateTicketState.Validated;
                oFacade.SoftwareUpdatesToInstall.Add(oTicket.ID);
                string strInstalled = Path.Combine(new SoftwareUpdateServiceSettingsHelper().GetRepository(), "Installed");
                // A plain file named Installed, put where the folder was, makes the folder
                // unusable; this is how the install is made to fail.
                Directory.Delete(strInstalled, true);
                File.WriteAllText(strInstalled, "");
                Assert.Equal(new[] { "Close.", "Details", "Help" }, VisibleButtons(MainForm.COMMAND_INSTALL, oFacade, v => v.Length > 0));
                Assert.Equal(new[] { oTicket.ID }, oFacade.SoftwareUpdatesToInstall);

                // With the server stopped, the default command's check fails and shows the same
                // three error buttons.
                server.Server.Stop();
                Assert.Equal(new[] { "Close.", "Details", "Help" }, VisibleButtons("", oFacade, v => v.Length > 0));
            }
        }
    }
}
