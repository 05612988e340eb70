using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get possible conversions request
    /// </summary>
    [DataContract(Name = "getjob_response")]
    [XmlRoot("getjob_response", Namespace = "")]
    public class GetPossibleConversionsResponse : Response<GetPossibleConversions>
    {
    }
}
