using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// UpdateJobResponse
    /// </summary>
    [XmlRoot("updatejob_response", Namespace = "")]
    [DataContract(Name = "updatejob_response")]
    public class UpdateJobResponse : Response<UpdateJobResult>
    {
    }

    /// <summary>
    /// UpdateJobResult
    /// </summary>
    [DataContract]
    public class UpdateJobResult : Result
    {
        /// <summary>
        /// JobId
        /// </summary>
        [DataMember(Name = "job_id")]
        [XmlElement("job_id")]
        public decimal JobId { get; set; }
    }
}
