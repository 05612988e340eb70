using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Provides API method for decompressing archive files (zip, cab or tar) and saving all output objects to the galnoras cloud storage
    /// </summary>
    [XmlRoot("decompress_response", Namespace = "")]
    [DataContract(Name = "decompress_response")]
    public class DecompressResponse : Response<DecompressRequestResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DecompressResponse"/> class
        /// </summary>
        public DecompressResponse()
        {
        }
    }
}
