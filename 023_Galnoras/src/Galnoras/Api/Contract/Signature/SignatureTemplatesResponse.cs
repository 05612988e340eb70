using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature templates response
    /// </summary>
    [DataContract(Name = "signature_templates_response")]
    [XmlRootAttribute("signature_templates_response", Namespace = "")]
    public class SignatureTemplatesResponse : Response<SignatureTemplatesResult>
    {
    }
}
