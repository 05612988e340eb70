/*
 * One predefined list: identifier, name, values and default value, all plain strings. Values is
 * one string rather than an array, so neither serializer splits it into separate entries.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract(Name = "predefined_list_field")]
    public class SignaturePredefinedListInfo
    {

        public SignaturePredefinedListInfo()
        {

        }

        [XmlElement("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [XmlElement("values")]
        [DataMember(Name = "values")]
        public string Values { get; set; }

        [XmlElement("defaultValue")]
        [DataMember(Name = "defaultValue")]
        public string DefaultValue { get; set; }
    }
}
