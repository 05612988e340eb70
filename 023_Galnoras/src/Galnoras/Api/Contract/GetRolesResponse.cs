using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get user roles request
    /// </summary>
    [DataContract(Name = "roles_response")]
    [XmlRoot("roles_response", Namespace = "")]
    public class GetRolesResponse : Response<GetRolesResult>
    {
    }
}
