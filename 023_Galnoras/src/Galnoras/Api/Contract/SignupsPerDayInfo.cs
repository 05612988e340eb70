using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Represents signups per day info
    /// </summary>
    [DataContract(Name = "signup")]
    public class SignupsPerDayInfo
    {
        /// <summary>
        /// Signups per day info constructor
        /// </summary>
        public SignupsPerDayInfo()
        {
        }
        /// <summary>
        /// Timestamp
        /// </summary>
        [DataMember(Name = "timestamp")]
        [XmlElement(ElementName="timestamp")]
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Signup count
        /// </summary>
        [DataMember(Name = "count")]
        [XmlElement(ElementName="count")]
        public int SignupCount { get; set; }
    }
}
