/// <summary>
/// Signs data with HMAC-SHA512, keyed by the UTF-8 bytes of a string key, and encodes the 64-byte
/// hash as unpadded base64url, so its 88 base64 characters become 86. ComputeUrlSignature
/// lowercases the URL first, so URLs that differ only in letter case sign alike. AppendSignedQuery
/// adds value with '?' or '&amp;', then signs the whole extended URL and appends that signature.
/// </summary>
internal sealed class UrlSigner
{
    public static string ComputeUrlSignature(string url, string key)
    {
        var keyBytes = new System.Text.UTF8Encoding().GetBytes(key);
        var data = new System.Text.UTF8Encoding().GetBytes(url.ToLowerInvariant());
        using (var hmac = new System.Security.Cryptography.HMACSHA512(keyBytes))
        {
            return System.Convert.ToBase64String(hmac.ComputeHash(data)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }

    public static string ComputeBytesSignature(byte[] data, string key)
    {
        var keyBytes = new System.Text.UTF8Encoding().GetBytes(key);
        var input = data;
        using (var hmac = new System.Security.Cryptography.HMACSHA512(keyBytes))
        {
            var signature = System.Convert.ToBase64String(hmac.ComputeHash(input)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
            return signature;
        }
    }

    public static string AppendSignedQuery(string url, string value, string key)
    {
        char separator;
        if (url.IndexOf('?') == -1)
            separator = '?';
        else
            separator = '&';
        url += string.Format(StringTable.bbaj(1814937591), separator, StringTable.bbaj(1814937884), value);
        return url + string.Format(StringTable.bbaj(1814937540), StringTable.bbaj(1814937868), ComputeUrlSignature(url, key));
    }

    private static string TrimByteOrderMark(string text)
    {
        // Expects a non-empty string, because text[0] is read without a length check. Only one
        // leading U+FEFF is removed.
        if (text[0] == '\uFEFF')
        {
            return text.Remove(0, 1);
        }

        return text;
    }
}
