/*
 * Holds a certificate, name, reason, signing time and HashAlgorithmKind3 profile as plain get/set
 * pairs. The constructor routes each argument through its setter. Nothing is validated, so nulls
 * are kept as given.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class SignatureSettings
{
    private X509Certificate2 certificate;
    private string name;
    private string reason;
    private DateTime signingTime = DateTime.MinValue;
    private HashAlgorithmKind3 profile;

    public SignatureSettings(X509Certificate2 cert, string location, string reason, DateTime signDate, HashAlgorithmKind3 hashAlgorithm)
    {
        this.SetCertificate(cert);
        // The location argument is stored as the name, so GetName returns it.
        this.SetName(location);
        this.SetReason(reason);
        this.SetSigningTime(signDate);
        this.SetProfile(hashAlgorithm);
    }

    public X509Certificate2 GetCertificate() => this.certificate;

    public void SetCertificate(X509Certificate2 value) => this.certificate = value;

    public string GetName() => this.name;

    public void SetName(string value) => this.name = value;

    public string GetReason() => this.reason;

    public void SetReason(string value) => this.reason = value;

    public DateTime GetSigningTime() => this.signingTime;

    public void SetSigningTime(DateTime value) => this.signingTime = value;

    public HashAlgorithmKind3 GetProfile() => this.profile;

    public void SetProfile(HashAlgorithmKind3 value) => this.profile = value;
}
