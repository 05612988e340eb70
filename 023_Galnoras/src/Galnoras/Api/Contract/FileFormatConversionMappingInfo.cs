using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Information about supported conversion type
    /// </summary>
    [DataContract(Name = "file_format_conversion_mapping_info")]
    public class FileFormatConversionMappingInfo
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="FileFormatConversionMappingInfo"/> class
        /// </summary>
        public FileFormatConversionMappingInfo() {}
        
        /// <summary>
        /// Source format
        /// </summary>
        [DataMember(Name = "format")]
        [System.Xml.Serialization.XmlElement("format")]
        public string Format { get; set; }
        
        /// <summary>
        /// Gets or sets the format description.
        /// </summary>
        [System.Xml.Serialization.XmlElement("description")]
        [DataMember(Name = "description")]
        public string Description { get; set; }
                
        /// <summary>
        /// List of supported output formats for this source format
        /// </summary>
        [DataMember(Name = "supported_output_formats")]
        [System.Xml.Serialization.XmlArray("supported_output_formats")]
        [System.Xml.Serialization.XmlArrayItem("format")]
        public FileFormatInfo[] SupportedOutputFormats { get; set; }
    }
}
