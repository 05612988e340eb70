using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Decompress request result
    /// </summary>
    [DataContract]
    public class DecompressRequestResult : IResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DecompressRequestResult"/> class
        /// </summary>
        public DecompressRequestResult()
        { 
        }

        /// <summary>
        /// List of output containing documents
        /// </summary>
        [DataMember(Name = "files")]
        [XmlElement("files")]
        public DocumentIdentity[] ContainingFiles { get; set; }
    }
}
