// Stand-in for the vendor's configuration-file helper (namespace SeeTec.Base.Configuration):
// an object of type T kept as XML in one file.
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SeeTec.Base.Configuration
{
    public class ConfigurationUtils<T> where T : class
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Short format writes the bare element tree, without declaration, namespaces or indenting.
        /// </summary>
        public bool ShortFormat { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Null when the file is missing or can't be read as a T.
        /// </summary>
        public T LoadFromFile()
        {
            try
            {
                using (FileStream stream = File.OpenRead(FileName))
                {
                    return (T)Serializer.Deserialize(stream);
                }
            }
            catch
            {
                return null;
            }
        }

        public bool StoreToFile(T value)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings { Indent = !ShortFormat, OmitXmlDeclaration = ShortFormat };
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                if (ShortFormat)
                {
                    namespaces.Add(string.Empty, string.Empty);
                }
                using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                {
                    Serializer.Serialize(writer, value, namespaces);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
