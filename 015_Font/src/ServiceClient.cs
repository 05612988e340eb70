/*
 * Exchanges XML with a remote service over HttpWebRequest, signing traffic with an access key and
 * a secret key taken from the font descriptor whenever both are non-empty. CreateRequest builds
 * each request with a one-hour timeout and content headers chosen from the descriptor's metrics.
 * PostData sends a RecordCollection as signed XML. The three Fetch methods sign the URL, send a
 * timestamp-and-GUID header, and reject the reply unless its status is accepted, that header comes
 * back unchanged and a signature header matches one computed locally; only then is the body
 * parsed. Each call replaces the shared request field.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;

internal sealed class ServiceClient
{
    private HttpWebRequest
    request;

    private FontDescriptor
    descriptor;

    public ServiceClient(
        FontDescriptor a
    )
    {
        descriptor = a;
    }

    public string
    GetApiPrefix()
    {
        return StringDecoder.GetString(1905217891);
    }

    public ConfigMode
    GetCredentials()
    {
        ServiceClient that = this;

        return that.descriptor.GetFontFace();
    }

    public string
    GetAccessKey()
    {
        ServiceClient that = this;

        return that.descriptor.GetFamilyName();
    }

    public string
    GetSecretKey()
    {
        ServiceClient that = this;

        return that.descriptor.GetStyleName();
    }

    protected void
    AddAuthHeaders(
        string response
    )
    {
        // Headers are added only when both keys are present; otherwise the request goes out
        // unsigned. This method writes to the request field, so that field must be assigned first,
        // as PostData does.
        if (string.IsNullOrEmpty(GetAccessKey())
            || string.IsNullOrEmpty(GetSecretKey()))
            return;

        string
            c = SignatureHelper.ComputeSignature(response, GetSecretKey());
        request.Headers[StringDecoder.GetString(1905217899)] = c;
        request.Headers[StringDecoder.GetString(1905217915)] = GetAccessKey();
    }

    protected string
    SignUrl(
        string response
    )
    {
        // Without both keys the URL is returned unchanged.
        return string.IsNullOrEmpty(GetAccessKey()) || string.IsNullOrEmpty(GetSecretKey())
            ? response
            : SignatureHelper.BuildSignedUrl(response, GetAccessKey(), GetSecretKey());
    }

    protected string
    ComputeSignature(
        byte[] response
    )
    {
        // Without both keys this returns an empty string, so a Fetch reply then passes the
        // signature check only if its signature header is empty.
        return string.IsNullOrEmpty(GetAccessKey()) || string.IsNullOrEmpty(GetSecretKey())
            ? string.Empty
            : SignatureHelper.ComputeHmacSignature(response, GetSecretKey());
    }

    public HttpWebRequest
    CreateRequest(
        string a
    )
    {
        var
            b = (HttpWebRequest)WebRequest.Create(a);
        // 3600000 ms is one hour, used by both GetRequestStream and GetResponse.
        b.Timeout = 3600000;
        string header;

        // FontMetrics.Default selects one content type and any other value selects the other. The
        // same string is sent as both Accept and Content-Type.
        switch (this.descriptor.GetMetrics()) {
        case FontMetrics.Default:
            header = StringDecoder.GetString(1905217931);
            break;

        default:
            header = StringDecoder.GetString(1905217949);
            break;
        }

        b.Accept = header;
        b.ContentType = header;
        b.UserAgent = DefaultNames.GetDefaultName();
        return b;
    }

    public void
    CheckResponse(
        HttpWebResponse
        httpResponse,
        string response
    )
    {
        // Only 200 OK and 201 Created are accepted. Any other status that reaches here, such as
        // 204, throws ErrorCodeException with the numeric code and the response body.
        if (httpResponse.StatusCode != HttpStatusCode.OK && httpResponse.StatusCode != HttpStatusCode.Created)
            throw new ErrorCodeException((int)httpResponse.StatusCode, response);
    }

    public void
    PostData(
        string uri,
        RecordCollection
            content
    )
    {
        request = this.CreateRequest(uri);
        request.Method = StringDecoder.GetString(1905217972);

        string
            xml = content.ToXml();
        // The signature is computed over this exact XML string, which is then written to the
        // request stream.
        AddAuthHeaders(xml);
        using (var
            sw = new StreamWriter(request.GetRequestStream())) {
            sw.Write(xml);
            sw.Flush();
            sw.Close();
        }

        var
            cl = (HttpWebResponse)request.GetResponse();

        string
            response;
        using (var
            reader = new StreamReader(cl.GetResponseStream()))
            response = reader.ReadToEnd();

        // The body is read in full before the status check so that it can go into the exception.
        this.CheckResponse(cl, response);
    }

    public TableRecord
    FetchAds(
        string
            uri
    )
    {
        string test;

        request = this.CreateRequest(this.SignUrl(uri));
        request.Method = StringDecoder.GetString(1905217986);

        // The header value is the formatted local time, a separator and a fresh GUID, so each call
        // sends a distinct value that the server must echo back.
        Guid nonce = Guid.NewGuid();
        DateTime now = DateTime.Now;
        string[]
        reqitems = new string[]
        {
            now.ToString(StringDecoder.GetString(1905217992)),
            nonce.ToString()
        };
        string
            req = string.Join(StringDecoder.GetString(1905218009), reqitems);
        request.Headers.Add(StringDecoder.GetString(1905218017), req);

        test = string.Empty;

        var
            c
            = (HttpWebResponse)request.GetResponse();

        System.IO.Stream
            str = c.GetResponseStream();

        var rd = new System.IO.StreamReader(str);
        test = rd.ReadToEnd();
        rd.Close();
        str.Close();
        this.CheckResponse(c, test);

        string
            headerTest = c.GetResponseHeader(StringDecoder.GetString(1905218017));
        // A missing or altered echo of the request header is treated as an authentication failure
        // with code 401.
        if (headerTest == null
            || !headerTest.Equals(req))
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        // This is the same header name that AddAuthHeaders writes on outgoing requests.
        string
            dig = c.GetResponseHeader(StringDecoder.GetString(1905217899));
        if (dig == null)
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        byte[]
        data = System.Text.Encoding.ASCII.GetBytes(test);
        if (data == null)
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        byte[]
        testBytes = null;

        foreach (string
            reqitem in reqitems) {
            if (!string.IsNullOrEmpty(reqitem)) {
                testBytes = System.Text.Encoding.UTF8.GetBytes(reqitem);
                Array.Resize(ref data, data.Length + testBytes.Length);
                Array.Copy(testBytes, data, testBytes.Length);
            }
        }

        // The comparison is ordinal: the locally computed signature must match the header exactly,
        // or a 401 error is raised before any XML is parsed.
        if (!this.ComputeSignature(data).Equals(dig))
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        var xmldoc = new XmlDocument();
        // With a null resolver the parser does not fetch DTDs or external entities referenced by
        // the body.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(test);
        XmlNode
        root = xmldoc.DocumentElement;
        TableRecord
            ret = null;

        // Without a document element this returns null, whereas FetchList and FetchRecords return
        // empty collections.
        if (root != null)
            ret = ParseTableRecord(root);

        return ret;
    }

    public InputRecord
    FetchList(
        string
            uri
    )
    {
        string test;

        // This follows the same request, echo-header and signature steps as FetchAds before
        // parsing.
        request = this.CreateRequest(this.SignUrl(uri));
        request.Method = StringDecoder.GetString(1905217986);

        Guid nonce = Guid.NewGuid();
        DateTime now = DateTime.Now;
        string[]
        reqitems = new string[]
        {
            now.ToString(StringDecoder.GetString(1905217992)),
            nonce.ToString()
        };
        string
            req = string.Join(StringDecoder.GetString(1905218009), reqitems);
        request.Headers.Add(StringDecoder.GetString(1905218017), req);

        test = string.Empty;

        var
            c
            = (HttpWebResponse)request.GetResponse();

        System.IO.Stream
            str = c.GetResponseStream();

        var rd = new System.IO.StreamReader(str);
        test = rd.ReadToEnd();
        rd.Close();
        str.Close();
        this.CheckResponse(c, test);

        string
            headerTest = c.GetResponseHeader(StringDecoder.GetString(1905218017));
        if (headerTest == null
            || !headerTest.Equals(req))
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        string
            dig = c.GetResponseHeader(StringDecoder.GetString(1905217899));
        if (dig == null)
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        byte[]
        data = System.Text.Encoding.UTF8.GetBytes(test);
        if (data == null)
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        byte[]
        testBytes = null;

        foreach (string
            reqitem in reqitems) {
            if (!string.IsNullOrEmpty(reqitem)) {
                testBytes = System.Text.Encoding.UTF8.GetBytes(reqitem);
                Array.Resize(ref data, data.Length + testBytes.Length);
                Array.Copy(testBytes, data, testBytes.Length);
            }
        }

        if (!this.ComputeSignature(data).Equals(dig))
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        var xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(test);
        XmlNode
        root = xmldoc.DocumentElement;
        var
         ret = new InputRecord();

        if (root != null)
            foreach (XmlNode
                d in root.ChildNodes) {
                ret.Add(this.ParseHolder(d));
            }

        return ret;
    }

    public RecordCollection
    FetchRecords(
        string
            uri
    )
    {
        // This uses the same request, echo-header and signature checks as FetchAds.
        request = this.CreateRequest(this.SignUrl(uri));
        request.Method = StringDecoder.GetString(1905217986);

        Guid nonce = Guid.NewGuid();
        DateTime now = DateTime.Now;
        string[]
        reqitems = new string[]
        {
            now.ToString(StringDecoder.GetString(1905217992)),
            nonce.ToString()
        };
        string
            req = string.Join(StringDecoder.GetString(1905218009), reqitems);
        request.Headers.Add(StringDecoder.GetString(1905218017), req);

        string test;
        test = string.Empty;

        var
            c
            = (HttpWebResponse)request.GetResponse();

        System.IO.Stream
            str = c.GetResponseStream();

        var rd = new System.IO.StreamReader(str);
        test = rd.ReadToEnd();
        rd.Close();
        str.Close();
        this.CheckResponse(c, test);

        string
            headerTest = c.GetResponseHeader(StringDecoder.GetString(1905218017));
        if (headerTest == null
            || !headerTest.Equals(req))
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        string
            dig = c.GetResponseHeader(StringDecoder.GetString(1905217899));
        if (dig == null)
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        byte[]
        data = System.Text.Encoding.ASCII.GetBytes(test);
        if (data == null)
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        byte[]
        testBytes = null;

        foreach (string
            reqitem in reqitems) {
            if (!string.IsNullOrEmpty(reqitem)) {
                testBytes = System.Text.Encoding.UTF8.GetBytes(reqitem);
                Array.Resize(ref data, data.Length + testBytes.Length);
                Array.Copy(testBytes, data, testBytes.Length);
            }
        }

        if (!this.ComputeSignature(data).Equals(dig))
            throw new ErrorCodeException(401, StringDecoder.GetString(1905218029));

        var xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(test);
        XmlNode root = xmldoc.DocumentElement;
        RecordCollection
            ret = null;

        // Without a document element an empty collection is returned rather than null.
        if (root != null)
            ret = this.ParseRecords(root);
        else
            ret = new RecordCollection();

        return ret;
    }

    private FontMetricsHolder
    ParseHolder(
        XmlNode
            a
    )
    {
        var
          ret = new FontMetricsHolder();

        // Unknown element names are ignored. One name introduces a list of entries; each entry
        // becomes a StreamCursor, added to the table before its position and stream are filled in.
        // Two other names set the holder's offset and name.
        foreach (XmlNode
            d in a.ChildNodes) {
            if (d.Name == StringDecoder.GetString(1905218051)) {
                foreach (XmlNode
                    entry in d.ChildNodes) {
                    StreamCursor
                        cursor = new StreamCursor();
                    ret.GetTable().Add(cursor);

                    // XmlConvert.ToInt64 throws FormatException for non-numeric text and
                    // OverflowException outside the long range, which aborts the whole fetch.
                    foreach (XmlNode
                        xmlNode in entry.ChildNodes)
                        if (xmlNode.Name == StringDecoder.GetString(1905218082))
                            cursor.SetPosition(
                                XmlConvert.ToInt64(
                                    xmlNode.InnerText));
                        else if (xmlNode.Name == StringDecoder.GetString(1905218091))
                            cursor.SetStream(this.ParseFontInfo(
                                xmlNode));
                }
            } else if (d.Name == StringDecoder.GetString(1905218082))
                ret.SetOffset(XmlConvert.ToInt64(d.InnerText));
            else if (d.Name == StringDecoder.GetString(1905218112))
                ret.SetName(d.InnerText);
        }

        return ret;
    }

    private TableRecord
    ParseTableRecord(
        XmlNode
            a
    )
    {
        var
           ret = new TableRecord();

        // The element name that gives a position here also gives offsets and item ids in
        // ParseHolder and ParseFontInfo. It is tested first, and the other tests are skipped when
        // it matches.
        foreach (XmlNode
            d in a.ChildNodes) {
            if (d.Name == StringDecoder.GetString(1905218082)) {
                ret.SetPosition(
                    XmlConvert.ToInt64(
                        d.InnerText));
                continue;
            }

            if (d.Name == StringDecoder.GetString(1905218133))
                ret.SetName(d.InnerText);
            else if (d.Name == StringDecoder.GetString(1905218144))
                foreach (XmlNode
                    e in d.ChildNodes) {
                    FontInfo2
                        f = this.ParseFontInfo(
                            e);
                    ret.GetTable().Add(f);
                }
        }

        return ret;
    }

    private FontInfo2
    ParseFontInfo(
         XmlNode a
    )
    {
        var
            ret = new FontInfo2();
        foreach (XmlNode
            name in a.ChildNodes) {
            if (name.Name == StringDecoder.GetString(1905218082)) {
                ret.Offset =
                    XmlConvert.ToInt64(
                        name.InnerText);
                continue;
            }
            if (name.Name == StringDecoder.GetString(1905218133))
                ret.Name = name.InnerText;
            else if (name.Name == StringDecoder.GetString(1905218167))
                ret.Length = XmlConvert.ToInt64(name.InnerText);
            else if (name.Name == StringDecoder.GetString(1905218183))
                foreach (XmlNode
                    data in name.ChildNodes) {
                    // Each item is added to the table before its fields are read, so an entry with
                    // no recognized children keeps id 0 and a null name.
                    ItemInfo item
                       = new ItemInfo();
                    ret.Table.Add(item);
                    foreach (XmlNode xmlNode in data.ChildNodes) {
                        if (xmlNode.Name == StringDecoder.GetString(1905218082))
                            item.SetItemId(
                                XmlConvert.ToInt64(
                                    xmlNode.InnerText));
                        else if (xmlNode.Name == StringDecoder.GetString(1905218133))
                            item.SetItemName(
                                xmlNode.InnerText);
                    }
                }
        }

        return ret;
    }

    private RecordCollection
    ParseRecords(
        XmlNode
            a
    )
    {
        var
            ret = new RecordCollection();

        foreach (XmlNode
            data in a.ChildNodes) {
            // Every child node of the root adds one ConversionOptions, even when none of its
            // elements are recognized.
            ConversionOptions options = new ConversionOptions();
            ret.Add(options);

            foreach (XmlNode
                name in data.ChildNodes) {
                // The values follow XML Schema lexical rules, so the enabled flag accepts true,
                // false, 1 or 0.
                if (name.Name == StringDecoder.GetString(1905218206))
                    options.SetOffset(
                        XmlConvert.ToInt64(
                            name.InnerText));
                else if (name.Name == StringDecoder.GetString(1905218227))
                    options.SetLength(
                        XmlConvert.ToInt64(
                            name.InnerText));
                else if (name.Name == StringDecoder.GetString(1905218247))
                    options.SetWeight(
                        XmlConvert.ToDecimal(
                            name.InnerText));
                else if (name.Name == StringDecoder.GetString(1905218262))
                    options.SetName(
                        name.InnerText);
                else if (name.Name == StringDecoder.GetString(1905218133))
                    options.SetFamilyName(
                        name.InnerText);
                else if (name.Name == StringDecoder.GetString(1905218286))
                    options.SetDescription(
                        name.InnerText);
                else if (name.Name == StringDecoder.GetString(1905218297))
                    options.SetIsEnabled(
                        XmlConvert.ToBoolean(
                            name.InnerText));
            }
        }

        return ret;
    }
}
