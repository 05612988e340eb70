using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get plan request
    /// </summary>
    [DataContract(Name = "plan_response")]
    [XmlRoot("plan_response", Namespace = "")]
    public class GetPlanResponse : Response<GetPlanResult>
    {
    }
}
