using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Payments;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get invoices request result
    /// </summary>
    [DataContract]
    public class GetInvoiceResult : Result
    {
        /// <summary>
        /// Gets or sets the user invoices
        /// </summary>
        /// <value>The invoices.</value>
        [XmlElement("invoices")]
        [DataMember(Name = "invoices")]        
        public Invoice[] Invoices { get; set; }
    }
}
