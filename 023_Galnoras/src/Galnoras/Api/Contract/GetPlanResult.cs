using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Payments;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// This is the result of the plan request, naming the plan by reference id and name only, with
    /// no metrics.
    /// </summary>
    [DataContract]
    public class GetPlanResult : Result
    {
        /// <summary>
        /// Gets or sets plan reference ID (e.g. SKU ID)
        /// </summary>
        /// <value>The reference id.</value>
        [XmlElement("ref_id")]
        [DataMemberAttribute(Name = "ref_id")]
        public string ReferenceId { get; set; }
        
        /// <summary>
        /// Gets or sets plan name
        /// </summary>
        /// <value>The name.</value>
        [DataMemberAttribute(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }
    }
}
