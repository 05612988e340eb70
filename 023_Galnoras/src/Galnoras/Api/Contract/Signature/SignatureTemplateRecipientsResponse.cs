using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template recipients response
    /// </summary>
    [DataContract(Name = "signature_template_recipients_response")]
    [XmlRootAttribute("signature_template_recipients_response", Namespace = "")]
    public class SignatureTemplateRecipientsResponse : Response<SignatureTemplateRecipientsResult>
    {
    }
}
