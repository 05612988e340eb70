/*
 * Holds a certificate with its subject, issuer, expiry time and digest kind, each with a getter
 * and setter. ToEntry turns the set into a SignatureSettings. The expiry defaults to
 * DateTime.MinValue, but the constructor overwrites it.
 */
using System.Security.Cryptography.X509Certificates;
using System;

internal sealed class CertificateEntry {
    X509Certificate2 certificate;
    string subject;
    string issuer;
    DateTime expiresOn = DateTime.MinValue;
    DigestHashKind kind;

    public CertificateEntry(X509Certificate2 certificate, string subject, string issuer, DateTime expiresOn, DigestHashKind kind)
    {
        this.certificate = certificate;
        this.subject = subject;
        this.issuer = issuer;
        this.expiresOn = expiresOn;
        this.kind = kind;
    }

    public X509Certificate2 GetCertificate()
    {
        X509Certificate2 value = certificate;
        return value;
    }

    public void SetCertificate(X509Certificate2 value)
    {
        certificate = value;
    }

    public string GetSubject()
    {
        string value = subject;
        return value;
    }

    public void SetSubject(string value)
    {
        subject = value;
    }

    public string GetIssuer()
    {
        string value = issuer;
        return value;
    }

    public void SetIssuer(string value)
    {
        issuer = value;
    }

    public DateTime GetExpiresOn()
    {
        DateTime value = expiresOn;
        return value;
    }

    public void SetExpiresOn(DateTime value)
    {
        expiresOn = value;
    }

    public DigestHashKind GetKind()
    {
        DigestHashKind value = kind;
        return value;
    }

    public void SetKind(DigestHashKind value)
    {
        kind = value;
    }

    internal SignatureSettings ToEntry()
    {
        // The digest kind moves between the two enum types by member name, not by number.
        // Enum.Parse throws ArgumentException when HashAlgorithmKind3 has no member of that name.
        // For an undefined kind value, Enum.GetName returns null and Enum.Parse throws
        // ArgumentNullException.
        SignatureSettings settings = new SignatureSettings(certificate, subject, issuer, expiresOn, (HashAlgorithmKind3)(Enum.Parse(typeof(HashAlgorithmKind3), Enum.GetName(typeof(DigestHashKind), kind))));

        return settings;
    }
}
