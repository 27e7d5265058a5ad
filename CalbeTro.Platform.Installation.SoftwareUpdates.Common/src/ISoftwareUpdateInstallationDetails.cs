////////////////////////////////////////////////////////////////////////////////
//INTERFACE SOFTWARE UPDATE INSTALLATION DETAILS - ISoftwareUpdateInstallationDetails.cs
//
//The software update details interface.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;

    /// <summary>
    /// One update record for installation: a Guid identity, a file name, a display name and a
    /// SoftwareUpdateInstallationState, all read-write, with nothing in the interface tying them to
    /// each other.
    /// </summary>
    public interface ISoftwareUpdateInstallationDetails
    {
        #region Accessor(s)
        Guid ID
        {
            get;
            set;
        }

        string Filename
        {
            get;
            set;
        }

        string FriendlyName
        {
            get;
            set;
        }

        /// <summary>
        /// Uses the four-value installation enum, whose zero value is Downloaded, not the longer
        /// ticket lifecycle.
        /// </summary>
        SoftwareUpdateInstallationState State
        {
            get;
            set;
        }
        #endregion
    }
}
