/*
 * Holds the details for one signature: an X509 certificate, two signer strings, a signing time and
 * a DigestAlgorithm policy. The constructor stores all five through their setters, and get and set
 * methods expose each field.
 */
using System;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// The fields are mutable and unchecked; null strings and a null certificate are stored as given.
/// </summary>
internal sealed class SigningInfo
{
    public SigningInfo(X509Certificate2 certificate, string signerName, string signerContact, DateTime signingTime, DigestAlgorithm policy)
    {
        this.SetCertificate(certificate);
        this.SetSignerName(signerName);
        this.SetSignerContact(signerContact);
        this.SetSigningTime(signingTime);
        this.SetPolicy(policy);
    }

    public X509Certificate2 GetCertificate()
    {
        return this.certificate;
    }

    public void SetCertificate(X509Certificate2 certificate)
    {
        this.certificate = certificate;
    }

    public string GetSignerContact()
    {
        return this.signerName;
    }

    public void SetSignerName(string signerName)
    {
        this.signerName = signerName;
    }

    public string GetSignerName()
    {
        return this.signerContact;
    }

    public void SetSignerContact(string signerContact)
    {
        this.signerContact = signerContact;
    }

    public DateTime GetSigningTime()
    {
        return this.signingTime;
    }

    public void SetSigningTime(DateTime signingTime)
    {
        this.signingTime = signingTime;
    }

    public DigestAlgorithm GetPolicy()
    {
        return this.policy;
    }

    public void SetPolicy(DigestAlgorithm policy)
    {
        this.policy = policy;
    }

    private X509Certificate2 certificate;

    private string signerName;

    private string signerContact;

    /// <summary>
    /// This initial value never survives construction, because the only constructor calls
    /// SetSigningTime.
    /// </summary>
    private DateTime signingTime = DateTime.MinValue;

    private DigestAlgorithm policy;
}
