using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get account bills request
    /// </summary>
    [XmlRoot("bills_response", Namespace = "")]
    [DataContract(Name = "bills_response")]
    public class GetBillsResponse : Response<GetBillsResult>
    {
    }
}
