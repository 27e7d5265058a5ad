namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
    using System.Linq;

    using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
    using CalbeTroPlatformInterfaces;

    /// <summary>
    /// Inherits from SoftwareUpdateService and places assembly specific info/behaviour in an overridden method
    /// </summary>
    public class ContextBasedSoftwareUpdateService : SoftwareUpdateService
    {
        /// <summary>
        /// The overridden members below pass all their work to ParentService. Site and Application
        /// are only stored here.
        /// </summary>
        private SoftwareUpdateService _oSoftwareUpdateService;
        private ISBDServiceSite _oSite;
        private ISBDApplication _oApplication;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContextBasedSoftwareUpdateService()
        { }

        /// <summary>
        /// Parent Service
        /// </summary>
        public SoftwareUpdateService ParentService
        {
            get
            {
                return this._oSoftwareUpdateService;
            }
            set
            {
                this._oSoftwareUpdateService = value;
            }
        }


        /// <summary>
        /// Site
        /// </summary>
        public ISBDServiceSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                _oSite = value;
            }
        }


        /// <summary>
        /// Application
        /// </summary>
        public ISBDApplication Application
        {
            get
            {
                return _oApplication;
            }
            set
            {
                _oApplication = value;
            }
        }


        /// <summary>
        /// Registers service attributes at the application level
        /// </summary>
        /// <param name="oApplication">Handle to the BT application: ISBDApplication</param>
        /// <param name="oAttributes">Handle to the application's BT attribute set(DALRONO Platform Common Interface ISBDAttributes2 type) whose attributes we want to read.</param>
        public override void RegisterAttributes(ISBDApplication oApplication, ISBDAttributes2 oAttributes)
        {
            // ParentService must be set before this is called, or a NullReferenceException is
            // thrown. The attributes are registered on the parent, not on this instance.
            this.ParentService.RegisterAttributes(oApplication, oAttributes);
        }

        public override void Startup()
        {
            // Startup adds the parent's notification and Shutdown removes it. Both need
            // ParentService to be set, and each Startup should be matched by one Shutdown.
            this.ParentService.AddNotify();
        }

        public override void Shutdown()
        {
            this.ParentService.RemoveNotify();
        }
    }
}
