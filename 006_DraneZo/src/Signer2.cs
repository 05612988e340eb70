/*
 * Computes HMAC-SHA512 signatures keyed by a UTF-8 string and returns them as URL-safe Base64
 * without padding. AppendSignedQuery adds a topic parameter to a URL and then a key parameter
 * holding the signature of the resulting URL.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;

internal sealed class Signer2
{
    /// <summary>
    /// Generates HMAC-SHA512 signature for specified url
    /// </summary>
    /// <param name="url"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string ComputeSignature(string url, string key)
    {

        var encoding = new UTF8Encoding();
        var keyByte = encoding.GetBytes(key);
        // Lowercasing first gives URLs that differ only in letter case the same signature.
        var messageBytes = encoding.GetBytes(url.ToLower());
        using (var hmacsha512 = new HMACSHA512(keyByte))
        {
            var hashmessage = hmacsha512.ComputeHash(messageBytes);
            // Replacing + and / with - and _ and trimming = gives URL-safe Base64; the 64-byte
            // hash encodes to 88 characters ending in two =, so 86 remain.
            return Convert.ToBase64String(hashmessage).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }

    public static string ComputeSignatureBytes(byte[] certificate, string key)
    {
        var encoding = new UTF8Encoding();
        var keyByte = encoding.GetBytes(key);
        // The bytes are signed as given, with no lowercasing.
        var messageBytes = certificate;
        using (var hmacsha512 = new HMACSHA512(keyByte))
        {
            var hashmessage = hmacsha512.ComputeHash(messageBytes);
            return Convert.ToBase64String(hashmessage).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }

    /// <param name="subscriberModuleUrl"></param>
    /// <param name="topicUrl"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string AppendSignedQuery(string subscriberModuleUrl, string topicUrl, string key)
    {
        // A URL that already has a query string gets &topic=, otherwise ?topic=.
        char queryStringDelimiter = subscriberModuleUrl.IndexOf('?') == -1
                ? '?'
                : '&';
        subscriberModuleUrl += string.Format("{0}{1}={2}", queryStringDelimiter, "topic", topicUrl);
        // The signature covers the URL including the topic parameter just appended, so changing
        // the topic changes the key.
        return subscriberModuleUrl + string.Format("&{0}{1}", "key", ComputeSignature(subscriberModuleUrl, key));
    }

    private static string StripByteOrderMark(string file)
    {
        // Drops a leading U+FEFF byte order mark; the string must have at least one character,
        // since indexing an empty string throws.
        return file[0] == 0xFEFF
                                   ? file.Remove(0, 1)
                                   : file;
    }
}
