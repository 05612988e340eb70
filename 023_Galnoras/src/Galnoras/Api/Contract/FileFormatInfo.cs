using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Holds information about specific file format and it's conversion capabilities
    /// </summary>
    [DataContract(Name = "file_format_info")]
    public class FileFormatInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileFormatInfo"/> class
        /// </summary>
        public FileFormatInfo() { }

        /// <summary>
        /// Gets or sets the format short name
        /// </summary>
        [DataMember(Name = "format")]
        [System.Xml.Serialization.XmlElement("format")]
        public string Format { get; set; }
        
        /// <summary>
        /// Gets or sets the format description.
        /// </summary>
        [DataMember(Name = "description")]
        [System.Xml.Serialization.XmlElement("description")]
        public string Description { get; set; }
    }
}
