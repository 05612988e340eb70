/*
 * Typed sign-document response whose result carries a job id.
 */
namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Empty namespace keeps the XML root unqualified.
    /// </summary>
    [DataContract(Name = "signature_sign_document_response")]
    [XmlRoot("signature_sign_document_response", Namespace = "")]
    public class SignatureSignDocumentResponse : Response<SignatureSignDocumentResult>
    {
    }
}
