using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List states request
    /// </summary>
    [DataContract(Name = "states_response")]
    [XmlRoot("states_response", Namespace = "")]
    public class GetStatesResponse : Response<GetStatesResult>
    {
    }
}
