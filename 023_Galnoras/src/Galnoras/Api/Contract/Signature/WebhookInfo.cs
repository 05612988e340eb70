using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Web-hook info
    /// </summary>
    [DataContract(Name = "webhook")]
    public class WebhookInfo
    {
        /// <summary>
        ///Web-hook callback url
        /// </summary>
        [DataMember(Name = "callbackUrl")]
        [XmlElement(ElementName="callbackUrl")]
        public string CallbackUrl { get; set; }

    }
}
