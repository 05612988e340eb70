using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get subscription plan usage request result
    /// </summary>
    [DataContract]
    public class GetSubscriptionPlanUsageResult : Result
    {
        /// <summary>
        /// Gets or sets subscription plan for this user
        /// </summary>
        /// <value>The subscription plan.</value>
        [DataMemberAttribute(Name = "subscription_plan")]
        [XmlElement("subscription_plan")]
        public SubscriptionPlanUsageInfo SubscriptionPlan { get; set; }
        
        /// <summary>
        /// Gets or sets usage information
        /// </summary>
        /// <value>The usage.</value>
        [DataMemberAttribute(Name = "usage")]
        [XmlElement("usage")]
        public SubscriptionPlanUsageInfo Usage { get; set; }

        /// <summary>
        /// Gets or sets last usage reset date in YYYY-MM-DD format (e.g. 2012-10-29)
        /// </summary>
        /// <value>The last reset date.</value>
        [DataMemberAttribute(Name = "last_reset_date")]
        [XmlElement("last_reset_date")]
        public string LastResetDate { get; set; } 
    }
}
