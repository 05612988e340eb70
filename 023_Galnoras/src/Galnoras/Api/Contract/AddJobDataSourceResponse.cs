using System.Xml.Serialization;
using Galnoras.Api.Contract;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Provides API method for adding data source to the specific job
    /// </summary>
	[XmlRoot ("jobds_response", Namespace = "")]
    [DataContract(Name= "jobds_response")]
    public class AddJobDataSourceResponse : Response<AddJobDataSourceResult>
	{
	    /// <summary>
        /// Initializes a new instance of the <see cref="AddJobDataSourceResponse"/> class
        /// </summary>
        public AddJobDataSourceResponse()
        {
        }
	}
}
