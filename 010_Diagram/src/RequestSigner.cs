/*
 * Pairs each outgoing request with its response. CopyResponse builds a token from the local time
 * and a new GUID, stores it and sends it in a header. VerifyResponse requires that header echoed
 * back exactly and re-parses it. It then checks a second header's signature over the body followed
 * by the token's time and GUID text. CopyResponse must run before VerifyResponse on the same
 * instance, and every failed check throws ErrorWithCode with 401.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;

/// <summary>
/// Implementation of the standard HTTP request filter with possibility to track request/response in the same instance.
/// </summary>
internal sealed class RequestSigner : IResponseWriter
{
    /// <summary>
    /// Exact token sent in the request header and expected back unchanged in the response.
    /// </summary>
    private string requestToken;

    /// <summary>
    /// The GUID and the local time behind the token are kept separately. They are used to re-check
    /// the echoed token and to build the bytes appended to the body before signature verification.
    /// </summary>
    private Guid requestGuid;

    private DateTime requestTime;

    /// <summary>
    /// Returns request's URL unchanged as its signature.
    /// </summary>
    /// <param name="url">Request's URL</param>
    /// <returns></returns>
    public string FetchText(string url)
    {
        return url;
    }

    /// <summary>
    /// Adds custom header to WebRequest.
    /// </summary>
    /// <param name="request">Instance of WebRequest.</param>
    /// <param name="requestStream">Request stream stream.</param>
    public void CopyResponse(WebRequest request, Stream requestStream)
    {
        // Each call makes a fresh time and GUID and overwrites the previous token, so an instance
        // can only verify its latest request.
        requestToken = CreateTracerHash();

        request.Headers.Add(StringTable.GetString2(-231295556), this.requestToken);
    }

    /// <summary>
    /// Validates response stream contains valid signature.
    /// </summary>
    /// <param name="response">HTTP response.</param>
    /// <param name="stream">Response stream.</param>
    public void VerifyResponse(HttpWebResponse response, Stream stream)
    {
        // The stream must be a MemoryStream; any other type makes the cast throw
        // InvalidCastException.
        this.HandleResponse(response, ((MemoryStream)stream).ToArray());
    }

    string CreateTracerHash()
    {
        requestGuid = Guid.NewGuid();
        requestTime = DateTime.Now;

        // The token is the formatted local time, a comma, then the GUID in its default hyphenated
        // form. ParseSignature splits on commas, so the round trip needs a time format that
        // produces no comma.
        string result = String.Concat(requestTime.ToString(StringTable.GetString2(-231295568)), ',', requestGuid.ToString());

        return result;
    }

    private void HandleResponse(HttpWebResponse response, Byte[] responseContent)
    {
        string receivedSignature = response.GetResponseHeader(StringTable.GetString2(-231295556));

        // First check: the echoed header must equal the stored token exactly under ordinal
        // comparison.
        if ((String.IsNullOrEmpty(receivedSignature) || !receivedSignature.Equals(requestToken, StringComparison.Ordinal)))
        {
            throw new ErrorWithCode(401, StringTable.GetString2(-231295615));
        }

        // The token is then split and compared part by part. The time is compared as formatted
        // text, so only the precision the format shows counts.
        Guid requestIdentifier;
        DateTime requestCreatedAt;

        // if invalid signature received
        if (!ParseSignature(receivedSignature, out requestCreatedAt, out requestIdentifier) 
            || requestCreatedAt.ToString(StringTable.GetString2(-231295568)) != requestTime.ToString(StringTable.GetString2(-231295568)) 
            || requestIdentifier != requestGuid)
        {
            throw new ErrorWithCode(401, StringTable.GetString2(-231295615));
        }

        // A null body fails the same way as a bad header.
        if (responseContent == null)
        {
            throw new ErrorWithCode(401, StringTable.GetString2(-231295615));
        }

        // The appended bytes are the UTF-8 time text followed by the GUID text with no comma
        // between them. The body followed by these bytes is what the header signature must cover.
        byte[] privateKey = GetPrivateKey();
        byte[] finalContent = Concatenate(responseContent, privateKey);

        // The signature comes from a second header. A missing or empty header, or a failed
        // verification, all throw 401.
        string hash = response.GetResponseHeader(StringTable.GetString2(-231295597));

        if (string.IsNullOrEmpty(hash)
            || !RsaSignatureVerifier.VerifySignature(hash, finalContent))
        {
            throw new ErrorWithCode(401, StringTable.GetString2(-231295615));
        }
    }

    /// <summary>
    /// The default date and the empty GUID double as not-found markers. Each token fills the date
    /// first if it parses with the shared format under the current culture; otherwise it is tried
    /// as a GUID. For example, "time,guid" fills both. Returns true only when both were found.
    /// </summary>
    private bool ParseSignature(string requestSignature, out DateTime tracedDate, out Guid tracedGuid)
    {
        tracedDate = new DateTime();
        tracedGuid = new Guid();

        if (string.IsNullOrEmpty(requestSignature))
        {
            return false;
        }

        String[] tokens = requestSignature.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        foreach (String str in tokens)
        {
            if (tracedDate == new DateTime())
            {
                if (DateTime.TryParseExact(str, StringTable.GetString2(-231295568), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out tracedDate))
                {
                    continue;
                }
            }

            if (tracedGuid == new Guid())
            {
                try
                {
                    // A token that is not a GUID is ignored, leaving the GUID empty so the result
                    // is false unless a later token parses.
                    tracedGuid = new Guid(str);

                }
                catch (Exception)
                {
                    // nothing to do
                }
            }
        }

        return (tracedDate != new DateTime() && tracedGuid != new Guid());
    }

    /// <summary>
    /// Array.Resize puts a new, larger array into the local first, so the caller's array is left
    /// unchanged. For example, lengths 3 and 2 give a new array of 5, with second starting at index
    /// 3.
    /// </summary>
    private byte[] Concatenate(byte[] first, byte[] second)
    {
        int firstLength = first.Length;

        Array.Resize(ref first, first.Length + second.Length);
        Array.Copy(second, 0, first, firstLength, second.Length);

        return first;
    }

    /// <summary>
    /// Starts from an empty array and appends the time text, then the GUID text.
    /// </summary>
    private byte[] GetPrivateKey()
    {
        byte[] array1 = new byte[0];
        byte[] array2 = System.Text.Encoding.UTF8.GetBytes(requestTime.ToString(StringTable.GetString2(-231295568)));

        array1 = this.Concatenate(array1, array2);

        byte[] array3 = System.Text.Encoding.UTF8.GetBytes(requestGuid.ToString());

        array1 = this.Concatenate(array1, array3);

        return array1;
    }
}
