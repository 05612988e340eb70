using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get purchase wizard URL request result
    /// </summary>
    [DataContract]
    public class GetPurchaseWizardResult : Result
    {
        /// <summary>
        /// Gets or sets purchase wizard URL
        /// </summary>
        /// <value>The URL.</value>
        [DataMemberAttribute(Name = "url")]
        [XmlElement("url")]
        public string Url { get; set; }
    }
}
