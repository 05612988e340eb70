/*
 * Sends and fetches XML documents over HTTP. Outgoing requests are signed with a key and secret
 * read from a ResultDescriptor, and each fetched response is checked before it is parsed into
 * record objects. The three fetch methods follow one path: SignUrl, CreateRequest, a per-call
 * token header built from the local time and a new GUID, then reading the body and
 * ValidateResponse. Next they check that the server echoed the token and that a response signature
 * header matches SignBody over the body and token parts; only then is the XML loaded and handed to
 * the Parse helpers. PostDocument instead signs its serialized body through AddSignatureHeaders.
 * Every request method replaces the shared request field that AddSignatureHeaders writes to, so
 * that helper is only meaningful after CreateRequest has run in the same call.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

internal sealed class ApiClient3
{
    #region Private Fields

        /// <summary>
        /// Holds the request built by the most recent call; PostDocument and each fetch method
        /// overwrite it before use, so one instance carries one request at a time.
        /// </summary>
        private HttpWebRequest request;
        /// <summary>
        /// Supplies every setting this client reads: the content mode, the target returned by
        /// GetSession, and the name and description used as key and secret.
        /// </summary>
        private ResultDescriptor descriptor;

    #endregion

    #region Constructors

        public ApiClient3(ResultDescriptor resultDescriptor)
        {
            // Only the reference is kept; credentials and content mode are read from the
            // descriptor again on each call.
            descriptor = resultDescriptor;
        }

    #endregion

    #region Public Methods
        #region Getter/Setter

            public string GetProtocolName()
            {
                return StringDecoder2.GetString(1580726572);
            }

            public ResultKind GetSession()
            {
                return this.descriptor.GetTarget();
            }

            /// <summary>
            /// The key is the descriptor's name; a null or empty value turns off all signing, since
            /// AddSignatureHeaders and both Sign methods test it first.
            /// </summary>
            public string GetApiKey()
            {
                return this.descriptor.GetName();
            }

            /// <summary>
            /// The secret is the descriptor's description and is only passed to Signer2 as the
            /// signing key; this class never puts it in a header.
            /// </summary>
            public string GetSecret()
            {
                return this.descriptor.GetDescription();
            }

        #endregion

    #endregion

    #region Private Methods

        #region ProcessRequest

            /// <summary>
            /// Adds a signature of the given body and the key to the current request's headers;
            /// when key or secret is null or empty it adds nothing and the request goes out
            /// unsigned. It must run after CreateRequest has set the request field and before the
            /// request stream is opened, because HttpWebRequest rejects header changes once that
            /// stream has been obtained.
            /// </summary>
            protected void AddSignatureHeaders(string _json)
            {
                if (string.IsNullOrEmpty(GetApiKey()) || string.IsNullOrEmpty(GetSecret()))
                    return;

                string body = _json;

                string signature = Signer2.ComputeSignature(body, GetSecret());
                // The fetch methods later read this same decoded header name from responses and
                // compare its value against their own computed signature.
                request.Headers[StringDecoder2.GetString(1580590716)] = signature;
                request.Headers[StringDecoder2.GetString(1580590604)] = GetApiKey();
            }

            /// <summary>
            /// Returns the URL unchanged when credentials are missing; otherwise Signer2 builds a
            /// URL carrying signing query data from the key and secret, and the fetch methods
            /// create their request from that result.
            /// </summary>
            protected string SignUrl(string url)
            {
                if ((string.IsNullOrEmpty(GetApiKey())) || (string.IsNullOrEmpty(GetSecret())))
                    return url;
                return Signer2.AppendSignedQuery(url, GetApiKey(), GetSecret());
            }

            /// <summary>
            /// Returns an empty string instead of a signature when credentials are missing, so a
            /// fetch without credentials passes its signature check only when the response
            /// signature header is also empty.
            /// </summary>
            protected string SignBody(byte[] data)
            {
                if ((string.IsNullOrEmpty(GetApiKey())) || (string.IsNullOrEmpty(GetSecret())))
                    return string.Empty;
                return Signer2.ComputeSignatureBytes(data, GetSecret());
            }

        #endregion

        #region Requests

            /// <summary>
            /// Builds a request with a one-hour timeout (3,600,000 milliseconds) and sets Accept
            /// and ContentType to the same media type: one value for ContentMode.Json, another for
            /// ContentMode.Xml and, through the default branch, for any other kind. The caller sets
            /// the method and stores the request.
            /// </summary>
            public HttpWebRequest CreateRequest(string url)
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Timeout = 3600000;

                string accept;
                switch (descriptor.GetKind())
                {
                    case ContentMode.Json:
                        accept = StringDecoder2.GetString(1580712251);
                        break;
                    case ContentMode.Xml:
                    default:
                        accept = StringDecoder2.GetString(1580590620);
                        break;
                }

                webRequest.Accept = accept;
                webRequest.ContentType = accept;
                webRequest.UserAgent = LabelProvider11.GetLabel();

                return webRequest;
            }

            public void ValidateResponse(HttpWebResponse response, string body)
            {
                // Only 200 OK and 201 Created pass; any other status, for example 204 No Content,
                // throws ErrorCodeException6 with the numeric status and the body already read.
                if (response.StatusCode != HttpStatusCode.OK &&
                    response.StatusCode != HttpStatusCode.Created)
                {
                    throw new ErrorCodeException6((int)response.StatusCode, body);
                }
            }

            /// <summary>
            /// Serializes the entries with ToXml, signs that exact string, writes it as the request
            /// body, then reads the whole response and validates its status; nothing is returned.
            /// </summary>
            public void PostDocument(string url, XmlEntryCollection entries)
            {
                request = this.CreateRequest(url);
                request.Method = StringDecoder2.GetString(1580590629);

                string body = entries.ToXml();
                // The signature is computed over the same string written below, so it covers
                // exactly the transmitted body, and the headers are in place before
                // GetRequestStream is called.
                this.AddSignatureHeaders(body);

                using (var sw = new StreamWriter(request.GetRequestStream()))
                {
                    sw.Write(body);
                    sw.Flush();
                    sw.Close();
                }

                // The body is read in full before validation so that a failing status can report
                // the server's text in the exception.
                var _response = (HttpWebResponse)request.GetResponse();
                string result;
                using (var sr = new StreamReader(_response.GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                }

                this.ValidateResponse(_response, result);
            }

            /// <summary>
            /// Fetches one record; ParseRecord builds it from the root element's children, and the
            /// result is null when the loaded document has no root.
            /// </summary>
            public SessionRecord FetchRecord(string url)
            {
                request = CreateRequest(SignUrl(url));
                request.Method = StringDecoder2.GetString(1580590655);

                // The token joins a formatted local time with a fresh GUID, so two calls in the
                // same instant still send distinct values; the response must carry the same value
                // back under the same header name.
                var timeStamp = DateTime.Now.ToString(StringDecoder2.GetString(1580590641));
                var guid = Guid.NewGuid();
                var items = new[] { timeStamp, guid.ToString() };
                var tokenTimeStamp = string.Join(StringDecoder2.GetString(1580709144), items);
                request.Headers.Add(StringDecoder2.GetString(1580590784), tokenTimeStamp);

                string ret = string.Empty;

                var response = (HttpWebResponse)request.GetResponse();
                var stream = response.GetResponseStream();
                var streamReader = new StreamReader(stream);
                ret = streamReader.ReadToEnd();

                streamReader.Close();
                stream.Close();
                // Status is checked before the token and signature checks, so a failing status
                // surfaces with its own code and body rather than as a 401.
                ValidateResponse(response, ret);

                var origSign = response.GetResponseHeader(StringDecoder2.GetString(1580590784));
                // A missing header or any difference from the token sent above is reported as a
                // 401, so an answer that does not echo this call's token is not accepted.
                if ((origSign == null) || (!origSign.Equals(tokenTimeStamp)))
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                // This header carries the server's signature, read under the same decoded name
                // AddSignatureHeaders writes outgoing signatures to; an absent value fails as a
                // 401.
                var oldTokenTime = response.GetResponseHeader(StringDecoder2.GetString(1580590716));
                if (oldTokenTime == null)
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                var bytes = Encoding.ASCII.GetBytes(ret);
                if (bytes == null)
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                byte[] dopBytes = null;
                // The signed buffer grows by the UTF-8 length of the timestamp and then the GUID
                // string, and each item's bytes are copied into it; empty items are skipped. For
                // example, a 100-byte body with a 20-byte timestamp and the 36-character GUID
                // string gives a 156-byte buffer.
                foreach (string dop in items)
                {
                    if (!string.IsNullOrEmpty(dop))
                    {
                        dopBytes = Encoding.UTF8.GetBytes(dop);
                        Array.Resize(ref bytes, bytes.Length + dopBytes.Length);
                        Array.Copy(dopBytes, bytes, dopBytes.Length);
                    }
                }

                {
                    string computedSign = this.SignBody(bytes);
                    // Plain string equality is used, so any difference in case or formatting
                    // between the two signatures fails with a 401.
                    if (!computedSign.Equals(oldTokenTime))
                        throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                    XmlDocument document = new XmlDocument();
                    // The XML is loaded only after both checks pass; LoadXml throws when the body
                    // is not well-formed XML.
                    document.LoadXml(ret);

                    XmlNode rootNode = document.DocumentElement;
                    SessionRecord record = null;
                    if (rootNode != null)
                    {
                        record = this.ParseRecord(rootNode);
                    }

                    return record;
                }

            }

            /// <summary>
            /// Runs the same request, token and signature path as FetchRecord, but builds a
            /// Condition from the root's children; a missing root gives an empty Condition rather
            /// than null.
            /// </summary>
            public Condition FetchList(string url)
            {
                this.request = this.CreateRequest(this.SignUrl(url));
                this.request.Method = StringDecoder2.GetString(1580590655);

                var timeStamp = DateTime.Now.ToString(StringDecoder2.GetString(1580590641));
                var guid = Guid.NewGuid();
                var items = new[] { timeStamp, guid.ToString() };
                var tokenTimeStamp = string.Join(StringDecoder2.GetString(1580709144), items);
                this.request.Headers.Add(StringDecoder2.GetString(1580590784), tokenTimeStamp);

                string ret = string.Empty;

                var response = (HttpWebResponse)this.request.GetResponse();
                var stream = response.GetResponseStream();
                var streamReader = new StreamReader(stream);
                ret = streamReader.ReadToEnd();

                streamReader.Close();
                stream.Close();
                ValidateResponse(response, ret);

                var origSign = response.GetResponseHeader(StringDecoder2.GetString(1580590784));
                if (origSign == null || !origSign.Equals(tokenTimeStamp))
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                var oldTokenTime = response.GetResponseHeader(StringDecoder2.GetString(1580590716));
                if (oldTokenTime == null)
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                var bytes = Encoding.UTF8.GetBytes(ret);
                if (bytes == null)
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                byte[] dopBytes = null;
                foreach (string dop in items)
                {
                    if (!string.IsNullOrEmpty(dop))
                    {
                        dopBytes = Encoding.UTF8.GetBytes(dop);
                        Array.Resize(ref bytes, bytes.Length + dopBytes.Length);
                        Array.Copy(dopBytes, bytes, dopBytes.Length);
                    }
                }

                {
                    string computedSign = this.SignBody(bytes);
                    if (!computedSign.Equals(oldTokenTime))
                        throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                    XmlDocument document = new XmlDocument();
                    document.LoadXml(ret);

                    XmlNode rootNode = document.DocumentElement;
                    var result = new Condition();

                    if (rootNode != null)
                    {
                        // Every child node of the root, whatever its name, goes through ParseState
                        // and adds exactly one StateHolder3, in document order.
                        foreach (XmlNode node in rootNode.ChildNodes)
                        {
                            result.Add(this.ParseState(node));
                        }
                    }

                    return result;
                }

            }

            /// <summary>
            /// Runs the same path again and returns the collection built by ParseEntries; unlike
            /// FetchRecord it never returns null, falling back to an empty collection when there is
            /// no root.
            /// </summary>
            public XmlEntryCollection FetchDocument(string url)
            {
                this.request = this.CreateRequest(this.SignUrl(url));
                this.request.Method = StringDecoder2.GetString(1580590655);

                var timeStamp = DateTime.Now.ToString(StringDecoder2.GetString(1580590641));
                var guid = Guid.NewGuid();
                var items = new[] { timeStamp, guid.ToString() };
                var tokenTimeStamp = string.Join(StringDecoder2.GetString(1580709144), items);
                this.request.Headers.Add(StringDecoder2.GetString(1580590784), tokenTimeStamp);

                XmlEntryCollection ret = null;

                string result = string.Empty;

                var response = (HttpWebResponse)this.request.GetResponse();
                var stream = response.GetResponseStream();
                var streamReader = new StreamReader(stream);
                result = streamReader.ReadToEnd();

                streamReader.Close();
                stream.Close();
                ValidateResponse(response, result);

                var origSign = response.GetResponseHeader(StringDecoder2.GetString(1580590784));
                if (origSign == null || !origSign.Equals(tokenTimeStamp))
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                var oldTokenTime = response.GetResponseHeader(StringDecoder2.GetString(1580590716));
                if (oldTokenTime == null)
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                var bytes = Encoding.ASCII.GetBytes(result);
                if (bytes == null)
                    throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                byte[] dopBytes = null;
                foreach (string dop in items)
                {
                    if (!string.IsNullOrEmpty(dop))
                    {
                        dopBytes = Encoding.UTF8.GetBytes(dop);
                        Array.Resize(ref bytes, bytes.Length + dopBytes.Length);
                        Array.Copy(dopBytes, bytes, dopBytes.Length);
                    }
                }

                {
                    string computedSign = this.SignBody(bytes);
                    if (!computedSign.Equals(oldTokenTime))
                        throw new ErrorCodeException6(401, StringDecoder2.GetString(1580590804));

                    XmlDocument document = new XmlDocument();
                    document.LoadXml(result);

                    XmlNode rootNode = document.DocumentElement;

                    if (rootNode != null)
                        ret = ParseEntries(rootNode);
                    else
                        ret = new XmlEntryCollection();

                    return ret;
                }

            }

        #endregion

        #region Parsing

            /// <summary>
            /// Builds one StateHolder3 from an element's children: one named child holds a list
            /// whose entries become ValueHolder5 items, and two other names set the version number
            /// and the title. Children with any other name are ignored.
            /// </summary>
            private StateHolder3 ParseState(XmlNode parent)
            {
                XmlNode current = null;

                StateHolder3 state = new StateHolder3();

                foreach (XmlNode childon in parent.ChildNodes)
                {
                    current = childon;

                    if (current.Name == StringDecoder2.GetString(1580590822))
                    {
                        foreach (XmlNode first in current.ChildNodes)
                        {
                            // Each list entry is added before its fields are read, so an entry
                            // with no recognized children still appears with whatever defaults
                            // ValueHolder5 has.
                            ValueHolder5 item = new ValueHolder5();
                            state.GetDocument().Add(item);

                            foreach (XmlNode child in first.ChildNodes)
                            {
                                if (child.Name == StringDecoder2.GetString(1580722801))
                                    item.Value(XmlConvert.ToInt64(child.InnerText));
                                else if (child.Name == StringDecoder2.GetString(1580590727))
                                    item.Owner(this.ParseTransfer(child));
                            }
                        }
                    }
                    else if (current.Name == StringDecoder2.GetString(1580722801))
                    {
                        state.SetVersion(XmlConvert.ToInt64(current.InnerText));
                    }
                    else if (current.Name == StringDecoder2.GetString(1580590766))
                    {
                        state.SetTitle(current.InnerText);
                    }

                }

                return state;
            }

            /// <summary>
            /// Builds a SessionRecord from the root's children: one name sets the offset, another
            /// the label, and a third holds child nodes that each become a TransferRecord appended
            /// to GetSettings.
            /// </summary>
            private SessionRecord ParseRecord(XmlNode parent)
            {
                XmlNode arrival = null;

                SessionRecord result = new SessionRecord();

                foreach (XmlNode childon in parent.ChildNodes)
                {
                    arrival = childon;

                    if (arrival.Name == StringDecoder2.GetString(1580722801))
                    {
                        result.SetOffset(XmlConvert.ToInt64(arrival.InnerText));
                        // Once the offset element matches, continue skips the remaining name
                        // tests; the if/else chain below gives the same one-match-per-child
                        // behaviour for the other names.
                        continue;
                    }

                    if (arrival.Name == StringDecoder2.GetString(1580722739))
                    {
                        result.SetLabel(arrival.InnerText);
                    }
                    else if (arrival.Name == StringDecoder2.GetString(1580590773))
                    {
                        foreach (XmlNode x in arrival.ChildNodes)
                        {
                            TransferRecord transfer = this.ParseTransfer(x);
                            result.GetSettings().Add(transfer);
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Reads one transfer element and is shared by ParseState and ParseRecord: ticks and
            /// size as 64-bit integers, the name as text, and a payload list whose entries become
            /// RecordInfo items.
            /// </summary>
            private TransferRecord ParseTransfer(XmlNode parent)
            {
                XmlNode node = null;
                TransferRecord transfer = new TransferRecord();

                foreach (XmlNode child in parent.ChildNodes)
                {
                    node = child;

                    if (node.Name == StringDecoder2.GetString(1580722801))
                    {
                        transfer.SetTicks(XmlConvert.ToInt64(node.InnerText));
                        continue;
                    }

                    if (node.Name == StringDecoder2.GetString(1580722739))
                    {
                        transfer.SetName(node.InnerText);
                    }
                    else if (node.Name == StringDecoder2.GetString(1580589382))
                    {
                        transfer.SetSize(XmlConvert.ToInt64(node.InnerText));
                    }
                    else if (node.Name == StringDecoder2.GetString(1580589398))
                    {
                        // Each child of the payload element yields one RecordInfo, added before
                        // its fields are set; the same decoded names that give ticks and name at
                        // the transfer level give its start offset and caption here.
                        foreach (XmlNode child1 in node.ChildNodes)
                        {
                            RecordInfo item = new RecordInfo();
                            transfer.GetPayload().Add(item);

                            foreach (XmlNode child2 in child1.ChildNodes)
                            {
                                if (child2.Name == StringDecoder2.GetString(1580722801))
                                {
                                    item.SetStartOffset(XmlConvert.ToInt64(child2.InnerText));
                                }
                                else if (child2.Name == StringDecoder2.GetString(1580722739))
                                {
                                    item.SetCaption(child2.InnerText);
                                }
                            }
                        }
                    }
                }

                return transfer;
            }

            /// <summary>
            /// Turns each child of the root into one RecordInfo2, in document order, setting up to
            /// seven fields by element name: start and end ticks as Int64, an amount as decimal,
            /// three text fields and an active flag.
            /// </summary>
            private XmlEntryCollection ParseEntries(XmlNode parent)
            {
                XmlEntryCollection entries = new XmlEntryCollection();

                foreach (XmlNode xmlNode in parent.ChildNodes)
                {
                    RecordInfo2 entry = new RecordInfo2();
                    entries.Add(entry);

                    foreach (XmlNode child1 in xmlNode.ChildNodes)
                    {
                        if (child1.Name == StringDecoder2.GetString(1580589439))
                        {
                            entry.SetStartTicks(XmlConvert.ToInt64(child1.InnerText));
                            continue;
                        }

                        if (child1.Name == StringDecoder2.GetString(1580589322))
                        {
                            entry.SetEndTicks(XmlConvert.ToInt64(child1.InnerText));
                            continue;
                        }

                        if (child1.Name == StringDecoder2.GetString(1580589334))
                        {
                            // XmlConvert.ToDecimal reads XML number format regardless of the
                            // machine's culture, so a comma used as the decimal separator throws.
                            entry.SetAmount(XmlConvert.ToDecimal(child1.InnerText));
                            continue;
                        }

                        if (child1.Name == StringDecoder2.GetString(1580589351))
                        {
                            entry.SetTitle(child1.InnerText);
                            continue;
                        }

                        if (child1.Name == StringDecoder2.GetString(1580722739))
                        {
                            entry.SetLabel(child1.InnerText);
                            continue;
                        }

                        if (child1.Name == StringDecoder2.GetString(1580589519))
                        {
                            entry.SetDescription(child1.InnerText);
                            continue;
                        }

                        if (child1.Name == StringDecoder2.GetString(1580589532))
                        {
                            // XmlConvert.ToBoolean accepts only true, false, 1 and 0, and throws
                            // on anything else, such as a capitalized True.
                            entry.SetIsActive(XmlConvert.ToBoolean(child1.InnerText));
                        }
                    }
                }

                return entries;
            }

        #endregion

    #endregion
}
