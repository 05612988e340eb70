using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="DocumentUserStatusResponse">DocumentUserStatusResponse</see>
    /// </summary>
    [DataContract]
    public class DocumentUserStatusResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUserStatusResult">DocumentUserStatusResult</see> class
        /// </summary>
        public DocumentUserStatusResult()
        {
        }

        /// <summary>
        /// Gets or sets the document information object
        /// </summary>
        [DataMember(Name = "doc_info")]
        [XmlElement("doc_info")]
        public DocumentInfo Document { get; set; }

        /// <summary>
        /// Gets or sets the document owner identifier
        /// </summary>
        [DataMember(Name = "owner_id")]
        [XmlElement("owner_id")]
        public decimal OwnerId { get; set; }

        /// <summary>
        /// Gets or sets the document user identifier
        /// </summary>        
        [DataMember(Name = "user_id")]
        [XmlElement("user_id")]
        public decimal UserId { get; set; }

        /// <summary>
        /// Gets or sets the document user status
        /// </summary>
        [DataMember(Name = "user_status")]
        [XmlElement("user_status")]
        public DocumentUserStatus UserStatus { get; set; }
    }
}
