/*
 * Produces HMAC-SHA512 signatures as URL-safe Base64 without padding and appends them to URLs;
 * SignUrl adds a value parameter first and then signs the whole resulting URL.
 */
#pragma warning disable
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class SignatureHelper {
    public static string ComputeSignature(string text, string key) {
        System.Text.Encoding encoding = new System.Text.UTF8Encoding();
        byte[] keyBytes = encoding.GetBytes(key);
        // The text is lowercased with the current culture before hashing, so signatures ignore
        // case and a checker must lowercase the same way.
        byte[] data = encoding.GetBytes(text.ToLower());
        System.Security.Cryptography.HMACSHA512 hmac = new System.Security.Cryptography.HMACSHA512(keyBytes);
        try {
            byte[] hash = hmac.ComputeHash(data);
            // The 64-byte digest gives 88 Base64 characters ending in two padding characters;
            // replacing '+' and '/' and trimming the padding leaves 86 URL-safe characters.
            return System.Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
        finally {
            hmac.Dispose();
        }
    }

    public static string ComputeSignatureFromBytes(byte[] data, string key) {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] keyBytes = encoding.GetBytes(key);
        System.Security.Cryptography.HMACSHA512 hmac = new System.Security.Cryptography.HMACSHA512(keyBytes);
        try {
            byte[] hash = hmac.ComputeHash(data);
            return System.Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
        finally {
            hmac.Dispose();
        }
    }

    public static string SignUrl(string url, string value, string key) {
        // Uses '?' when the URL has no query yet, otherwise '&'; the signature is computed over
        // the URL after the value parameter is added, so that parameter is covered by it.
        bool hasNoQuery = url.IndexOf('?') == -1;
        char separator;
        if (hasNoQuery) {
            separator = '?';
        } else {
            separator = '&';
        }

        url += string.Format(StringDecoder2.GetString(1580589077), separator, StringDecoder2.GetString(1580590604), value);
        string signedUrl = url + string.Format(StringDecoder2.GetString(1580589092), StringDecoder2.GetString(1580590716), ComputeSignature(url, key));
        return signedUrl;
    }

    private static string StripByteOrderMark(string text) {
        return text[0] == '\uFEFF' ? text.Remove(0, 1) : text;
    }
}
