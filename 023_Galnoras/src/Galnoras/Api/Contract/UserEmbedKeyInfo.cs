/*
 * Data shapes for an embed key record and the user it belongs to, with each member named in
 * snake_case for DataContractSerializer and, through XmlElement, for XmlSerializer. XmlSerializer
 * reads neither DataContract attribute, so the type names user_embed_key_info and userid apply
 * only to data contract serialization.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    [DataContract(Name = "user_embed_key_info")]
    public class UserEmbedKeyInfo
    {
        [DataMember(Name = "user")]
        [XmlElement("user")]
        public UserIdentity User { get; set; }

        [DataMember(Name = "guid")]
        [XmlElement("guid")]
        public string Guid { get; set; }

        [DataMember(Name = "area")]
        [XmlElement("area")]
        public string Area { get; set; }

        [XmlElement("active")]
        [DataMember(Name = "active")]
        public bool Active { get; set; }

        [DataMember(Name = "hit_count")]
        [XmlElement("hit_count")]
        public int HitCount { get; set; }
    }

    [DataContract(Name = "userid")]
    public class UserIdentity
    {
        [DataMember(Name = "id")]
        [XmlElement("id")]
        public long Id { get; set; }
        [XmlElement("guid")]
        [DataMember(Name = "guid")]
        public string Guid { get; set; }

        [DataMember(Name = "primary_email")]
        [XmlElement("primary_email")]
        public string PrimaryEmail { get; set; }
    }
}
