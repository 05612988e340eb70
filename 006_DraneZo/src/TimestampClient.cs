/*
 * Obtains a time-stamp token for a signature over HTTP. CreateTimestamp builds a request carrying
 * a random 10-byte nonce, and SendRequest posts it to the configured server as an RFC 3161
 * time-stamp query and buffers the full reply. The reply is validated against the request before
 * it is returned, and a SecurityException during the exchange is rethrown as a PdfException.
 */
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using DraneZo;

internal sealed class TimestampClient
{
    private readonly TimestampSettings settings;

    internal TimestampClient(TimestampSettings timestampSettings)
    {
        settings = timestampSettings;
    }

    internal SignatureBlock CreateTimestamp(byte[] signature, string hashAlgorithm)
    {
        if (signature == null)
        {
            throw new ErrorCodeException("signature");
        }
        CertificateExtensionBuilder builder = new CertificateExtensionBuilder();
        builder.SetCaFlag(true);
        // The nonce comes from a cryptographic random generator, so each request carries fresh
        // bytes.
        byte[] nonce = CreateNonce(10);
        CertificateRequest request = builder.CreateRequest(hashAlgorithm, signature, nonce);
        try
        {
            SignatureBlock result = SendRequest(request.GetSignatureValue());
            result.ValidateSignature(request);
            return result;
        }
        catch (SecurityException)
        {
            throw new PdfException("Permission denied while writing to file.");
        }
    }

    private static byte[] CreateNonce(int length)
    {
        byte[] array = new byte[length];
        using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
        {
            randomNumberGenerator.GetBytes(array);
        }
        return array;
    }

    private SignatureBlock SendRequest(byte[] request)
    {
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(settings.ServerUrl);
        webRequest.Method = "POST";
        webRequest.ContentType = "application/timestamp-query";
        // Basic authentication encodes the credential string exactly as configured, ASCII then
        // Base64; null or empty credentials send no header.
        if (settings.BasicAuthCredentials != null && settings.BasicAuthCredentials != string.Empty)
        {
            webRequest.Headers.Add("Authorization", $"{"Basic"} {Convert.ToBase64String(Encoding.ASCII.GetBytes(settings.BasicAuthCredentials))}");
        }
        // HttpWebRequest requires ContentLength to be set before the request stream is opened.
        webRequest.ContentLength = request.Length;
        using (Stream requestStream = webRequest.GetRequestStream())
        {
            requestStream.Write(request, 0, request.Length);
            requestStream.Close();
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse())
            using (Stream responseStream = httpWebResponse.GetResponseStream())
            {
                using MemoryStream memoryStream = new MemoryStream();
                byte[] buffer = new byte[16384];
                int read;
                // The response is copied in 16 KB chunks until Read returns 0, since its length
                // need not be known in advance.
                while ((read = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memoryStream.Write(buffer, 0, read);
                }
                return new SignatureBlock(memoryStream);
            }
        }
    }
}
