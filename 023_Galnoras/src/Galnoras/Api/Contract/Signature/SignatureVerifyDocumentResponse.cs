using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents Signature verify response
    /// </summary>
    [DataContract(Name = "signature_verify_document_response")]
    [XmlRootAttribute("signature_verify_document_response", Namespace = "")]
    public class SignatureVerifyDocumentResponse : Response<SignatureVerifyDocumentResult>
    {
    }
}
