/*
 * Wraps a ResponderIdentity and exposes it directly, along with three byte or extension views
 * derived from it: its ASN.1 form's bytes, its subject's extensions and its encoded form.
 */
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

internal sealed class CertificateWrapper
{
    private readonly ResponderIdentity identity;

    public CertificateWrapper(ResponderIdentity identity)
    {
        this.identity = identity;
    }

    public ResponderIdentity GetCertificate()
    {
        return this.identity;
    }

    /// <summary>
    /// The bytes come from the ASN.1 form of the whole identity, not from a separately extracted
    /// key field.
    /// </summary>
    public byte[] GetPublicKeyBytes()
    {
        return this.identity.ToAsn1().GetBytes();
    }

    public System.Security.Cryptography.X509Certificates.X509ExtensionCollection GetExtensions()
    {
        return this.identity.GetSubject().GetExtensions();
    }

    public byte[] GetRawData()
    {
        return this.identity.GetEncoded();
    }
}
