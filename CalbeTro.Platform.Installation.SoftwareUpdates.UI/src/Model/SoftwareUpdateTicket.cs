//SOFTWARE UPDATE TICKET - SoftwareUpdateTicket.cs
//
//One update offered by the update server, and its transfer details.
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    // Import Statement(s)
    using System;
    using System.Collections.Generic;
    using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

    [Serializable]
    public class SoftwareUpdateTicket : ISoftwareUpdateTicket
    {
        /// <summary>
        /// The ID is set once when the ticket is made and has no setter, so it stays the key the
        /// facade files the ticket under.
        /// </summary>
        private readonly Guid _oID = Guid.NewGuid();
        /// <summary>
        /// The list starts empty, so Attributes is not null unless the setter is given null.
        /// </summary>
        private List<CalbeTro.Platform.Common.Attribute> _oAttributes = new List<CalbeTro.Platform.Common.Attribute>();

        public Guid ID { get { return _oID; } }
        public Guid TransferID { get; set; }
        public string UpdateID { get; set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public string ProductID { get; set; }
        public string VersionNumber { get; set; }
        public string URI { get; set; }
        public string Filename { get; set; }
        /// <summary>
        /// PageBuilder reads this as bytes and shows it rounded up to whole kilobytes.
        /// </summary>
        public long Filesize { get; set; }
        public string SoftwareUpdateSignature { get; set; }
        public string SoftwareUpdateSignatureType { get; set; }
        public List<CalbeTro.Platform.Common.Attribute> Attributes { get { return _oAttributes; } set { _oAttributes = value; } }
        public bool ForegroundDownload { get; set; }
        public SoftwareUpdateTicketState State { get; set; }

        /// <summary>
        /// This is the display text used in the page lists and headings: friendly name, a space,
        /// then version number.
        /// </summary>
        public override string ToString()
        {
            return FriendlyName + " " + VersionNumber;
        }
    }

    /// <summary>
    /// Holds one snapshot of a transfer for the pages; a null instance leads the pages to show
    /// their starting or unknown-error texts.
    /// </summary>
    [Serializable]
    public class SoftwareUpdateTransferDetails : ISoftwareUpdateTransferDetails
    {
        public string FriendlyName { get; set; }
        public int PercentageComplete { get; set; }
        public double TimeTotal { get; set; }
        public double TimeRemaining { get; set; }
        public SoftwareUpdateTransferState State { get; set; }
        /// <summary>
        /// Shown on error pages as eight hex digits after 0x.
        /// </summary>
        public uint ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public decimal BytesTransferred { get; set; }
        public decimal BytesRemaining { get; set; }
        public decimal BytesTotal { get; set; }
        public double DownloadRate { get; set; }
    }
}
