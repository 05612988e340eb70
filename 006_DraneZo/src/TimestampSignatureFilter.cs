using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

internal sealed class TimestampSignatureFilter : IHttpTransport
{
    private string requestStamp;
    private Guid requestId;
    private DateTime requestTime;

    public string GetResponseText(string text)
    {
        return text;
    }

    public void WriteRequest(WebRequest request, Stream body)
    {
        // A new stamp is made for each request, and the response must echo exactly this one.
        requestStamp = CreateStamp();
        request.Headers.Add(StringDecoder2.GetString(1580590784), requestStamp);
    }

    public void ReadResponse(HttpWebResponse response, Stream body)
    {
        // The body stream must be a MemoryStream, or the cast throws.
        VerifyResponse(response, ((MemoryStream)body).ToArray());
    }

    private string CreateStamp()
    {
        requestId = Guid.NewGuid();
        requestTime = DateTime.Now;
        // The stamp is the formatted time, a separator, then the GUID. TryParseStamp splits on
        // commas, so the separator and time format must fit that split.
        return requestTime.ToString(StringDecoder2.GetString(1580590641)) + StringDecoder2.GetString(1580709144) + requestId.ToString();
    }

    private void VerifyResponse(HttpWebResponse response, byte[] body)
    {
        string stamp = response.GetResponseHeader(StringDecoder2.GetString(1580590784));
        // The echoed header must match the sent stamp exactly, using ordinal comparison.
        if (string.IsNullOrEmpty(stamp) || !stamp.Equals(requestStamp, StringComparison.Ordinal))
        {
            throw new ErrorCodeException3(401, StringDecoder2.GetString(1580590804));
        }

        DateTime time;
        Guid id;
        // The stamp is also parsed back, and its time and id must match the values kept from the
        // request. Time is compared through the same format string, so precision beyond the format
        // is ignored.
        if (!TryParseStamp(stamp, out time, out id)
            || time.ToString(StringDecoder2.GetString(1580590641)) != requestTime.ToString(StringDecoder2.GetString(1580590641))
            || id != requestId)
        {
            throw new ErrorCodeException3(401, StringDecoder2.GetString(1580590804));
        }

        if (body == null)
        {
            throw new ErrorCodeException3(401, StringDecoder2.GetString(1580590804));
        }

        // The signed data is the response body followed by the UTF-8 time text and the GUID text,
        // with no separator between them.
        byte[] suffix = BuildStampBytes();
        byte[] signedData = Concat(body, suffix);
        string signature = response.GetResponseHeader(StringDecoder2.GetString(1580590716));
        if (string.IsNullOrEmpty(signature) || !SignatureVerifier.VerifySignature(signature, signedData))
        {
            throw new ErrorCodeException3(401, StringDecoder2.GetString(1580590804));
        }
    }

    private bool TryParseStamp(string stamp, out DateTime time, out Guid id)
    {
        time = default(DateTime);
        id = default(Guid);
        if (string.IsNullOrEmpty(stamp))
        {
            return false;
        }

        foreach (string part in stamp.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // The first part that parses as a time is taken as the time. Every other part is tried
            // as a GUID until one succeeds.
            if (time != default(DateTime)
                || !DateTime.TryParseExact(part, new string[] { StringDecoder2.GetString(1580590641) }, CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
            {
                if (id == default(Guid))
                {
                    try
                    {
                        id = new Guid(part);
                    }
                    catch
                    {
                    }
                }
            }
        }

        // Both a time and a non-empty GUID are required.
        if (time != default(DateTime))
        {
            return id != default(Guid);
        }

        return false;
    }

    private byte[] Concat(byte[] first, byte[] second)
    {
        int length = first.Length;
        // Array.Resize makes a new array, so the caller's first array is left unchanged.
        Array.Resize(ref first, first.Length + second.Length);
        Array.Copy(second, 0, first, length, second.Length);
        return first;
    }

    private byte[] BuildStampBytes()
    {
        byte[] result = new byte[0];
        byte[] timeBytes = Encoding.UTF8.GetBytes(requestTime.ToString(StringDecoder2.GetString(1580590641)));
        result = Concat(result, timeBytes);
        byte[] idBytes = Encoding.UTF8.GetBytes(requestId.ToString());
        result = Concat(result, idBytes);
        return result;
    }
}
