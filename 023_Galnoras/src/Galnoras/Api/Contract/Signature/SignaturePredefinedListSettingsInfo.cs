/*
 * Input settings for a predefined list: name, values and default value. The SwaggerApiProperty
 * flags mark name and values as required and defaultValue as optional. Nothing in this class
 * checks them.
 */
using Galnoras.Swagger.Attributes;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    public class SignaturePredefinedListSettingsInfo
    {
        public SignaturePredefinedListSettingsInfo()
        {

        }

        [DataMember(Name = "name")]
        [XmlElement("name")]
        [SwaggerApiProperty(Required = true)]
        public string Name { get; set; }

        [DataMember(Name = "values")]
        [XmlElement("values")]
        [SwaggerApiProperty(Required = true)]
        public string Values { get; set; }

        [DataMember(Name = "defaultValue")]
        [XmlElement("defaultValue")]
        [SwaggerApiProperty(Required = false)]
        public string DefaultValue { get; set; }
    }
}
