/*
 * Reads and writes the shared settings as XML through one static XmlSerializer. Load() uses the
 * settings file under the user's application data folder when it exists, and otherwise returns a
 * new instance with the 95 percent default. Save overwrites any existing file.
 */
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
        private static readonly string _defaultFileName = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NCoverExplorer", "NCoverExplorer.config");

        /// <summary>
        /// This value also holds when the XML omits the element, because the serializer starts from
        /// a newly constructed object.
        /// </summary>
        public double SatisfactoryCoverageThreshold { get; set; } = 95;

        // The defaults when there is no settings file.
        public static ExplorerConfiguration Load()
        {
            return File.Exists(_defaultFileName) ? Load(_defaultFileName) : new ExplorerConfiguration();
        }

        /// <summary>
        /// Unlike the parameterless overload, there is no fallback here. A missing file throws from
        /// File.OpenRead, and malformed XML throws InvalidOperationException from the serializer.
        /// </summary>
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
