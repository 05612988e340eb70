using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for deleting a document or folder
    /// </summary>
    [XmlRoot("delete_response", Namespace = "")]
    [DataContract(Name = "delete_response")]
    public class DeleteResponse : Response<DeleteResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteResponse"/> class
        /// </summary>
        public DeleteResponse()
        {
        }
    }
}
