using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// This is the result of the billing address request and holds one address.
    /// </summary>
    [DataContract]
    public class GetBillingAddressResult : Result
    {
        /// <summary>
        /// Gets or sets the billing address
        /// </summary>
        /// <value>The billing address.</value>
        [XmlElement("billing_address")]
        [DataMember(Name = "billing_address")]
        public BillingAddressInfo BillingAddress { get; set; }
    }
}
