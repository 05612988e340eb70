using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List countries request
    /// </summary>
    [DataContract(Name = "countries_response")]
    [XmlRoot("countries_response", Namespace = "")]
    public class GetCountriesResponse : Response<GetCountriesResult>
    {
    }
}
