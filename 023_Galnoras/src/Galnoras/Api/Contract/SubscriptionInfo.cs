using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Represents info about subscription
    /// </summary>
    [DataContract(Name = "subscription")]
    public class SubscriptionInfo
    {
        /// <summary>
        /// Subscription constructor
        /// </summary>
        public SubscriptionInfo()
        {
        }
        /// <summary>
        /// User
        /// </summary>
        [DataMember(Name = "user")]
        [XmlElement(ElementName="user")]
        public UserIdentity User { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        [XmlElement(ElementName="name")]
        public string Name { get; set; }
        /// <summary>
        /// User count
        /// </summary>
        [DataMember(Name = "user_count")]
        [XmlElement(ElementName="user_count")]
        public int UserCount { get; set; }
        /// <summary>
        /// Documents count
        /// </summary>
        [DataMember(Name = "doc_count")]
        [XmlElement(ElementName="doc_count")]
        public int DocumentCount { get; set; }
        /// <summary>
        /// Tokens used
        /// </summary>
        [DataMember(Name = "tokens_used")]
        [XmlElement(ElementName="tokens_used")]
        public int DocumentTokensUsed { get; set; }
        /// <summary>
        /// Space used
        /// </summary>
        [DataMember(Name = "space_used")]
        [XmlElement(ElementName="space_used")]
        public long DiskSpaceUsed { get; set; }
    }
}
