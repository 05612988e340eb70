using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get referers request result
    /// </summary>
    [DataContract]
    public class GetReferersResult : Result
    {
        /// <summary>
        /// Gets or sets the referers report
        /// </summary>
        /// <value>The referers.</value>
        [XmlElement("referers")]
        [DataMember(Name = "referers")]
        public RefererInfo[] Referers { get; set; }
    }
}
