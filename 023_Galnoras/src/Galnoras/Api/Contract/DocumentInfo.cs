using System;
using System.Runtime.Serialization;
using Galnoras.Common;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Provides structured infomration about document
	/// </summary>
    [DataContract(Name = "document_info")]
    public class DocumentInfo : DocumentDownloadInfo
    {
		/// <summary>
        /// Initializes a new instance of the <see cref="DocumentInfo">DocumentInfo</see> class
		/// </summary>
        public DocumentInfo()
		{ }

        /// <summary>
        /// The name of the requested document.
        /// </summary>
        [DataMember(Name = "name")]
        [System.Xml.Serialization.XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// The version of the requested document.
        /// </summary>
		[DataMember(Name = "version")]
        [System.Xml.Serialization.XmlElement("version")]
		public int? Version { get; set; }


        /// <summary>
        /// Gets or sets the document size
        /// </summary>
        [DataMember(Name = "size")]
        [System.Xml.Serialization.XmlElement("size")]
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the type of the document.
        /// </summary>
        [DataMember(Name = "type")]
        [System.Xml.Serialization.XmlElement("type")]
        public DocumentType Type { get; set; }

        /// <summary>
        /// Gets or sets the string representatin of the document type.
        /// </summary>
        [DataMember(Name = "type_str")]
        [System.Xml.Serialization.XmlElement("type_str")]
        public string TypeStr
        {
            // Derived from Type on every read, so it always matches the enum value's name and
            // needs no storage of its own.
            get { return Type.ToString(); }
            // The empty setter lets both serializers treat this as a read/write member; any
            // incoming type_str is discarded and only Type counts.
            set { }
        }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        [System.Xml.Serialization.XmlElement("file_type_str")]
        [DataMember(Name = "file_type_str")]
        public string FileTypeStr
        {
            // Same pattern as TypeStr, built from the inherited FileType value.
            get { return FileType.ToString(); }
            // Incoming file_type_str is dropped; set FileType instead.
            set { }
        }

        /// <summary>
        /// Gets or sets physical path of the document on storage
        /// </summary>
        [DataMember(Name = "document_path")]
        [XmlElement("document_path")]
        public string DocumentPath { get; set; }
        
        /// <summary>
        /// Gets or sets access level for document
        /// </summary>
        [DataMember(Name = "access")]
        [XmlElement("access")]
        public AccessLevel Access { get; set; }
    }
}
