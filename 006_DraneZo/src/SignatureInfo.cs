/*
 * Holds the details of one signature: a certificate, signer name, reason, signing time and policy.
 * Each is kept in a mutable field with internal getters and setters. The constructor sets every
 * value through those setters. None of the setters check their input, so nulls and default dates
 * are stored exactly as given.
 */
using System.Security.Cryptography.X509Certificates;
using System;

internal sealed class SignatureInfo
{
    private System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
    private string signerName;
    private string reason;
    private SigningPolicy policy;
    private System.DateTime signingTime = System.DateTime.MinValue;

    /// <summary>
    /// All five values are required here. The signing time passed in replaces the MinValue start
    /// value.
    /// </summary>
    public SignatureInfo(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string signerName, string reason, System.DateTime signingTime, SigningPolicy policy)
    {
        SetCertificate(certificate);
        SetSignerName(signerName);
        SetReason(reason);
        SetSigningTime(signingTime);
        SetPolicy(policy);
    }

    internal System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate()
    {
        return certificate;
    }

    /// <summary>
    /// Only the reference is stored, so the caller and this object share the same certificate
    /// instance.
    /// </summary>
    internal void SetCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 value)
    {
        certificate = value;
    }

    internal string GetSignerName()
    {
        return signerName;
    }

    internal void SetSignerName(string value)
    {
        signerName = value;
    }

    internal string GetReason()
    {
        return reason;
    }

    internal void SetReason(string value)
    {
        reason = value;
    }

    internal System.DateTime GetSigningTime()
    {
        return signingTime;
    }

    internal void SetSigningTime(System.DateTime value)
    {
        signingTime = value;
    }

    internal SigningPolicy GetPolicy()
    {
        return policy;
    }

    internal void SetPolicy(SigningPolicy value)
    {
        policy = value;
    }
}
