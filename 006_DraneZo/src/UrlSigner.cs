using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class UrlSigner
{
    /// <summary>
    /// Computes the signature. 
    /// </summary>
    /// <param name="uriPath">URL to sign; it is lower-cased before hashing.</param>
    /// <param name="privateKey">Key text, used as its UTF-8 bytes.</param>
    /// <returns>Encoded signature. The result shall be appended to the original request URL</returns>
    public static string ComputeUrlSafeHmac(string uriPath, string privateKey)
    {
        UTF8Encoding encoder = new UTF8Encoding();
        byte[] key = encoder.GetBytes(privateKey);
        // The hash covers the lower-cased text, so URLs that differ only in letter case get the
        // same signature.
        byte[] bytes = encoder.GetBytes(uriPath.ToLowerInvariant());

        using (var sha512 = new HMACSHA512(key))
        {
            byte[] hash = sha512.ComputeHash(bytes);
            // URL-safe Base64 with padding removed: the 64-byte hash gives 88 characters ending in
            // "==", trimmed to 86.
            return Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }

    /// <summary>
    /// Computes the signature. 
    /// </summary>
    /// <param name="uriPathBytes">Bytes of the URL to sign.</param>
    /// <param name="privateKey">Key text, used as its UTF-8 bytes.</param>
    /// <returns>Encoded signature. The result shall be appended to the original request URL</returns>
    public static string ComputeUrlSafeHmacBytes(byte[] uriPathBytes, string privateKey)
    {
        UTF8Encoding encoder = new UTF8Encoding();
        byte[] key = encoder.GetBytes(privateKey);
        byte[] bytes = uriPathBytes;

        using (var sha512 = new HMACSHA512(key))
        {
            byte[] hash = sha512.ComputeHash(bytes);
            return Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }

    /// <summary>
    /// The id is appended before signing, so the signature covers it; "/a" with id 7 gives
    /// "/a?id=7&amp;signature=...".
    /// </summary>
    public static string BuildSignedUrl(string uriPath, string id, string privateKey)
    {   
        // True when the URL has no query yet, so the id starts a query with '?'; otherwise it is
        // joined with '&'.
        bool bExist = uriPath.IndexOf('?') == -1;
        char splitter = bExist ? '?' : '&';

        uriPath += string.Format("{0}{1}={2}", splitter, "id", id);
     
        string uriPathWithSignature = uriPath + string.Format("&{0}={1}", "signature", ComputeUrlSafeHmac(uriPath, privateKey));
        return uriPathWithSignature;
    }
}
