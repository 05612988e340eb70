using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get stats request result
    /// </summary>
    [DataContract]
    public class GetStatisticsResult : Result
    {
        /// <summary>
        /// Gets or sets statistics totals
        /// </summary>
        /// <value>The totals.</value>
        [DataMember(Name = "totals")]
        [XmlIgnore]
        public Dictionary<string, int> Totals { get; set; }

        /// <summary>
        /// Gets or sets information breakdown per 24 hrs and previous 24-48 hrs
        /// </summary>
        /// <value>The breakdown.</value>
        [DataMember(Name = "breakdown")]
        [XmlElement("breakdown")]
        public StatisticsBreakdown Breakdown { get; set; }
    }
}
