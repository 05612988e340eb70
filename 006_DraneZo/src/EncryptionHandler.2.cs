/// <summary>
/// Prepares decryption for a PDF whose encryption dictionary points to a key server. The crypt
/// filter selects RC4 or AES with 128-bit keys, and optional metadata and version entries adjust
/// the handler. A key fetched from the server URL decrypts the document key stored in a key-info
/// entry. The setup method has to run before per-object keys are requested, because securityVersion
/// is set only there. A missing filter, an unknown method or a failed match ends in an exception.
/// </summary>
internal sealed class EncryptionHandler : ModuleHandler
{
    private int securityVersion;

    public override void __n236484935ec1a399f4929a45()
    {
        INamedNodeCollection encryptDictionary = btnl().akmo().GetNode();
        // When the conversion yields null, the encryption is rejected with NotSupportedException;
        // the same holds for the named filter below.
        INamedNodeCollection filters = encryptDictionary.Get(StringTable5.Lookup(-844202184)).__n60ce7a6f460d0f6727ed136b();
        if (filters == null)
        {
            throw new System.NotSupportedException();
        }
        INamedNodeCollection filter = filters.Get(StringTable5.Lookup(-844351733)).__n60ce7a6f460d0f6727ed136b();
        if (filter == null)
        {
            throw new System.NotSupportedException();
        }
        // The filter's method entry is compared by string value against two known names. The first
        // maps to RC4 and the second to AES, both 128-bit, and any other value throws.
        if (StringTable5.Lookup(-844351710) == filter.Get(StringTable5.Lookup(-844351703)).ToString())
        {
            btnl().akmz(DraneZo.CryptoAlgorithm.RC4x128);
        }
        else if (StringTable5.Lookup(-844351681) == filter.Get(StringTable5.Lookup(-844351703)).ToString())
        {
            btnl().akmz(DraneZo.CryptoAlgorithm.AESx128);
        }
        else
        {
            throw new System.NotSupportedException(StringTable5.Lookup(-844351549));
        }
        PdfObject metadataEntry = encryptDictionary.Get(StringTable5.Lookup(-844351528));
        if (metadataEntry != null)
        {
            // btms(false) is called when either of the two checked forms of the entry holds a
            // false value; otherwise the default set elsewhere stays.
            if (metadataEntry.__n5f3095e1de17ab565f16079e() && !metadataEntry.__nc8633dfa686e11c4e7147a13().GetValue() || metadataEntry.__na9ba3e4f7fefeb85a82d1be0() && !metadataEntry.__nbad25f458777881a9093bb20().__n2306dbe0df3a4cbd1df2ae22().__nc8633dfa686e11c4e7147a13().GetValue())
            {
                btms(false);
            }
        }
        PdfObject versionEntry = encryptDictionary.Get(StringTable5.Lookup(-844883851));
        if (versionEntry != null)
        {
            // Left at 0 when the entry is absent, and 0 is not among the versions the per-object
            // key method accepts.
            securityVersion = versionEntry.__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
        }
        PdfObject keyInfoEntry = encryptDictionary.Get(StringTable5.Lookup(-844351502));
        PdfObject serverEntry = encryptDictionary.Get(StringTable5.Lookup(-844351612));
        byte[] decryptedKey;
        // The server entry is Base64 of UTF-8 text; the pattern's first capture group is taken as
        // the server URL.
        System.Text.RegularExpressions.Match match = DraneZo.Text.RegexManager.FindMatch(System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(serverEntry.ToString())), StringTable5.Lookup(-844351594));
        if (!match.Success)
        {
            throw new DraneZo.PdfException(StringTable5.Lookup(-844353457));
        }
        // Groups[0] is the whole match, so two groups are needed before group 1 can be read.
        if (match.Groups.Count < 2)
        {
            throw new DraneZo.PdfException(StringTable5.Lookup(-844353457));
        }
        System.Collections.Specialized.StringCollection keyInfoLines;
        byte[] contentKey, checkBlock;
        int lastIndex;
        string serverUrl = match.Groups[1].Value;
        PdfObject encryptedEntry = encryptDictionary.Get(StringTable5.Lookup(-844353430));
        byte[] keyInfoBytes = System.Convert.FromBase64String(keyInfoEntry.ToString());
        string keyInfoText = System.Text.Encoding.UTF8.GetString(keyInfoBytes);
        keyInfoLines = new System.Collections.Specialized.StringCollection();
        // The text is split on '\n' only. Line index 9 later supplies the wrapped key and index 2
        // the IV, so text with fewer than ten lines makes the StringCollection indexer throw
        // ArgumentOutOfRangeException.
        foreach (string line in keyInfoText.Split(new char[] { '\n' }))
        {
            keyInfoLines.Add(line);
        }
        byte[] encrypted;
        byte[] serverKey = FetchKey(serverUrl);
        byte[] keyHash = DigestHelper2.GetHashAlgorithm(DraneZo.DigestHashAlgorithm.Sha256).ComputeHash(serverKey);
        decryptedKey = AesCbcHelper.DecryptWithMode(System.Convert.FromBase64String(keyInfoLines[9]), null, keyHash, false);
        if (decryptedKey[decryptedKey.Length - 16] != 256)
        {
            throw new DraneZo.PdfException(StringTable5.Lookup(-844353412));
        }
        encrypted = System.Convert.FromBase64String(encryptedEntry.ToString());
        contentKey = new byte[16];
        // Bytes 16 through 31 of the unwrapped key become the content key, and bytes 0 through 15
        // become the handler key below, so the unwrapped key must be at least 32 bytes.
        System.Array.Copy(decryptedKey, 16, contentKey, 0, contentKey.Length);
        // Decrypting the encrypted entry tests the content key. The last byte must lie between 1
        // and 16, the range a PKCS#7 pad length can take for a 16-byte AES block; the decrypted
        // bytes are otherwise discarded.
        checkBlock = AesCbcHelper.DecryptWithMode(encrypted, System.Convert.FromBase64String(keyInfoLines[2]), contentKey, false);
        lastIndex = checkBlock.Length - 1;
        if (checkBlock[lastIndex] < 1 || checkBlock[lastIndex] > 16)
        {
            throw new DraneZo.PdfException(StringTable5.Lookup(-844353487));
        }
        // A fresh 16-byte array is installed, and the copy writes the first 16 unwrapped bytes
        // into the array btnh() returns.
        btni(new byte[16]);
        System.Array.Copy(decryptedKey, 0, btnh(), 0, 16);
        btmu(DigestHelper2.GetDefaultHashAlgorithm());
    }

    /// <summary>
    /// Sends one HTTP request to url, with method, headers and UTF-8 body taken from the string
    /// table. The whole response is read into memory in 32 KB chunks. The method returns the first
    /// regex group in the decoded text that is non-empty and ends with '=', decoded from Base64.
    /// Network failures surface from GetRequestStream or GetResponse.
    /// </summary>
    private byte[] FetchKey(string url)
    {
        System.Net.HttpWebRequest request;
        System.IO.Stream responseStream;
        byte[] body = System.Text.Encoding.UTF8.GetBytes(StringTable5.Lookup(-844353313));
        byte[] buffer;
        System.Uri uri = new System.Uri(url);
        request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(new System.Uri(url));
        request.Method = StringTable5.Lookup(-845109643);
        request.ContentType = StringTable5.Lookup(-844352522);
        // ContentLength has to equal the number of body bytes written below, or HttpWebRequest
        // raises a protocol error.
        request.ContentLength = (long)body.Length;
        request.UserAgent = StringTable5.Lookup(-844352632);
        request.Accept = StringTable5.Lookup(-844768899);
        request.Headers.Add(System.Net.HttpRequestHeader.CacheControl, StringTable5.Lookup(-844350397));
        request.Headers.Add(StringTable5.Lookup(-844350380), string.Empty);
        using (System.IO.Stream requestStream = request.GetRequestStream())
        {
            requestStream.Write(body, 0, body.Length);
        }
        responseStream = ((System.Net.HttpWebResponse)request.GetResponse()).GetResponseStream();
        System.Text.RegularExpressions.Match match;
        int read;
        byte[] responseBytes;
        using (responseStream)
        {
            if (responseStream == null)
            {
                throw new DraneZo.PdfException(StringTable5.Lookup(-844350365) + uri.Host);
            }
            using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
            {
                buffer = new byte[32768];
                while ((read = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memory.Write(buffer, 0, read);
                }
                responseBytes = memory.ToArray();
            }
        }
        match = DraneZo.Text.RegexManager.FindMatch(System.Text.Encoding.UTF8.GetString(responseBytes), StringTable5.Lookup(-844350449));
        if (match.Success)
        {
            // Groups also contains group 0, the whole match, so it is tested for a trailing '='
            // first.
            foreach (System.Text.RegularExpressions.Group group in match.Groups)
            {
                if (group.Value != string.Empty && group.Value[group.Value.Length - 1] == '=')
                {
                    return System.Convert.FromBase64String(group.Value);
                }
            }
        }
        // Reached when the pattern fails or no group ends with '='; the message carries the host
        // name.
        throw new DraneZo.PdfException(StringTable5.Lookup(-844350272) + uri.Host);
    }

    /// <summary>
    /// Only security versions 1, 2 and 4 get a per-object key from the base class; any other,
    /// including the default 0, throws.
    /// </summary>
    protected override byte[] __n9c7da9c0b1cc8db4fb87639a(int objectNumber, int generation)
    {
        byte[] key;
        if (securityVersion == 1 || securityVersion == 2 || securityVersion == 4)
        {
            key = base.btnp(objectNumber, generation);
        }
        else
        {
            throw new DraneZo.PdfException(StringTable5.Lookup(-844350221));
        }
        return key;
    }
}
