using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template fields response
    /// </summary>
    [DataContract(Name = "signature_template_fields_response")]
    [XmlRootAttribute("signature_template_fields_response", Namespace = "")]
    public class SignatureTemplateFieldsResponse : Response<SignatureTemplateFieldsResult>
    {
    }
}
