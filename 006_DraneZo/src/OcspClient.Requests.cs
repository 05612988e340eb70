/*
 * Builds OCSP requests for a certificate and its issuer, posts them over HTTP and parses the
 * reply. Callers pass either a certificate pair or a CertificateCollection whose entry 0 is used
 * as the subject and entry 1 as the issuer, or a stream and password to load one. SendRequest
 * picks the URL from the settings or from the certificate, builds the request from the issuer and
 * the subject's serial number, and hands it to PostRequest. FetchResponse returns the parsed reply
 * unchecked. FetchStatus also runs CheckResponse, which rebuilds the request identifier from the
 * same pair and compares it with the one in the reply.
 */
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

internal sealed partial class OcspClient
{
    /// <summary>
    /// Chunk size in bytes for each read ReadFully makes from the response stream.
    /// </summary>
    private readonly int lbuffer = 32768;

    /// <summary>
    /// May be null. SendRequest then relies only on the certificate's own URL, and PostRequest
    /// leaves the request timeout unset.
    /// </summary>
    private DraneZo.OcspSettings _params = null;

    internal OcspClient(DraneZo.OcspSettings param)
    {
        this._params = param;
    }

    internal OcspResponse FetchResponse(X509Certificate2 x509, X509Certificate2 issuer)
    {
        byte[] response = this.SendRequest(x509, issuer);
        return this.ParseResponse(response);
    }

    /// <summary>
    /// The raw bytes of entries 0 and 1 are copied into new certificate objects. Entry 0 is the
    /// subject and entry 1 is its issuer.
    /// </summary>
    internal OcspResponse FetchResponse(CertificateCollection tsaCert)
    {
        if (tsaCert == null)
            throw new ArgumentShapeException(StringTable5.Lookup(-844314489));
        return FetchResponse(
            new X509Certificate2(tsaCert.evao[0].GetRawCertData()),
            new X509Certificate2(tsaCert.evao[1].GetRawCertData())
        );
    }

    internal PublicKeyValue FetchStatus(CertificateCollection tsaCert)
    {
        if (tsaCert == null)
            throw new ArgumentShapeException(StringTable5.Lookup(-844314489));
        return FetchStatus(
            new X509Certificate2(tsaCert.evao[0].GetRawCertData()),
            new X509Certificate2(tsaCert.evao[1].GetRawCertData())
        );
    }

