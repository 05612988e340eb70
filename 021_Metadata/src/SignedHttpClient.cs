/*
 * Talks to an HTTP API with signed requests: CreateRequest builds each HttpWebRequest, PostXml
 * signs and sends a body, and GetMetadata, GetList and GetRecords send GET requests to signed URLs
 * with a fresh nonce header. Each GET checks the status, requires the server to echo the nonce and
 * to return an Authorization header equal to a signature computed locally from the body and nonce,
 * and only then parses the XML through the private Parse methods. Credentials come from the
 * AuthSettings object; when the client id or secret is empty, the signing helpers skip signing.
 * The current request lives in a shared field, so calls on one instance must not overlap.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Net;

/// <summary>
/// Sends signed requests and verifies the signed responses
/// </summary>
internal sealed class SignedHttpClient
{
    /// <summary>
    /// Replaced by each Post or Get call before use; SignRequest writes headers onto it, so it must
    /// already hold the request being built when that method runs.
    /// </summary>
    private HttpWebRequest _webRequest;
    /// <summary>
    /// Supplies client id, secret, mode and response format; the accessors read it again on every
    /// call instead of caching values.
    /// </summary>
    private AuthSettings _config;

    /// <summary>
    /// Constructor
    /// </summary>
    public SignedHttpClient(AuthSettings c)
    {
        this._config = c;
    }

    /// <summary>
    /// Returns the provider name
    /// </summary>
    public string GetProviderName()
    {
        // Returns a constant literal; the settings have no influence on it.
        return "21.12";
    }

    /// <summary>
    /// Returns the configured mode
    /// </summary>
    public ModeKind GetToken()
    {
        return this._config.crd();
    }

    /// <summary>
    /// Returns configured client id
    /// </summary>
    public string ClientId()
    {
        return this._config.kox();
    }

    /// <summary>
    /// Returns configured client secret
    /// </summary>
    public string ClientSecret()
    {
        return this._config.cre();
    }

    /// <summary>
    /// Sets the Authorization and client id headers
    /// </summary>
    protected void SignRequest(string content)
    {
        // Both the client id and the secret must be non-empty; with either null or empty, the
        // request goes out with neither the Authorization nor the Client-ID header.
        if (String.IsNullOrEmpty(this.ClientId()) || String.IsNullOrEmpty(this.ClientSecret())) // no client credentials available
            return;

        // The signature covers the exact string PostXml writes afterwards, so the body must not
        // change between signing and sending.
        string authHeader = UrlSigner.SignLowercase(content, this.ClientSecret());
        // Indexer assignment replaces any header of the same name rather than adding a second one.
        this._webRequest.Headers["Authorization"] = authHeader;
        this._webRequest.Headers["Client-ID"] = this.ClientId();
    }

    /// <summary>
    /// Signs the url if there is authentication credential
    /// </summary>
    /// <param name="url">Url to sign</param>
    protected string BuildSignedUrl(string url)
    {
        // Without both credentials the URL is returned untouched and the GET goes out unsigned.
        if (String.IsNullOrEmpty(this.ClientId()) || String.IsNullOrEmpty(this.ClientSecret()))  // no client credentials available
            return url;

        return UrlSigner.AppendSignedQuery(url, this.ClientId(), this.ClientSecret());
    }

    /// <summary>
    /// Computes the signature of the data if there is authentication credential
    /// </summary>
    /// <param name="data">Data to sign</param>
    protected string ComputeSignature(byte[] data)
    {
        // Returns an empty string, not null, when credentials are missing, so the GET methods can
        // still call Equals on the result.
        if (String.IsNullOrEmpty(this.ClientId()) || String.IsNullOrEmpty(this.ClientSecret()))  // no client credentials available
            return string.Empty;

        return UrlSigner.SignBytes(data, this.ClientSecret());
    }

    /// <summary>
    /// Creates a web request
    /// </summary>
    /// <param name="url">url</param>
    public HttpWebRequest CreateRequest(string url)
    {
        // WebRequest.Create throws for a malformed URL or an unsupported scheme, and the cast
        // expects an http or https address.
        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        // Timeout is in milliseconds: 3600000 ms is 60 minutes for the synchronous request and
        // response.
        httpWebRequest.Timeout = 3600000;
        // Only the Xml setting selects XML; any other RequestFormat value falls back to JSON, and
        // the same type is used for both Accept and Content-Type.
        var acceptVal = this._config.koy() == RequestFormat.Xml ? "application/xml" : "application/json";
        httpWebRequest.Accept = acceptVal;
        httpWebRequest.ContentType = acceptVal;
        // User agent text comes from a shared singleton, so every request built here sends the
        // same value.
        httpWebRequest.UserAgent = ValueHolder2.GetInstance().GetValue();
        return httpWebRequest;
    }

    /// <summary>
    /// result validation
    /// </summary>
    /// <param name="httpResponse">response</param>
    /// <param name="serializedResult">result</param>
    public void CheckResponse(HttpWebResponse httpResponse, string serializedResult)
    {
        // Only 200 OK and 201 Created pass; for example a 204 No Content that reaches this check
        // raises an exception.
        if (httpResponse.StatusCode != HttpStatusCode.OK && httpResponse.StatusCode != HttpStatusCode.Created)
        {
            // The numeric status code and the raw response body travel together in the exception.
            throw new CodedException((int)httpResponse.StatusCode, serializedResult);
        }
    }

    /// <summary>
    /// Posts HTTP request
    /// </summary>
    /// <param name="theUrl">URL</param>
    /// <param name="postData">Post data object</param>
    public void PostXml(string theUrl, RecordBatch postData)
    {
        // Create request
        this._webRequest = this.CreateRequest(theUrl);

        this._webRequest.Method = "POST";

        // set postdata
        string postBody = postData.fpv();
        // Headers are set before GetRequestStream, because HttpWebRequest refuses header changes
        // once the request stream has been opened.
        this.SignRequest(postBody);

        // add Content to request
        using (StreamWriter streamOut = new StreamWriter(this._webRequest.GetRequestStream()))
        {
            // StreamWriter without an encoding argument writes UTF-8, so the bytes sent are the
            // UTF-8 form of the signed string.
            streamOut.Write(postBody);
            streamOut.Flush();
            streamOut.Close();
        }

        // GetResponse sends the request and blocks until the server answers or the timeout set in
        // CreateRequest expires.
        HttpWebResponse response = (HttpWebResponse)this._webRequest.GetResponse();
        String serializedResult;
        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
        {
            serializedResult = sr.ReadToEnd();
        }
        // Unlike the GET methods, a POST checks only the status; its reply is neither
        // nonce-checked nor signature-checked.
        this.CheckResponse(response, serializedResult);
    }

    /// <summary>
    /// Gets the document information from the server.
    /// </summary>
    public DocumentInfo2 GetMetadata(string theUrl)
    {
        // Creates request
        this._webRequest = this.CreateRequest(this.BuildSignedUrl(theUrl));

        // Same nonce and signature handshake as GetList and GetRecords; only the parsing at the
        // end differs.
        this._webRequest.Method = "GET";

        // nonce that the server sends back
        Guid requestId = Guid.NewGuid();
        // Local time plus a new GUID gives a different nonce on every call, even within the same
        // clock tick.
        DateTime requestTime = DateTime.Now;
        // The parts stay in an array because they are needed twice: joined into the header value,
        // and again one by one for the bytes checked below.
        string[] nonceParts = { requestTime.ToString(StringTable.GetTagName(-510265006)), requestId.ToString() };
        string nonce = string.Join(StringTable.GetTagName(-510265055), nonceParts);
        // The response must carry this exact value back in the header of the same name, as checked
        // after the status.
        this._webRequest.Headers.Add(StringTable.GetTagName(-510265047), nonce);

        String serializedResult = String.Empty;

        // get response
        HttpWebResponse response = (HttpWebResponse)this._webRequest.GetResponse();

        // The body is read to the end and both reader and stream are closed before any check, so
        // the status check can include the text.
        Stream stream = response.GetResponseStream();
        StreamReader sr = new StreamReader(stream);
        // gets result
        serializedResult = sr.ReadToEnd();
        sr.Close();
        stream.Close();

        // Status is checked first, so a failing reply raises CodedException with its own status
        // before the nonce is looked at.
        this.CheckResponse(response, serializedResult);

        // A missing echo or any ordinal difference from the nonce that was sent ends in a 401
        // CodedException.
        string echoedNonce = response.GetResponseHeader(StringTable.GetTagName(-510265047));
        if (echoedNonce == null || !echoedNonce.Equals(nonce))
            throw new CodedException(401, StringTable.GetTagName(-510265035));

        // The server's signature travels in the Authorization response header; without it the
        // reply is rejected with 401.
        string clientSign = response.GetResponseHeader("Authorization");

        if (clientSign == null)
            throw new CodedException(401, StringTable.GetTagName(-510265035));

        // Encoding.ASCII turns every non-ASCII character into '?', so such characters enter the
        // checked bytes in that replaced form.
        byte[] encrypted = Encoding.ASCII.GetBytes(serializedResult);

        // Empty nonce parts are skipped; each other part's UTF-8 bytes are placed into the buffer,
        // which grows by their length, and that buffer is what gets signed locally.
        foreach (var str in nonceParts)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var toBeEncrypted2 = Encoding.UTF8.GetBytes(str);
                Array.Resize(ref encrypted, encrypted.Length + toBeEncrypted2.Length);
                Array.Copy(toBeEncrypted2, encrypted, toBeEncrypted2.Length);
            }
        }
        // verify the response signature
        if (!this.ComputeSignature(encrypted).Equals(clientSign))
        {
            // A locally computed signature that differs from the header rejects the reply before
            // the body is parsed as XML.
            throw new CodedException(401, StringTable.GetTagName(-510265035));
        }

        XmlDocument xml = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities named in the
        // response.
        xml.XmlResolver = null;

        // here we load result received from API server as xml document
        xml.LoadXml(serializedResult);

        XmlNode node = xml.DocumentElement;

        DocumentInfo2 result = null;
        // With no root element the method returns null rather than an empty DocumentInfo2.
        if (node != null)
        {
            result = this.ParseDocumentInfo(node);
        }
        return result;
    }

    /// <summary>
    /// Gets the list of content records from the server.
    /// </summary>
    public ElementList GetList(string theUrl)
    {
        // Creates request
        this._webRequest = this.CreateRequest(this.BuildSignedUrl(theUrl));

        // Request setup and verification repeat GetMetadata step for step, in the same order.
        this._webRequest.Method = "GET";

        // nonce that the server sends back
        Guid requestId = Guid.NewGuid();
        DateTime requestTime = DateTime.Now;
        string[] nonceParts = { requestTime.ToString(StringTable.GetTagName(-510265006)), requestId.ToString() };
        string nonce = string.Join(StringTable.GetTagName(-510265055), nonceParts);
        this._webRequest.Headers.Add(StringTable.GetTagName(-510265047), nonce);

        String serializedResult = String.Empty;

        // get response
        HttpWebResponse response = (HttpWebResponse)this._webRequest.GetResponse();

        Stream stream = response.GetResponseStream();
        StreamReader sr = new StreamReader(stream);
        // gets result
        serializedResult = sr.ReadToEnd();
        sr.Close();
        stream.Close();

        this.CheckResponse(response, serializedResult);

        string echoedNonce = response.GetResponseHeader(StringTable.GetTagName(-510265047));
        if (echoedNonce == null || !echoedNonce.Equals(nonce))
            throw new CodedException(401, StringTable.GetTagName(-510265035));

        string clientSign = response.GetResponseHeader("Authorization");

        if (clientSign == null)
            throw new CodedException(401, StringTable.GetTagName(-510265035));

        byte[] encrypted = Encoding.ASCII.GetBytes(serializedResult);

        foreach (var str in nonceParts)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var toBeEncrypted2 = Encoding.UTF8.GetBytes(str);
                Array.Resize(ref encrypted, encrypted.Length + toBeEncrypted2.Length);
                Array.Copy(toBeEncrypted2, encrypted, toBeEncrypted2.Length);
            }
        }
        // verify the response signature
        if (!this.ComputeSignature(encrypted).Equals(clientSign))
        {
            throw new CodedException(401, StringTable.GetTagName(-510265035));
        }

        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;

        // here we load result received from API server as xml document
        xml.LoadXml(serializedResult);

        var node = xml.DocumentElement;

        // Each direct child of the root becomes one ContentRecord in document order; an empty root
        // yields an empty list, never null.
        var result = new ElementList();
        if (node != null)
        {
            foreach (XmlNode nodeChild in node.ChildNodes)
            {
                result.Add(this.ParseContentRecord(nodeChild));
            }
        }
        return result;
    }

    /// <summary>
    /// Gets the record batch from the server.
    /// </summary>
    public RecordBatch GetRecords(string theUrl)
    {
        // Creates request
        this._webRequest = this.CreateRequest(this.BuildSignedUrl(theUrl));

        // Same handshake again; only the result type and its empty-case handling differ.
        this._webRequest.Method = "GET";

        // nonce that the server sends back
        Guid requestId = Guid.NewGuid();
        DateTime requestTime = DateTime.Now;
        string[] nonceParts = { requestTime.ToString(StringTable.GetTagName(-510265006)), requestId.ToString() };
        string nonce = string.Join(StringTable.GetTagName(-510265055), nonceParts);
        this._webRequest.Headers.Add(StringTable.GetTagName(-510265047), nonce);

        String serializedResult = String.Empty;

        // get response
        HttpWebResponse response = (HttpWebResponse)this._webRequest.GetResponse();

        Stream stream = response.GetResponseStream();
        StreamReader sr = new StreamReader(stream);
        // gets result
        serializedResult = sr.ReadToEnd();
        sr.Close();
        stream.Close();

        this.CheckResponse(response, serializedResult);

        string echoedNonce = response.GetResponseHeader(StringTable.GetTagName(-510265047));
        if (echoedNonce == null || !echoedNonce.Equals(nonce))
            throw new CodedException(401, StringTable.GetTagName(-510265035));

        string clientSign = response.GetResponseHeader("Authorization");

        if (clientSign == null)
            throw new CodedException(401, StringTable.GetTagName(-510265035));

        byte[] encrypted = Encoding.ASCII.GetBytes(serializedResult);

        foreach (var str in nonceParts)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var toBeEncrypted2 = Encoding.UTF8.GetBytes(str);
                Array.Resize(ref encrypted, encrypted.Length + toBeEncrypted2.Length);
                Array.Copy(toBeEncrypted2, encrypted, toBeEncrypted2.Length);
            }
        }
        // verify the response signature
        if (!this.ComputeSignature(encrypted).Equals(clientSign))
        {
            throw new CodedException(401, StringTable.GetTagName(-510265035));
        }

        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;

        // here we load result received from API server as xml document
        xml.LoadXml(serializedResult);

        var node = xml.DocumentElement;

        RecordBatch result;
        // A missing root gives an empty batch here, while GetMetadata returns null in the same
        // case.
        if (node != null)
        {
            result = this.ParseRecordBatch(node);
        }
        else
        {
            result = new RecordBatch();
        }
        return result;
    }

    /// <summary>
    /// Reads a content record.
    /// </summary>
    private ContentRecord ParseContentRecord(XmlNode childNodes)
    {
        // Children are matched by name against StringTable entries; unmatched names are ignored,
        // and XmlConvert.ToInt64 throws FormatException or OverflowException on text that is not
        // an in-range integer.
        XmlNode childAttribute;
        var contentRecord = new ContentRecord();
        foreach (XmlNode childNode in childNodes.ChildNodes)
        {
            childAttribute = childNode;
            if (childAttribute.Name == StringTable.GetTagName(-510265077))
            {
                foreach (XmlNode node in childAttribute.ChildNodes)
                {
                    var item = new ListItem();
                    // The item joins the record's list before its fields are read, so an element
                    // with no matching children still yields an empty item.
                    contentRecord.Content().Add(item);
                    foreach (XmlNode xmlNode in node.ChildNodes)
                    {
                        if (xmlNode.Name == StringTable.GetTagName(-510265116))
                        {
                            // ent receives either an Int64 or a parsed Record2, depending on which
                            // child name matched.
                            item.ent(XmlConvert.ToInt64(xmlNode.InnerText));
                        }
                        else if (xmlNode.Name == StringTable.GetTagName(-510265101))
                        {
                            item.ent(this.ParseRecord(xmlNode));
                        }
                    }
                }
            }
            else if (childAttribute.Name == StringTable.GetTagName(-510265116))
            {
                contentRecord.Size(XmlConvert.ToInt64(childAttribute.InnerText));
            }
            else if (childAttribute.Name == StringTable.GetTagName(-510265142))
            {
                contentRecord.Name(childAttribute.InnerText);
            }
        }

        return contentRecord;
    }

    /// <summary>
    /// Reads the document information.
    /// </summary>
    private DocumentInfo2 ParseDocumentInfo(XmlNode childNodes)
    {
        // Same name-matching scheme as ParseContentRecord: one child sets the offset, one the
        // title, and one holds records appended in order to the header collection.
        XmlNode node;
        var documentInfo = new DocumentInfo2();
        foreach (XmlNode childNode in childNodes.ChildNodes)
        {
            node = childNode;
            if (node.Name == StringTable.GetTagName(-510265116))
            {
                documentInfo.SetOffset(XmlConvert.ToInt64(node.InnerText));
            }
            else if (node.Name == StringTable.GetTagName(-510265123))
            {
                documentInfo.SetTitle(node.InnerText);
            }
            else if (node.Name == StringTable.GetTagName(-510265174))
            {
                foreach (XmlNode xmlNode in node.ChildNodes)
                {
                    Record2 record = this.ParseRecord(xmlNode);
                    documentInfo.GetHeader().Add(record);
                }
            }
        }

        return documentInfo;
    }

    /// <summary>
    /// Reads a record with its entries.
    /// </summary>
    private Record2 ParseRecord(XmlNode childNodes)
    {
        // Shared by ParseContentRecord and ParseDocumentInfo, so a change here affects both result
        // shapes.
        var record = new Record2();
        foreach (XmlNode node in childNodes.ChildNodes)
        {
            if (node.Name == StringTable.GetTagName(-510265116))
            {
                // dte receives either an Int64 or a string, depending on the tag matched.
                record.dte(XmlConvert.ToInt64(node.InnerText));
            }
            else if (node.Name == StringTable.GetTagName(-510265123))
            {
                record.dte(node.InnerText);
            }
            else if (node.Name == StringTable.GetTagName(-510265153))
            {
                record.dtf(XmlConvert.ToInt64(node.InnerText));
            }
            else if (node.Name == StringTable.GetTagName(-510265201))
            {
                // Entries follow the same add-then-fill order as list items, so an entry element
                // without known children still adds an empty entry.
                foreach (XmlNode entryNode in node.ChildNodes)
                {
                    var entry = new EntryRecord();
                    record.kti().Add(entry);
                    foreach (XmlNode entryChild in entryNode.ChildNodes)
                    {
                        if (entryChild.Name == StringTable.GetTagName(-510265116))
                        {
                            entry.SetId(XmlConvert.ToInt64(entryChild.InnerText));
                        }
                        else if (entryChild.Name == StringTable.GetTagName(-510265123))
                        {
                            entry.SetName(entryChild.InnerText);
                        }
                    }
                }
            }
        }

        return record;
    }

    /// <summary>
    /// Reads a batch of rows.
    /// </summary>
    private RecordBatch ParseRecordBatch(XmlNode childNodes)
    {
        var batch = new RecordBatch();
        // Each child of the root is one row, added before its values are read, so a row element
        // without known children still counts.
        foreach (XmlNode rowNode in childNodes.ChildNodes)
        {
            var row = new RowValue();
            batch.Add(row);
            foreach (XmlNode node in rowNode.ChildNodes)
            {
                if (node.Name == StringTable.GetTagName(-510265248))
                {
                    row.dve(XmlConvert.ToInt64(node.InnerText));
                }
                else if (node.Name == StringTable.GetTagName(-510265221))
                {
                    row.dvf(XmlConvert.ToInt64(node.InnerText));
                }
                else if (node.Name == StringTable.GetTagName(-510265265))
                {
                    // XmlConvert.ToDecimal parses invariant-culture text, so a comma as decimal
                    // separator throws FormatException.
                    row.dve(XmlConvert.ToDecimal(node.InnerText));
                }
                else if (node.Name == StringTable.GetTagName(-510265256))
                {
                    row.dve(node.InnerText);
                }
                else if (node.Name == StringTable.GetTagName(-510265123))
                {
                    row.dvf(node.InnerText);
                }
                else if (node.Name == StringTable.GetTagName(-510265296))
                {
                    row.dvg(node.InnerText);
                }
                else if (node.Name == StringTable.GetTagName(-510265343))
                {
                    // XmlConvert.ToBoolean accepts only true, false, 1 or 0, with surrounding
                    // whitespace allowed, and throws FormatException on anything else.
                    row.dve(XmlConvert.ToBoolean(node.InnerText));
                }
            }
        }

        return batch;
    }
}
