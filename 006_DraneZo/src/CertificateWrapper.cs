/*
 * Wraps a ParameterBundle and caches its header at construction. It exposes the extensions both as
 * CertificateView objects and as an X509ExtensionCollection, and equality and hashing defer to the
 * bundle.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

#nullable disable

internal sealed class CertificateWrapper
{
  private readonly ParameterBundle certificate;
  private readonly CertificateHeader header;

  public CertificateWrapper(ParameterBundle a)
  {
    this.certificate = a;
    this.header = a.GetHeader();
  }

  public ParameterBundle GetCertificate()
  {
    return this.certificate;
  }

  public CertificateView[] GetExtensions()
  {
    AsnElement sequence = this.header.GetExtensionSequence();
    // There is one view per child of the extension sequence, each wrapped through
    // CertificateRequestInfo; an empty sequence gives an empty array.
    CertificateView[] views = new CertificateView[sequence.GetChildCount()];
    for (int index = 0; index != views.Length; ++index)
      views[index] = new CertificateView(new CertificateRequestInfo(sequence[index]));
    return views;
  }

  public X509ExtensionCollection GetX509Extensions()
  {
    return this.header.GetExtensions();
  }

  public override bool Equals(object a)
  {
    if (a == this)
      return true;
    // A wrapper is equal only to another wrapper over an equal bundle, which keeps it consistent
    // with GetHashCode.
    return a is CertificateWrapper other && this.certificate.Equals((object) other.certificate);
  }

  public override int GetHashCode()
  {
    return this.certificate.GetHashCode();
  }
}
