namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Manages the creation of RSS XML
    /// </summary>
    public class RSSBuilder
    {
        private StringBuilder _oBuilder;

        /// <summary>
        /// Constructor
        /// </summary>
        public RSSBuilder()
        { }

        /// <summary>
        /// StringBuilder
        /// </summary>
        private StringBuilder Builder
        {
            get
            {
                // Creates the builder on first use, so callers never see null. The same instance
                // is then reused by every feed method of this object.
                if (_oBuilder == null)
                {
                    _oBuilder = new StringBuilder();
                }

                return _oBuilder;
            }
            set
            {
                _oBuilder = value;
            }
        }

        /// <summary>
        /// Builds the RSS XML Declaration node
        /// </summary>
        private void BuildXMLDeclaration()
        {
            this.Builder.Append("<?xml version=\"1.0\"?>");
        }

        /// <summary>
        /// Builds the starting RSS elment
        /// </summary>
        private void BuildRSSStart()
        {
            this.Builder.Append("<rss version=\"2.0\">");
        }

        /// <summary>
        /// Builds the closing RSS element
        /// </summary>
        private void BuildRSSEnd()
        {
            this.Builder.Append("</rss>");
        }

        /// <summary>
        /// Builds teh starting channel element
        /// </summary>
        private void BuildChannelStart()
        {
            // The last build date is a constant, not the time of the call. Like every date in
            // the feed it is written in the RFC 822 form that RSS requires, whatever the culture.
            DateTime dtBuildDate = new DateTime(2007, 08, 01);
            this.Builder.Append("<channel>");
            this.Builder.Append("<title>Sage Software Updates News</title>");
            this.Builder.Append("<link>www.updates-news.example/software updates</link>");
            this.Builder.Append("<description></description>");
            this.Builder.Append("<language>en-us</language>");
            this.Builder.Append("<pubDate></pubDate>");
            this.Builder.Append("<lastBuildDate>" + dtBuildDate.ToString("r") + "</lastBuildDate>");
            this.Builder.Append("<docs></docs>");
            this.Builder.Append("<generator>Sage (UK) Limited</generator>");
            this.Builder.Append("<managingEditor>editor@updates-news.example</managingEditor>");
            this.Builder.Append("<webMaster>webmaster@updates-news.example</webMaster>");
        }

        /// <summary>
        /// Builds the closing channel element
        /// </summary>
        private void BuildChannelEnd()
        {
            this.Builder.Append("</channel>");
        }

        /// <summary>
        /// Builds an Item XML element
        /// </summary>
        /// <param name="oSoftwareUpdateTicket">Type: <see cref="CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateTicket"/></param>
        private void BuildItem(CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            // Ticket values are written into the markup as given. The output is well formed only
            // if they contain no reserved XML characters.
            this.Builder.Append("<item>");
            this.Builder.Append("<title>" + oSoftwareUpdateTicket.FriendlyName + "</title>");
            this.Builder.Append("<link>" + oSoftwareUpdateTicket.URI + "</link>");
            this.Builder.Append("<description>" + oSoftwareUpdateTicket.Description + "</description>");
            // The publish date is when the feed is built, not when the ticket was created, so it
            // changes on every call.
            this.Builder.Append("<pubDate>" + DateTime.UtcNow.ToString("r") + "</pubDate>");
            this.Builder.Append("<guid>" + oSoftwareUpdateTicket.ID + "</guid>");
            this.Builder.Append("</item>");
        }

        /// <summary>
        /// Appends to whatever the builder already holds. It writes one item per ticket, in the
        /// order of SoftwareUpdateTickets.Values. An empty collection gives a channel with no
        /// items.
        /// </summary>
        private void BuildRSSDetailsFeed(CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateFacade oFacade)
        {
            // The declaration, the rss start and the channel header must come before any item. The
            // closing calls below run in reverse order so the elements nest correctly.
            this.BuildXMLDeclaration();
            this.BuildRSSStart();
            this.BuildChannelStart();

            foreach (CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateTicket oTicket in oFacade.SoftwareUpdateTickets.Values)
            {
                this.BuildItem(oTicket);
            }

            this.BuildChannelEnd();
            this.BuildRSSEnd();
        }

        /// <summary>
        /// returns an RSS XML Feed of the installs available
        /// </summary>
        /// <param name="oFacade">The SoftwareUpdateServices to build the feed from</param>
        /// <returns>An RSS XML Feed of the Installs Available</returns>
        public string GetInstallsAvailableRSSFeed(CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateFacade oFacade)
        {
            // The builder is kept between calls. Emptying it first means the returned string holds
            // only this feed.
            this.Builder.Remove(0, this.Builder.Length);

            this.BuildXMLDeclaration();
            this.BuildRSSStart();
            this.BuildChannelStart();

            // This feed always has exactly one fixed item whatever the facade holds. Its link and
            // guid are empty.
            this.Builder.Append("<item>");
            this.Builder.Append("<title>Sage Software Updates</title>");
            this.Builder.Append("<link></link>");
            this.Builder.Append("<description>There are new Sage software updates available to install.</description>");
            this.Builder.Append("<pubDate>" + DateTime.UtcNow.ToString("r") + "</pubDate>");
            this.Builder.Append("<guid></guid>");
            this.Builder.Append("</item>");

            this.BuildChannelEnd();
            this.BuildRSSEnd();

            return this.Builder.ToString();
        }

        /// <summary>
        /// returns an RSS XML Feed of the Downloads Available
        /// </summary>
        /// <param name="oFacade">The SoftwareUpdateServices to build the feed from</param>
        /// <returns>An RSS XML Feed of the Downloads Available</returns>
        public string GetDownloadsAvailableRSSFeed(CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateFacade oFacade)
        {
            this.Builder.Remove(0, this.Builder.Length);

            this.BuildXMLDeclaration();
            this.BuildRSSStart();
            this.BuildChannelStart();

            // This matches the installs feed except that the description says the updates are
            // ready to download.
            this.Builder.Append("<item>");
            this.Builder.Append("<title>Sage Software Updates</title>");
            this.Builder.Append("<link></link>");
            this.Builder.Append("<description>There are new Sage software updates available to download.</description>");
            this.Builder.Append("<pubDate>" + DateTime.UtcNow.ToString("r") + "</pubDate>");
            this.Builder.Append("<guid></guid>");
            this.Builder.Append("</item>");

            this.BuildChannelEnd();
            this.BuildRSSEnd();

            return this.Builder.ToString();

        }

    }
}
