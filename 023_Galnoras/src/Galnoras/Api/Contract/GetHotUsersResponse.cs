/*
 * Response wrapper for GetHotUsersResult, serialized under the root element hot_users_response in
 * both formats.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    [DataContract(Name = "hot_users_response")]
    [XmlRoot("hot_users_response", Namespace = "")]
    public class GetHotUsersResponse : Response<GetHotUsersResult>
    { 
    }
}
