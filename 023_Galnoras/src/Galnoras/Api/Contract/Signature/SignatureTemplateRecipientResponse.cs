using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template recipient response
    /// </summary>
    [DataContract(Name = "signature_template_recipient_response")]
    [XmlRootAttribute("signature_template_recipient_response", Namespace = "")]
    public class SignatureTemplateRecipientResponse : Response<SignatureTemplateRecipientResult>
    {
    }
}
