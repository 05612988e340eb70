using System;

using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// SubscriptionPlanInfo
    /// </summary>
    [DataContract(Name = "subscriptionPlan")]
    [XmlRoot("subscriptionPlan")]
    public class SubscriptionPlanInfo
    {
        /// <summary>
        /// ProductId
        /// </summary>
        [DataMember(Name = "productId")]
        [XmlElement("productId")]
        public int ProductId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// UserCount
        /// </summary>
        [XmlElement("userCount")]
        [DataMember(Name = "userCount")]
        public int? UserCount { get; set; }

        /// <summary>
        /// FirstNameOnCard
        /// </summary>
        [XmlElement("firstNameOnCard")]
        [DataMember(Name = "firstNameOnCard")]
        public string FirstNameOnCard { get; set; }

        /// <summary>
        /// LastNameOnCard
        /// </summary>
        [DataMember(Name = "lastNameOnCard")]
        [XmlElement("lastNameOnCard")]
        
        public string LastNameOnCard { get; set; }

        /// <summary>
        /// Number
        /// </summary>
        [DataMember(Name = "number")]
        [XmlElement("number")]
        public string Number { get; set; }

        /// <summary>
        /// ExpirationDate
        /// </summary>
        [DataMember(Name = "expirationDate")]
        [XmlElement("expirationDate")]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Cvv
        /// </summary>
        [DataMember(Name = "cvv")]
        [XmlElement("cvv")]
        public string Cvv { get; set; }

        /// <summary>
        /// BillingAddress
        /// </summary>
        [XmlElement("address")]
        [DataMember(Name = "address")]
        public BillingAddressInfo BillingAddress { get; set; }

        /// <summary>
        /// Price
        /// </summary>
        [DataMember(Name = "price")]
        [XmlElement("price")]
        public double? Price { get; set; }

        /// <summary>
        /// CurrencyCode
        /// </summary>
        [DataMember(Name = "currencyCode")]
        [XmlElement("currencyCode")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// BillingPeriod
        /// </summary>
        [XmlElement("billingPeriod")]
        [DataMember(Name = "billingPeriod")]
        public int? BillingPeriod { get; set; }

        /// <summary>
        /// PromoCode
        /// </summary>
        [XmlElement("promoCode")]
        [DataMember(Name = "promoCode")]
        public string PromoCode { get; set; }

        /// <summary>
        /// NextAssesmentDate
        /// </summary>
        [XmlElement("nextAssesmentDate")]
        [DataMember(Name = "nextAssesmentDate")]
        public string NextAssesmentDate { get; set; }
    }
}
