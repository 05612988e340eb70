using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get job resources request result
    /// </summary>
    [DataContract]
    public class GetJobResourcesResult : Result
    {
        /// <summary>
        /// Gets or sets array of job resource dates
        /// </summary>
        /// <value>The dates.</value>
        [XmlArray("dates")]
        [XmlArrayItem("date")]
        [DataMemberAttribute(Name = "dates")]
        public string[] Dates { get; set; }
    }
}
