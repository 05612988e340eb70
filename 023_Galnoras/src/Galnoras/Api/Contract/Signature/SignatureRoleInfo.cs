/*
 * One signature role: an identifier, a name and four permission flags for editing, signing,
 * annotating and delegating.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract(Name = "signature_role")]
    public class SignatureRoleInfo
    {
        public SignatureRoleInfo()
        {

        }

        [DataMember(Name = "id")]
        [XmlElement("id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// The flags are non-nullable, so a role read from input that omits one gets false for that
        /// permission rather than an unset value.
        /// </summary>
        [DataMember(Name = "canEdit")]
        [XmlElement("canEdit")]
        public bool CanEdit { get; set; }

        [XmlElement("canSign")]
        [DataMember(Name = "canSign")]
        public bool CanSign { get; set; }

        [DataMember(Name = "canAnnotate")]
        [XmlElement("canAnnotate")]
        public bool CanAnnotate { get; set; }

        [DataMember(Name = "canDelegate")]
        [XmlElement("canDelegate")]
        public bool CanDelegate { get; set; }
    }
}
