using System;
using System.IO;
using System.Reflection;

namespace CalbeTro.Platform.Common
{
    public class HelpFileHelper
    {
        /// <summary>
        /// Used whenever no attribute names a help file, or the named one is empty.
        /// </summary>
        private const string DefaultHelpFileName = "Sage_help.chm";

        public const string ATTRIB_HELP_FILE_NAME = "__DALRONO__DesktopHelpFileName";

        private HelpFileHelper()
        {

        }

        /// <summary>
        /// Same as the default: an empty name falls back to DefaultHelpFileName.
        /// </summary>
        public static string GetHelpFilePath()
        {
            return GetHelpFilePath(string.Empty);
        }

        /// <summary>
        /// Returns help file path.
        /// </summary>
        /// <param name="attributes">A list of key/value attributes</param>
        /// <returns>A full help file path</returns>
        public static string GetHelpFilePath(System.Collections.Generic.List<Attribute> attributes)
        {
            string helpFileName = HelpFileHelper.DefaultHelpFileName;
            // The first attribute with this key and a non-empty value wins; later duplicates are
            // ignored.
            foreach (Attribute attribute in attributes)
            {
                if (attribute.Key == ATTRIB_HELP_FILE_NAME && !string.IsNullOrEmpty(attribute.Value))
                {
                    helpFileName = attribute.Value;
                    break;
                }
            }
            return GetHelpFilePath(helpFileName);
        }

        /// <summary>
        /// Returns help file path.
        /// </summary>
        /// <param name="application">An application whose attributes name the help file</param>
        /// <returns>A full help file path</returns>
        public static string GetHelpFilePath(CalbeTroPlatformInterfaces.ISBDApplication application)
        {
            // A null application leaves attributes null, which selects the default file.
            CalbeTroPlatformInterfaces.ISBDAttributes attributes = null;
            if (application != null)
            {
                attributes = application.Attributes;
            }
            return GetHelpFilePath(attributes);
        }

        /// <summary>
        /// Returns help file path.
        /// </summary>
        /// <param name="attributes">An application's attributes</param>
        /// <returns>A full help file path</returns>
        public static string GetHelpFilePath(CalbeTroPlatformInterfaces.ISBDAttributes attributes)
        {
            string helpFileName = HelpFileHelper.DefaultHelpFileName;
            if (attributes != null)
            {
                object value = attributes[ATTRIB_HELP_FILE_NAME];
                
                // A missing key keeps the default. An empty string is also replaced by the default
                // in the private overload.
                if (value != null)
                {
                    helpFileName = (string)value;
                }      
            }
            return GetHelpFilePath(helpFileName);
        }

        /// <summary>
        /// Every overload ends here. The file is looked up beside this assembly, not the working
        /// directory: for example, "x.chm" with the assembly in C:\App gives C:\App\x.chm.
        /// </summary>
        private static string GetHelpFilePath(string helpFileName)
        {
            string fileName = string.IsNullOrEmpty(helpFileName) ? DefaultHelpFileName : helpFileName;
            string helpFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
            return helpFilePath;
        }
    }
}
