/*
 * Sends requests to an HTTP API configured by an ItemDescriptor2, which supplies the key, secret,
 * payload kind, owner and more. Each public send method builds an HttpWebRequest with
 * CreateRequest and stores it in the shared request field, which AddSignatureHeader then writes
 * onto, so a request must exist before signing. PostRequest writes a NodeCollection as a signed
 * body and checks only the status. The three Fetch methods sign the URL, send a date-and-GUID
 * token, check the echoed token and an HMAC header, and parse the XML body through the private
 * Parse methods into RecordInfo2, SectionCollection or NodeCollection. Any failed check throws
 * ErrorCodeException.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Text;

internal sealed class ApiClient
{
    /// <summary>
    /// Request currently being built; each PostRequest or Fetch call replaces it and
    /// AddSignatureHeader reads it, so one instance handles one request at a time.
    /// </summary>
    private HttpWebRequest request;
    /// <summary>
    /// Source of key, secret, kind and owner; the getters below read it again on every call.
    /// </summary>
    private ItemDescriptor2 descriptor;

    /// <summary>
    /// Initializes this instance configuration.
    /// </summary>
    public ApiClient(ItemDescriptor2 appKeyInfo)
    {
        // Stored as given; a null descriptor only fails later, when a getter dereferences it.
        descriptor = appKeyInfo;
    }

    public string ContentTypeName()
    {
        return StringTable2.fmp(1901583466);
    }

    public Container GetSession()
    {
        return descriptor.GetOwner();
    }

    /// <summary> Gets the API key.</summary>
    /// <returns> API key </returns>
    public string GetApiKey()
    {
        return descriptor.GetTitle();
    }

    /// <summary> Gets the API secret. </summary>
    /// <returns> API secret </returns>
    public string GetApiSecret()
    {
        return descriptor.GetSubtitle();
    }

    /// <summary> Sets the headers.</summary>
    /// <param name="body">The request body.</param>
    protected void AddSignatureHeader(string body)
    {
        // Signing is skipped when either credential is null or empty, so the request goes out
        // unsigned rather than failing.
        if (String.IsNullOrEmpty(GetApiKey()) || String.IsNullOrEmpty(GetApiSecret()))
            return;
        string data = body;
        // The signature covers the exact string PostRequest writes as the body, so any change to
        // that body after this call would no longer match.
        String signature = Signer.Sign(data, GetApiSecret());
        // Both headers go onto the shared request field, which the caller must already have set
        // with CreateRequest.
        request.Headers[StringTable2.fmp(1901455569)] = signature;
        request.Headers[StringTable2.fmp(1901455553)] = GetApiKey();
    }

    /// <summary> Signs the specified value. </summary>
    /// <param name="value">The value.</param>
    /// <returns> signed value</returns>
    protected string SignUrl(string value)
    {
        // Without both credentials the URL comes back unchanged, so the Fetch calls still proceed
        // unsigned.
        if (string.IsNullOrEmpty(GetApiKey()) || string.IsNullOrEmpty(GetApiSecret()))
            return value;
        return Signer.SignUrl(value, GetApiKey(), GetApiSecret());
    }

    protected string SignBody(byte[] data)
    {
        // Returns an empty string instead of a signature when credentials are missing; the Fetch
        // methods then compare that empty string with the response's HMAC header.
        if (string.IsNullOrEmpty(GetApiKey()) || string.IsNullOrEmpty(GetApiSecret()))                    
            return string.Empty;
        return Signer.Sign(data, GetApiSecret());                    
    }

    /// <summary> Prepares the HTTP request. </summary>
    /// <param name="uri">The URI.</param>
    /// <returns> Prepared HTTP request</returns>
    public HttpWebRequest CreateRequest(string uri)
    {
        // A URI whose scheme gives a different WebRequest type makes this cast throw
        // InvalidCastException.
        HttpWebRequest webReq = (HttpWebRequest)HttpWebRequest.Create(uri);
        // Timeout bounds GetRequestStream and GetResponse; reads from the streams afterwards fall
        // under ReadWriteTimeout instead.
        webReq.Timeout = 3600000; // 1 hour

        string contentType;
        // Json selects one media type; Xml and every other kind fall to the default branch, so any
        // further ItemKind value is sent with the Xml string.
        switch (descriptor.GetKind())
        {
            case ItemKind.Json:
                contentType = StringTable2.fmp(1901556337);
                break;
            case ItemKind.Xml:
            default:
                contentType = StringTable2.fmp(1901455601);
                break;
        }
        
        // Accept and ContentType carry the same value, asking the server to answer in the format
        // being sent.
        webReq.Accept = contentType;
        webReq.ContentType = contentType;

        webReq.UserAgent = DefaultValues.GetDefaultText();

        return webReq;
    }

    /// <summary> Throws when the response status is neither OK nor Created.</summary>
    public void EnsureSuccess(HttpWebResponse statusCode, string requestBody)
    {
        // Only 200 and 201 pass; for example a 204 reply throws ErrorCodeException carrying 204
        // and the body text the caller read. GetResponse already throws WebException for error
        // statuses before this is reached.
        if (statusCode.StatusCode != HttpStatusCode.OK && statusCode.StatusCode != HttpStatusCode.Created)
        {
            throw new ErrorCodeException((int)statusCode.StatusCode, requestBody);
        }
    }

    public void PostRequest(string uriString, NodeCollection documentHeadersSet)
    {
        // Replacing the shared field here is what lets AddSignatureHeader find this request.
        this.request = CreateRequest(uriString);
        request.Method = StringTable2.fmp(1901455590);

        // The collection is serialized once and that same string is both signed and written,
        // keeping signature and body identical.
        string sDocumentHeadersSetJSON = documentHeadersSet.ToXmlString();
        // Headers must be set before GetRequestStream below, because an HttpWebRequest rejects
        // header changes once its request stream has been opened.
        AddSignatureHeader(sDocumentHeadersSetJSON);

        // StreamWriter uses its default UTF-8 encoding; closing it also closes the request stream,
        // which must happen before GetResponse.
        StreamWriter writer = new StreamWriter(request.GetRequestStream());
        try
        {
            writer.Write(sDocumentHeadersSetJSON);
            writer.Flush();
            writer.Close();
        }
        finally
        {
            writer.Dispose();
        }
        // No token or HMAC check is made on this reply; the full body is read first so
        // EnsureSuccess can put it into the exception.
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        StreamReader reader = new StreamReader(response.GetResponseStream());
        string result;
        try
        {
            result = reader.ReadToEnd();
        }
        finally
        {
            reader.Dispose();
        }
        EnsureSuccess(response, result);
    }
    public RecordInfo2 FetchDetail(string uriString)
    {
        // The URL is signed before the request is built, and the shared request field is replaced
        // just as in PostRequest.
        this.request = CreateRequest(SignUrl(uriString));
        request.Method = StringTable2.fmp(1901476940);

        // A fresh GUID plus the local time make each token differ per call.
        Guid requestId = Guid.NewGuid();
        DateTime requestDate = DateTime.Now;
        // The parts stay in an array because the HMAC step below appends them again in this order.
        string[] dataToSign = new string[2] { requestDate.ToString(StringTable2.fmp(1901455504)), requestId.ToString() };
        string signingStr = string.Join(StringTable2.fmp(1901561801), dataToSign);
        // The joined token goes out in a header that the server must echo back unchanged.
        request.Headers.Add(StringTable2.fmp(1901461650), signingStr);

        string responseJson = string.Empty;

        // The whole body is read and both reader and stream are closed before any check runs.
        HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();
        Stream webStream = webResponse.GetResponseStream();
        StreamReader responseReader = new StreamReader(webStream);
        responseJson = responseReader.ReadToEnd();
        responseReader.Close();
        webStream.Close();

        // Status is checked first, so a reply that is neither 200 nor 201 reports its own code
        // before any token or signature check.
        EnsureSuccess(webResponse, responseJson);

        string httpClientSignature = webResponse.GetResponseHeader(StringTable2.fmp(1901461650));
        // A missing echo or one that differs, such as a token from another call, throws
        // ErrorCodeException with 401.
        if (httpClientSignature == null || !httpClientSignature.Equals(signingStr))
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        // This HMAC header has the same name as the signature header PostRequest sends.
        string hmac = webResponse.GetResponseHeader(StringTable2.fmp(1901455569));
        if (hmac == null)
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        // Here the body bytes come from ASCII encoding before the token parts are added.
        byte[] responseBuf = Encoding.ASCII.GetBytes(responseJson);
        if (responseBuf == null)
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        byte[] dataBuf = null;
        // Each non-empty token part is UTF-8 encoded, the buffer is lengthened by that many bytes
        // and the part is copied into it; SignBody then computes the local HMAC over the result.
        foreach (string t in dataToSign)
        {
            if (!string.IsNullOrEmpty(t))                
            {
                dataBuf = Encoding.UTF8.GetBytes(t);
                Array.Resize(ref responseBuf, responseBuf.Length + dataBuf.Length);
                Array.Copy(dataBuf, responseBuf, dataBuf.Length);
            }
        }
        string sSignData = SignBody(responseBuf);
        // A mismatch, including an empty local signature when credentials are missing, throws
        // ErrorCodeException with 401.
        if (!sSignData.Equals(hmac)) throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        // declare new document
        System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
        // The body is parsed as XML, so malformed text throws XmlException rather than
        // ErrorCodeException.
        dom.LoadXml(responseJson);
        System.Xml.XmlNode documentList = dom.DocumentElement;
        RecordInfo2 result = null;
        // With no root element the method returns null instead of an empty record.
        if (documentList != null)
            result = ParseRecord(documentList);

        return result;
    }
    public SectionCollection FetchList(string uriString)
    {
        // Same request, token and HMAC steps as FetchDetail; only the parse at the end differs.
        this.request = CreateRequest(SignUrl(uriString));
        request.Method = StringTable2.fmp(1901476940);

        Guid requestId = Guid.NewGuid();
        DateTime requestDate = DateTime.Now;
        string[] dataToSign = new string[2] { requestDate.ToString(StringTable2.fmp(1901455504)), requestId.ToString() };
        string signingStr = string.Join(StringTable2.fmp(1901561801), dataToSign);
        request.Headers.Add(StringTable2.fmp(1901461650), signingStr);

        string responseJson = string.Empty;

        HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();
        Stream webStream = webResponse.GetResponseStream();
        StreamReader responseReader = new StreamReader(webStream);
        responseJson = responseReader.ReadToEnd();
        responseReader.Close();
        webStream.Close();

        EnsureSuccess(webResponse, responseJson);

        string httpClientSignature = webResponse.GetResponseHeader(StringTable2.fmp(1901461650));
        if (httpClientSignature == null || !httpClientSignature.Equals(signingStr))
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        string hmac = webResponse.GetResponseHeader(StringTable2.fmp(1901455569));
        if (hmac == null)
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        // In this method the body is encoded as UTF-8 before the token parts are added.
        byte[] responseBuf = Encoding.UTF8.GetBytes(responseJson);
        if (responseBuf == null)
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        byte[] dataBuf = null;
        foreach (string t in dataToSign)
        {
            if (!string.IsNullOrEmpty(t))
            {
                dataBuf = Encoding.UTF8.GetBytes(t);
                Array.Resize(ref responseBuf, responseBuf.Length + dataBuf.Length);
                Array.Copy(dataBuf, responseBuf, dataBuf.Length);
            }
        }
        string sSignData = SignBody(responseBuf);
        if (!sSignData.Equals(hmac)) throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        // declare new document
        System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
        dom.LoadXml(responseJson);
        System.Xml.XmlNode documentList = dom.DocumentElement;
        // Each child node of the root becomes one ContextHolder in document order; a root without
        // children yields an empty collection.
        SectionCollection result = new SectionCollection();
        if (documentList != null)
        {
            foreach (System.Xml.XmlNode node in documentList.ChildNodes)
            {
                result.Add(ParseContext(node));
            }
        }

        return result;
    }
    public NodeCollection FetchCollection(string uriString)
    {
        // Same request and verification steps as FetchDetail, ending in ParseDataPoints instead of
        // ParseRecord.
        this.request = CreateRequest(SignUrl(uriString));
        request.Method = StringTable2.fmp(1901476940);

        Guid requestId = Guid.NewGuid();
        DateTime requestDate = DateTime.Now;
        string[] dataToSign = new string[2] { requestDate.ToString(StringTable2.fmp(1901455504)), requestId.ToString() };
        string signingStr = string.Join(StringTable2.fmp(1901561801), dataToSign);
        request.Headers.Add(StringTable2.fmp(1901461650), signingStr);

        string responseJson = string.Empty;

        HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse();
        Stream webStream = webResponse.GetResponseStream();
        StreamReader responseReader = new StreamReader(webStream);
        responseJson = responseReader.ReadToEnd();
        responseReader.Close();
        webStream.Close();

        EnsureSuccess(webResponse, responseJson);

        string httpClientSignature = webResponse.GetResponseHeader(StringTable2.fmp(1901461650));
        if (httpClientSignature == null || !httpClientSignature.Equals(signingStr))
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        string hmac = webResponse.GetResponseHeader(StringTable2.fmp(1901455569));
        if (hmac == null)
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        byte[] responseBuf = Encoding.ASCII.GetBytes(responseJson);
        if (responseBuf == null)
            throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        byte[] dataBuf = null;
        foreach (string t in dataToSign)
        {
            if (!string.IsNullOrEmpty(t))
            {
                dataBuf = Encoding.UTF8.GetBytes(t);
                Array.Resize(ref responseBuf, responseBuf.Length + dataBuf.Length);
                Array.Copy(dataBuf, responseBuf, dataBuf.Length);
            }
        }
        string sSignData = SignBody(responseBuf);
        if (!sSignData.Equals(hmac)) throw new ErrorCodeException((int)HttpStatusCode.Unauthorized, StringTable2.fmp(1901455491));

        // declare new document
        System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
        dom.LoadXml(responseJson);
        System.Xml.XmlNode documenTaggingPropsNode = dom.DocumentElement;

        // A missing root gives an empty NodeCollection, so this method never returns null.
        NodeCollection documenTaggingProps = null;
        if (documenTaggingPropsNode != null)
        {
            documenTaggingProps = ParseDataPoints(documenTaggingPropsNode);
        }
        else
        {
            documenTaggingProps = new NodeCollection();
        }

        return documenTaggingProps;
    }

    /// <summary>
    /// Builds one ContextHolder from a child of the list root. An element with the first name holds
    /// items; each becomes an ExpiringValue added to GetSettings before its fields are read, so an
    /// item with no recognised children still adds a default value. The same element name is read
    /// as an item's expiry ticks inside an item and as the holder's offset at the top level.
    /// Unknown names are skipped, and XmlConvert.ToInt64 throws FormatException or
    /// OverflowException on text that is not a 64-bit integer.
    /// </summary>
    private ContextHolder ParseContext(System.Xml.XmlNode node)
    {
        ContextHolder result = new ContextHolder();
        foreach (System.Xml.XmlNode element in node.ChildNodes)
        {
            if (element.Name == StringTable2.fmp(1901455541))
            {
                foreach (System.Xml.XmlNode item in element.ChildNodes)
                {
                    ExpiringValue value = new ExpiringValue();
                    result.GetSettings().Add(value);

                    foreach (System.Xml.XmlNode childNode in item.ChildNodes)
                    {
                        if (childNode.Name == StringTable2.fmp(1901528745))
                        {
                            value.SetExpiryTicks(XmlConvert.ToInt64(childNode.InnerText));
                        }
                        else
                            if (childNode.Name == StringTable2.fmp(1901455442))
                            {
                                value.SetEntry(ParseEntry(childNode));
                            }
                    }
                }
            }
            else
                if (element.Name == StringTable2.fmp(1901528745))
                {
                    result.SetOffset(XmlConvert.ToInt64(element.InnerText));
                }
                else if (element.Name == StringTable2.fmp(1901455437))
                {
                    result.SetLabel(element.InnerText);
                }
        }
        return result;
    }

    /// <summary>
    /// Reads the timestamp, label and an entry list; every child of the list element goes through
    /// ParseEntry and is added to GetDetails in document order. Unrecognised names are ignored, and
    /// a repeated name calls its setter again.
    /// </summary>
    private RecordInfo2 ParseRecord(System.Xml.XmlNode node)
    {
        RecordInfo2 result = new RecordInfo2();
        foreach (System.Xml.XmlNode element in node.ChildNodes)
        {
            if (element.Name == StringTable2.fmp(1901528745))
            {
                result.SetTimestamp(XmlConvert.ToInt64(element.InnerText));
            } else
                if (element.Name == StringTable2.fmp(1901536687))
                {
                    result.SetLabel(element.InnerText);
                } else
                    if (element.Name == StringTable2.fmp(1901455456))
                    {
                        foreach (System.Xml.XmlNode childNode in element.ChildNodes)
                        {
                            EntryInfo2 ph = ParseEntry(childNode);
                            result.GetDetails().Add(ph);
                        }
                    }
        }
        return result;
    }

    /// <summary>
    /// Parses one entry, for ParseRecord's list and for an item inside ParseContext. Numbers go
    /// through XmlConvert.ToInt64, and each item of the payload list becomes a TaggedValue added
    /// before its number and label are set.
    /// </summary>
    private EntryInfo2 ParseEntry(System.Xml.XmlNode node)
    {
        EntryInfo2 result = new EntryInfo2();
        foreach (System.Xml.XmlNode element in node.ChildNodes)
        {
            if (element.Name == StringTable2.fmp(1901528745))
            {
                result.SetOffset(XmlConvert.ToInt64(element.InnerText));
            } 
            else if (element.Name == StringTable2.fmp(1901536687))
            {
                result.SetLabel(element.InnerText);
            }
            else
                if (element.Name == StringTable2.fmp(1901455381))
                {
                    result.SetLength(XmlConvert.ToInt64(element.InnerText));
                } else
                    if (element.Name == StringTable2.fmp(1901455365))
                    {
                        foreach (System.Xml.XmlNode item in element.ChildNodes)
                        {
                            TaggedValue tag = new TaggedValue();
                            result.GetPayload().Add(tag);

                            foreach (System.Xml.XmlNode childNode in item.ChildNodes)
                            {
                                if (childNode.Name == StringTable2.fmp(1901528745))
                                    tag.Number(XmlConvert.ToInt64(childNode.InnerText));
                                else if (childNode.Name == StringTable2.fmp(1901536687))
                                    tag.Label(childNode.InnerText);
                            }
                        }
                    }
        }
        return result;
    }

    /// <summary>
    /// Each child of the root becomes one DataPoint, added before its fields are read. Each
    /// recognised child name makes one call, and which overload of efg, efh or efi runs depends on
    /// the converted type: long, decimal, string or bool, where XmlConvert.ToBoolean accepts true,
    /// false, 1 and 0.
    /// </summary>
    private NodeCollection ParseDataPoints(System.Xml.XmlNode node)
    {
        DataPoint value;
        NodeCollection result = new NodeCollection();
        foreach (System.Xml.XmlNode element in node.ChildNodes)
        {
            value = new DataPoint();
            result.Add(value);

            foreach (System.Xml.XmlNode childNode in element.ChildNodes)
            {
                if (childNode.Name == StringTable2.fmp(1901455418))
                    value.efg(XmlConvert.ToInt64(childNode.InnerText));
                else if (childNode.Name == StringTable2.fmp(1901434833))
                    value.efh(XmlConvert.ToInt64(childNode.InnerText));
                else if (childNode.Name == StringTable2.fmp(1901434821))
                    value.efg(XmlConvert.ToDecimal(childNode.InnerText));
                else if (childNode.Name == StringTable2.fmp(1901434866))
                    value.efg(childNode.InnerText);
                else if (childNode.Name == StringTable2.fmp(1901536687))
                    value.efh(childNode.InnerText);
                else if (childNode.Name == StringTable2.fmp(1901434858))
                    value.efi(childNode.InnerText);
                else if (childNode.Name == StringTable2.fmp(1901434779))
                    value.efg(XmlConvert.ToBoolean(childNode.InnerText));
            }
        }
        return result;
    }
}
