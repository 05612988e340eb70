/*
 * Checks whether an X.509 certificate has been revoked, using OCSP, a CRL or both, as chosen by
 * the injected ValidationOptions. Validate first returns Undefined when validation is switched off
 * or, with chain checking on, when the chain is not longer than one, and otherwise dispatches to
 * one of four strategies. Each strategy yields a ValidationResult whose status is Valid, Invalid
 * or Undefined, with messages taken from StringTable5. The OCSP path reads the responder address
 * from the certificate, resolves the issuer and matches responses by serial number. The CRL path
 * reads a distribution URL, downloads the list and scans it for the serial.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using DraneZo.Security;

internal sealed class CertificateValidator
{
    /// <summary>
    /// Set once by the constructor; the options supply the mode, the method and the request timeout
    /// shared by both the OCSP and CRL downloads.
    /// </summary>
    private readonly ValidationOptions options;
    private readonly CertificateChainResolver chainResolver;
    private readonly CertificateChainBuilder chainBuilder;

    internal CertificateValidator(ValidationOptions options, CertificateChainResolver chainResolver, CertificateChainBuilder chainBuilder)
    {
        this.options = options;
        this.chainResolver = chainResolver;
        this.chainBuilder = chainBuilder;
    }

    internal DraneZo.Security.ValidationResult Validate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        if (this.options.ValidationMode == ValidationMode.None)
        {
            DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            return result;
        }

        // With chain checking on, a certificate whose chain builds to one element or fewer is left
        // Undefined and no network request is made.
        if (this.options.CheckCertificateChain && !this.chainBuilder.IsChainLongerThanOne(certificate))
        {
            DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            return result;
        }

        switch (this.options.ValidationMethod)
        {
            case ValidationMethod.Auto:
                return ValidateAuto(certificate);
            case ValidationMethod.All:
                return ValidateAll(certificate);
            case ValidationMethod.Ocsp:
                return ValidateViaOcsp(certificate);
            case ValidationMethod.Crl:
                return ValidateViaCrl(certificate);
            default:
                // An unrecognised method gets a fresh result with no status set here.
                return new DraneZo.Security.ValidationResult();
        }
    }

    private DraneZo.Security.ValidationResult ValidateAll(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        // Both checks always run, CRL first, so a network failure in one does not skip the other.
        DraneZo.Security.ValidationResult crlResult = ValidateViaCrl(certificate);
        DraneZo.Security.ValidationResult ocspResult = ValidateViaOcsp(certificate);

        if (crlResult.Status == ValidationStatus.Valid && ocspResult.Status == ValidationStatus.Valid)
        {
            DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Valid);
            return result;
        }

        // Invalid outranks Undefined, and the CRL message is preferred when both are Invalid; e.g.
        // CRL Valid and OCSP Invalid gives Invalid with the OCSP message.
        if (crlResult.Status == ValidationStatus.Invalid || ocspResult.Status == ValidationStatus.Invalid)
        {
            DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Invalid);
            result.SetMessage(crlResult.Status == ValidationStatus.Invalid ? crlResult.Message : ocspResult.Message);
            return result;
        }

        if (crlResult.Status == ValidationStatus.Undefined || ocspResult.Status == ValidationStatus.Undefined)
        {
            DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            result.SetMessage(crlResult.Status == ValidationStatus.Undefined ? crlResult.Message : ocspResult.Message);
            return result;
        }

        return new DraneZo.Security.ValidationResult();
    }

    /// <summary>
    /// OCSP is tried first and its result is returned whenever it is decisive, whether Valid or
    /// Invalid; the CRL is consulted only when OCSP is Undefined.
    /// </summary>
    private DraneZo.Security.ValidationResult ValidateAuto(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        DraneZo.Security.ValidationResult ocspResult = ValidateViaOcsp(certificate);
        if (ocspResult.Status != ValidationStatus.Undefined)
        {
            return ocspResult;
        }

        DraneZo.Security.ValidationResult crlResult = ValidateViaCrl(certificate);
        if (crlResult.Status != ValidationStatus.Undefined)
        {
            return crlResult;
        }

        DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
        result.SetStatus(ValidationStatus.Undefined);
        // Neither source decided, so both messages are formatted into one so the caller sees why
        // each failed.
        result.SetMessage(string.Format(StringTable5.Lookup(-844444938), ocspResult.Message, crlResult.Message));
        return result;
    }

    private string GetCrlUrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        // Returns an empty string when the certificate lacks the looked-up extension.
        System.Security.Cryptography.X509Certificates.X509Extension ext = certificate.Extensions[StringTable5.Lookup(-844444936)];
        if (ext == null) return string.Empty;

        byte[] raw = ext.RawData;
        // ASCII decoding maps each byte to exactly one char, so an index found in text points at
        // the same position in raw.
        string text = System.Text.Encoding.ASCII.GetString(raw);
        int idx = text.IndexOf(StringTable5.Lookup(-844900711), System.StringComparison.OrdinalIgnoreCase);
        if (idx >= 0)
        {
            int len = -1;
            // The length byte sits just before the match; it is accepted when preceded by 0x86 and
            // below 0x80, or when 0x86 and 0x81 precede it. E.g. match at index 10 with
            // raw[8]=0x86 and raw[9]=0x20 gives len 32 and returns text.Substring(10, 32) if 42
            // does not exceed the text length.
            if (idx >= 2 && raw[idx - 2] == 0x86 && raw[idx - 1] < 0x80) len = raw[idx - 1];
            else if (idx >= 3 && raw[idx - 3] == 0x86 && raw[idx - 2] == 0x81) len = raw[idx - 1];
            if (len >= 0 && idx + len <= text.Length) return text.Substring(idx, len);
            // Without a usable length, everything from the match to the end is taken, minus
            // trailing NUL and line-break characters.
            return text.Substring(idx).TrimEnd('\0', '\r', '\n');
        }

        return string.Empty;
    }

    /// <summary>
    /// Scans every extension for the one whose OID equals the looked-up value, parses it as ASN.1,
    /// and returns the ASCII value of the first child whose first element carries the matching
    /// object identifier; an empty extension or no match gives an empty string.
    /// </summary>
    public static string FindOcspUrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        string url = string.Empty;
        foreach (System.Security.Cryptography.X509Certificates.X509Extension ext in certificate.Extensions)
        {
            if (ext.Oid.Value == StringTable5.Lookup(-844347898))
            {
                Asn1Node der = new Asn1Node(ext.RawData);
                if (der.GetCount() == 0L) return string.Empty;
                for (int i = 0; i < der.GetCount(); i++)
                {
                    if (der[i][0].GetObjectIdentifier() == StringTable5.Lookup(-844348303) && DerHelper.TryReadAscii(der[i][1], out url)) return url;
                }
            }
        }
        return string.Empty;
    }

    private DraneZo.Security.ValidationResult ValidateViaCrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        bool revoked, unknown;
        // A true return means the CRL was actually read, so revoked alone decides between Invalid
        // and Valid.
        if (this.TryCheckCrl(certificate, out revoked, out unknown))
        {
            var result = new DraneZo.Security.ValidationResult();
            result.SetStatus(revoked ? ValidationStatus.Invalid : ValidationStatus.Valid);
            result.SetMessage(revoked ? StringTable5.Lookup(-844445048) : string.Empty);
            return result;
        }

        var incomplete = new DraneZo.Security.ValidationResult();
        incomplete.SetStatus(ValidationStatus.Undefined);
        string message = StringTable5.Lookup(-844445008);
        // When the download failed with a network error or cancellation, a suffix is appended to
        // the base message.
        incomplete.SetMessage(unknown ? message + StringTable5.Lookup(-844444820) : message);
        return incomplete;
    }

    private DraneZo.Security.ValidationResult ValidateViaOcsp(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();

        string url = FindOcspUrl(certificate);
        if (url == string.Empty)
        {
            result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            result.SetMessage(StringTable5.Lookup(-844444724));
            return result;
        }

        System.Security.Cryptography.X509Certificates.X509Certificate2 issuerCertificate;
        bool flag;
        // The issuer certificate is needed to build the OCSP request; flag only chooses which
        // failure message is reported.
        if (!chainResolver.TryResolveChain(certificate, out issuerCertificate, out flag))
        {
            result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            if (!flag)
                result.SetMessage(StringTable5.Lookup(-844444678));
            else result.SetMessage(StringTable5.Lookup(-844442548));

            return result;
        }

        OcspClient ocspHelper = new OcspClient(new DraneZo.OcspSettings(url)
        {
            RequestTimeout = options.RequestTimeout,
        });

        var serialNumber = certificate.GetSerialNumber();
        // GetSerialNumber returns the serial in little-endian order, so it is reversed to compare
        // with the encoded value in each response.
        Array.Reverse(serialNumber);

        try
        {
            var ocspResp = ocspHelper.FetchResponse(certificate, issuerCertificate);

            // A response with no entries is reported as Undefined rather than Valid.
            if (ocspResp.GetResponses().Length == 0)
            {
                result = new DraneZo.Security.ValidationResult();
                result.SetStatus(ValidationStatus.Undefined);
                result.SetMessage(StringTable5.Lookup(-844442411));
                return result;
            }

            // Entries for other serial numbers are skipped and the loop stops at the first
            // matching entry; if none matches, result stays the fresh object created at the start
            // of the method.
            foreach (CertificateProxy singleResp in ocspResp.GetResponses())
            {
                if (!PdfUtilities.BytesEqual(singleResp.GetEncodedValue().GetBytes(), serialNumber))
                {
                    continue;
                }

                object certificateStatus = singleResp.GetPublicKey();
                if (certificateStatus is RevokedStatus)
                {
                    result = new DraneZo.Security.ValidationResult();
                    result.SetStatus(ValidationStatus.Invalid);
                    result.SetMessage(StringTable5.Lookup(-844445048));
                    break;
                }
                if (certificateStatus is UnknownStatus)
                {
                    result = new DraneZo.Security.ValidationResult();
                    result.SetStatus(ValidationStatus.Undefined);
                    result.SetMessage(StringTable5.Lookup(-844442496));
                    break;
                }
                // A status that is neither revoked, unknown nor good leaves the fresh result
                // unchanged.
                if (!(certificateStatus is GoodStatus))
                {
                    break;
                }

                result = new DraneZo.Security.ValidationResult();
                result.SetStatus(ValidationStatus.Valid);
                result.SetMessage(string.Empty);
                break;
            }
        }
        catch (WebException)
        {
            result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            result.SetMessage(StringTable5.Lookup(-844442301));
        }
        catch (TaskCanceledException)
        {
            result = new DraneZo.Security.ValidationResult();
            result.SetStatus(ValidationStatus.Undefined);
            result.SetMessage(StringTable5.Lookup(-844442301));
        }
        return result;
    }

    /// <summary>
    /// Returns true whenever the CRL bytes were parsed, revoked or not; only null data yields
    /// false.
    /// </summary>
    private bool TryCheckCrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, byte[] data, out bool revoked)
    {
        revoked = false;
        if (data == null)
        {
            return false;
        }

        byte[] cn = certificate.GetSerialNumber();
        // Reversed for the same byte-order reason as in the OCSP path, so both sides compare
        // big-endian serials.
        Array.Reverse(cn);

        Asn1Node frs = new Asn1Node(data);
        Asn1Node revokedCertificates = frs[StringTable5.Lookup(-844442339)];

        for (int i = 0; i < revokedCertificates.GetCount(); i++)
        {
            byte[] sr = revokedCertificates[i][0].GetBytes();
            if (PdfUtilities.BytesEqual(cn, sr))
            {
                revoked = true;
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns false when no CRL URL exists, the download gives null or a network error or
    /// cancellation occurs; unknownCert is set only for the last two.
    /// </summary>
    private bool TryCheckCrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, out bool revoked, out bool unknownCert)
    {
        revoked = false;
        unknownCert = false;
        string revurl = GetCrlUrl(certificate);
        if (revurl == string.Empty)
        {
            return false;
        }

        bool result;

        try
        {
            byte[] crl = DownloadCrl(revurl);

            if (crl == null)
            {
                result = false;
            }
            else
            {
                result = this.TryCheckCrl(certificate, crl, out revoked);
            }
        }
        catch (WebException)
        {
            unknownCert = true;
            result = false;
        }
        catch (TaskCanceledException)
        {
            unknownCert = true;
            result = false;
        }
        return result;
    }

    private byte[] DownloadCrl(string url)
    {
        return HttpDownloader.Download(url, this.options.RequestTimeout);
    }
}
