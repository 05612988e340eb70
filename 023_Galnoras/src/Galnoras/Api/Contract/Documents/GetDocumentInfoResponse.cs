using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Documents
{
    /// <summary>
    /// Represents API response for the 'GetDocumentInfo' method
    /// </summary>
    [XmlRoot("docinfo_response", Namespace = "")]
    [DataContract(Name = "docinfo_response")]
    public class GetDocumentInfoResponse : Response<GetDocumentInfoResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDocumentInfoResponse"/> class
        /// </summary>
        public GetDocumentInfoResponse()
        {
        }
    }
}
