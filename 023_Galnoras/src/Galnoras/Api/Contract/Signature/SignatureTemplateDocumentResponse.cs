/*
 * Typed response wrapping one template document together with its template id.
 */
namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// XML and data-contract roots share one name.
    /// </summary>
    [DataContract(Name = "signature_template_document_response")]
    [XmlRoot("signature_template_document_response", Namespace = "")]
    public class SignatureTemplateDocumentResponse : Response<SignatureTemplateDocumentResult>
    {
    }
}