    /// <summary>
    /// Loads the collection with the password and insists on at least two certificates, throwing
    /// before any network call if there are fewer.
    /// </summary>
    internal PublicKeyValue FetchStatusFromStream(Stream stream, string passw)
    {
        CertificateCollection tsaCert = new CertificateCollection(stream, passw);
        if (tsaCert.evao.Count < 2)
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314471));
        }
        return this.FetchStatus(tsaCert);
    }

    /// <summary>
    /// Returns null when the reply does not hold exactly one basic response (see ParseResponse).
    /// </summary>
    private PublicKeyValue FetchStatus(X509Certificate2 x509, X509Certificate2 issuer)
    {
        byte[] response = this.SendRequest(x509, issuer);
        return this.ParseResponse(x509, issuer, response);
    }

    /// <summary>
    /// Only a SecurityException is turned into a PdfException. Web and I/O errors propagate
    /// unchanged. The timeout is in milliseconds and is applied only when settings exist.
    /// </summary>
    private byte[] PostRequest(string uri, byte[] requestContent, string contentType, string accept)
    {
        try
        {
            HttpWebRequest request = (System.Net.HttpWebRequest)
                System.Net.WebRequest.Create(uri);
            request.Method = StringTable5.Lookup(-845109643);
            request.ContentType = contentType;
            // HttpWebRequest requires the bytes written below to match this length exactly, so the
            // whole array is written in one call.
            request.ContentLength = requestContent.Length;
            request.Accept = accept;
            if (this._params != null)
                request.Timeout = this._params.RequestTimeout;

            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestContent, 0, requestContent.Length);
            }

            HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            using (Stream responseStream = response.GetResponseStream())
            {
                return ReadFully(responseStream);
            }
        }
        catch (SecurityException)
        {
            throw new DraneZo.PdfException(StringTable5.Lookup(-844314282));
        }
    }

    /// <summary>
    /// Copies the stream into memory until Read returns 0. An empty stream gives an empty array.
    /// Read may return fewer bytes than asked, so only the count actually read is written each
    /// pass.
    /// </summary>
    private byte[] ReadFully(Stream stream)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            byte[] buffer = new byte[lbuffer];
            int read = stream.Read(buffer, 0, buffer.Length);
            while (read > 0)
            {
                ms.Write(buffer, 0, read);
                read = stream.Read(buffer, 0, buffer.Length);
            }

            return ms.ToArray();
        }
    }

    ///<summary>
    /// Retrieves OCSP URI from X509Certificate extension
    ///</summary>
    private static string GetOcspUri(X509Certificate2 x509)
    {
        // A missing extension, or one that is not a non-empty sequence, yields an empty string.
        // Any exception thrown while walking the nodes is wrapped in ArgumentShapeException.
        try
        {
            Asn1Node ocspUriSeq = FindExtension(x509, StringTable5.Lookup(-844347898));
            if (ocspUriSeq == null)
                return string.Empty;

            if (ocspUriSeq.ebgg() != Asn1Tag.Sequence || ocspUriSeq.ebgd() == 0)
                return string.Empty;

            Asn1Node ocsp = ocspUriSeq[0];
            // Scans the first element's children for an object identifier equal to the lookup
            // value. The child after it is decoded as the URL. The i+1 bound check stops a match
            // on the last child from indexing past the end.
            for (int i = 0; i < ocsp.ebgd(); i++)
            {
                if (ocsp[i].ebgg() == Asn1Tag.ObjectIdentifier && ocsp[i].ebgj() == StringTable5.Lookup(-844348303) && ocsp.ebgd() > i+1)
                {
                    return DecodeLocation(ocsp[i + 1].ebfw());
                }
            }
        }
        catch (System.Exception ex)
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314358), ex);
        }

        return string.Empty;
    }

    /// <summary>
    /// Encoding.ASCII turns any byte above 127 into '?'.
    /// </summary>
    private static string DecodeLocation(byte[] data)
    {
        return Encoding.ASCII.GetString(data, 0, data.Length);
    }

    ///<summary>
    /// Retrieves specific extension from X509Certificate
    ///</summary>
    private static Asn1Node FindExtension(X509Certificate2 x509, string extensionOid)
    {
        // The first extension whose OID matches wins. The result is null when none does.
        foreach (X509Extension extension in x509.Extensions)
        {
            if (extension.Oid.Value == extensionOid)
            {
                return new Asn1Node(extension.RawData);
            }
        }

        return null;
    }

    ///<summary>
    /// Sends OCSP request and receives OCSP response.
    ///</summary>
    private byte[] SendRequest(X509Certificate2 certificate, X509Certificate2 issuer)
    {
        string uriString;
        // A non-empty configured server URL overrides the certificate's own. If both are empty,
        // the call throws before any request is built.
        if (this._params != null && this._params.ServerUrl != null && this._params.ServerUrl != string.Empty)
        {
            uriString = this._params.ServerUrl;
        }
        else
        {
            uriString = GetOcspUri(certificate);
        }

        if (uriString == null || uriString == string.Empty)
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314335));
        }

        // The serial comes from the subject certificate, while CreateRequest builds the identifier
        // from the issuer. CheckResponse later rebuilds the same pairing.
        byte[] serialNumber = certificate.GetSerialNumber();
        IntegerValue2 X509SerialNumber = new IntegerValue2(serialNumber);

        CertificateWrapper cs = CreateRequest(issuer, X509SerialNumber);
        return PostRequest(uriString, cs.GetRawData(), StringTable5.Lookup(-844314158), StringTable5.Lookup(-844314125));
    }

    ///<summary>
    /// Parses OCSP response
    ///</summary>
    private OcspResponse ParseResponse(byte[] fullOcspResponse)
    {
        Asn1Reader response = new Asn1Reader(fullOcspResponse);
        // Status 0 returns the decoded object, and the 'as' cast yields null if it is not an
        // OcspResponse. Any other status throws with the status number in the message.
        if (response.apuk() == 0)
            return response.apul() as OcspResponse;
        else
            throw new System.Exception(StringTable5.Lookup(-844314221) + response.apuk() + StringTable5.Lookup(-844757569));
    }

    private PublicKeyValue ParseResponse(X509Certificate2 x509, X509Certificate2 issuer, byte[] fullOcspResponse)
    {
        OcspResponse response = ParseResponse(fullOcspResponse);
        PublicKeyValue attachmentInfo = null;
        // Only a reply with exactly one basic response is checked. Zero or several skip
        // CheckResponse and return null.
        if (response.dabi().Length == 1)
        {
            CertificateProxy basicResponce = response.dabi()[0];

            CheckResponse(x509, issuer, basicResponce.GetEncodedValue());
            attachmentInfo = basicResponce.GetPublicKey();
        }
        return attachmentInfo;
    }

    /// <summary>
    /// Rebuilds the identifier from issuer and subject serial. It first compares the byte arrays
    /// from GetPublicKeyBytes, then the GetSecretKey values, throwing a different message for each
    /// mismatch.
    /// </summary>
    private void CheckResponse(X509Certificate2 x509, X509Certificate2 issuer, SigningCertificate basicResp)
    {
        // Uses the same lookup as CreateRequest, so the rebuilt identifier matches the request's
        // hash choice.
        string hash = StringTable5.Lookup(-844348369);

        SigningCertificate checkBasicResp = new SigningCertificate(hash, issuer, new IntegerValue2(x509.GetSerialNumber()));

        byte[] digest1 = checkBasicResp.GetPublicKeyBytes();
        byte[] digest2 = basicResp.GetPublicKeyBytes();

        if (!DigestsMatch(digest1, digest2))
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314195));
        }

        if (!checkBasicResp.GetSecretKey().Equals(basicResp.GetSecretKey()))
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314017));
        }
    }

    private CertificateWrapper CreateRequest(X509Certificate2 x509, IntegerValue2 X509SerialNumber)
    {
        SigningCertificate certificateId = new SigningCertificate(StringTable5.Lookup(-844348369), x509, X509SerialNumber);
        return CreateRequest(certificateId);
    }

    /// <summary>
    /// Same reference, including both null, counts as equal. Otherwise lengths must match and then
    /// every byte. For example, {1,2} against {1,3} fails at index 1.
    /// </summary>
    private static bool DigestsMatch(byte[] name1, byte[] name2)
    {
        if (name1 == name2)
            return true;
        if (name1 == null || name2 == null)
            return false;
        if (name1.Length != name2.Length)
            return false;

        for (int i = 0; i < name1.Length; i++)
        {
            if (name1[i] != name2[i])
                return false;
        }

        return true;
    }
}
