using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get account request result
    /// </summary>
    [DataContract]
    public class GetAccountResult : GetAccountUsersResult
    {
        /// <summary>
        /// Gets or sets the maximum file size in bytes
        /// </summary>
        /// <value>The maximum file size.</value>
        [XmlElement("max_file_size")]
        [DataMember(Name = "max_file_size")]
        public long? MaxFileSize { get; set; }
    }
}
