using System;
using System.IO;
using System.Xml.Serialization;

namespace NCoverExplorer.Core.Configuration
{
    /// <summary>
    /// The settings file, read and written with <see cref="XmlSerializer" />.
    /// </summary>
    public class ExplorerConfiguration : IExplorerConfiguration
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(ExplorerConfiguration));

        public double SatisfactoryCoverageThreshold { get; set; } = 95;

        /// <summary>
        /// NCoverExplorer/NCoverExplorer.config under the user's application data folder.
        /// </summary>
        public static string DefaultFileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "NCoverExplorer", "NCoverExplorer.config");
            }
        }

        /// <summary>
        /// Reads the default settings file, or returns the defaults when there is none.
        /// </summary>
        public static ExplorerConfiguration Load()
        {
            return File.Exists(DefaultFileName) ? Load(DefaultFileName) : new ExplorerConfiguration();
        }

        public static ExplorerConfiguration Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return (ExplorerConfiguration)_serializer.Deserialize(stream);
            }
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                _serializer.Serialize(stream, this);
            }
        }
    }
}
