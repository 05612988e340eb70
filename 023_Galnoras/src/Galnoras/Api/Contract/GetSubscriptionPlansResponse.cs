using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List subscription plans request
    /// </summary>
    [DataContract(Name = "products_response")]
    [XmlRoot("products_response", Namespace = "")]
    public class GetSubscriptionPlansResponse : Response<GetSubscriptionPlanResult>
    {
    }
}
