/*
 * Produces URL-safe HMAC-SHA512 signatures, lowercasing text input first and UTF-8 encoding both
 * text and key. The base64 result swaps '+' and '/' for '-' and '_' and drops the '=' padding, so
 * the 64-byte hash becomes 86 characters. SignUrl appends the app id and then signs that extended
 * URL.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class Signer
{
    public static string Sign(string text, string key)
    {
        return Sign(new UTF8Encoding().GetBytes(text.ToLower()), key);
    }

    public static string Sign(byte[] data, string key)
    {
        byte[] keyBytes = new UTF8Encoding().GetBytes(key);
        using (HMACSHA512 hmac = new HMACSHA512(keyBytes))
        {
            byte[] hash = hmac.ComputeHash(data);
            return Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }

    public static string SignUrl(string url, string appId, string secret)
    {
        char separator = url.IndexOf('?') == -1 ? '?' : '&';
        url += string.Format(StringTable2.fmp(1901434560), separator, StringTable2.fmp(1901455553), appId);
        return url + string.Format(StringTable2.fmp(1901434611), StringTable2.fmp(1901455569), Sign(url, secret));
    }
}
