/*
 * Produces HMAC-SHA1 signatures; URL and byte signatures are Base64 in a URL-safe form without
 * padding, while ComputeHexHmac returns hex after keying the HMAC with the SHA-1 digest of the
 * key. AppendSignature adds an app id parameter and then a signature computed over the URL that
 * already carries it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;

internal sealed class UrlSigner
{
    public UrlSigner()
    {
    }

    /// <summary>
    /// A null url throws NullReferenceException at ToLower; the key is used as its UTF-8 bytes.
    /// </summary>
    public static string ComputeSignature(string url, string key)
    {
        UTF8Encoding encoding =  new  UTF8Encoding();
        byte[] keyBytes = encoding.GetBytes(key);
        // The URL is lowercased before hashing, so signatures ignore letter case, using the
        // current culture's casing rules.
        byte[] urlBytes = encoding.GetBytes(url.ToLower());
        HMACSHA1 hmac =  new  HMACSHA1(keyBytes);
        try
        {
            // Swapping + and / for - and _ and trimming = gives URL-safe Base64; for example, a
            // 20-byte hash encodes to 28 characters, one of them padding, leaving 27.
            return  Convert.ToBase64String(hmac.ComputeHash(urlBytes)).Replace('+', '-').Replace('/', '_').TrimEnd(new [] { '=' });
        }
        finally
        {
            ((IDisposable)hmac).Dispose();
        }
    }

    public static string ComputeSignatureFromBytes( byte [] data,  string key)
    {
        byte[] keyBytes =  new  UTF8Encoding().GetBytes(key);
        byte[] dataBytes = data;
        HMACSHA1 hmac =  new  HMACSHA1(keyBytes);
        try
        {
            return  Convert.ToBase64String(hmac.ComputeHash(dataBytes)).Replace('+', '-').Replace('/', '_').TrimEnd(new [] { '=' });
        }
        finally
        {
            ((IDisposable)hmac).Dispose();
        }
    }

    public static string AppendSignature(string url,  string appId,  string key)
    {
        char separator;
        // A URL with no query string starts one with ?, otherwise the new parameter is joined with
        // &.
        if (url.IndexOf('?') == -1)
        {
            separator = '?';
        }
        else
        {
            separator = '&';
        }
        url += string.Format(ResourceStrings.bap(-1934656059), separator, ResourceStrings.bap(-1934655972), appId);
        // The signature is computed after the app id is appended, so it covers that parameter too.
        return url + string.Format(ResourceStrings.bap(-1934656006), ResourceStrings.bap(-1934655892), ComputeSignature(url, key));
    }

    public  string ComputeHexHmac(string key, string data)
    {
        // The key is hashed with SHA-1 first, and the 20-byte digest becomes the HMAC key.
        HMACSHA1 hmac =  new  HMACSHA1(ComputeSha1(key));
        try
        {
            // BitConverter.ToString yields uppercase hex pairs separated by dashes before the
            // Replace call is applied.
            return  BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace(ResourceStrings.bap(-1934656027), string.Empty);
        }
        finally
        {
            ((IDisposable)hmac).Dispose();
        }
    }

    public  byte[] ComputeSha1(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        return new  SHA1CryptoServiceProvider().ComputeHash(bytes);
    }
}
