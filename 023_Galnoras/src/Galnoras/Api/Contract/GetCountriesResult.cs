using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Payments;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List countries request result
    /// </summary>
    [DataContract]
    public class GetCountriesResult : Result
    {
        /// <summary>
        /// Gets or sets array of countries
        /// </summary>
        /// <value>The countries.</value>
        [XmlElement("countries")]
        [DataMember(Name = "countries")]
        public Country[] Countries { get; set; }
    }
}
