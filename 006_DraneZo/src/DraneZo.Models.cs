/*
 * Emits decoded text fragments as a node tree is entered, visited and exited; serves a stream
 * context from a picture lookup or a scoped request, filtering by media type and status before
 * dispatch; sends WebRequests with form, multipart or raw bodies and maps the buffered reply to a
 * requested type, passing URL, request and response through a shared plugin list; tracks call
 * frames with optional per-frame recursion counts and formats trace text; and turns observable
 * models or node wrappers into script values. A model that does nothing on reset is also included.
 * Each class keeps its own state, and none of them calls another class in the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

/// <summary>
/// Each override fills a fixed decoded format string with arguments through the base Write or
/// WriteLine. The three Exit overloads emit the same closing text followed by ';' and the engine's
/// newline, so changing that shared string alters every closing form at once.
/// </summary>
internal sealed class TemplateWriter : NodeWriter2
{
    public override void Enter(Document3 document, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580446561), (object)StringDecoder2.GetString(1580446586));
    }

    /// <summary>
    /// Passes two '%' characters and the engine's newline as format arguments, so the line break
    /// follows the scope's engine setting rather than Environment.NewLine.
    /// </summary>
    public override void Enter(IIdentityProvider provider, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580446467), '%', '%', scope.GetEngine().NewLine);
    }

    public override void Enter(ContentWrapper2 content, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580446483), (object)StringDecoder2.GetString(1580442238));
    }

    public override void Exit(IIdentityProvider provider, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580699451), ';', scope.GetEngine().NewLine);
    }

    public override void Exit(NamedItemSet itemSet, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580699451), ';', scope.GetEngine().NewLine);
    }

    public override void Exit(ContentWrapper2 content, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580699451), ';', scope.GetEngine().NewLine);
    }

    /// <summary>
    /// Writes the document's AllValid() result into the output, followed by ';' and the engine
    /// newline.
    /// </summary>
    public override void Visit(Document3 document, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580446467), document.AllValid(), ';', scope.GetEngine().NewLine);
    }

    public override void Visit(IIdentityProvider provider, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580446503), (object)StringDecoder2.GetString(1580486918), provider.GetNamespaceUri());
    }

    public override void Visit(NamedItemSet itemSet, ExecutionScope scope)
    {
        this.Write(StringDecoder2.GetString(1580446503), (object)StringDecoder2.GetString(1580446540), itemSet.GetNamespaceUri());
    }

    /// <summary>
    /// Emits two separate lines, prefix first and suffix second; each uses the same leading format
    /// string with its own trailing piece.
    /// </summary>
    public override void Visit(IFormatOptions options, ExecutionScope scope)
    {
        this.WriteLine(StringDecoder2.GetString(1580446516), options.GetPrefix(), StringDecoder2.GetString(1580698809));
        this.WriteLine(StringDecoder2.GetString(1580446516), options.GetSuffix(), StringDecoder2.GetString(1580670824));
    }
}

/// <summary>
/// Accepts only contexts whose inner context reports it can handle them; Process then fills the
/// context's handle and either marks the status or dispatches.
/// </summary>
internal sealed class HttpRequestHandler : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        return context.GetContext().CanHandle();
    }

    public override void Process(StreamContext context)
    {
        HttpRequestOptions options;
        MediaType mediaType;
        byte[] picture;
        // A picture found by PictureHelper is answered locally with a 200 response carrying its
        // bytes and media type, and no request is executed.
        if (PictureHelper.TryGetPicture(context, out mediaType, out picture))
        {
            ResponseWrapper response = new ResponseWrapper(HttpStatusCode.OK);
            response.SetContent(new ByteContent(picture));
            context.SetHandle(response);
            context.GetHandle().GetData().GetHeaders().SetMediaType(mediaType);
        }
        else
        {
            // Execution runs inside a scope built from the shared sync root and disposed in
            // finally, so the scope is released even when Execute throws; the options built from
            // the context URL are then stored on the returned handle.
            DisposableScope scope = new DisposableScope(context.GetScope().GetSyncRoot());
            try
            {
                options = new HttpRequestOptions(context.GetContext().GetUrl());
                context.SetHandle(context.GetScope().Execute(options));
                context.GetHandle().SetRequest(options);
            }
            finally
            {
                ((IDisposable)scope).Dispose();
            }
        }
        // Both branches reach this filter. The excluded-type check comes before the status check,
        // so an excluded media type is recorded as excluded even when the status code is a
        // failure, and neither case reaches Dispatch. A null exclusion list excludes nothing.
        if (context.GetScope().GetSettings().GetExcludedMediaTypes() != null && context.GetScope().GetSettings().GetExcludedMediaTypes().Contains(context.GetHandle().GetData().GetHeaders().GetMediaType()))
        {
            context.GetContext().GetStatus().SetExcluded();
            return;
        }
        if (!context.GetHandle().IsSuccessStatusCode())
        {
            context.GetContext().GetStatus().SetFailed();
            return;
        }
        // A response with no media type header falls back to Config2.Tokens.Token16 before the
        // context is dispatched.
        context.GetContext().SetMediaType(context.GetHandle().GetData().GetHeaders().GetMediaType() ?? Config2.Tokens.Token16);
        Dispatch(context);
    }
}

/// <summary>
/// Each IWebHelper in the list is applied in list order at three points: URL resolution, just
/// before the request body is sent, and after the response body is buffered.
/// </summary>
internal sealed class ApiClient2
{
    private readonly List<IWebHelper> plugins;

    /// <summary>
    /// Headers added to every request unless the caller's header dictionary already has the same
    /// key.
    /// </summary>
    private readonly Dictionary<string, string> defaultHeaders = new Dictionary<string, string>();

    public ApiClient2(List<IWebHelper> plugins)
    {
        this.plugins = plugins;
    }

    public object SendRequest<T>(string url, string method, string body, Dictionary<string, string> headers, Dictionary<string, object> formParameters, string contentType) where T : class
    {
        return this.ExecuteRequest<T>(url, method, body, headers, formParameters, contentType);
    }

    /// <summary>
    /// With more than one parameter, builds a multipart body: each part uses a decoded header
    /// template filled with the boundary and key, Packet2 values adding their author to the header
    /// and their raw bytes as content, other values serialized to JSON, and a footer with the
    /// boundary closes it. With a single parameter the value is written raw: Packet2 data, a byte
    /// array as is, a string as UTF-8, anything else as JSON. An empty dictionary yields an empty
    /// array.
    /// </summary>
    private static byte[] BuildBody(Dictionary<string, object> parameters, string boundary)
    {
        Stream stream = new MemoryStream();
        string text;
        byte[] result;
        bool needsSeparator = false;
        if (parameters.Count > 1)
        {
            string header;
            string field;
            string footer;
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                if (needsSeparator)
                {
                    stream.Write(Encoding.UTF8.GetBytes(StringDecoder2.GetString(1580694430)), 0, Encoding.UTF8.GetByteCount(StringDecoder2.GetString(1580694430)));
                }
                // Set after the first part so the separator goes only between parts, never before
                // the first one.
                needsSeparator = true;
                if (parameter.Value is Packet2)
                {
                    Packet2 packet = (Packet2)parameter.Value;
                    header = string.Format(StringDecoder2.GetString(1579554801), boundary, parameter.Key, packet.GetAuthor());
                    stream.Write(Encoding.UTF8.GetBytes(header), 0, Encoding.UTF8.GetByteCount(header));
                    stream.Write(packet.GetData(), 0, packet.GetData().Length);
                    // Skips the JSON path so a packet is never serialized as well as copied.
                    continue;
                }
                string json = JsonFormatter.Serialize(parameter.Value);
                field = string.Format(StringDecoder2.GetString(1579554390), boundary, parameter.Key, json);
                stream.Write(Encoding.UTF8.GetBytes(field), 0, Encoding.UTF8.GetByteCount(field));
            }
            footer = StringDecoder2.GetString(1580272660) + boundary + StringDecoder2.GetString(1580272681);
            stream.Write(Encoding.UTF8.GetBytes(footer), 0, Encoding.UTF8.GetByteCount(footer));
        }
        else
        {
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                if (parameter.Value is Packet2)
                {
                    Packet2 packet = (Packet2)parameter.Value;
                    stream.Write(packet.GetData(), 0, packet.GetData().Length);
                }
                else if (parameter.Value is byte[])
                {
                    stream.Write(parameter.Value as byte[], 0, (parameter.Value as byte[]).Length);
                }
                else
                {
                    if (!(parameter.Value is string))
                    {
                        text = JsonFormatter.Serialize(parameter.Value);
                    }
                    else
                    {
                        text = (string)parameter.Value;
                    }
                    stream.Write(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
                }
            }
        }
        // The memory stream is rewound and copied out into an array of exactly its length.
        stream.Position = 0L;
        result = new byte[stream.Length];
        stream.Read(result, 0, result.Length);
        stream.Close();
        return result;
    }

    /// <summary>
    /// Null header or form dictionaries become empty ones so later code can iterate them without
    /// checks. URL plugins run once, each receiving the previous plugin's result. A
    /// RetryableException from building or reading the request triggers exactly one rebuilt attempt
    /// with the same resolved URL; request plugins run again for it, and a second failure
    /// propagates.
    /// </summary>
    private object ExecuteRequest<T>(string url, string method, string body, Dictionary<string, string> headers, Dictionary<string, object> formParameters, string contentType) where T : class
    {
        ApiClient2.UrlState<T> urlState = new ApiClient2.UrlState<T>();
        urlState.Url = url;
        if (formParameters == null)
        {
            formParameters = new Dictionary<string, object>();
        }
        if (headers == null)
        {
            headers = new Dictionary<string, string>();
        }
        plugins.ForEach(new Action<IWebHelper>(urlState.ApplyUrlPlugins));
        WebRequest request;
        try
        {
            request = CreateRequest(urlState.Url, method, formParameters, headers, body, contentType);
            return this.ReadResponse<T>(request);
        }
        catch (RetryableException)
        {
            request = CreateRequest(urlState.Url, method, formParameters, headers, body, contentType);
            return this.ReadResponse<T>(request);
        }
    }

    /// <summary>
    /// Two or more form parameters get a multipart content type with a fresh Guid boundary; exactly
    /// one gets a fixed decoded content type and no boundary; none leave the caller's contentType
    /// in place. ContentLength is set only when form parameters exist. Caller headers are added
    /// first, then default headers for keys the caller did not supply.
    /// </summary>
    private WebRequest CreateRequest(string url, string method, Dictionary<string, object> formParameters, Dictionary<string, string> headers, string body, string contentType)
    {
        ApiClient2.RequestState state = new ApiClient2.RequestState();
        state.Request = WebRequest.Create(url);
        state.Request.Method = method;
        ((HttpWebRequest)state.Request).UserAgent = FlagHolder2.GetName();
        byte[] formBody = null;
        Stream requestStream;
        if (formParameters.Count > 0)
        {
            if (formParameters.Count > 1)
            {
                string boundary = Guid.NewGuid().ToString(StringDecoder2.GetString(1580717241));
                state.Request.ContentType = StringDecoder2.GetString(1579554327) + boundary;
                formBody = BuildBody(formParameters, boundary);
            }
            else
            {
                state.Request.ContentType = StringDecoder2.GetString(1580367138);
                formBody = BuildBody(formParameters, string.Empty);
            }
            state.Request.ContentLength = (long)formBody.Length;
        }
        else
        {
            state.Request.ContentType = contentType;
        }
        foreach (KeyValuePair<string, string> header in headers)
        {
            state.Request.Headers.Add(header.Key, header.Value);
        }
        foreach (KeyValuePair<string, string> header in defaultHeaders)
        {
            if (!headers.ContainsKey(header.Key))
            {
                state.Request.Headers.Add(header.Key, header.Value);
            }
        }
        state.RequestBody = null;
        try
        {
            // The method string is matched against decoded names: one name sends no body, three
            // others get a buffered body, and any other method throws ApiException with
            // InternalServerError before plugins run.
            if (!(method == StringDecoder2.GetString(1580590655)))
            {
                if (method == StringDecoder2.GetString(1580270106) || method == StringDecoder2.GetString(1580590629) || method == StringDecoder2.GetString(1580270127))
                {
                    state.RequestBody = new MemoryStream();
                    if (formBody != null)
                    {
                        state.RequestBody.Write(formBody, 0, formBody.Length);
                    }
                    // When both form parameters and a raw body are given, the raw text is appended
                    // after the form bytes in the same buffer.
                    if (body != null)
                    {
                        StreamWriter writer = new StreamWriter((Stream)state.RequestBody);
                        writer.Write(body);
                        writer.Flush();
                    }
                }
                else
                {
                    throw new ApiException(StringDecoder2.GetString(1579554354) + method, ErrorDefinitions2.InternalServerError);
                }
            }
            // Request plugins see the request and the buffered body (null for the bodiless method)
            // before anything is written to the network, so they can still change headers or the
            // buffered content.
            plugins.ForEach(new Action<IWebHelper>(state.ApplyRequestPlugins));
            if (state.RequestBody != null)
            {
                // The buffer is copied to the request stream with a buffer size of 81920; the
                // request stream and the buffer are each disposed in a finally block, the buffer
                // even if a plugin or the copy throws.
                requestStream = state.Request.GetRequestStream();
                try
                {
                    StreamCopier.CopyStream(state.RequestBody, requestStream, 81920);
                }
                finally
                {
                    if (requestStream != null)
                    {
                        requestStream.Dispose();
                    }
                }
            }
        }
        finally
        {
            if (state.RequestBody != null)
            {
                state.RequestBody.Dispose();
            }
        }
        return state.Request;
    }

    /// <summary>
    /// Reads the whole response into memory first, then runs response plugins and returns according
    /// to T: the HttpWebResponse itself, the buffered MemoryStream, the UTF-8 text, or an object
    /// that ObjectMapper deserializes from that text.
    /// </summary>
    private object ReadResponse<T>(WebRequest request) where T : class
    {
        ApiClient2.ResponseState<T> state = new ApiClient2.ResponseState<T>();
        object result;
        Stream responseStream;
        string text;
        state.Response = GetResponse(request) as HttpWebResponse;
        state.Body = new MemoryStream();
        responseStream = state.Response.GetResponseStream();
        if (responseStream != null)
        {
            StreamCopier.CopyStream(responseStream, state.Body, 81920);
        }
        try
        {
            plugins.ForEach(new Action<IWebHelper>(state.ApplyResponsePlugins));
            // Rewinding after the plugins run means a plugin that reads the buffer does not leave
            // the returned stream or text positioned at its end.
            state.Body.Position = 0L;
            if (typeof(T) == typeof(HttpWebResponse))
            {
                return state.Response;
            }
            if (typeof(T) == typeof(Stream))
            {
                return state.Body;
            }
            text = Encoding.UTF8.GetString(state.Body.ToArray());
            if (typeof(T) == typeof(string))
            {
                return text;
            }
            result = ObjectMapper.Deserialize(text, typeof(T));
        }
        catch (Exception)
        {
            // On any failure the buffer is disposed and the exception rethrown unchanged.
            state.Body.Dispose();
            throw;
        }
        finally
        {
            // The response is closed on every path except when the caller asked for the
            // HttpWebResponse itself, which is then the caller's to close.
            if (typeof(T) != typeof(HttpWebResponse))
            {
                state.Response.Close();
            }
        }
        return result;
    }

    /// <summary>
    /// A WebException that carries a response, as with an HTTP error status, is turned into that
    /// response so its body is read like any other; one without a response is rethrown.
    /// </summary>
    private WebResponse GetResponse(WebRequest request)
    {
        try
        {
            return request.GetResponse();
        }
        catch (WebException exception)
        {
            if (exception.Response == null)
            {
                throw;
            }
            return exception.Response;
        }
    }

    /// <summary>
    /// Holds the response and its buffer so one instance method can be passed to List.ForEach for
    /// every plugin.
    /// </summary>
    private sealed class ResponseState<T0> where T0 : class
    {
        public HttpWebResponse Response;

        public MemoryStream Body;

        internal void ApplyResponsePlugins(IWebHelper helper)
        {
            helper.ReadResponse(this.Response, this.Body);
        }
    }

    private sealed class UrlState<T0> where T0 : class
    {
        public string Url;

        /// <summary>
        /// Each helper receives the URL produced by the helper before it, so the final URL reflects
        /// all of them in order.
        /// </summary>
        internal void ApplyUrlPlugins(IWebHelper helper)
        {
            Url = helper.Resolve(Url);
        }
    }

    private sealed class RequestState
    {
        public WebRequest Request;

        public MemoryStream RequestBody;

        internal void ApplyRequestPlugins(IWebHelper helper)
        {
            helper.WriteRequest(this.Request, this.RequestBody);
        }
    }
}

/// <summary>
/// Starts active with the given name and target; Reset and the other override do nothing.
/// </summary>
internal sealed class NoOpHandler5 : ModelBase
{
    public NoOpHandler5(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
        isActive = true;
    }

    public override void Reset()
    {
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}

/// <summary>
/// Keeps frames on an ObjectStack and, when built with trackRecursion, a per-frame count keyed by
/// NodeEqualityComparer so equal frames share one count. Push and Pop must be paired so the counts
/// stay in step with the stack.
/// </summary>
internal sealed class CallStack
{
    private readonly Dictionary<Frame2, int> recursionCounts;

    private readonly ObjectStack<Frame2> frames = new ObjectStack<Frame2>(2);

    public CallStack(bool trackRecursion)
    {
        if (trackRecursion)
        {
            recursionCounts = new Dictionary<Frame2, int>(NodeEqualityComparer.Instance);
        }
    }

    internal ObjectStack<Frame2> GetFrames()
    {
        return this.frames;
    }

    /// <summary>
    /// Returns the frame's recursion depth: 0 when no equal frame is counted yet, then one more for
    /// each further push; -1 when tracking is off. Example: pushing equal frames three times
    /// returns 0, 1, 2.
    /// </summary>
    public int Push(BindingResult2 binding, ExpressionBase expression, RenderRequest request)
    {
        Frame2 frame = new Frame2(binding, expression, new AncestorFinder(request));
        frames.Push(frame);
        if (recursionCounts != null)
        {
            if (recursionCounts.ContainsKey(frame))
            {
                int count = recursionCounts[frame] + 1;
                recursionCounts[frame] = count;
                return count;
            }
            recursionCounts.Add(frame, 0);
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Undoes Push's count: a count above zero is decremented and a count of zero removes the key,
    /// so after three equal pushes the pops leave 1, 0 and then no entry. It relies on the frame
    /// being in the dictionary, which holds while every Pop matches an earlier Push.
    /// </summary>
    public Frame2 Pop()
    {
        Frame2 frame = frames.Pop();
        if (recursionCounts != null)
        {
            if (recursionCounts[frame] == 0)
            {
                recursionCounts.Remove(frame);
            }
            else
            {
                recursionCounts[frame] = recursionCounts[frame] - 1;
            }
        }
        return frame;
    }

    public bool TryPop(out Frame2 frame)
    {
        return this.frames.TryPeek(out frame);
    }

    internal int GetStackSize()
    {
        return this.frames.Count;
    }

    /// <summary>
    /// Clears frames and counts together so a reused stack starts with no recursion recorded.
    /// </summary>
    public void Reset()
    {
        this.frames.Clear();
        if (this.recursionCounts != null)
        {
            this.recursionCounts.Clear();
        }
    }

    /// <summary>
    /// Joins each frame's text with a decoded separator, in the reverse of the order ObjectStack
    /// enumerates them.
    /// </summary>
    public override string ToString()
    {
        string separator = StringDecoder2.GetString(1580268348);
        return string.Join(separator, Enumerable.Reverse(Enumerable.Select<Frame2, string>(this.frames, FormatFrame)));
    }

    private static string FormatFrame(Frame2 frame)
    {
        return frame.ToString();
    }

    /// <summary>
    /// Writes one line per frame from the top (less skip) downward, plus a final line with no
    /// frame. The first line pairs the given range with the top frame; each later line pairs the
    /// next frame down with the range resolved from the frame above it. Example: three frames and
    /// skip 0 give four lines: frames[2] with range, frames[1] with frames[2].ResolveId(),
    /// frames[0] with frames[1].ResolveId(), then an empty-named line with frames[0].ResolveId().
    /// When skip is at least the frame count, only one frameless line with the given range is
    /// written.
    /// </summary>
    internal string FormatStackTrace(SourceRange range, int skip)
    {
        MessageBuilder builder = new MessageBuilder(0);
        int index = frames.Count - 1 - skip;
        Frame2 frame = index >= 0 ? frames[index] : null;
        string name = frame != null ? frame.ToString() : null;
        if (name == null)
        {
            name = string.Empty;
        }
        AppendFrame(ref builder, name, range, frame);
        SourceRange next;
        if (frame == null)
        {
            next = default(SourceRange);
        }
        else
        {
            next = frame.ResolveId();
        }
        range = next;
        index--;
        for (; index >= -1; index--)
        {
            if (index >= 0)
            {
                frame = frames[index];
            }
            else
            {
                frame = null;
            }
            name = frame != null ? frame.ToString() : null;
            if (name == null)
            {
                name = string.Empty;
            }
            AppendFrame(ref builder, name, range, frame);
            if (frame == null)
            {
                next = default(SourceRange);
            }
            else
            {
                next = frame.ResolveId();
            }
            range = next;
        }
        // Trailing whitespace, including the last newline, is trimmed before the builder is
        // disposed.
        string result = SpanExtensions2.TrimEnd(builder.AsSpan()).ToString();
        builder.Dispose();
        return result;
    }

    /// <summary>
    /// Each line is the decoded prefix, a space and the name when it is not blank, the related
    /// elements in parentheses with a decoded separator, then the range label, the line of the
    /// range end and the start column plus one, separated by colons.
    /// </summary>
    private static void AppendFrame(ref MessageBuilder builder, string name, SourceRange range, Frame2 frame)
    {
        builder.Append(StringDecoder2.GetString(1579512484));
        if (!string.IsNullOrWhiteSpace(name))
        {
            builder.Append(' ');
            builder.Append(name);
        }
        int index;
        ElementBase element;
        if (frame != null && frame.GetRelated() != null)
        {
            builder.Append(StringDecoder2.GetString(1580210666));
            for (index = 0; index < frame.GetRelated().Count; index++)
            {
                if (index != 0)
                {
                    builder.Append(StringDecoder2.GetString(1580704150));
                }
                element = frame.GetRelated()[index];
                builder.Append(FormatElement(element));
            }
            builder.Append(')');
        }
        builder.Append(' ');
        builder.Append(range.Label);
        builder.Append(':');
        int line = range.End.Line;
        builder.Append(line.ToString(CultureInfo.InvariantCulture));
        builder.Append(':');
        builder.Append((range.Start.Column + 1).ToString(CultureInfo.InvariantCulture));
        builder.Append(Environment.NewLine);
    }

    /// <summary>
    /// Directives go through ConverterHelper, identifiers give their name or empty, and a
    /// ClassIntersection formats both sides recursively around a decoded joiner; any other element
    /// becomes a fixed decoded placeholder.
    /// </summary>
    private static string FormatElement(ElementBase element)
    {
        Directive directive = element as Directive;
        if (directive != null)
        {
            return ConverterHelper.Format(directive);
        }
        IdentifierExpression2 identifier = element as IdentifierExpression2;
        if (identifier != null)
        {
            return identifier.GetIdentifierName() ?? string.Empty;
        }
        ClassIntersection intersection = element as ClassIntersection;
        if (intersection != null)
        {
            return FormatElement(intersection.GetLeft()) + StringDecoder2.GetString(1580704052) + FormatElement(intersection.GetRight());
        }
        return StringDecoder2.GetString(1580711568);
    }
}

/// <summary>
/// ObservableModel sources get a new value from their descriptor, built with a script context
/// derived from the binding context; NodeWrapper sources yield their stored data. Both results are
/// cast to ScriptValue2, so a value of another type throws InvalidCastException. Other sources,
/// null included, return false with a null value.
/// </summary>
internal sealed class BindingResolver3 : ITypeResolver4
{
    public bool TryBind(Context6 context, object source, out ScriptValue2 value)
    {
        ObservableModel model = source as ObservableModel;
        if (model != null)
        {
            ScriptContext3 scriptContext = DateTimeFactory.Default.FromObject(context);
            value = (ScriptValue2)model.GetDescriptor().CreateValue(scriptContext, source);
            return true;
        }
        NodeWrapper wrapper = source as NodeWrapper;
        if (wrapper != null)
        {
            value = (ScriptValue2)wrapper.GetData();
            return true;
        }
        value = null;
        return false;
    }
}
