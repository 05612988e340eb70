using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="ChangePasswordResponse">ChangePasswordResponse</see>
    /// </summary>
    [DataContract]
    public class ChangePasswordResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordResult">ChangePasswordResult</see> class
        /// </summary>
        public ChangePasswordResult()
        {
        }

        /// <summary>
        /// user_guid
        /// </summary>
        [DataMember(Name = "user_guid")]
        [XmlElement("user_guid")]
        public string UserGuid { get; set; }
    }
}
