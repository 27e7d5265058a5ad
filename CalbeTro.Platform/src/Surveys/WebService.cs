/*
 * Provides one shared SurveyService proxy, created the first time Instance is read and reused
 * afterwards. Creation uses double-checked locking on syncRoot. The proxy gets its web proxy from
 * ProxySettingsHelper and, if a configuration XML file exists, its URL from that file. Errors
 * while reading the file are swallowed, leaving the URL the proxy had when constructed.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CalbeTro.Platform.Common;

namespace CalbeTro.Platform.Surveys
{
    /*WebService instance wrapper to simplify future changes;
     * API of WebService wrapper could be differ from WebService*/
    public sealed class WebService
    {
        /// <summary>
        /// A relative path, so it is resolved against the process's current directory.
        /// </summary>
        private const string FILENAME = @"SurveyServiceWSConfiguration.xml";
        /// <summary>
        /// Volatile so that a thread reading it outside the lock sees the proxy only together with
        /// all of its configuration.
        /// </summary>
        private static volatile CalbeTro.Platform.Surveys.SurveyProxy.SurveyService instance;
        private static object syncRoot = new Object();

        /// <summary>
        /// The XmlSerializer shape for the file: a WSURLConfig root with a Url child; a missing Url
        /// leaves an empty string.
        /// </summary>
        public class WSURLConfig
        {
            string _url = string.Empty;
            public string Url
            {
                get { return _url; }
                set { _url = value; }
            }
        }
        /// <summary>
        /// A private constructor, so the class is used only through its static Instance property.
        /// </summary>
        private WebService() { }
        public static CalbeTro.Platform.Surveys.SurveyProxy.SurveyService Instance
        {
            get
            {
                // The first check avoids locking once the proxy exists; the second, inside the
                // lock, stops two threads from both creating one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            // The proxy is published only once it is configured, so a thread that
                            // skips the lock never sees it half set up.
                            CalbeTro.Platform.Surveys.SurveyProxy.SurveyService service = new CalbeTro.Platform.Surveys.SurveyProxy.SurveyService();
                            ProxySettingsHelper helper = new ProxySettingsHelper();
                            service.Proxy = helper.GetWebProxy();

                            if (System.IO.File.Exists(FILENAME))
                            {
                                // Any failure to open or parse the file is caught, and the proxy
                                // keeps its own URL.
                                try
                                {
                                    using (Stream stream = System.IO.File.OpenRead(FILENAME))
                                    {
                                        XmlSerializer serializer = new XmlSerializer(typeof(WSURLConfig));
                                        WSURLConfig urlConfig = (WSURLConfig)serializer.Deserialize(stream);
                                        service.Url = urlConfig.Url;
                                    }
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                            instance = service;
                        }
                    }
                }
                return instance;
            }
        }
    }
}
