using System;

using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// With no XmlRoot, XmlSerializer names the root after the class, while the data contract name
    /// is "bill".
    /// </summary>
    [DataContract(Name = "bill")]
    public class AccountBillInfo: SubscriptionPlanUsageInfo
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public AccountBillInfo()
        {
        }
	    /// <summary>
	    /// Username of enduser for whom this bill was created
	    /// </summary>
        [XmlElement("userName")]
        [DataMember(Name = "userName")]
	    public string UserName { get; set; }
	    /// <summary>
	    /// Date when bill was created
	    /// </summary>
        [DataMember(Name = "billedOn")]
        [XmlElement("billedOn")]
	    public DateTime BilledOn { get; set; }
    }
}
