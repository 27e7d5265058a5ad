/*
 * Builds each HTML page of the update forms as one string, from the facade's tickets, settings and
 * transfer details. The constructor first writes the embedded images as GIF files into the
 * resources folder, and pages link to those files through file URIs. Every page goes through Page,
 * which encodes the title and heading and inserts the body as it is. Ticket lists are filtered by
 * state, so the same facade gives the download list, the install list and the completion summary
 * as tickets move on.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Net;
using System.Windows.Forms;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    /// <summary>
    /// Builds the HTML pages that the update forms show. Ticket checkboxes carry the ticket's ID
    /// as their id and "sut:ID" links open the details; the forms read these back from the page.
    /// </summary>
    public class PageBuilder
    {
        public const string TRANSFERRING_UPDATES_TITLE = "TransferringUpdates";

        private WebBrowser _oWebBrowser;
        private readonly string _strResourcesPath;

        public PageBuilder()
        {
            _strResourcesPath = new SoftwareUpdateServiceSettingsHelper().GetResourcesPath();
            // An image is written only if its file is missing, so images are written once per
            // repository folder and never replaced.
            WriteImage("error32", Resources.error32);
            WriteImage("Shield32", Resources.Shield32);
            // The loop is inclusive, giving eleven images, progress0 to progress10, which is the
            // full range CalculateImageName can return.
            for (int i = 0; i <= 10; i++)
            {
                WriteImage("progress" + i, (System.Drawing.Bitmap)Resources.ResourceManager.GetObject("progress" + i, Resources.Culture));
            }
        }

        public WebBrowser WebBrowser
        {
            get { return _oWebBrowser; }
            set { _oWebBrowser = value; }
        }

        private void WriteImage(string strName, System.Drawing.Bitmap oBitmap)
        {
            string strPath = Path.Combine(_strResourcesPath, strName + ".gif");
            if (!File.Exists(strPath))
            {
                oBitmap.Save(strPath, ImageFormat.Gif);
            }
        }

        private string Image(string strName, string strId = null)
        {
            // The file path becomes an absolute file URI, which percent-encodes characters such as
            // spaces, and is then HTML-encoded for the src attribute; the id attribute is only
            // written when an id is given.
            return "<img " + (strId == null ? "" : "id=\"" + strId + "\" ") + "src=\"" + Encode(new Uri(Path.Combine(_strResourcesPath, strName)).AbsoluteUri) + "\" alt=\"\"/>";
        }

        private static string Encode(string strText)
        {
            // A null becomes an empty string, so missing ticket fields render as blank cells
            // rather than failing.
            return WebUtility.HtmlEncode(strText ?? string.Empty);
        }

        private static string Page(string strTitle, string strHeading, string strBody)
        {
            // Only the title and heading are encoded here; the body goes in unchanged, so every
            // caller must pass HTML it has already encoded.
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><title>" + Encode(strTitle) + "</title>"
                + "<style>body{font-family:Tahoma,sans-serif;font-size:9pt;margin:12px}h1{font-size:12pt}table{border-collapse:collapse}td,th{padding:2px 6px;text-align:left}</style>"
                + "</head><body><h1>" + Encode(strHeading) + "</h1>" + strBody + "</body></html>";
        }

        private static string Paragraph(string strText)
        {
            return "<p>" + Encode(strText) + "</p>";
        }

        private static string Plural(int iCount)
        {
            // Any count but one gets "s", zero included: 0 gives "s", 1 gives "".
            return iCount == 1 ? string.Empty : "s";
        }

        private static string ProductNames(ISoftwareUpdateFacade oFacade)
        {
            // The names are the keys of the registered applications, joined by ", ".
            return string.Join(", ", new List<string>(oFacade.Settings.RegisteredApplications.Keys).ToArray());
        }

        private static string SizeText(long lBytes)
        {
            // Bytes are rounded up to whole kilobytes: 0 gives 0, 1 and 1024 give 1, and 1025
            // gives 2.
            return string.Format(Resources.SizeKBytes, (lBytes + 1023) / 1024);
        }

        /// <summary>
        /// The tickets in the given states, each with a checkbox whose id is the ticket's ID and a
        /// link to its details.
        /// </summary>
        private static string TicketTable(ISoftwareUpdateFacade oFacade, params SoftwareUpdateTicketState[] oStates)
        {
            // The header row is always written, so a facade with no matching tickets still gives
            // an empty table.
            StringBuilder oBuilder = new StringBuilder("<table><tr><th></th><th>" + Encode(Resources.Update) + "</th><th>"
                + Encode(Resources.Size) + "</th><th></th></tr>");
            foreach (ISoftwareUpdateTicket oTicket in oFacade.SoftwareUpdateTickets.Values)
            {
                // A ticket is skipped unless its state is one of those passed in; rows follow the
                // dictionary's enumeration order.
                if (Array.IndexOf(oStates, oTicket.State) < 0)
                {
                    continue;
                }
                // Each checkbox starts checked, so every listed update is chosen until the user
                // clears it.
                oBuilder.Append("<tr><td><input type=\"checkbox\" checked=\"checked\" id=\"" + oTicket.ID + "\"/></td><td>"
                    + Encode(oTicket.ToString()) + "</td><td>" + Encode(SizeText(oTicket.Filesize)) + "</td><td><a href=\"sut:"
                    + oTicket.ID + "\">" + Encode(Resources.Details) + "</a></td></tr>");
            }
            return oBuilder.Append("</table>").ToString();
        }

        /// <summary>
        /// The current update settings, and the choice to restore the recommended ones.
        /// </summary>
        private static string SettingsSection(ISoftwareUpdateFacade oFacade)
        {
            ISoftwareUpdateServiceSettings oSettings = oFacade.Settings;
            // AutoCheck off means manual updates whatever the other flags say; otherwise
            // AutoInstall wins over AutoDownload. For example, AutoCheck on, AutoInstall off and
            // AutoDownload on gives CheckButAskBeforeInstall.
            string strMode = !oSettings.AutoCheck ? Resources.ManualUpdates
                : oSettings.AutoInstall ? Resources.CheckAndInstall
                : oSettings.AutoDownload ? Resources.CheckButAskBeforeInstall : Resources.CheckButAskBeforeDownload;
            // The reset checkbox starts unchecked, so the settings stay as they are unless the
            // user ticks it.
            return "<h2>" + Encode(Resources.UpdateSettings) + "</h2>" + Paragraph(strMode)
                + "<p><input type=\"checkbox\" id=\"resetsettings\"/><label for=\"resetsettings\">" + Encode(Resources.KeepUpToDate) + "</label></p>";
        }

        private static string ErrorDetails(uint uiErrorCode, string strErrorDescription)
        {
            // The details start hidden, and the code is shown as eight uppercase hex digits:
            // 0x80190194 stays "0x80190194" and zero becomes "0x00000000".
            return "<div id=\"errordetails\" style=\"visibility:hidden\"><table><tr><th>" + Encode(Resources.DetailedErrorCode) + "</th><td>"
                + string.Format("0x{0:X8}", uiErrorCode) + "</td></tr><tr><th>" + Encode(Resources.DetailedErrorDescription) + "</th><td>"
                + Encode(strErrorDescription) + "</td></tr></table></div>";
        }

        public string BuildCheckingForUpdatesPage()
        {
            return Page(Resources.SoftwareUpdates, Resources.CheckingForNewUpdates, Image("progress0.gif"));
        }

        public string BuildFoundNoUpdatesPage(ISoftwareUpdateFacade oFacade)
        {
            return Page(Resources.SoftwareUpdates, Resources.NoNewUpdates, SettingsSection(oFacade));
        }

        public string BuildFoundUpdatesToTransfer(ISoftwareUpdateFacade oFacade, bool bShowError)
        {
            // Tickets that failed to transfer are listed again beside those still awaiting
            // download; bShowError adds the red line asking the user to select updates.
            return Page(Resources.SoftwareUpdates, Resources.SoftwareUpdates,
                Paragraph(string.Format(Resources.UpdatesAvailableDownload, ProductNames(oFacade)))
                + (bShowError ? "<p style=\"color:red\">" + Encode(Resources.SelectUpdates) + "</p>" : string.Empty)
                + TicketTable(oFacade, SoftwareUpdateTicketState.AwaitingDownload, SoftwareUpdateTicketState.TransferFailed)
                + Paragraph(Resources.ShutdownWarning));
        }

        public string BuildTransferringUpdatesPage(ISoftwareUpdateFacade oFacade, ISoftwareUpdateTransferDetails oDetails, int iTransferIndex, int iTransferTotal)
        {
            // With no details yet the page shows 0%, the starting text and no time.
            int iPercentage = oDetails == null ? 0 : oDetails.PercentageComplete;
            string strText = oDetails == null ? Resources.StartingDownload : Resources.DownloadingSoftwareUpdate + " " + oDetails.FriendlyName;
            // The time shown is the transfer's total estimate, TimeTotal, put into words by
            // CalculateTimeString.
            string strTime = oDetails == null ? string.Empty : CalculateTimeString(oDetails.TimeTotal);
            // The fixed title and the element ids name the parts that change from one progress
            // report to the next.
            return Page(TRANSFERRING_UPDATES_TITLE, string.Format(Resources.DownloadingUpdates, Plural(iTransferTotal)),
                "<p id=\"downloadtext\">" + Encode(strText) + "</p>" + Image(CalculateImageName(iPercentage), "downloadimage")
                + "<p id=\"downloadpercentage\">" + iPercentage + "%</p>"
                + "<p id=\"downloadtimeremaining\">" + Encode(string.Format(Resources.UpdateDownloadProgressFormat, iTransferIndex, iTransferTotal, strTime)) + "</p>");
        }

        public string BuildErrorPage(ISoftwareUpdateFacade oFacade, ISoftwareUpdateTicket oTicket)
        {
            string strText = Resources.ErrorOccurred;
            // A failed transfer and an invalid ticket get their own texts; any other state, or no
            // ticket, keeps the general error text.
            if (oTicket != null && oTicket.State == SoftwareUpdateTicketState.TransferFailed)
            {
                strText = Resources.DownloadFailed;
            }
            else if (oTicket != null && oTicket.State == SoftwareUpdateTicketState.Invalid)
            {
                strText = Resources.Signature;
            }
            // The transfer details are looked up by the ticket's TransferID; with no ticket or no
            // details the hidden section shows code 0 and the unknown-error text.
            ISoftwareUpdateTransferDetails oDetails = oTicket == null ? null : oFacade.GetSoftwareUpdateTransferDetails(oTicket.TransferID);
            return Page(Resources.SoftwareUpdates, Resources.ErrorOccurred, Image("error32.gif")
                + Paragraph(oTicket == null ? strText : strText + " " + oTicket) + Paragraph(Resources.ContactCustomerServices)
                + ErrorDetails(oDetails == null ? 0 : oDetails.ErrorCode, oDetails == null ? Resources.UnknownError : oDetails.ErrorDescription));
        }

        public string BuildServiceErrorPage(SoftwareUpdateError oError)
        {
            // A null error is shown with code 99; codes 3, 1 and 5 pick their own texts, and every
            // other code the unknown-error text.
            uint uiCode = oError == null ? 99 : oError.ErrorCode;
            string strText = uiCode == 3 ? Resources.CannotContactService + " " + Resources.CheckConnection
                : uiCode == 1 ? Resources.UpdateNotFound : uiCode == 5 ? string.Format(Resources.DiskFull, 0.1) : Resources.UnknownError;
            return Page(Resources.SoftwareUpdates, Resources.ErrorOccurred, Image("error32.gif") + Paragraph(strText)
                + Paragraph(Resources.ContactCustomerServices) + ErrorDetails(uiCode, oError == null ? null : oError.ErrorDescription));
        }

        public string BuildTransferCancelledPage(ISoftwareUpdateFacade oFacade)
        {
            return Page(Resources.SoftwareUpdates, Resources.DownloadCancelled, Paragraph(Resources.CancelChosen));
        }

        public string BuildAutomatedTransferCancelledPage(ISoftwareUpdateFacade oFacade)
        {
            return Page(Resources.SoftwareUpdates, Resources.DownloadCancelled, Paragraph(Resources.SystemDownloadUpdate));
        }

        public string BuildValidatingUpdatesPage()
        {
            // The heading is always plural and the image is fixed at progress5.gif, since
            // validation reports no progress.
            return Page(Resources.SoftwareUpdates, string.Format(Resources.ValidatingUpdates, "s"), Image("progress5.gif"));
        }

        public string BuildFoundUpdatesToInstallPage(ISoftwareUpdateFacade oFacade, bool bShowError)
        {
            // Only validated tickets are listed, and bShowError adds the same red prompt as the
            // download page.
            return Page(Resources.SoftwareUpdates, Resources.DownloadedAll,
                Paragraph(string.Format(Resources.UpdatesAvailableInstall, ProductNames(oFacade)))
                + (bShowError ? "<p style=\"color:red\">" + Encode(Resources.SelectUpdates) + "</p>" : string.Empty)
                + TicketTable(oFacade, SoftwareUpdateTicketState.Validated) + Paragraph(Resources.ShutdownWarning));
        }

        public string BuildFoundUpdatesToInstallAfterShutdownPage(ISoftwareUpdateFacade oFacade)
        {
            // Unlike the page before it, this one has no error prompt and no shutdown warning.
            return Page(Resources.SoftwareUpdates, Resources.DownloadedAll,
                Paragraph(string.Format(Resources.UpdatesAvailableInstall, ProductNames(oFacade)))
                + TicketTable(oFacade, SoftwareUpdateTicketState.Validated));
        }

        public string BuildInstallingUpdatesPage(ISoftwareUpdateTicket oTicket, int iCurrentInstall, int iInstallCount)
        {
            // The percentage counts finished installs only: the 3rd of 4 gives 100 * 2 / 4 = 50,
            // shown as progress5.gif. A count of zero gives 0, and a current install below 1 is
            // treated as none finished.
            int iPercentage = iInstallCount == 0 ? 0 : 100 * Math.Max(0, iCurrentInstall - 1) / iInstallCount;
            return Page(Resources.SoftwareUpdates, string.Format(Resources.InstallingUpdates, Plural(iInstallCount)),
                Paragraph(oTicket == null ? Resources.InstallingSoftwareUpdate : Resources.InstallingSoftwareUpdate + " " + oTicket)
                + Image(CalculateImageName(iPercentage)) + Paragraph(string.Format(Resources.PercentageComplete, iPercentage))
                + Paragraph(Resources.UpdateInstallProgressFormat));
        }

        public string BuildInstallationCompletePage(ISoftwareUpdateFacade oFacade)
        {
            StringBuilder oInstalled = new StringBuilder();
            int iFailed = 0;
            // Only Installed and Failed tickets count here; tickets in any other state are left
            // out of the summary.
            foreach (ISoftwareUpdateTicket oTicket in oFacade.SoftwareUpdateTickets.Values)
            {
                if (oTicket.State == SoftwareUpdateTicketState.Installed)
                {
                    oInstalled.Append("<li>" + Encode(oTicket.ToString()) + "</li>");
                }
                else if (oTicket.State == SoftwareUpdateTicketState.Failed)
                {
                    iFailed++;
                }
            }
            string strBody = oInstalled.Length == 0 ? Paragraph(Resources.NoUpdatesInstalled)
                : Paragraph(Resources.FollowingUpdatesInstalled) + "<ul>" + oInstalled + "</ul>";
            if (iFailed > 0)
            {
                // One failure has its own sentence; two or more fall back to the general error
                // text.
                strBody += Paragraph(iFailed == 1 ? Resources.OneUpdateNotInstalled : Resources.ErrorOccurred);
            }
            return Page(Resources.SoftwareUpdates, Resources.UpdatesInstalled, strBody + SettingsSection(oFacade));
        }

        public string BuildConfirmationPage()
        {
            return Page(Resources.SoftwareUpdates, Resources.AutomaticUpdates, Image("Shield32.gif")
                + Paragraph(Resources.CheckButAskBeforeDownload) + Paragraph(Resources.ManualCheck));
        }

        public string BuildUpdateDetailsPage(ISoftwareUpdateTicket oTicket)
        {
            // The ticket must not be null, since its ToString gives the page heading.
            return Page(Resources.UpdateDetails, oTicket.ToString(), "<table>"
                + "<tr><th>" + Encode(Resources.Software) + "</th><td>" + Encode(oTicket.ProductID) + "</td></tr>"
                + "<tr><th>" + Encode(Resources.Update) + "</th><td>" + Encode(oTicket.FriendlyName) + " " + Encode(oTicket.VersionNumber) + "</td></tr>"
                + "<tr><th>" + Encode(Resources.Description) + "</th><td>" + Encode(oTicket.Description) + "</td></tr>"
                + "<tr><th>" + Encode(Resources.FileSize) + "</th><td>" + Encode(SizeText(oTicket.Filesize)) + "</td></tr>"
                + "<tr><th>" + Encode(Resources.URI) + "</th><td>" + Encode(oTicket.URI) + "</td></tr></table>");
        }

        /// <summary>
        /// The time in words, from seconds up to a longer period.
        /// </summary>
        public string CalculateTimeString(double dSeconds)
        {
            // Negative times become 0 and the rest are rounded to whole seconds, so 59.6 becomes
            // 60 and gives TimeOneMinute.
            long lSeconds = (long)Math.Round(Math.Max(0, dSeconds));
            long lMinutes = lSeconds / 60, lHours = lSeconds / 3600, lDays = lSeconds / 86400;
            if (lSeconds < 60)
            {
                return string.Format(Resources.TimeSeconds, lSeconds);
            }
            if (lSeconds < 120)
            {
                return lSeconds == 60 ? Resources.TimeOneMinute : string.Format(Resources.TimeOneMinuteAndSeconds, lSeconds % 60);
            }
            if (lSeconds < 3600)
            {
                // For example, 125 seconds gives 2 minutes and 5 seconds, and 180 gives just 3
                // minutes.
                return lSeconds % 60 == 0 ? string.Format(Resources.TimeMinutes, lMinutes) : string.Format(Resources.TimeMinutesAndSeconds, lMinutes, lSeconds % 60);
            }
            if (lSeconds < 7200)
            {
                // From 3600 to 7199 seconds the minutes past the hour are shown: 5400 gives one
                // hour and 30 minutes.
                return lMinutes == 60 ? Resources.TimeOneHour : string.Format(Resources.TimeOneHourAndMinutes, 1, lMinutes - 60);
            }
            if (lSeconds < 86400)
            {
                // Hours are truncated, so 9000 seconds gives 2 hours.
                return string.Format(Resources.TimeHours, lHours);
            }
            if (lSeconds < 2 * 86400)
            {
                return Resources.TimeOneDay;
            }
            // From two days up to 29 days the count of days is shown; 30 days or more gives
            // TimeLonger.
            if (lDays < 30)
            {
                return string.Format(Resources.TimeDays, lDays);
            }
            return Resources.TimeLonger;
        }

        /// <summary>
        /// The progress image for a percentage: progress0.gif to progress10.gif, in tens.
        /// </summary>
        public string CalculateImageName(int iPercentage)
        {
            // The percentage is clamped to 0 to 100, then divided by 10 before being joined to the
            // name, since division binds tighter than +: 47 gives progress4.gif, 100 and 150 give
            // progress10.gif, and -5 gives progress0.gif.
            return "progress" + Math.Max(0, Math.Min(100, iPercentage)) / 10 + ".gif";
        }
    }
}
