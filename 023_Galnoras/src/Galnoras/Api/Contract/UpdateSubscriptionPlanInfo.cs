using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// SubscriptionPlanInfo
    /// </summary>
    [DataContract(Name = "updateSubscriptionPlan")]
    [XmlRoot("subscriptionPlan")]
    public class UpdateSubscriptionPlanInfo
    {
        /// <summary>
        /// UserCount
        /// </summary>
        [DataMember(Name = "userCount")]
        [XmlElement("userCount")]
        public int? UserCount { get; set; }

        /// <summary>
        /// PromoCode
        /// </summary>
        [XmlElement("promoCode")]
        [DataMember(Name = "promoCode")]
        public string PromoCode { get; set; }
    }
}
