/*
 * Holds a certificate together with an alias, a location, a timestamp and a signer, so they can
 * travel as one mutable record. The constructor fills every field through the setters, and each
 * getter returns the stored reference as it is.
 */
using System;

internal sealed class CertificateInfo
{
    #region Fields

    private System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
    private string alias;
    private string location;
    /// <summary>
    /// Starts at DateTime.MinValue, but the constructor always replaces it with the timestamp
    /// argument.
    /// </summary>
    private DateTime timestamp = DateTime.MinValue;
    private Signer signer;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// No argument is checked, so nulls are stored as given and come back from the getters
    /// unchanged.
    /// </summary>
    public CertificateInfo(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string alias, string location, DateTime timestamp, Signer signer)
    {
        this.SetCertificate(certificate);
        this.SetAlias(alias);
        this.SetLocation(location);
        this.SetTimestamp(timestamp);
        this.SetSigner(signer);
    }

    #endregion

    #region Public Methods and Operators

    public System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate()
    {
        return this.certificate;
    }

    public void SetCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 value)
    {
        this.certificate = value;
    }

    public string GetAlias()
    {
        return this.alias;
    }

    public void SetAlias(string value)
    {
        this.alias = value;
    }

    public string GetLocation()
    {
        return this.location;
    }

    public void SetLocation(string value)
    {
        this.location = value;
    }

    public DateTime GetTimestamp()
    {
        return this.timestamp;
    }

    public void SetTimestamp(DateTime value)
    {
        this.timestamp = value;
    }

    public Signer GetSigner()
    {
        return this.signer;
    }

    public void SetSigner(Signer value)
    {
        this.signer = value;
    }

    #endregion
}
