/*
 * Response wrapper whose payload is GetUsersReportResult itself, serialized under the root element
 * subscriptions_response.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    [DataContract(Name = "subscriptions_response")]
    [XmlRoot("subscriptions_response", Namespace = "")]
    public class GetSubscriptionsResponse : Response<GetUsersReportResult>
    { 
    }
}
