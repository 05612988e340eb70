namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Signature Sign Document Status Response
    /// </summary>
    [XmlRoot("signature_sign_documents_response", Namespace = "")]
    [DataContract(Name = "signature_sign_documents_response")]
    public class SignatureSignDocumentStatusResponse : Response<SignatureSignDocumentStatusResult>
    {
    }
}
