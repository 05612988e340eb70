/*
 * Talks to a remote service over HttpWebRequest: it posts a serialized item list and fetches three
 * kinds of XML documents, which it parses into a record, a list of sessions or an item list.
 * Credentials come from the settings object. When both user name and password are non-empty,
 * outgoing bodies get a signature header and a user header, and fetch URLs are passed through
 * SignatureHelper.SignUrl. Each fetch sends a fresh stamp made of the time and a GUID, and throws
 * a 401 CodedException2 unless the response echoes that stamp exactly and its signature header
 * matches SignBytes. Every call keeps its request in the shared request field, so one instance
 * handles one request at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

internal sealed class ApiClient
{
    /// <summary>
    /// Holds the request of the call in progress. Send and the fetch methods replace it at their
    /// start, and AddAuthHeaders writes to whatever it holds, so that method must run only after a
    /// request has been created.
    /// </summary>
    private HttpWebRequest request;
    private ApiSettings settings;

    public ApiClient(ApiSettings settings)
    {
        this.settings = settings;
    }

    public string GetEndpoint()
    {
        return StringDecoder2.DecodeString(1580726572);
    }

    public ColorLayout GetCredentialsProvider()
    {
        ColorLayout provider = settings.GetCode();
        return provider;
    }

    public string GetUserName()
    {
        string userName = settings.GetName();
        return userName;
    }

    public string GetPassword()
    {
        string password = settings.GetPath();
        return password;
    }

    /// <summary>
    /// Adds headers only when both user name and password are non-empty. The signature is computed
    /// over this exact body string with the password, so the body must not change after this call.
    /// </summary>
    protected void AddAuthHeaders(string body)
    {
        bool noCredentials = string.IsNullOrEmpty(GetUserName()) || string.IsNullOrEmpty(GetPassword());
        if (!noCredentials)
        {
            string signature = SignatureHelper.ComputeSignature(body, GetPassword());
            request.Headers[StringDecoder2.DecodeString(1580590716)] = signature;
            request.Headers[StringDecoder2.DecodeString(1580590604)] = GetUserName();
        }
    }

    /// <summary>
    /// Returns the URL unchanged when either credential is empty, so an unauthenticated fetch goes
    /// out exactly as given.
    /// </summary>
    protected string SignUrl(string url)
    {
        bool noCredentials = string.IsNullOrEmpty(GetUserName()) || string.IsNullOrEmpty(GetPassword());
        if (noCredentials)
        {
            return url;
        }
        return SignatureHelper.SignUrl(url, GetUserName(), GetPassword());
    }

    /// <summary>
    /// With no credentials the result is the empty string, so a fetch then passes its signature
    /// check only if the response carries the signature header with an empty value.
    /// </summary>
    protected string SignBytes(byte[] data)
    {
        bool noCredentials = string.IsNullOrEmpty(GetUserName()) || string.IsNullOrEmpty(GetPassword());
        if (noCredentials)
        {
            return string.Empty;
        }
        return SignatureHelper.ComputeSignatureFromBytes(data, GetPassword());
    }

    public HttpWebRequest CreateRequest(string url)
    {
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
        // The timeout is in milliseconds: 3,600,000 ms gives the request 60 minutes to get a
        // response.
        webRequest.Timeout = 3600000;
        string contentType;
        // One media type is used for both Accept and Content-Type. It is chosen from the settings
        // mode: one value for ContentMode.Xml and another for every other mode.
        if (settings.GetMode() == ContentMode.Xml)
        {
            contentType = StringDecoder2.DecodeString(1580712251);
        }
        else
        {
            contentType = StringDecoder2.DecodeString(1580590620);
        }
        webRequest.Accept = contentType;
        webRequest.ContentType = contentType;
        webRequest.UserAgent = EnvironmentCheck.GetUserAgent();
        return webRequest;
    }

    /// <summary>
    /// Only 200 OK and 201 Created pass; any other status throws CodedException2 with the numeric
    /// status and the response text. Statuses that GetResponse already turns into a WebException,
    /// such as most 4xx and 5xx codes, never reach this method.
    /// </summary>
    public void CheckResponse(HttpWebResponse response, string body)
    {
        bool failed = response.StatusCode != HttpStatusCode.OK && !(response.StatusCode == HttpStatusCode.Created);
        if (failed)
        {
            throw new CodedException2((int)response.StatusCode, body);
        }
    }

    public void Send(string url, ItemListSerializer items)
    {
        request = CreateRequest(url);
        request.Method = StringDecoder2.DecodeString(1580590629);
        string body = items.ToXmlString();
        // Headers must be set before GetRequestStream, because HttpWebRequest no longer accepts
        // header changes once the body stream is open.
        AddAuthHeaders(body);
        using (StreamWriter writer = new StreamWriter(request.GetRequestStream(), Encoding.UTF8))
        {
            writer.Write(body);
            writer.Flush();
        }
        // The whole response text is read before the status check, so a failure exception carries
        // the server's body.
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        string responseText;
        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
        {
            responseText = reader.ReadToEnd();
        }
        CheckResponse(response, responseText);
    }

    public RecordEntry3 FetchNode(string url)
    {
        // The URL is signed before the request is built, because signing can change the address
        // itself.
        request = CreateRequest(SignUrl(url));
        request.Method = StringDecoder2.DecodeString(1580590655);
        // The stamp is the local time in a decoded format, then a decoded separator, then a new
        // GUID. The GUID makes two stamps differ even when they are created in the same instant.
        Guid nonce = Guid.NewGuid();
        DateTime now = DateTime.Now;
        string[] stampParts = new string[] { now.ToString(StringDecoder2.DecodeString(1580590641)), nonce.ToString() };
        string stamp = string.Join(StringDecoder2.DecodeString(1580709144), stampParts);
        request.Headers.Add(StringDecoder2.DecodeString(1580590784), stamp);

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream stream = response.GetResponseStream();
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        string body = reader.ReadToEnd();
        reader.Close();
        stream.Close();
        // The status is checked before the stamp and the signature, so a non-success status is
        // reported with its own code rather than 401.
        CheckResponse(response, body);

        string echoedStamp = response.GetResponseHeader(StringDecoder2.DecodeString(1580590784));
        // The server must echo the exact stamp that was sent. A missing header (null) or any
        // difference fails with code 401, and this ties the response to this particular request.
        if (echoedStamp == null || !echoedStamp.Equals(stamp))
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }
        string signature = response.GetResponseHeader(StringDecoder2.DecodeString(1580590716));
        if (signature == null)
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }
        // The buffer given to SignBytes is derived from the UTF-8 body and the non-empty stamp
        // parts. Its result is compared with the received header by ordinal string equality.
        byte[] data = Encoding.UTF8.GetBytes(body);
        foreach (string part in stampParts)
        {
            if (!string.IsNullOrEmpty(part))
            {
                byte[] partBytes = Encoding.UTF8.GetBytes(part);
                Array.Resize(ref data, data.Length + partBytes.Length);
                Array.Copy(partBytes, data, partBytes.Length);
            }
        }
        if (!SignBytes(data).Equals(signature))
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }

        XmlDocument document = new XmlDocument();
        // LoadXml throws XmlException when the body is empty or not well-formed. This can happen
        // even after the signature check has passed.
        document.LoadXml(body);
        XmlNode root = document.DocumentElement;
        RecordEntry3 record = null;
        if (root != null)
        {
            record = ParseRecord(root);
        }
        return record;
    }

    /// <summary>
    /// Uses the same request, stamp and signature steps as FetchNode; only the parsing at the end
    /// differs.
    /// </summary>
    public SearchResultList FetchNodes(string url)
    {
        request = CreateRequest(SignUrl(url));
        request.Method = StringDecoder2.DecodeString(1580590655);
        Guid nonce = Guid.NewGuid();
        DateTime now = DateTime.Now;
        string[] stampParts = new string[] { now.ToString(StringDecoder2.DecodeString(1580590641)), nonce.ToString() };
        string stamp = string.Join(StringDecoder2.DecodeString(1580709144), stampParts);
        request.Headers.Add(StringDecoder2.DecodeString(1580590784), stamp);

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream stream = response.GetResponseStream();
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        string body = reader.ReadToEnd();
        reader.Close();
        stream.Close();
        CheckResponse(response, body);

        string echoedStamp = response.GetResponseHeader(StringDecoder2.DecodeString(1580590784));
        if (echoedStamp == null || !echoedStamp.Equals(stamp))
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }
        string signature = response.GetResponseHeader(StringDecoder2.DecodeString(1580590716));
        if (signature == null)
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }
        byte[] data = Encoding.UTF8.GetBytes(body);
        foreach (string part in stampParts)
        {
            if (!string.IsNullOrEmpty(part))
            {
                byte[] partBytes = Encoding.UTF8.GetBytes(part);
                Array.Resize(ref data, data.Length + partBytes.Length);
                Array.Copy(partBytes, data, partBytes.Length);
            }
        }
        if (!SignBytes(data).Equals(signature))
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }

        XmlDocument document = new XmlDocument();
        document.LoadXml(body);
        XmlNode root = document.DocumentElement;
        SearchResultList results = new SearchResultList();
        if (root != null)
        {
            // Each child node of the root becomes one SessionState, in document order, whatever
            // its element name.
            foreach (XmlNode child in root.ChildNodes)
            {
                results.Add(ParseSession(child));
            }
        }
        return results;
    }

    /// <summary>
    /// Uses the same exchange as FetchNode. When there is no root it returns an empty
    /// ItemListSerializer rather than null.
    /// </summary>
    public ItemListSerializer FetchSchedule(string url)
    {
        request = CreateRequest(SignUrl(url));
        request.Method = StringDecoder2.DecodeString(1580590655);
        Guid nonce = Guid.NewGuid();
        DateTime now = DateTime.Now;
        string[] stampParts = new string[] { now.ToString(StringDecoder2.DecodeString(1580590641)), nonce.ToString() };
        string stamp = string.Join(StringDecoder2.DecodeString(1580709144), stampParts);
        request.Headers.Add(StringDecoder2.DecodeString(1580590784), stamp);

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream stream = response.GetResponseStream();
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        string body = reader.ReadToEnd();
        reader.Close();
        stream.Close();
        CheckResponse(response, body);

        string echoedStamp = response.GetResponseHeader(StringDecoder2.DecodeString(1580590784));
        if (echoedStamp == null || !echoedStamp.Equals(stamp))
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }
        string signature = response.GetResponseHeader(StringDecoder2.DecodeString(1580590716));
        if (signature == null)
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }
        byte[] data = Encoding.UTF8.GetBytes(body);
        foreach (string part in stampParts)
        {
            if (!string.IsNullOrEmpty(part))
            {
                byte[] partBytes = Encoding.UTF8.GetBytes(part);
                Array.Resize(ref data, data.Length + partBytes.Length);
                Array.Copy(partBytes, data, partBytes.Length);
            }
        }
        if (!SignBytes(data).Equals(signature))
        {
            throw new CodedException2(401, StringDecoder2.DecodeString(1580590804));
        }

        XmlDocument document = new XmlDocument();
        document.LoadXml(body);
        XmlNode root = document.DocumentElement;
        ItemListSerializer items;
        if (root != null)
        {
            items = ParseItems(root);
        }
        else
        {
            items = new ItemListSerializer();
        }
        return items;
    }

    /// <summary>
    /// Builds a session by matching each child's name against decoded names and ignores names it
    /// does not match. The decoded name used here for the revision is also used for segment
    /// positions, record sequence numbers, resource sizes and holder ids, so its meaning depends on
    /// the nesting level.
    /// </summary>
    private SessionState ParseSession(XmlNode node)
    {
        SessionState session = new SessionState();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.Name == StringDecoder2.DecodeString(1580590822))
            {
                foreach (XmlNode segment in child.ChildNodes)
                {
                    // Each segment is added to the store before its fields are read, so a segment
                    // with no recognized fields still produces an entry.
                    WriterState2 writer = new WriterState2();
                    session.GetStore().Add(writer);
                    foreach (XmlNode field in segment.ChildNodes)
                    {
                        if (field.Name == StringDecoder2.DecodeString(1580722801))
                        {
                            // XmlConvert.ToInt64 expects the invariant XML number format. It
                            // throws FormatException or OverflowException for text such as "1,000"
                            // or values outside the Int64 range, and the exception propagates out
                            // of the fetch.
                            writer.SetPosition(XmlConvert.ToInt64(field.InnerText));
                        }
                        else if (field.Name == StringDecoder2.DecodeString(1580590727))
                        {
                            writer.SetTarget(ParseResource(field));
                        }
                    }
                }
            }
            else if (child.Name == StringDecoder2.DecodeString(1580722801))
            {
                session.SetRevision(XmlConvert.ToInt64(child.InnerText));
            }
            else if (child.Name == StringDecoder2.DecodeString(1580590766))
            {
                session.SetLabel(child.InnerText);
            }
        }
        return session;
    }

    private RecordEntry3 ParseRecord(XmlNode node)
    {
        RecordEntry3 record = new RecordEntry3();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.Name == StringDecoder2.DecodeString(1580722801))
            {
                record.SetSequenceNumber(XmlConvert.ToInt64(child.InnerText));
            }
            else if (child.Name == StringDecoder2.DecodeString(1580722739))
            {
                record.SetLabel(child.InnerText);
            }
            else if (child.Name == StringDecoder2.DecodeString(1580590773))
            {
                // Each payload child is parsed by ParseResource and appended in document order.
                foreach (XmlNode entry in child.ChildNodes)
                {
                    ResourceEntry2 resource = ParseResource(entry);
                    record.GetPayload().Add(resource);
                }
            }
        }
        return record;
    }

    /// <summary>
    /// Also used by ParseSession for a segment's target field. The owner entries each become an
    /// IdNameHolder that is added before its id and name are read.
    /// </summary>
    private ResourceEntry2 ParseResource(XmlNode node)
    {
        ResourceEntry2 resource = new ResourceEntry2();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.Name == StringDecoder2.DecodeString(1580722801))
            {
                resource.SetSize(XmlConvert.ToInt64(child.InnerText));
            }
            else if (child.Name == StringDecoder2.DecodeString(1580722739))
            {
                resource.SetName(child.InnerText);
            }
            else if (child.Name == StringDecoder2.DecodeString(1580589382))
            {
                resource.SetOffset(XmlConvert.ToInt64(child.InnerText));
            }
            else if (child.Name == StringDecoder2.DecodeString(1580589398))
            {
                foreach (XmlNode entry in child.ChildNodes)
                {
                    IdNameHolder holder = new IdNameHolder();
                    resource.GetOwner().Add(holder);
                    foreach (XmlNode field in entry.ChildNodes)
                    {
                        if (field.Name == StringDecoder2.DecodeString(1580722801))
                        {
                            holder.SetId(XmlConvert.ToInt64(field.InnerText));
                        }
                        else if (field.Name == StringDecoder2.DecodeString(1580722739))
                        {
                            holder.SetName(field.InnerText);
                        }
                    }
                }
            }
        }
        return resource;
    }

    /// <summary>
    /// Each child of the root becomes one StyleValues entry. Amounts go through
    /// XmlConvert.ToDecimal, so "12.50" parses the same on any machine culture. The enabled flag
    /// accepts true, false, 1 or 0.
    /// </summary>
    private ItemListSerializer ParseItems(XmlNode node)
    {
        ItemListSerializer items = new ItemListSerializer();
        foreach (XmlNode child in node.ChildNodes)
        {
            StyleValues item = new StyleValues();
            items.Add(item);
            foreach (XmlNode field in child.ChildNodes)
            {
                if (field.Name == StringDecoder2.DecodeString(1580589439))
                {
                    item.SetCount(XmlConvert.ToInt64(field.InnerText));
                }
                else if (field.Name == StringDecoder2.DecodeString(1580589322))
                {
                    item.SetTotal(XmlConvert.ToInt64(field.InnerText));
                }
                else if (field.Name == StringDecoder2.DecodeString(1580589334))
                {
                    item.SetAmount(XmlConvert.ToDecimal(field.InnerText));
                }
                else if (field.Name == StringDecoder2.DecodeString(1580589351))
                {
                    item.SetLabel(field.InnerText);
                }
                else if (field.Name == StringDecoder2.DecodeString(1580722739))
                {
                    item.SetTitle(field.InnerText);
                }
                else if (field.Name == StringDecoder2.DecodeString(1580589519))
                {
                    item.SetCode(field.InnerText);
                }
                else if (field.Name == StringDecoder2.DecodeString(1580589532))
                {
                    item.SetEnabled(XmlConvert.ToBoolean(field.InnerText));
                }
            }
        }
        return items;
    }
}
