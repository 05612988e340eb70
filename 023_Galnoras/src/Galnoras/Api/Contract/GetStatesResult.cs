using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Galnoras.Payments;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List states request result
    /// </summary>
    [DataContract]
    public class GetStatesResult : Result
    {
        /// <summary>
        /// Gets or sets array of states
        /// </summary>
        /// <value>The states.</value>
        [XmlElement("states")]
        [DataMember(Name = "states")]
        public State[] States { get; set; }
    }
}
