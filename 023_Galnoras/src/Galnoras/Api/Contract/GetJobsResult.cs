using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get jobs request result
    /// </summary>
    [DataContract(Name = "result")]
    public class GetJobsResult : Result
    {
        /// <summary>
        /// Gets or sets the number of items in result
        /// </summary>
        /// <value>The count.</value>
        [XmlElement("count")]
        [DataMemberAttribute(Name = "count")]
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets array of job items
        /// </summary>
        /// <value>The jobs.</value>
        [XmlArray("jobs")]
        [XmlArrayItem("jobs")]
        [DataMemberAttribute(Name = "jobs")]
        public JobInfo[] Jobs { get; set; }
    }
}
