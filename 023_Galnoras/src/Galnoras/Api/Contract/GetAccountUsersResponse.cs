using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List account users request
    /// </summary>
    [DataContract(Name = "users_response")]
    [XmlRoot("users_response", Namespace = "")]
    public class GetAccountUsersResponse : Response<GetAccountUsersResult>
    {
    }
}
