////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE DOWNLOADED EVENT ARGS - SoftwareUpdateDownloadedEventArgs.cs
//
//The software update downloaded event args class.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event data for SoftwareUpdatesTransferred holding one list of tickets, created on first read
    /// when none was set.
    /// </summary>
    public class SoftwareUpdateDownloadedEventArgs : EventArgs
    {
        #region Member Variable(s)
        private List<ISoftwareUpdateTicket> _oList;
        #endregion

        #region Constructor(s)
        public SoftwareUpdateDownloadedEventArgs()
        {
        }

        #endregion

        #region Accessor(s)
        public List<ISoftwareUpdateTicket> SoftwareUpdateTickets
        {
            get
            {
                // Lazy creation means the getter never returns null: even after the setter is
                // given null, the next read builds a fresh empty list.
                if (_oList == null)
                {
                    _oList = new List<ISoftwareUpdateTicket>();
                }

                return _oList;
            }

            // Keeps the caller's list reference, not a copy, so later changes made through either
            // side are visible to both.
            set
            {
                _oList = value;
            }
        }
        #endregion
    }
}
