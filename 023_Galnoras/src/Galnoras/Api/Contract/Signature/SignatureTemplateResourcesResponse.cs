using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template resources response
    /// </summary>
    [DataContract(Name = "signature_template_resources_response")]
    [XmlRootAttribute("signature_template_resources_response", Namespace = "")]
    public class SignatureTemplateResourcesResponse : Response<SignatureTemplateResourcesResult>
    {
    }
}
