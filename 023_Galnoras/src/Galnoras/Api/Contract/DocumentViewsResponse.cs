using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for retrieve the 20 latest views of the specified document by specific user
    /// </summary>
    [XmlRoot("docviews_response", Namespace = "")]
    [DataContract(Name = "docviews_response")]
    public class DocumentViewsResponse : Response<DocumentViewsResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentViewsResponse"/> class
        /// </summary>
        public DocumentViewsResponse()
        {
        }
    }
}
