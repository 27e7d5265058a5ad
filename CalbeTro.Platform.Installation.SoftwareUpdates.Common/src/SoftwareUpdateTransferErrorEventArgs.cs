////////////////////////////////////////////////////////////////////////////////
//SOFTWARE UPDATE TRANSFER ERROR EVENT ARGS - SoftwareUpdateTransferErrorEventArgs.cs
//
//The software update transfer error event args class.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event data for SoftwareUpdatesTransferError: the tickets involved plus a uint error code and
    /// a description, each usable without being set first.
    /// </summary>
    public class SoftwareUpdateTransferErrorEventArgs : EventArgs
    {
        #region Member Variable(s)
        private List<ISoftwareUpdateTicket> _oList;
        /// <summary>
        /// Defaults to 0 until a code is assigned.
        /// </summary>
        private uint _uiErrorCode;
        /// <summary>
        /// Starts as string.Empty, so ErrorDescription is never null unless null is assigned.
        /// </summary>
        private string _strErrorDescription = string.Empty;
        #endregion

        #region Constructor(s)
        public SoftwareUpdateTransferErrorEventArgs()
        {
        }
        #endregion

        #region Accessor(s)
        public List<ISoftwareUpdateTicket> SoftwareUpdateTickets
        {
            get
            {
                // Builds an empty list on first read, so the getter never returns null, even after
                // the setter was given null.
                if (_oList == null)
                {
                    _oList = new List<ISoftwareUpdateTicket>();
                }

                return _oList;
            }

            // Keeps the caller's list reference rather than copying it, so changes to that list
            // later show here.
            set
            {
                _oList = value;
            }
        }

        public uint ErrorCode
        {
            get
            {
                return _uiErrorCode;
            }

            set
            {
                _uiErrorCode = value;
            }
        }

        public string ErrorDescription
        {
            get
            {
                return _strErrorDescription;
            }

            set
            {
                _strErrorDescription = value;
            }
        }
        #endregion
    }
}
