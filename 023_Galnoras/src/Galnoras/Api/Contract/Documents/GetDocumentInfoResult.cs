using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Documents
{
    /// <summary>
    /// The result part of the <see cref="GetDocumentInfoResponse">GetDocumentInfoResponse</see>
    /// </summary>
	[DataContract()]
	public class GetDocumentInfoResult : DocumentIdentity, IResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDocumentInfoResult">GetDocumentInfoResult</see> class
        /// </summary>
         public GetDocumentInfoResult()
        {
        }

        /// <summary>
        /// Gets or sets the string representation of the document type
        /// </summary>
        [DataMember(Name = "type")]
        [System.Xml.Serialization.XmlElement("type")]
        public string Type { get; set; }
        
		/// <summary>
		/// Gets or sets the requested document URL.
		/// </summary>
        [XmlElement("url")]
		[DataMember(Name = "url")]
		public string Url { get; set; }

        /// <summary>
        /// Gets or sets document page count
        /// </summary>
        [XmlElement("page_count")]
        [DataMember(Name = "page_count")]
        public int PageCount { get; set; }

        /// <summary>
        /// Gets or sets views count
        /// </summary>
        [XmlElement("views_count")]
        [DataMember(Name = "views_count")]
        public int ViewsCount { get; set; }

        /// <summary>
        /// Gets or sets last document view information
        /// </summary>
        [DataMember(Name = "last_view")]
        [XmlElement("last_view")]
        public DocumentViewInfo LastView { get; set; }
    }
}
