/*
 * Thin wrapper that forwards each accessor to the wrapped certificate data. GetEncodedValue builds
 * a new SigningCertificate on every call rather than caching it.
 */
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateProxy
{
	private readonly CertificateData certificate;

	public CertificateProxy(CertificateData certificate)
	{
		this.certificate = certificate;
	}

	public X509ExtensionCollection GetExtensions()
	{
		return certificate.dyzc();
	}

	public SigningCertificate GetEncodedValue()
	{
		return new SigningCertificate(certificate.dyza());
	}

	public PublicKeyValue GetPublicKey()
	{
		return certificate.dyze();
	}

	public Asn1Node GetPrivateKey()
	{
		return certificate.dyzd();
	}
}
