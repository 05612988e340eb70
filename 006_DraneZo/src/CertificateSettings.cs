/*
 * Holds a certificate and its accompanying values in mutable fields, each with a getter and setter
 * pair, and converts them to signature options. The accessor names differ from the constructor
 * parameters. The password accessors read and write the value passed as thumb, and the alias
 * accessors the distinguished names. The expiry accessors hold the start date, and the key storage
 * accessors the subscription plan.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateSettings
{
    private X509Certificate2 _licenseCert;
    private string _thumb;
    private string _distinguishedNames;
    private SubscriptionPlan _licenseType;
    private DateTime _startDate = DateTime.MinValue;

    public CertificateSettings(X509Certificate2 licenseCert, string thumb, string distinguishedNames, DateTime startDate, SubscriptionPlan licenseType)
    {
        _licenseCert = licenseCert;
        _thumb = thumb;
        _distinguishedNames = distinguishedNames;
        _startDate = startDate;
        _licenseType = licenseType;
    }

    public X509Certificate2 GetCertificate()
    {
        var res = _licenseCert;
        return res;
    }

    public void SetCertificate(X509Certificate2 licenseCert)
    {
        _licenseCert = licenseCert;
    }

    public string GetPassword()
    {
        var res = _thumb;
        return res;
    }

    public void SetPassword(String thumb)
    {
        _thumb = thumb;
    }

    public String GetAlias()
    {
        var res = _distinguishedNames;
        return res;
    }

    public void SetAlias(string distinguishedNames)
    {
        _distinguishedNames = distinguishedNames;
    }

    public DateTime GetExpiry()
    {
        var res = _startDate;
        return res;
    }

    public void SetExpiry(DateTime startDate)
    {
        _startDate = startDate;
    }

    public SubscriptionPlan GetKeyStorage()
    {
        var res = _licenseType;
        return res;
    }

    public void SetKeyStorage(SubscriptionPlan licenseType)
    {
        _licenseType = licenseType;
    }

    internal SignatureSettings ToOptions()
    {
        // The plan is converted to HashAlgorithmKind3 by member name, so that enum needs a member
        // with the same name. Enum.Parse throws if it has none, and an undefined plan value gives
        // a null name, which also throws.
        var res = new SignatureSettings(_licenseCert, _thumb, _distinguishedNames, _startDate, (HashAlgorithmKind3)Enum.Parse(typeof(HashAlgorithmKind3), Enum.GetName(typeof(SubscriptionPlan), _licenseType)));
        return res;
    }
}
