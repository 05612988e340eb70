using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for retrieving current user status for the document 
    /// </summary>
    [XmlRoot("userstatus_response", Namespace = "")]
    [DataContract(Name = "userstatus_response")]
    public class DocumentUserStatusResponse : Response<DocumentUserStatusResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUserStatusResponse"/> class
        /// </summary>
        public DocumentUserStatusResponse()
        {
        }
    }
}
