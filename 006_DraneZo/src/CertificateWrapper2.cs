/*
 * Holds one KeyPair2 and exposes it, its raw bytes, an extension collection taken from its primary
 * key and bytes taken from its sequence form, each computed anew on every call.
 */
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateWrapper2
{
    private readonly KeyPair2 cert_;

    public CertificateWrapper2(KeyPair2 cert)
    {
        cert_ = cert;
    }

    public KeyPair2 GetCertificate()
    {
        return this.cert_;
    }

    public byte[] GetPublicKeyBytes()
    {
        return this.cert_.ToSequence().dxvk();
    }

    public X509ExtensionCollection GetExtensions()
    {
        return this.cert_.PrimaryKey().gbvj();
    }

    public byte[] GetRawData()
    {
        return this.cert_.ToBytes();
    }
}
