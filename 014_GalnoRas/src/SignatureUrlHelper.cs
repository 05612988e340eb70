/*
 * Signs URLs and data with HMAC-SHA512 under a UTF-8 key and returns URL-safe Base64.
 * BuildSignedUrl appends the app id as a query parameter, signs the resulting URL with
 * ComputeSignature, and appends the signature as a final parameter.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class SignatureUrlHelper
{
    public const string SIGNATURE_PARAM = "signature";
    public const string CLIENT_KEY_PARAM = "clientkey";

    public static string ComputeSignature(string data, string key)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(key);
        // The data is lower-cased before hashing, so URLs that differ only in case get the same
        // signature.
        byte[] numArray = Encoding.UTF8.GetBytes(data.ToLower());
        using (HMACSHA512 hmacshA512 = new HMACSHA512(bytes))
            return Convert.ToBase64String(hmacshA512.ComputeHash(numArray)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
    }

    public static string ComputeSignatureBytes(byte[] data, string key)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(key);
        byte[] numArray = data;
        using (HMACSHA512 hmacshA512 = new HMACSHA512(bytes))
            return Convert.ToBase64String(hmacshA512.ComputeHash(numArray)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
    }

    public static string BuildSignedUrl(string url, string appId, string key)
    {
        char ch;
        // '?' starts the query when the URL has none; otherwise '&' extends the existing one.
        if (url.IndexOf('?') == -1)
        {
            ch = '?';
        }
        else
        {
            ch = '&';
        }

        url += string.Format(ResourceStrings.GetString(1061111498), (object)ch, (object)ResourceStrings.GetString(1061109763), (object)appId);

        // The signature is computed over the URL that already includes the app id, so that
        // parameter must be appended first.
        return url + string.Format(ResourceStrings.GetString(1061111525), (object)ResourceStrings.GetString(1061109779), (object)ComputeSignature(url, key));
    }

    private static string StripBom(string text)
    {
        // Removes one leading U+FEFF; the text must be non-empty, because text[0] throws on an
        // empty string.
        return text[0] != '\uFEFF' ? text : text.Remove(0, 1);
    }
}
