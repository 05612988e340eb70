using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
    /// Holds document identity information about GalnoRas service
	/// </summary>
    [DataContract(Name = "document_identity")]
    public class DocumentIdentity
	{
		/// <summary>
        /// Initializes a new instance of the <see cref="DocumentIdentity">DocumentIdentity</see> class
		/// </summary>
        public DocumentIdentity()
		{
		}

		/// <summary>
        /// Gets or sets the document identifier
		/// </summary>
		[DataMember(Name = "id")]
        [XmlElement("id")]
        public decimal Id { get; set; }

		/// <summary>
        /// Gets or sets Globally unique document Identifier
		/// </summary>
		[DataMember(Name = "guid")]
        [XmlElement("guid")]
        public string Guid { get; set; }
    }
}
