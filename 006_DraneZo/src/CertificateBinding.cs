/// <summary>
/// Связывает сертификат подписи с дополнительными параметрами.
/// </summary>
internal sealed class CertificateBinding
{
    /// <summary>
    /// Signing certificate
    /// </summary>
    internal readonly System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
    /// <summary>
    /// Kept next to the certificate so both are passed around as one unit; neither value is checked
    /// for null.
    /// </summary>
    internal readonly EncryptionLevel keyMaterial;

    /// <summary>
    /// Создает связку сертификата и параметров.
    /// </summary>
    /// <param name="digitalSignatureCert"></param>
    public CertificateBinding(System.Security.Cryptography.X509Certificates.X509Certificate2 digitalSignatureCert, EncryptionLevel keyMaterial)
    {
        this.certificate = digitalSignatureCert;
        this.keyMaterial = keyMaterial;
    }
} // class: CertificateBinding
