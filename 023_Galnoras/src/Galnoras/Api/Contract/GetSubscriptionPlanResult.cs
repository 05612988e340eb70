using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Payments;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// On the wire SubscriptionPlans is named metrics and UserSubscription is named subscription,
    /// so wire names differ from property names.
    /// </summary>
    [DataContract]
    public class GetSubscriptionPlanResult : Result
    {
        /// <summary>
        /// Gets or sets the subscription plans
        /// </summary>
        /// <value>The plans.</value>
        [DataMember(Name = "metrics")]
        [XmlElement("metrics")]
        public ProductMetrics[] SubscriptionPlans { get; set; }
        
        /// <summary>
        /// Gets or sets the user's subscription
        /// </summary>
        /// <value>The user subscription.</value>
        [DataMember(Name = "subscription")]
        [XmlElement("subscription")]
        public SubscriptionPlanInfo UserSubscription { get; set; }
    }
}
