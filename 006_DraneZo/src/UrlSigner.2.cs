/*
 * Signs URLs and byte data with HMAC-SHA512 keyed by the secret's UTF-8 bytes. The hash is written
 * as URL-safe Base64, with '-' and '_' for '+' and '/' and no '=' padding. AppendSignedQuery adds
 * an access-key parameter, then a signature over the URL that includes it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class UrlSigner
{
    public static string ComputeUrlSignature(string url, string secret)
    {
        byte[] key;
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] secretBytes = encoding.GetBytes(secret);
        // Lowercasing first makes URLs that differ only in letter case share a signature.
        byte[] urlBytes = encoding.GetBytes(url.ToLowerInvariant());
        byte[] data = urlBytes;
        key = secretBytes;
        HMACSHA512 mac = new HMACSHA512(key);
        try
        {
            // A 64-byte hash is 88 Base64 characters with two '=' pads, so 86 remain.
            return Convert.ToBase64String(mac.ComputeHash(data)).Replace('+', '-').Replace('/', '_').TrimEnd(new char[]
            {
                '='
            });
        }
        finally
        {
            mac.Dispose();
        }
    }

    public static string ComputeSignature(byte[] data, string secret)
    {
        byte[] key;
        string result = "";
        byte[] secretBytes = new UTF8Encoding().GetBytes(secret);
        byte[] input = data;
        key = secretBytes;
        HMACSHA512 mac = new HMACSHA512(key);
        try
        {
            result = Convert.ToBase64String(mac.ComputeHash(input)).Replace('+', '-').Replace('/', '_').TrimEnd(new char[]
            {
                '='
            });
        }
        finally
        {
            mac.Dispose();
        }
        return result;
    }

    public static string AppendSignedQuery(string url, string accessKey, string secret)
    {
        char separator;
        // A URL that already has '?' gets '&'; otherwise '?' starts the query.
        int index = url.IndexOf('?');
        if (index == -1)
        {
            separator = '?';
        }
        else
        {
            separator = '&';
        }
        url += string.Format(StringTable5.Lookup(-844872572), separator, StringTable5.Lookup(-844875029), accessKey);
        // Signed after the access key is appended, so the key is covered.
        return url + string.Format(StringTable5.Lookup(-844872557), StringTable5.Lookup(-844875045), ComputeUrlSignature(url, secret));
    }

    private static string StripByteOrderMark(string text)
    {
        if ((text[0] != '\ufeff'))
        {
            return text;
        }
        return text.Remove(0, 1);
    }
}
