using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get jobs documents request result
    /// </summary>
    [DataContract]
    public class GetJobsDocumentsResult : Result
    {
        /// <summary>
        /// Gets or sets the number of items in result
        /// </summary>
        /// <value>The count.</value>
        [XmlElement("count")]
        [DataMember(Name = "count")]
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets entries array where each entry is a set of document URLs in all available output formats
        /// </summary>
        /// <value>The entries.</value>
        [XmlArray("entries")]
        [XmlArrayItem("entry")]
        [DataMember(Name = "entries")]
        public JobDocumentsEntry[] Entries { get; set; }
    }
}
