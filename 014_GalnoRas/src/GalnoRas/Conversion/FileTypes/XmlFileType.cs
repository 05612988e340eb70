/*
 * Defines the XML file type, pairing extension xml with the application/xml MIME type.
 */
using System.Runtime.Versioning;

namespace GalnoRas.Conversion.FileTypes
{
    public sealed class XmlFileType : FileType
    {
        public XmlFileType()
        {

        }

        XmlFileType(string extension, string mime) : base(extension, mime)
        {

        }

        public static readonly XmlFileType Xml = new XmlFileType("xml", "application/xml");
    }
}
