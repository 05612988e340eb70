using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get server stats request 
    /// </summary>
    [DataContract(Name = "stats_response")]
    [XmlRoot("stats_response", Namespace = "")]
    public class GetStatisticsResponse : Response<GetStatisticsResult>
    { 
    }
}
