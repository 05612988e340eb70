using System.Runtime.Serialization;
using Galnoras.Common;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
    /// Holds document identification and download information
	/// </summary>
    public class DocumentDownloadInfo : DocumentIdentity
    {
		/// <summary>
        /// Initializes a new instance of the <see cref="DocumentDownloadInfo">DocumentDownloadInfo</see> class
		/// </summary>
        public DocumentDownloadInfo()
		{
		}
    
        /// <summary>
        /// Gets or sets the URL which can be used to download the file
        /// </summary>
        [DataMember(Name = "url")]
        [System.Xml.Serialization.XmlElement("url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the document type.
        /// </summary>
        [DataMember(Name = "file_type")]
        [System.Xml.Serialization.XmlElement("file_type")]
        public FileType FileType { get; set; }
    }
}
