using System.Runtime.Serialization;
using Galnoras.Common;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// WS resource contains the result of requesting job documents
    /// </summary>    
    [DataContract]
    public class GetJobDocumentsResult : JobDocumentsEntry, IResult
    {
        /// <summary>
        /// Gets or sets job status
        /// </summary>
        /// <value>The job status.</value>
        [DataMember(Name = "job_status")]
        [XmlElement("job_status")]        
        public JobStatus JobStatus { get; set; }
    }
}
