using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template response
    /// </summary>
    [DataContract(Name = "signature_template_response")]
    [XmlRootAttribute("signature_template_response", Namespace = "")]
    public class SignatureTemplateResponse : Response<SignatureTemplateResult>
    {
    }
}
