using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
    /// The result part of the <see cref="CreateJobResponse">CreateJobResponse</see>
	/// </summary>
    [DataContract]
    public class CreateJobResult : Result
    {
		/// <summary>
        /// Initializes a new instance of the <see cref="CreateJobResult">CreateJobResult</see> class
		/// </summary>
        public CreateJobResult()
		{
		}

        /// <summary>
        /// Gets or sets the job id
        /// </summary>
        [DataMember(Name = "job_id")]
        [XmlElement("job_id")]
        public decimal JobId { get; set; }

        /// <summary>
        /// Gets or sets the job global unique identifier
        /// </summary>
        [DataMember(Name = "job_guid")]
        [XmlElement("job_guid")]
        public string JobGuid { get; set; }
    }
}
