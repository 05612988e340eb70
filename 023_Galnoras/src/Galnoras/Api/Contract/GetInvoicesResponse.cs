using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List of invoices request
    /// </summary>
    [XmlRoot("invoices_response", Namespace = "")]
    [DataContract(Name = "invoices_response")]
    public class GetInvoicesResponse : Response<GetInvoiceResult>
    {
    }
}
