/*
 * Produces HMAC-SHA1 signatures. BuildSignedUrl appends a clientkey parameter and then signs the
 * whole lowercased URL as URL-safe Base64. ComputeHmacHex instead keys the HMAC with the key's
 * SHA-1 digest and returns hex.
 */
using System;
using System.Text;
using System.Security.Cryptography;

internal sealed class RequestSigner
{
    public static string ComputeHmacSignature(string data, string key)
    {
        var encoding = new UTF8Encoding();
        var hmac = new System.Security.Cryptography.HMACSHA1(encoding.GetBytes(key));
        try
        {
            // Lowercasing first means inputs differing only in case get the same signature.
            var dataBytes = encoding.GetBytes(data.ToLower());
            var hash = hmac.ComputeHash(dataBytes);
            // Mapping + and / to - and _ and trimming = padding lets the value sit in a query
            // string without escaping.
            var signature = Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_');
            return signature.TrimEnd(new []{'='});
        }
        finally
        {
            ((IDisposable) hmac).Dispose();
        }
    }

    public static string BuildSignedUrl(string url, string clientKey, string privateKey)
    {
        var separator = url.IndexOf('?') == -1 ? '?' : '&';
        url = url + string.Format("{0}{1}={2}", separator, "clientkey", clientKey);
        // The signature covers the URL including clientkey, so the append must happen before
        // signing.
        return url + string.Format("&{0}={1}", "signature", ComputeHmacSignature(url, privateKey));
    }

    public String ComputeHmacHex(string key, string data)
    {
        var hmac = new HMACSHA1(ComputeSha1(key));
        try
        {
            var hash = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data));
            // Gives 40 uppercase hex characters for SHA-1's 20 bytes, with the dashes removed.
            return BitConverter.ToString(hash).Replace("-", "");
        }
        finally
        {
            ((IDisposable)hmac).Dispose();
        }
    }

    public byte[] ComputeSha1(string text)
    {
        var bytes = System.Text.Encoding.UTF8.GetBytes(text);
        using (var sha1 = new SHA1CryptoServiceProvider())
        {
            return sha1.ComputeHash(bytes);
        }
    }
}
