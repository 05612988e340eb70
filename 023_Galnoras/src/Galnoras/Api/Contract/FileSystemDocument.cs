using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;
using Galnoras.Swagger.Attributes;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// WS resource contains information about document stored in database (full version)
    /// </summary>
    public class FileSystemDocument : FileSystemEntity
    {
        /// <summary>
        /// Gets or sets document URL at storage
        /// </summary>
        /// <value>The URL.</value>
        [XmlElement("url")]
        [DataMember(Name = "url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets document version number
        /// </summary>
        /// <value>The version.</value>
        [XmlElement("version")]
        [DataMember(Name = "version")]
        public int? Version { get; set; }

        /// <summary>
        /// Gets or sets document type
        /// </summary>
        /// <value>The type.</value>
        [XmlElement("type")]
        [DataMember(Name = "type")]
        public DocumentType Type { get; set; }

        /// <summary>
        /// Gets or sets document file type
        /// </summary>
        /// <value>The file type.</value>
        [XmlElement("file_type")]
        [DataMember(Name = "file_type")]
        public FileType FileType { get; set; }

        /// <summary>
        /// Gets or sets document size in bytes
        /// </summary>
        /// <value>The size.</value>
        [XmlElement("size")]
        [DataMember(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets document thumbnail (preview) image as byte array
        /// </summary>
        /// <value>The thumbnail.</value>
        [XmlElement("thumbnail")]
        [DataMember(Name = "thumbnail")]
        [SwaggerApiProperty(Type = "string")]
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Gets or sets list of file types which can be retrieved from current document
        /// </summary>
        /// <value>The supported types.</value>
        [XmlArray("supported_types")]
        [XmlArrayItem("type")]
        [DataMember(Name = "supported_types")]
        public FileType[] SupportedTypes { get; set; }
    }
}
