////////////////////////////////////////////////////////////////////////////////
//REPOSITORY CHANGED EVENT ARGS - RepositoryChangedEventArgs.cs
//
//The repository changed event args class.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    ////////////////////////////////////////////////////////////////////////////
    // Import Statement(s)
    ////////////////////////////////////////////////////////////////////////////
    using System;

    /// <summary>
    /// Event data for RepositoryChanged carrying one read-write repository string, set either
    /// through the constructor or the property.
    /// </summary>
    public class RepositoryChangedEventArgs : EventArgs
    {
        #region Member Variable(s)
        /// <summary>
        /// Starts as string.Empty, so args built with the parameterless constructor return an empty
        /// string rather than null.
        /// </summary>
        private string _strRepository = string.Empty;
        #endregion

        #region Constructor(s)
        public RepositoryChangedEventArgs()
        {

        }

        /// <summary>
        /// Stores the value as given, with no check; passing null leaves Repository null.
        /// </summary>
        public RepositoryChangedEventArgs(string strRepository)
        {
            _strRepository = strRepository;
        }
        #endregion

        #region Accessor(s)
        public string Repository
        {
            get
            {
                return _strRepository;
            }

            set
            {
                _strRepository = value;
            }
        }
        #endregion
    }
}
