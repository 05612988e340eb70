/*
 * Finds the issuer certificate of a given certificate, first in a caller-supplied collection and
 * then by download. TryResolveChain tries three steps in order: matching a store certificate's
 * Subject against the certificate's Issuer, matching key identifier bytes read from two
 * extensions, and an HTTP fetch of an address read from an extension of the certificate itself.
 * The first step that succeeds ends the search. The extra store and the download timeout are fixed
 * at construction and shared by every call.
 */
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

internal sealed class CertificateChainResolver
{
    private readonly X509Certificate2Collection _extraStore;
    private readonly int _downloadTimeout;

    internal CertificateChainResolver(X509Certificate2Collection extraStore, int downloadTimeout)
    {
        // The collection is kept by reference, so certificates added to it later are seen by both
        // store searches.
        this._extraStore = extraStore;
        this._downloadTimeout = downloadTimeout;
    }

    /// <summary>
    /// downloadedCert is the issuer found, or null when the result is false. couldHaveMoreData is
    /// true only when the download step was reached and failed with a WebException or
    /// TaskCanceledException, so a caller can tell a network failure from a certificate that names
    /// no address. Any other exception from the download propagates.
    /// </summary>
    internal bool TryResolveChain(X509Certificate2 cert, out X509Certificate2 downloadedCert, out bool couldHaveMoreData)
    {
        downloadedCert = null;
        couldHaveMoreData = false;
        if (this.SearchExtraStore(cert, out downloadedCert))
            return true;
        if (this.SearchExtraStoreBySubjectKeyIdentifier(cert, out downloadedCert))
            return true;
        if (this.TryDownloadCertificateCore(cert, out downloadedCert, out couldHaveMoreData))
            return true;
        return false;
    }

    private string GetUrlFromCert(X509Certificate2 certificate)
    {
        {
            foreach (X509Extension enhancedUsage in certificate.Extensions)
            {
                // Only extensions whose OID equals the looked-up value are parsed. The address
                // comes from the first element whose first child carries the matching tag and
                // whose second child reads as ASCII.
                if (enhancedUsage.Oid.Value == StringTable5.Lookup(-844347898))
                {
                    Asn1Node seq = new Asn1Node(enhancedUsage.RawData);
                    // An empty sequence returns null, while a certificate with no matching
                    // extension or entry returns an empty string; the caller treats both the same.
                    if (seq.Length == 0L)
                        return null;
                    for (int i = 0; i < seq.Length; ++i)
                    {
                        if (seq[i][0].Tag == StringTable5.Lookup(-844443402) && DerHelper.TryReadAscii(seq[i][1], out string retVal))
                        {
                            return retVal;
                        }
                    }
                }
            }
            return string.Empty;
        }
    }

    private X509Certificate2 FetchCertificate(string url)
    {
        string address = url;
        // The downloaded bytes go straight to the X509Certificate2 constructor, so a response that
        // is not a certificate throws here rather than returning null, and that exception is not
        // one the caller catches.
        return new X509Certificate2(HttpDownloader.InvokeUrlResponse(address, this._downloadTimeout));
    }

    private bool SearchExtraStore(X509Certificate2 certificate, out X509Certificate2 downloadedCert)
    {
        downloadedCert = null;
        foreach (X509Certificate2 cert in this._extraStore)
        {
            // This is ordinal string equality of the distinguished names; the first store
            // certificate that matches wins, even if several do.
            if (cert.Subject == certificate.Issuer)
            {
                downloadedCert = cert;
                return true;
            }
        }
        return false;
    }

    private bool SearchExtraStoreBySubjectKeyIdentifier(X509Certificate2 certificate, out X509Certificate2 downloadedCert)
    {
        downloadedCert = null;
        X509Extension extension1 = certificate.Extensions[StringTable5.Lookup(-844443507)];
        if (extension1 == null)
            return false;
        Asn1Node sequence = new Asn1Node(extension1.RawData);
        // The issuer's key identifier is the payload of the first element, which must carry tag
        // type 0x80; otherwise this step gives up without scanning the store.
        if (sequence.Length == 0L || sequence[0].TagType != 0x80)
            return false;
        byte[] buffer = sequence[0].PayloadBytes;
        foreach (X509Certificate2 cert in this._extraStore)
        {
            X509Extension extension2 = cert.Extensions[StringTable5.Lookup(-844443491)];
            if (extension2 != null)
            {
                Asn1Node sequence2 = new Asn1Node(extension2.RawData);
                // Store certificates without the second extension are skipped, and the first whose
                // payload bytes equal the identifier is returned.
                if (PdfUtilities.BytesEqual(buffer, sequence2.PayloadBytes))
                {
                    downloadedCert = cert;
                    return true;
                }
            }
        }
        return false;
    }

    private bool TryDownloadCertificateCore(X509Certificate2 cert, out X509Certificate2 downloadedCert, out bool downloadException)
    {
        string urlFromCert = this.GetUrlFromCert(cert);
        downloadException = false;
        downloadedCert = null;
        // A null or empty address stops the download here.
        if (string.IsNullOrEmpty(urlFromCert))
            return false;
        try
        {
            X509Certificate2 downloadedCertResult = this.FetchCertificate(urlFromCert);
            if (downloadedCertResult != null)
            {
                downloadedCert = downloadedCertResult;
                bool flag = true;
                return flag;
            }
        }
        catch (WebException)
        {
            downloadException = true;
            bool flag = false;
            return flag;
        }
        catch (TaskCanceledException)
        {
            downloadException = true;
            return false;
        }
        return false;
    }
}
