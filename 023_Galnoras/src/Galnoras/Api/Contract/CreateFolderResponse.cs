using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Represents API response for the 'createfolder' method 
    /// </summary>
    [XmlRoot("createfolder_response", Namespace = "")]
    [DataContract(Name = "createfolder_response")]
    public class CreateFolderResponse : Contract.Response<CreateFolderResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFolderResponse"/> class
        /// </summary>
        public CreateFolderResponse()
        {
        }
    }
}
