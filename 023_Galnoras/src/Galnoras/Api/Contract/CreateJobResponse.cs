using System.Xml.Serialization;
using Galnoras.Api.Contract;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Provides API method for create job
    /// </summary>
	[XmlRoot ("createjob_response", Namespace = "")]
    [DataContract(Name= "createjob_response")]
    public class CreateJobResponse : Response<CreateJobResult>
	{
	    /// <summary>
        /// Initializes a new instance of the <see cref="CreateJobResponse"/> class
        /// </summary>
        public CreateJobResponse()
        {
        }
	}
}
