using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="FileMoveResponse">FileMoveResponse</see>
    /// </summary>
    [DataContract]
    public class FileMoveResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileMoveResult">FileMoveResult</see> class
        /// </summary>
        public FileMoveResult()
        {
        }

        /// <summary>
        /// Gets or sets the original information about copied or moved document.
        /// </summary>
        [DataMember(Name = "src_file")]
        [XmlElement("src_file")]
        public DocumentInfo OriginalDocument { get; set; }

        /// <summary>
        /// Gets or sets the information about destination document
        /// </summary>
        [DataMember(Name = "dst_file")]
        [XmlElement("dst_file")]
        public DocumentInfo MovedDocument { get; set; }
    }
}
