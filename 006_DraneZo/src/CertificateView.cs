/// <summary>
/// Passes every accessor through to the wrapped CertificateRequestInfo under a different name: the
/// signature comes from GetKeyInfo and the validity from Encode. GetPublicKey builds a new
/// CertificateKey from the subject on each call.
/// </summary>
internal sealed class CertificateView {
    private readonly CertificateRequestInfo request;
    public CertificateView(CertificateRequestInfo request) {
        this.request = request;
    }
    public System.Security.Cryptography.X509Certificates.X509ExtensionCollection GetExtensions() {
        return request.GetExtensions();
    }
    public CertificateKey GetPublicKey() {
        return new CertificateKey(request.GetSubject());
    }
    public OcspResponseItem GetSignature() {
        return request.GetKeyInfo();
    }
    public AsnElement GetValidity() {
        return request.Encode();
    }
}
