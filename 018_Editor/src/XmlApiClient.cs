/*
 * Sends records to a configured HTTP service and fetches records from it, taking the content
 * format, client id and secret from the configuration object. Each public request method builds a
 * request through CreateRequest, stores it in the shared _webRequest field, and reads the whole
 * response body before EnsureSuccess checks the status. The three fetch methods sign the URL and
 * send a header built from the current time and a new GUID. They reject the response with a 401
 * CodecException unless that header is echoed unchanged and the response carries a signature
 * matching ComputeSignature. Only then is the body loaded as XML and turned into objects by the
 * private Parse methods, which map child element names to setters.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Text;

internal sealed class XmlApiClient
{
    /// <summary>
    /// Holds the request currently being built. Every request method replaces it, and
    /// AddSignatureHeaders writes to whatever request it holds, so it must be assigned before
    /// signing.
    /// </summary>
    private HttpWebRequest _webRequest;
    private TextStyleInfo _configuration;

    public XmlApiClient(TextStyleInfo configuration)
    {
        _configuration = configuration;
    }

    public string GetEndpointPath()
    {
        return StringResolver.bsm(-1069084612);
    }

    public DisplayMode GetUser()
    {
        return _configuration.Kind;
    }

    public string GetClientId()
    {
        return _configuration.Name;
    }

    /// <summary>
    /// The Source value is the key for every signature made in this class.
    /// </summary>
    public string GetClientSecret()
    {
        return _configuration.Source;
    }

    protected void AddSignatureHeaders(string path)
    {
        // Signing is skipped when either the id or the secret is null or empty, so an unconfigured
        // client sends unsigned requests. SignUrl and ComputeSignature follow the same rule.
        if (string.IsNullOrEmpty(GetClientId()) || string.IsNullOrEmpty(GetClientSecret()))
        {
            return;
        }

        // The signature covers the given text, which is the serialized body in PostPayload, and is
        // keyed by the secret. The client id goes in a second header.
        string signature = UrlSigner.ComputeSignature(path, GetClientSecret());

        // add headers
        _webRequest.Headers[StringResolver.bsm(-1069084620)] = signature;
        _webRequest.Headers[StringResolver.bsm(-1069083708)] = GetClientId();
    }

    protected string SignUrl(string url)
    {
        if (string.IsNullOrEmpty(GetClientId()) || string.IsNullOrEmpty(GetClientSecret()))
        {
            return url;
        }

        return UrlSigner.BuildSignedUrl(url, GetClientId(), GetClientSecret());
    }

    protected string ComputeSignature(byte[] data)
    {
        if (string.IsNullOrEmpty(GetClientId()) || string.IsNullOrEmpty(GetClientSecret()))
        {
            // An empty result means a fetch without credentials passes the signature check only if
            // the response's signature header is also empty.
            return string.Empty;
        }

        return UrlSigner.ComputeSignatureBytes(data, GetClientSecret());
    }

    public HttpWebRequest CreateRequest(string methodUrl)
    {
        var webRequest = (HttpWebRequest) WebRequest.Create(methodUrl);
        // Timeout is in milliseconds, so 3600000 allows one hour for the response.
        webRequest.Timeout = 3600000;
        var rd = _configuration.Level;
        string format;
        // ContentFormat.Json picks one media string; Xml and any other value fall to the default.
        // The chosen string is used for both Accept and ContentType.
        switch (rd)
        {
            case ContentFormat.Json:
                format = StringResolver.bsm(-1069083692);
                break;
            case ContentFormat.Xml:
            default:
                format = StringResolver.bsm(-1069083650);
                break;
        }

        webRequest.Accept = format;
        webRequest.ContentType = format;
        // The user agent is read from GlobalSetting.GetInstance().GetSetting() anew for each
        // request.
        webRequest.UserAgent = GlobalSetting.GetInstance().GetSetting();
        return webRequest;
    }

    public void EnsureSuccess(HttpWebResponse response, string responseData)
    {
        // Only 200 and 201 pass. HttpWebRequest.GetResponse already throws WebException for 4xx
        // and 5xx statuses, so this mainly rejects other codes such as 202 or 204, carrying the
        // status and body in the CodecException.
        if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
        {
            // throw appropriate exception
            throw new CodecException((int)response.StatusCode, responseData);
        }
    }

    public void PostPayload(string url, RecordBatch signableObject)
    {
        // The request must be stored in _webRequest before AddSignatureHeaders runs, because that
        // method adds its headers to the field.
        _webRequest = CreateRequest(url);
        _webRequest.Method = StringResolver.bsm(-1069083769);
        // The payload is serialized once, so the text that is signed and the text that is sent are
        // identical.
        string json = signableObject.fcp();

        // authorize request
        AddSignatureHeaders(json);

        // Headers cannot change once GetRequestStream is called, which is why signing happens
        // before the body is written.
        using (var writer = new StreamWriter(_webRequest.GetRequestStream()))
        {
            writer.Write(json);
            writer.Flush();
            writer.Close();
        }

        // The body is read before EnsureSuccess so a rejected status can report the server's text.
        var response = (HttpWebResponse)_webRequest.GetResponse();
        string serverresponse;
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            serverresponse = reader.ReadToEnd();
        }
        EnsureSuccess(response, serverresponse);
    }

    public SourceState FetchSignedRecord(string uri)
    {
        // The URI is signed with the client id and secret first; with no credentials it is used as
        // given.
        var url = SignUrl(uri);

        _webRequest = CreateRequest(url);
        _webRequest.Method = StringResolver.bsm(-1069083747);

        // The date text and a fresh GUID are joined into one header value, test. The server must
        // return this exact value, so any response that does not echo it fails the check below.
        var guid = Guid.NewGuid();
        var dateTime = DateTime.Now;
        var myList = new string[] { dateTime.ToString(StringResolver.bsm(-1069083733)), guid.ToString() };
        var test = string.Join(StringResolver.bsm(-1069083718), myList);
        _webRequest.Headers.Add(StringResolver.bsm(-1069083726), test);
        var result = string.Empty;
        var response = (HttpWebResponse) _webRequest.GetResponse();
        var streamObj = response.GetResponseStream();
        var sr = new StreamReader(streamObj);
        // The reader and stream are closed in finally so they are released even when reading
        // throws.
        try
        {
            result = sr.ReadToEnd();
        }
        finally
        {
            sr.Close();
            streamObj.Close();
        }
        EnsureSuccess(response, result);
        var guideHr = response.GetResponseHeader(StringResolver.bsm(-1069083726));
        // A missing or changed echo of the request header counts as unauthorized, raising the same
        // 401 CodecException used by each later check.
        if ((guideHr == null) || (!guideHr.Equals(test)))
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        // The response signature is read from the same header name that AddSignatureHeaders uses
        // for requests.
        var xauth = response.GetResponseHeader(StringResolver.bsm(-1069084620));

        if (xauth == null)
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        // authorize response
        var rootData = Encoding.ASCII.GetBytes(result);

        if (rootData == null)
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        byte[] addData = null;
        foreach (string paramVal in myList)
        {
            if (!string.IsNullOrEmpty(paramVal))
            {
                addData = Encoding.UTF8.GetBytes(paramVal);
                Array.Resize(ref rootData, rootData.Length + addData.Length);
                Array.Copy(addData, rootData, addData.Length);
            }
        }

        // The recomputed signature must equal the header text exactly, since string.Equals
        // compares ordinally and case-sensitively.
        if (!ComputeSignature(rootData).Equals(xauth))
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        var xmlDoc = new XmlDocument();
        // LoadXml throws XmlException on malformed text; parsing happens only after every header
        // and signature check has passed.
        xmlDoc.LoadXml(result);

        // get root element
        var fi = xmlDoc.DocumentElement;

        // deserialize
        SourceState state = null;
        // With no root element the method returns null rather than an empty SourceState.
        if (fi != null)
        {
            state = ParseSourceState(fi);
        }

        return state;
    }

    public ValueList FetchSignedList(string uri)
    {
        // Uses the same signing, echo and signature checks as FetchSignedRecord; only the parsing
        // of the body differs.
        var url = SignUrl(uri);
        _webRequest = CreateRequest(url);
        _webRequest.Method = StringResolver.bsm(-1069083747);

        // create and add the request GUID (this is used to sign the response)
        var guid = Guid.NewGuid();
        var dateTime = DateTime.Now;
        var myList = new string[] { dateTime.ToString(StringResolver.bsm(-1069083733)), guid.ToString() };
        var test = string.Join(StringResolver.bsm(-1069083718), myList);
        _webRequest.Headers.Add(StringResolver.bsm(-1069083726), test);

        var result = string.Empty;
        var response = (HttpWebResponse)_webRequest.GetResponse();
        var streamObj = response.GetResponseStream();
        var sr = new StreamReader(streamObj);
        try
        {
            result = sr.ReadToEnd();
        }
        finally
        {
            sr.Close();
            streamObj.Close();
        }

        EnsureSuccess(response, result);

        var guideHr = response.GetResponseHeader(StringResolver.bsm(-1069083726));
        if ((guideHr == null) || (!guideHr.Equals(test)))
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        var xauth = response.GetResponseHeader(StringResolver.bsm(-1069084620));

        if (xauth == null)
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        // authorize response
        var rootData = Encoding.ASCII.GetBytes(result);

        if (rootData == null)
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        byte[] addData = null;
        foreach (string paramVal in myList)
        {
            if (!string.IsNullOrEmpty(paramVal))
            {
                addData = Encoding.UTF8.GetBytes(paramVal);
                Array.Resize(ref rootData, rootData.Length + addData.Length);
                Array.Copy(addData, rootData, addData.Length);
            }
        }

        if (!ComputeSignature(rootData).Equals(xauth))
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        var xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(result);

        // get root element
        var fi = xmlDoc.DocumentElement;

        // deserialize
        var po = new ValueList();
        if (fi != null)
        {
            // Each direct child of the root becomes one RenderState, in document order, and an
            // empty root yields an empty list.
            foreach (XmlNode fileNode in fi.ChildNodes)
            {
                po.Add(ParseRenderState(fileNode));
            }
        }

        return po;
    }

    public RecordBatch FetchSignedBatch(string uri)
    {
        // Follows the same request and verification steps as the other two fetch methods.
        var url = SignUrl(uri);

        _webRequest = CreateRequest(url);
        _webRequest.Method = StringResolver.bsm(-1069083747);

        var guid = Guid.NewGuid();
        var dateTime = DateTime.Now;
        var myList = new string[] { dateTime.ToString(StringResolver.bsm(-1069083733)), guid.ToString() };
        var test = string.Join(StringResolver.bsm(-1069083718), myList);
        _webRequest.Headers.Add(StringResolver.bsm(-1069083726), test);
        var result = string.Empty;
        var response = (HttpWebResponse)_webRequest.GetResponse();
        var streamObj = response.GetResponseStream();
        var sr = new StreamReader(streamObj);
        try
        {
            result = sr.ReadToEnd();
        }
        finally
        {
            sr.Close();
            streamObj.Close();
        }
        EnsureSuccess(response, result);
        var guideHr = response.GetResponseHeader(StringResolver.bsm(-1069083726));
        if ((guideHr == null) || (!guideHr.Equals(test)))
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        var xauth = response.GetResponseHeader(StringResolver.bsm(-1069084620));

        if (xauth == null)
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        // authorize response
        var rootData = Encoding.ASCII.GetBytes(result);

        if (rootData == null)
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        byte[] addData = null;
        foreach (string paramVal in myList)
        {
            if (!string.IsNullOrEmpty(paramVal))
            {
                addData = Encoding.UTF8.GetBytes(paramVal);
                Array.Resize(ref rootData, rootData.Length + addData.Length);
                Array.Copy(addData, rootData, addData.Length);
            }
        }

        if (!ComputeSignature(rootData).Equals(xauth))
        {
            throw new CodecException(401, StringResolver.bsm(-1069083826));
        }

        var xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(result);

        // get root element
        var fi = xmlDoc.DocumentElement;

        // deserialize
        RecordBatch batch;
        // Unlike FetchSignedRecord, a missing root gives an empty RecordBatch instead of null.
        if (fi != null)
        {
            batch = ParseRecordBatch(fi);
        }
        else
        {
            batch = new RecordBatch();
        }

        return batch;
    }

    /// <summary>
    /// Child elements are matched by resolved name and unrecognized ones are ignored. A repeated
    /// scalar element overwrites the value set by the earlier one, while each options element adds
    /// more Detail entries.
    /// </summary>
    private RenderState ParseRenderState(XmlNode refNode)
    {
        var state = new RenderState();

        // set all properties
        foreach (XmlNode childNode in refNode.ChildNodes)
        {
            if (childNode.Name == StringResolver.bsm(-1069083812))
            {
                foreach (XmlNode itemNode in childNode.ChildNodes)
                {
                    // Each item adds its Detail before its fields are read, so an item with no
                    // known fields still appears with default values.
                    var detail = new Detail();
                    state.GetOptions().Add(detail);

                    foreach (XmlNode fieldNode in itemNode.ChildNodes)
                    {
                        if (fieldNode.Name == StringResolver.bsm(-1069083779))
                        {
                            // XmlConvert.ToInt64 throws FormatException or OverflowException for
                            // text that is not a 64-bit integer, which ends the whole fetch.
                            detail.Offset = XmlConvert.ToInt64(fieldNode.InnerText);
                        }
                        else if (fieldNode.Name == StringResolver.bsm(-1069083788))
                        {
                            detail.eje(ParseRecordHeader(fieldNode));
                        }
                    }
                }
            }
            else if (childNode.Name == StringResolver.bsm(-1069083779))
            {
                state.SetTimestamp(XmlConvert.ToInt64(childNode.InnerText));
            }
            else if (childNode.Name == StringResolver.bsm(-1069083885))
            {
                state.SetLabel(childNode.InnerText);
            }
        }

        return state;
    }

    /// <summary>
    /// The same resolved element name read as the position here is read as an Int64 in every parser
    /// in this class.
    /// </summary>
    private SourceState ParseSourceState(XmlNode refNode)
    {
        var state = new SourceState();

        // set all properties
        foreach (XmlNode tagNode in refNode.ChildNodes)
        {
            if (tagNode.Name == StringResolver.bsm(-1069083779))
            {
                state.SetPosition(XmlConvert.ToInt64(tagNode.InnerText));
            }
            else if (tagNode.Name == StringResolver.bsm(-1069083866))
            {
                state.SetName(tagNode.InnerText);
            }
            else if (tagNode.Name == StringResolver.bsm(-1069083853))
            {
                // Every child of this element is parsed as a RecordHeader, whatever its own name.
                foreach (XmlNode tag in tagNode.ChildNodes)
                {
                    var header = ParseRecordHeader(tag);
                    state.GetTarget().Add(header);
                }
            }
        }

        return state;
    }

    /// <summary>
    /// dkf is called with a long for one element and with text for another, so two overloads fill
    /// the header from separate fields.
    /// </summary>
    private RecordHeader ParseRecordHeader(XmlNode refNode)
    {
        var header = new RecordHeader();

        // set all properties
        foreach (XmlNode childNode in refNode.ChildNodes)
        {
            if (childNode.Name == StringResolver.bsm(-1069083779))
            {
                header.dkf(XmlConvert.ToInt64(childNode.InnerText));
            }
            else if (childNode.Name == StringResolver.bsm(-1069083866))
            {
                header.dkf(childNode.InnerText);
            }
            else if (childNode.Name == StringResolver.bsm(-1069083968))
            {
                header.dkg(XmlConvert.ToInt64(childNode.InnerText));
            }
            else if (childNode.Name == StringResolver.bsm(-1069083952))
            {
                foreach (XmlNode valueNode in childNode.ChildNodes)
                {
                    // Holders are added before their fields are filled, so a value element with no
                    // known fields still yields a default ValueHolder.
                    var holder = new ValueHolder();
                    header.ido().Add(holder);

                    foreach (XmlNode fieldNode in valueNode.ChildNodes)
                    {
                        if (fieldNode.Name == StringResolver.bsm(-1069083779))
                        {
                            holder.SetNumber(XmlConvert.ToInt64(fieldNode.InnerText));
                        }
                        else if (fieldNode.Name == StringResolver.bsm(-1069083866))
                        {
                            holder.SetText(fieldNode.InnerText);
                        }
                    }
                }
            }
        }

        return header;
    }

    /// <summary>
    /// Each child of the root becomes one PropertyRecord, added to the batch before its fields are
    /// set from known child names, with unknown names ignored.
    /// </summary>
    private RecordBatch ParseRecordBatch(XmlNode refNode)
    {
        var batch = new RecordBatch();

        foreach (XmlNode recordNode in refNode.ChildNodes)
        {
            var record = new PropertyRecord();
            batch.Add(record);

            // set all properties
            foreach (XmlNode childNode in recordNode.ChildNodes)
            {
                if (childNode.Name == StringResolver.bsm(-1069083911))
                {
                    record.SetPrimaryLong(XmlConvert.ToInt64(childNode.InnerText));
                }
                else if (childNode.Name == StringResolver.bsm(-1069084020))
                {
                    record.SetSecondaryLong(XmlConvert.ToInt64(childNode.InnerText));
                }
                else if (childNode.Name == StringResolver.bsm(-1069084016))
                {
                    // XmlConvert.ToDecimal reads culture-invariant text, so the decimal separator
                    // is always a period regardless of the machine's locale.
                    record.SetDecimalValue(XmlConvert.ToDecimal(childNode.InnerText));
                }
                else if (childNode.Name == StringResolver.bsm(-1069083999))
                {
                    record.SetPrimaryText(childNode.InnerText);
                }
                else if (childNode.Name == StringResolver.bsm(-1069083866))
                {
                    record.SetSecondaryText(childNode.InnerText);
                }
                else if (childNode.Name == StringResolver.bsm(-1069084087))
                {
                    record.SetTertiaryText(childNode.InnerText);
                }
                else if (childNode.Name == StringResolver.bsm(-1069084070))
                {
                    // XmlConvert.ToBoolean accepts only true, false, 1 or 0, with surrounding
                    // whitespace allowed, and throws FormatException otherwise.
                    record.SetFlag(XmlConvert.ToBoolean(childNode.InnerText));
                }
            }
        }

        return batch;
    }
}
