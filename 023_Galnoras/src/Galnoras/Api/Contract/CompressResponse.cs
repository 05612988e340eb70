using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for compressing <see cref="DocumentInfo">document</see> to archive file (zip, cab or tar)
    /// </summary>
    [XmlRoot("compress_response", Namespace = "")]
    [DataContract(Name = "compress_response")]
    public class CompressResponse : Response<CompressRequestResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompressResponse"/> class
        /// </summary>
        public CompressResponse()
        {
        }
    }
}
