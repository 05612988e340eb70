/*
 * Response wrapper for GetOnTrialUsersResult, serialized under the root element
 * ontrial_users_response in both formats.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    [DataContract(Name = "ontrial_users_response")]
    [XmlRoot("ontrial_users_response", Namespace = "")]
    public class GetOnTrialUsersResponse : Response<GetOnTrialUsersResult>
    {
    }
}
