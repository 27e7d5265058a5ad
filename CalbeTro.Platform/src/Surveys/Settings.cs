using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CalbeTro.Platform.Surveys
{
    /// <summary>
    /// The persisted store of surveys and their run counts, kept per user in Surveys.xml under the
    /// application data folder.
    /// </summary>
    public class Settings
    {
        private static Settings _current;
        private static readonly object syncRoot = new object();

        public List<Survey> Surveys = new List<Survey>();

        public static string FilePath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage");
                return Path.Combine(Path.Combine(path, "Surveys"), "Surveys.xml");
            }
        }

        /// <summary>
        /// The store, read from the file on first use.
        /// </summary>
        public static Settings Current
        {
            get
            {
                lock (syncRoot)
                {
                    if (_current == null)
                    {
                        _current = new Settings();
                        if (File.Exists(FilePath))
                        {
                            using (Stream stream = File.OpenRead(FilePath))
                            {
                                _current = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
                            }
                        }
                    }
                    return _current;
                }
            }
        }

        /// <summary>
        /// Forgets the store held in memory, so the next use reads the file again.
        /// </summary>
        public static void Reload()
        {
            lock (syncRoot)
            {
                _current = null;
            }
        }

        public void Save()
        {
            lock (syncRoot)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                using (Stream stream = File.Create(FilePath))
                {
                    new XmlSerializer(typeof(Settings)).Serialize(stream, this);
                }
            }
        }
    }
}
