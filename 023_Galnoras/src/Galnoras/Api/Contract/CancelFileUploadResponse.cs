using System.Xml.Serialization;
using Galnoras.Api.Contract;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Provides API method for cancelling a file upload
    /// </summary>
	[XmlRoot ("cancelFileUpload_response", Namespace = "")]
    [DataContract(Name= "cancelFileUpload_response")]
    public class CancelFileUploadResponse : Response<CancelFileUploadResult>
	{
	    /// <summary>
        /// Initializes a new instance of the <see cref="CancelFileUploadResponse"/> class
        /// </summary>
        public CancelFileUploadResponse()
        {
        }
	}
}
