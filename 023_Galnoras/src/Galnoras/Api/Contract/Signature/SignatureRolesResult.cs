/*
 * Result payload of a role listing: a count and the roles, each written as a role element inside a
 * roles wrapper.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureRolesResult : Result
    {
        public SignatureRolesResult()
        {
           
        }

        [XmlElement("count")]
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [XmlArray("roles")]
        [DataMember(Name = "roles")]
        [XmlArrayItem("role")]
        public SignatureRoleInfo[] Roles { get; set; }
    }
}
