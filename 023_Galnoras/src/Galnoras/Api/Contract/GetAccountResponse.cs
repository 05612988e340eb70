using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get account request
    /// </summary>
    [DataContract(Name = "account_response")]
    [XmlRoot("account_response", Namespace = "")]
    public class GetAccountResponse : Response<GetAccountResult>
    {
    }
}
