/*
 * Reads the survey prompt captions from the embedded resource table. The ResourceManager is built
 * on first use, and each caption property looks up its key in the culture stored in Culture.
 */
namespace CalbeTro.Platform.Surveys.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The surveys' texts, from Resources.resx, in the culture set by Culture.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name has to match the name of the embedded resource in this
                    // assembly, or every GetString call fails to find the table.
                    resourceMan = new ResourceManager("CalbeTro.Platform.Surveys.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            // A new value applies only to caption reads made after it is set. When it is null,
            // lookups use the current UI culture.
            set { resourceCulture = value; }
        }

        internal static string PromptTitleCaption
        {
            // GetString returns null when the key is absent from the table and from every fallback
            // culture.
            get { return ResourceManager.GetString("PromptTitleCaption", resourceCulture); }
        }

        internal static string CloseSurveyCaption
        {
            get { return ResourceManager.GetString("CloseSurveyCaption", resourceCulture); }
        }

        internal static string YesButton
        {
            get { return ResourceManager.GetString("YesButton", resourceCulture); }
        }

        internal static string NoButton
        {
            get { return ResourceManager.GetString("NoButton", resourceCulture); }
        }
    }
}
