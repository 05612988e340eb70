/*
 * Produces HMAC-SHA512 signatures keyed by the UTF-8 bytes of a secret and encodes them as
 * URL-safe Base64 without padding. BuildSignedUrl appends a key parameter to a URL and then signs
 * the whole resulting URL. The signed text is lowercased first, so it must be rebuilt the same way
 * to verify.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class SignatureHelper {
    public static System.String ComputeSignature(System.String value, System.String secret) {
        Byte[] key, data;
        HMACSHA512 hmac;
        Byte[] hash;
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        key = encoding.GetBytes(secret);
        // Lowercasing makes the signature ignore letter case in the URL. ToLower() follows the
        // current culture.
        data = encoding.GetBytes(value.ToLower());
        hmac = new HMACSHA512(key);
        try {
            hash = hmac.ComputeHash(data);
            // A 64-byte hash gives 88 Base64 characters ending in "==". After '+' and '/' are
            // swapped and the padding is trimmed, 86 characters remain.
            return System.Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        } finally {
            ((System.IDisposable) hmac).Dispose();
        }
    }

    /// <summary>
    /// Same encoding as ComputeSignature, but it signs raw bytes with no lowercasing.
    /// </summary>
    public static System.String ComputeHmacSignature(Byte[] data, System.String secret) {
        Byte[] key;
        HMACSHA512 hmac;
        Byte[] hash;
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        key = encoding.GetBytes(secret);
        hmac = new HMACSHA512(key);
        try {
            hash = hmac.ComputeHash(data);
            return System.Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        } finally {
            ((System.IDisposable) hmac).Dispose();
        }
    }

    public static System.String BuildSignedUrl(System.String url, System.String keyValue, System.String secret) {
        Char separator;
        // Picks '?' when the URL has no query yet, and '&' to extend an existing one.
        if (url.IndexOf('?') == -1) {
            separator = '?';
        } else {
            separator = '&';
        }

        url += System.String.Format(StringDecoder.GetString(1905218496), (System.Object) separator,
            (System.Object) StringDecoder.GetString(1905217915), (System.Object) keyValue);
        // The signature is computed over the URL after the key parameter is added, so that
        // parameter is covered by it.
        return url + System.String.Format(StringDecoder.GetString(1905218513),
            (System.Object) StringDecoder.GetString(1905217899), (System.Object) ComputeSignature(url, secret));
    }
}
