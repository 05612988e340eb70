/*
 * Checks each HTTP exchange with a fresh challenge. Send stores a timestamp and a GUID in fields
 * and adds them as a request header. Receive requires the response to echo that header exactly and
 * to carry a signature that RsaSignatureVerifier accepts over the body bytes followed by the
 * challenge text. Every failed check throws ErrorCodeException with code 401. Receive depends on
 * the state left by the latest Send on the same instance and casts the body to MemoryStream, while
 * Fetch returns the URL unchanged.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

internal sealed class ChallengeAuthenticator : IWebTransport
{
    private string challenge;

    private Guid nonce;

    private DateTime timestamp;

    public ChallengeAuthenticator()
    {
    }

    public string Fetch(string url)
    {
        return url;
    }

    public void Send(WebRequest request, Stream body)
    {
        challenge = CreateChallenge();
        request.Headers.Add(StringTable.xjd(-301932629), challenge);
    }

    public void Receive(HttpWebResponse response, Stream body)
    {
        VerifyResponse(response, ((MemoryStream)body).ToArray());
    }

    private string CreateChallenge()
    {
        nonce = Guid.NewGuid();
        timestamp = DateTime.Now;
        return timestamp.ToString(StringTable.xjd(-301932633)) + StringTable.xjd(-301353964) + nonce.ToString();
    }

    private void VerifyResponse(HttpWebResponse response, byte[] content)
    {
        string echoed = response.GetResponseHeader(StringTable.xjd(-301932629));
        if (string.IsNullOrEmpty(echoed) || !echoed.Equals(challenge, StringComparison.Ordinal))
        {
            throw new ErrorCodeException(401, StringTable.xjd(-301932650));
        }
        string signature;
        byte[] key;
        byte[] bytes;
        // The echoed value is parsed back and both parts are compared. The time is compared
        // through its formatted text, so only what the format writes counts, and the nonce is
        // compared by value.
        if (!TryParseChallenge(echoed, out var dateTime, out var result) || dateTime.ToString(StringTable.xjd(-301932633)) != timestamp.ToString(StringTable.xjd(-301932633)) || result != nonce)
        {
            throw new ErrorCodeException(401, StringTable.xjd(-301932650));
        }
        if (content == null)
        {
            throw new ErrorCodeException(401, StringTable.xjd(-301932650));
        }
        key = BuildChallengeBytes();
        bytes = Concat(content, key);
        signature = response.GetResponseHeader(StringTable.xjd(-301932668));
        if (string.IsNullOrEmpty(signature) || !RsaSignatureVerifier.VerifySignature(signature, bytes))
        {
            throw new ErrorCodeException(401, StringTable.xjd(-301932650));
        }
    }

    /// <summary>
    /// Splits on commas. The first token that parses with the time format sets the time, and other
    /// tokens are tried as a GUID until one succeeds, with malformed ones ignored. Returns true
    /// only when both were found.
    /// </summary>
    private bool TryParseChallenge(string value, out DateTime parsedTime, out Guid parsedNonce)
    {
        parsedTime = default(DateTime);
        parsedNonce = default(Guid);
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        string[] tokens = value.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string s in tokens)
        {
            if (!(parsedTime != DateTime.MinValue) && DateTime.TryParseExact(s, StringTable.xjd(-301932633), null, System.Globalization.DateTimeStyles.None, out parsedTime))
            {
                continue;
            }
            if (parsedNonce == Guid.Empty)
            {
                try
                {
                    parsedNonce = new Guid(s);
                }
                catch
                {
                }
            }
        }
        if (parsedTime != DateTime.MinValue)
        {
            return parsedNonce != Guid.Empty;
        }
        return false;
    }

    /// <summary>
    /// Array.Resize allocates a new array and copies into it, so the caller's first array is left
    /// as it was; [1, 2] and [3] give [1, 2, 3].
    /// </summary>
    private byte[] Concat(byte[] first, byte[] second)
    {
        int length = first.Length;
        Array.Resize(ref first, first.Length + second.Length);
        Array.Copy(second, 0, first, length, second.Length);
        return first;
    }

    /// <summary>
    /// The signed tail is the UTF-8 text of the timestamp in the challenge format followed by the
    /// GUID text. This is what Send put in the header, without the separator between them.
    /// </summary>
    private byte[] BuildChallengeBytes()
    {
        byte[] result = new byte[0];
        byte[] timeBytes = Encoding.UTF8.GetBytes(timestamp.ToString(StringTable.xjd(-301932633)));
        result = Concat(result, timeBytes);
        byte[] nonceBytes = Encoding.UTF8.GetBytes(nonce.ToString());
        return Concat(result, nonceBytes);
    }
}
