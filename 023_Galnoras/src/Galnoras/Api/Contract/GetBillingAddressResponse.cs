using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get billing address request
    /// </summary>
    [DataContract(Name = "billing_address_response")]
    [XmlRoot("plan_response", Namespace = "")]
    public class GetBillingAddressResponse : Response<GetBillingAddressResult>
    { 
    }
}
