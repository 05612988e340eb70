/*
 * Typed response returning one template field with its template, document and recipient ids.
 */
namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContract(Name = "signature_template_field_response")]
    [XmlRoot("signature_template_field_response", Namespace = "")]
    public class SignatureTemplateFieldResponse : Response<SignatureTemplateFieldResult>
    {
    }
}
