using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List account users request result
    /// </summary>
    [DataContract]
    public class GetAccountUsersResult : Result
    {
        
        /// <summary>
        /// Gets or sets the maximum number of sub-users
        /// </summary>
        /// <value>The max users.</value>
        [XmlElement("max_users")]
        [DataMember(Name = "max_users")]
        public int? MaxUsers { get; set; }
        
        /// <summary>
        /// Gets or sets account users
        /// </summary>
        /// <value>The users.</value>
        [XmlArrayItem("user")]
        [DataMember(Name = "users")]
        [XmlArray("users")]
        public UserInfo[] Users { get; set; }
    }
}
