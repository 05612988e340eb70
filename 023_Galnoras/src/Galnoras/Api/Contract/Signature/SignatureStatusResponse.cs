/*
 * Status response using the plain Result type, so it adds no payload fields.
 */
namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [XmlRoot("signature_status_response", Namespace = "")]
    [DataContract(Name = "signature_status_response")]
    public class SignatureStatusResponse : Response<Result>
    {
    }
}
