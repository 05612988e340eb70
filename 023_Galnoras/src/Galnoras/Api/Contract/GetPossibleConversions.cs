using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// This is a result type despite its name, and GetPossibleConversionsResponse wraps it.
    /// </summary>
    [DataContract]
    public class GetPossibleConversions : Result
    {
        /// <summary>
        /// Gets or sets file types the document can be converted to
        /// </summary>
        /// <value>The possible conversions.</value>
        [DataMemberAttribute(Name = "possibleConversions")]
        [XmlArray("possibleConversions")]
        [XmlArrayItem("possibleConversion")]
        public FileType[] PossibleConversions { get; set; }
    }
}
