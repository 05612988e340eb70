using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
	/// Provides API method for adding document to the specific job
    /// </summary>
    [XmlRoot("jobdoc_response", Namespace = "")]
    [DataContract(Name = "jobdoc_response")]
	public class AddJobDocumentResponse : Response<AddJobDocumentResult>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AddJobDocumentResponse"/> class
        /// </summary>
		public AddJobDocumentResponse()
		{
		}
	}
}
