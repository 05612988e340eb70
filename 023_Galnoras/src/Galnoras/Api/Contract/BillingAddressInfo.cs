using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Models information about user billing address
    /// </summary>
    [DataContract(Name = "billing_address")]
    [XmlRoot("billing_address")]
    public class BillingAddressInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BillingAddressInfo"/> class
        /// </summary>
        public BillingAddressInfo()
        { }

        /// <summary>
        /// Address of user
        /// </summary>
        [DataMember(Name = "address1")]
        [XmlElement("address1")]
        public string Address1 { get; set; }

        /// <summary>
        /// Second line of user address
        /// </summary>
        [DataMember(Name = "address2")]
        [XmlElement("address2")]
        public string Address2 { get; set; }

        /// <summary>
        /// City of user
        /// </summary>
        [DataMember(Name = "city")]
        [XmlElement("city")]
        public string City { get; set; }

        /// <summary>
        /// Company of user
        /// </summary>
        [DataMember(Name = "company")]
        [XmlElement("company")]
        public string Company { get; set; }

        /// <summary>
        /// Country of user
        /// </summary>
        [DataMember(Name = "country")]
        [XmlElement("country")]
        public string Country { get; set; }

        /// <summary>
        /// User email
        /// </summary>
        [DataMember(Name = "email")]
        [XmlElement("email")]
        public string Email { get; set; }

        /// <summary>
        /// Fax
        /// </summary>
        [DataMember(Name = "fax")]
        [XmlElement("fax")]
        public string Fax { get; set; }

        /// <summary>
        /// User first name
        /// </summary>
        [DataMember(Name = "firstName")]
        [XmlElement("firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// User last name
        /// </summary>
        [DataMember(Name = "lastName")]
        [XmlElement("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        [DataMember(Name = "phone")]
        [XmlElement("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// State
        /// </summary>
        [DataMember(Name = "state")]
        [XmlElement("state")]
        public string State { get; set; }

        /// <summary>
        /// Zip code
        /// </summary>
        [DataMember(Name = "zip")]
        [XmlElement("zip")]
        public string Zip { get; set; }
    }
}
