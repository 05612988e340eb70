/*
 * Produces HMAC-SHA1 signatures for strings, byte arrays and URLs as URL-safe base64 text without
 * padding. It also produces an uppercase hex HMAC whose key is first hashed with SHA-1.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Routines to sign URLs or strings with an HMAC-SHA1 signature.
/// </summary>
internal sealed class UrlSigner
{
    private const string KeyName = "key";
    private const string SigName = "signature";
    private const string DashChars = "-";

    public UrlSigner()
    {
    }


    public static string ComputeSignature(string value, string secret)
    {
        var encoding = new UTF8Encoding();
        byte[] key = encoding.GetBytes(secret);
        // The value is lowercased with the current culture before hashing, so strings that differ
        // only in case get the same signature. The 20-byte hash encodes to 28 base64 characters
        // ending in one '='. Swapping '+' and '/' for '-' and '_' and trimming the '=' leaves 27
        // characters.
        byte[] message = encoding.GetBytes(value.ToLower());
        using (var hmac = new HMACSHA1(key))
        {
            return Convert.ToBase64String(hmac.ComputeHash(message)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }


    public static string ComputeSignatureBytes(byte[] value, string secret)
    {
        byte[] key = new UTF8Encoding().GetBytes(secret);
        using (var hmac = new HMACSHA1(key))
        {
            return Convert.ToBase64String(hmac.ComputeHash(value)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }


    /// <summary>
    /// The signature covers the URL after the key parameter has been added. For "/a", the URL
    /// becomes "/a?key=K", and that text, lowercased, is signed and appended as
    /// "&amp;signature=...". A URL that already contains '?' gets "&amp;key=K" instead.
    /// </summary>
    public static string BuildSignedUrl(string url, string keyValue, string secret)
    {
        char appender;
        if (url.IndexOf('?') == -1)
        {
            appender = '?';
        }
        else
        {
            appender = '&';
        }

        url += string.Format("{0}{1}={2}", appender, KeyName, keyValue);

        // Send our signature too.
        return url + string.Format("&{0}={1}", SigName, ComputeSignature(url, secret));
    }


    /// <summary>
    /// The HMAC key is the 20-byte SHA-1 of the key text, not the text itself. BitConverter gives
    /// pairs such as "AB-CD", and removing the dashes leaves 40 uppercase hex characters.
    /// </summary>
    public string ComputeHmacHex(string key, string value)
    {
        using (var algo = new HMACSHA1(ComputeSha1Hash(key)))
        {
            byte[] hash = algo.ComputeHash(Encoding.UTF8.GetBytes(value));

            // Ensure no '-' chars
            return BitConverter.ToString(hash).Replace(DashChars, string.Empty);
        }
    }


    public byte[] ComputeSha1Hash(string value)
    {
        byte[] keyByte = Encoding.UTF8.GetBytes(value);
        using (var hmacsha1 = new SHA1CryptoServiceProvider())
        {
            return hmacsha1.ComputeHash(keyByte);
        }
    }


    /// <summary>
    /// An empty string makes value[0] throw IndexOutOfRangeException.
    /// </summary>
    private static string StripByteOrderMark(string value)
    {
        // Remove a leading byte order mark
        if (value[0] == 65279)
        {
            return value.Remove(0, 1);
        }

        return value;
    }
}
