using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for retrieving current user access to document 
    /// </summary>
    [XmlRoot("docaccess_response", Namespace = "")]
    [DataContract(Name = "docaccess_response")]
    public class DocumentAccessInfoResponse : Response<DocumentAccessInfoResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentAccessInfoResponse"/> class
        /// </summary>
        public DocumentAccessInfoResponse()
        {
        }
    }
}
