using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for performs changes in the files tree
    /// </summary>
    [XmlRoot("filemove_response", Namespace = "")]
    [DataContract(Name = "filemove_response")]
    public class FileMoveResponse : Response<FileMoveResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileMoveResponse"/> class
        /// </summary>
        public FileMoveResponse()
        {
        }
    }
}
