using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// The result part of the <see cref="ConvertResponse">ConvertResponse</see>
	/// </summary>
	[DataContract]
	public class ConvertRequestResult : Result
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConvertRequestResult">ConvertRequestResult</see> class
		/// </summary>
		public ConvertRequestResult()
		{
		}
    
        /// <summary>
        /// Gets or sets the job id
        /// </summary>
        [DataMember(Name = "job_id")]
        [XmlElement("job_id")]
        public decimal JobId { get; set; }
    }
}
