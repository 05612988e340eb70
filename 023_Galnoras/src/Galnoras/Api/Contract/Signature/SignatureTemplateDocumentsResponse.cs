/*
 * Typed response listing a template's documents inside a documents array.
 */
namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Root element has no XML namespace.
    /// </summary>
    [XmlRoot("signature_template_documents_response", Namespace = "")]
    [DataContract(Name = "signature_template_documents_response")]
    public class SignatureTemplateDocumentsResponse : Response<SignatureTemplateDocumentsResult>
    {
    }
}
