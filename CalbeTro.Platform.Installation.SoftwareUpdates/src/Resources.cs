/*
 * Gives the service's texts and images by key from the assembly's embedded Resources table. One
 * ResourceManager is created on first use and kept for later lookups.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
    using System.Resources;

    /// <summary>
    /// The service's own texts and images, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The name must match the embedded resource's full name, or every lookup below
                    // fails.
                    resourceMan = new ResourceManager("CalbeTro.Platform.Installation.SoftwareUpdates.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string HelpCommandCaption
        {
            get { return ResourceManager.GetString("HelpCommandCaption"); }
        }

        internal static string CheckForUpdatesCommandCaption
        {
            get { return ResourceManager.GetString("CheckForUpdatesCommandCaption"); }
        }

        /// <summary>
        /// The stored object is cast to Bitmap, so it must be an image.
        /// </summary>
        internal static System.Drawing.Bitmap Shield
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Shield"); }
        }
    }
}
