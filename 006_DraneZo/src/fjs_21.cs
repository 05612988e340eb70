/// <summary>
/// Holds a mixed set of small engine types: a byte-per-character string whose edit methods build
/// new instances, and a tree container whose children keep a parent link that carries flags up to
/// every ancestor. The container also has factory methods that only forward to constructors or
/// loaders. Alongside them are an HTTP transport that adds one shared token to requests and
/// refreshes it on a 401 reply, a command that Base64-encodes or decodes a file, and helpers that
/// decide whether a DOM element is hidden or which alternate text it offers. The rest are upward
/// walks over a node chain and a numeric formatter that holds an out-of-range value until it is
/// set.
/// </summary>
internal sealed class ByteString {
    /// <summary>
    /// Each element stands for one character; the public constructor fills it with the UTF-8
    /// encoding of the text, while the private one adopts the given array directly.
    /// </summary>
    private byte[] bytes;

    internal ByteString(string text) {
        bytes = System.Text.Encoding.UTF8.GetBytes(text);
    }

    private ByteString(byte[] data) {
        bytes = data;
    }

    /// <summary>
    /// Shared zero-length instance; TrimTrailing returns it when every byte is trimmed, so callers
    /// may get this same object back.
    /// </summary>
    internal static readonly ByteString Empty = new ByteString(string.Empty);

    internal int GetLength() {
        return bytes.Length;
    }

    /// <summary>
    /// True for a null array as well as a zero-length one, so an instance made by the private
    /// constructor from null still reports empty here.
    /// </summary>
    internal bool IsEmpty() {
        return bytes == null || bytes.Length == 0;
    }

    /// <summary>
    /// Widens the single byte at index to a char with no decoding; an index outside the array
    /// throws IndexOutOfRangeException.
    /// </summary>
    internal char CharAt(int index) {
        return (char)bytes[index];
    }

    /// <summary>
    /// Takes everything from start to the end: length 5 and start 2 gives a copy of the last 3
    /// bytes, and start equal to the length gives an empty instance.
    /// </summary>
    internal ByteString Substring(int start) {
        return Substring(start, bytes.Length - start);
    }

    internal ByteString Substring(int start, int length) {
        // Array.Copy throws when start plus length runs past the array, so callers must keep the
        // range inside the bytes.
        byte[] result = new byte[length];
        System.Array.Copy(bytes, start, result, 0, length);
        return new ByteString(result);
    }

    internal ByteString ReplaceAt(int index, int count, char value) {
        // Writing at the very end appends and ignores count; elsewhere count bytes are replaced by
        // the single value. For "abcde", ReplaceAt(2, 1, 'X') gives "abXde", ReplaceAt(5, 3, 'X')
        // gives "abcdeX", and count 0 inserts, so ReplaceAt(1, 0, 'X') gives "aXbcde".
        bool atEnd = index == bytes.Length;
        byte[] result = new byte[bytes.Length + 1 - (atEnd ? 0 : count)];
        System.Array.Copy(bytes, 0, result, 0, index);
        result[index] = (byte)value;
        if (!atEnd) {
            // Copies the tail after the replaced run, shifted so it starts right after the new
            // byte.
            System.Array.Copy(bytes, index + count, result, index + 1, bytes.Length - index - count);
        }
        return new ByteString(result);
    }

    internal ByteString TrimTrailing(char value) {
        // Scans backward past matching bytes; for "ab--" trimmed of '-', the scan stops at index
        // 1, so a new two-byte "ab" is built.
        int last = bytes.Length - 1;
        while (last >= 0 && bytes[last] == (byte)value) {
            last--;
        }
        ByteString result;
        if (last < 0) {
            result = Empty;
        } else if (last == bytes.Length - 1) {
            // Nothing was trimmed, so the same instance is returned rather than a copy.
            result = this;
        } else {
            byte[] trimmed = new byte[last + 1];
            System.Array.Copy(bytes, 0, trimmed, 0, last + 1);
            result = new ByteString(trimmed);
        }
        return result;
    }

    public override string ToString() {
        // Each byte becomes one char of the same numeric value, the same mapping CharAt uses.
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (byte item in bytes) {
            builder.Append((char)item);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Builds an array one longer than text, with value at index 0 and text shifted right by one;
    /// text itself is left unchanged.
    /// </summary>
    internal static ByteString Prepend(char value, ByteString text) {
        byte[] result = new byte[text.GetLength() + 1];
        result[0] = (byte)value;
        System.Array.Copy(text.bytes, 0, result, 1, text.GetLength());
        return new ByteString(result);
    }

    /// <summary>
    /// Same as Prepend, but value goes in the final slot after the copied bytes.
    /// </summary>
    internal static ByteString Append(ByteString text, char value) {
        byte[] result = new byte[text.GetLength() + 1];
        result[text.GetLength()] = (byte)value;
        System.Array.Copy(text.bytes, 0, result, 0, text.GetLength());
        return new ByteString(result);
    }
}
/// <summary>
/// Settings node whose resource name comes from the string decoder and whose buffer kind is always
/// vector.
/// </summary>
internal sealed class KindedNode : RenderSettingsBase {
    internal override string ResourceName() {
        return StringDecoder2.GetString(1580697593);
    }

    internal override ImageKind2 CreateBuffer() {
        return ImageKind2.Vector;
    }
}
/// <summary>
/// Defers building font metrics until a session is available: the url is looked up in the session's
/// network state only when CreateEntry runs.
/// </summary>
internal sealed class ResolvingNode : EntryFactory {
    private readonly Url url;

    private CssValue3[] values;

    internal ResolvingNode(Url url, CssValue3[] values) {
        this.url = url;
        this.values = values;
    }

    internal override IFontMetrics CreateEntry(ResourceProvider3 provider, IBuilderFactory factory, DocumentSession2 session) {
        // A url with no resolver yields null, so callers must handle a null entry.
        LazyResolver2 resolver = session.GetNetworkState().Lookup(url);
        if (resolver != null) {
            return resolver.Resolve(provider, factory);
        }
        return null;
    }
}
/// <summary>
/// Tree node holding an ordered list of ScaledElement children; the add, insert and remove methods
/// set each child's parent link to this container or clear it.
/// </summary>
internal abstract class ItemContainer : TreeNode4, System.Collections.Generic.IEnumerable<ScaledElement>, System.Collections.IEnumerable {
    /// <summary>
    /// Set once in the constructor; None makes the indexer reject every access, and OwnsChildren
    /// makes Reset tear down the children.
    /// </summary>
    private NodeFlags2 mode;

    /// <summary>
    /// Upward link that Accept follows to forward contexts to every ancestor; hidden from the
    /// debugger view.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ItemContainer parent;

    internal abstract ItemContainer Instantiate(bool deep, ResourceRegistry4 registry, ItemContainer owner, int index);

    private System.Collections.Generic.List<ScaledElement> children = new System.Collections.Generic.List<ScaledElement>();

    /// <summary>
    /// Filled by LoadFromXml; stays empty when the element has no such attribute.
    /// </summary>
    internal string name = string.Empty;

    internal ItemContainer(ResourceRegistry4 registry, NodeFlags2 mode = NodeFlags2.None) : base(registry) {
        // The registry is also kept in context3, which the duplicate-name check, the index checks
        // and child copying all use.
        context3 = registry;
        this.mode = mode;
    }

    internal override void LoadFromXml(System.Xml.XmlElement element) {
        // A name the registry already knows raises a DuplicateName flag; an empty name is never
        // treated as a duplicate.
        name = SvgParser.GetStringAttribute(element, StringDecoder2.GetString(1580722739), false);
        bool duplicate = !string.IsNullOrEmpty(name) && context3.HasAttributeName(name);
        if (duplicate) {
            Accept(new FlagHolder4(ElementKind5.DuplicateName, this, true));
        }
    }

    internal NodeFlags2 GetMode() {
        return mode;
    }

    internal ItemContainer GetParent() {
        return parent;
    }

    internal void SetParent(ItemContainer value) {
        parent = value;
    }

    /// <summary>
    /// Only forwards to the children with the same recursive flag; the container has no deactivate
    /// step of its own.
    /// </summary>
    internal override void Deactivate(bool recursive = true) {
        foreach (ScaledElement child in children) {
            child.Deactivate(recursive);
        }
    }

    /// <summary>
    /// A disabled context is dropped. An enabled one goes to the parent first, which recurses to
    /// the root, so ancestors handle it before this node's base handling runs, and a flag raised
    /// deep in the tree reaches every container on the path.
    /// </summary>
    internal override void Accept(ContextBase context) {
        if (context.IsEnabled()) {
            if (GetParent() != null) {
                GetParent().Accept(context);
            }
            base.Accept(context);
        }
    }

    /// <summary>
    /// Sets the parent before adding; only this container's list changes, so a child already held
    /// by another container also stays in that container's list.
    /// </summary>
    internal T AddChild<T>(T child) where T : ScaledElement {
        child.SetParent(this);
        children.Add(child);
        return child;
    }

    /// <summary>
    /// The parent link is cleared even when the child was not in the list, because List.Remove then
    /// just returns false.
    /// </summary>
    internal T RemoveChild<T>(T child) where T : ScaledElement {
        child.SetParent(null);
        children.Remove(child);
        return child;
    }

    /// <summary>
    /// List.Insert throws ArgumentOutOfRangeException for an index beyond Count, but only after the
    /// parent link has already been set.
    /// </summary>
    internal T InsertChild<T>(int index, T child) where T : ScaledElement {
        child.SetParent(this);
        children.Insert(index, child);
        return child;
    }

    /// <summary>
    /// Validates and checks the index, throws ArgumentException for anything outside 0 to Count -
    /// 1, then deactivates only the child itself (recursive false) before detaching it and
    /// returning it.
    /// </summary>
    internal ScaledElement TakeChildAt(int index) {
        EnsureValid();
        context3.CheckIndex(index);
        if (index < 0 || !(index < children.Count)) {
            throw new System.ArgumentException(StringDecoder2.GetString(1581239076) + index.ToString() + StringDecoder2.GetString(1580704052));
        }
        ScaledElement child = children[index];
        child.Deactivate(false);
        DetachAt(index, child);
        return child;
    }

    /// <summary>
    /// Removes by position, not by identity, so the caller must pass the child that actually sits
    /// at index.
    /// </summary>
    internal ScaledElement DetachAt(int index, ScaledElement child) {
        child.SetParent(null);
        children.RemoveAt(index);
        return child;
    }

    /// <summary>
    /// Each source child makes its own copy through Instantiate, given this container's registry,
    /// this container as owner and index -1; the source list is only read.
    /// </summary>
    internal void CopyChildrenFrom(ItemContainer source, bool deep) {
        foreach (ScaledElement child in source.children) {
            child.Instantiate(deep, context3, this, -1);
        }
    }

    /// <summary>
    /// The Create and Load methods from here down each forward their arguments to one constructor
    /// or static loader; none of them adds the result to this container's children.
    /// </summary>
    internal ConstraintCarrier CreateFrame(ResourceRegistry4 registry) {
        return new ConstraintCarrier(registry, -1);
    }

    internal ShapeLayer2 CreateSpan(ResourceRegistry4 registry, PathElement2 path) {
        return new ShapeLayer2(registry, path);
    }

    internal PositionedItem CreateText(ResourceRegistry4 registry, string text, float fontSize, System.Drawing.FontStyle fontStyle, float x, float y, string fontName) {
        return new PositionedItem(registry, text, fontSize, fontStyle, x, y, fontName);
    }

    internal MatrixWrapper CreateRectangle(ResourceRegistry4 registry, float m11, float m12, float m21, float m22, float offsetX, float offsetY) {
        return new MatrixWrapper(registry, m11, m12, m21, m22, offsetX, offsetY);
    }

    internal PathElement2 CreateParagraph(ResourceRegistry4 registry) {
        return new PathElement2(registry);
    }

    internal PathElement2 CreateParagraph(ResourceRegistry4 registry, System.Collections.Generic.List<ShapeGroup> groups) {
        return new PathElement2(registry, groups);
    }

    internal PathElement2 CreateParagraph(ResourceRegistry4 registry, string data) {
        return new PathElement2(registry, data);
    }

    internal ShapeGroup CreateSegment(ResourceRegistry4 registry, System.Drawing.PointF point, bool closed) {
        return new ShapeGroup(registry, point, closed);
    }

    internal ShapeGroup CreateSegment(ResourceRegistry4 registry, System.Drawing.PointF point, System.Collections.Generic.List<ColorTransformBase> transforms, bool closed) {
        return new ShapeGroup(registry, point, transforms, closed);
    }

    internal RotatedStamp CreateImage(ResourceRegistry4 registry, System.Drawing.PointF position, System.Drawing.SizeF size, float angle, bool first, TextDirection direction, bool second) {
        return new RotatedStamp(registry, position, size, angle, first, direction, second);
    }

    internal ExpressionNode CreatePolyline(ResourceRegistry4 registry, System.Drawing.PointF[] points, bool closed) {
        return new ExpressionNode(registry, points, closed);
    }

    internal ExpressionNode6 CreatePolygon(ResourceRegistry4 registry, System.Drawing.PointF[] points, bool closed) {
        return new ExpressionNode6(registry, points, closed);
    }

    internal LeafHandle CreateCurve(ResourceRegistry4 registry, System.Drawing.PointF[] points, bool closed) {
        return new LeafHandle(registry, points, closed);
    }

    internal ObjectHandle CreateFill(ResourceRegistry4 registry, Paint paint) {
        return new ObjectHandle(registry, paint);
    }

    internal ObjectHandle CreateFill(ResourceRegistry4 registry, System.Drawing.Color color) {
        return new ObjectHandle(registry, color);
    }

    internal GradientStop CreatePen(ResourceRegistry4 registry, Paint paint, float width) {
        return new GradientStop(registry, paint, width);
    }

    internal GradientStop CreatePen(System.Drawing.Color color, float width) {
        return new GradientStop(color, width);
    }

    internal ConnectorShape CreateBezier(ResourceRegistry4 registry, System.Collections.Generic.List<GradientStop> stops, System.Drawing.PointF start, System.Drawing.PointF end) {
        return new ConnectorShape(registry, stops, start, end);
    }

    internal ConnectorShape CreateBezier(ResourceRegistry4 registry, System.Drawing.PointF start, System.Drawing.PointF end) {
        return new ConnectorShape(registry, start, end);
    }

    internal SpanElement2 CreateEllipse(ResourceRegistry4 registry, System.Collections.Generic.List<GradientStop> stops, System.Drawing.PointF center, System.Drawing.PointF focus, float radiusX, float radiusY) {
        return new SpanElement2(registry, stops, center, focus, radiusX, radiusY);
    }

    internal SpanElement2 CreateEllipse(ResourceRegistry4 registry, System.Drawing.PointF center, System.Drawing.PointF focus, float radiusX, float radiusY) {
        return new SpanElement2(registry, center, focus, radiusX, radiusY);
    }

    internal EmbeddedImage CreateClip(ResourceRegistry4 registry, ScaledElement content, System.Drawing.RectangleF source, System.Drawing.RectangleF target) {
        return new EmbeddedImage(registry, content, source, target);
    }

    internal ImageFileElement CreateImageBox(ResourceRegistry4 registry, string path, System.Drawing.RectangleF source, System.Drawing.RectangleF target) {
        // The file at path is loaded through the registry first, and the new element receives the
        // loaded file, not the path.
        return new ImageFileElement(registry, ResourceFile.Load(registry, path), source, target);
    }

    internal Paint CreateColor(System.Drawing.Color color) {
        return new ColorValue4(color);
    }

    internal Paint CreateColor(int alpha, int red, int green, int blue) {
        return new ColorValue4(alpha, red, green, blue);
    }

    internal Paint CreateColor(int red, int green, int blue) {
        return new ColorValue4(red, green, blue);
    }

    internal Paint CreateColor(float alpha, float red, float green, float blue) {
        return new ColorValue4(alpha, red, green, blue);
    }

    internal Paint CreateColor(float red, float green, float blue) {
        return new ColorValue4(red, green, blue);
    }

    internal Paint CreateColor(ResourceRegistry4 registry, string profile, float[] components) {
        // Loads the profile through BinaryLoader and pairs the result with the raw components.
        return new ColorSource(BinaryLoader.Load(registry, profile), components);
    }

    internal ResourceFile LoadImage(ResourceRegistry4 registry, string path) {
        return ResourceFile.Load(registry, path);
    }

    internal ResourceFile LoadImage(ResourceRegistry4 registry, System.IO.Stream stream) {
        return ResourceFile.Load(registry, stream, string.Empty, true);
    }

    internal BinaryLoader LoadFont(ResourceRegistry4 registry, string path) {
        return BinaryLoader.Load(registry, path);
    }

    internal BinaryLoader LoadFont(ResourceRegistry4 registry, System.IO.Stream stream) {
        return BinaryLoader.Load(registry, stream, true);
    }

    internal EmbeddedFontSource2 LoadTextFont(ResourceRegistry4 registry, string path, System.Drawing.FontStyle style) {
        return EmbeddedFontSource2.Load(registry, path, style);
    }

    internal EmbeddedFontSource2 LoadTextFont(ResourceRegistry4 registry, System.IO.Stream stream) {
        return EmbeddedFontSource2.Load(registry, stream, string.Empty, true);
    }

    /// <summary>
    /// Copies are made through Instantiate instead, so this method always throws
    /// InvalidOperationException.
    /// </summary>
    internal override TreeNode4 CreateChild(bool deep, ResourceRegistry4 registry) {
        throw new System.InvalidOperationException(StringDecoder2.GetString(1581241446));
    }

    /// <summary>
    /// Every child XmlNode of the element, not only child elements, is handed to the processor
    /// together with this container.
    /// </summary>
    internal void VisitXml(XmlNodeProcessor processor, System.Xml.XmlElement element) {
        foreach (System.Xml.XmlNode node in element) {
            processor.ProcessNode(this, node);
        }
    }

    /// <summary>
    /// Children emit in list order, so insertion order is emission order.
    /// </summary>
    internal override void Visit(ContentVisitorBase visitor) {
        foreach (ScaledElement child in children) {
            child.Emit(visitor);
        }
    }

    internal override void OnEmit(ContentVisitorBase visitor) {
        base.OnEmit(visitor);
    }

    /// <summary>
    /// Refuses all access when mode is None, then validates and checks index + 1 before the bounds
    /// test; an out-of-range index throws ArgumentException rather than the list's own exception.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public ScaledElement this[int index] {
        get {
            if (mode == NodeFlags2.None) {
                throw new System.ArgumentException(StringDecoder2.GetString(1581241360));
            }
            EnsureValid();
            context3.CheckIndex(index + 1);
            if (index < 0 || !(index < children.Count)) {
                throw new System.ArgumentException(StringDecoder2.GetString(1581239076) + index.ToString() + StringDecoder2.GetString(1580704052));
            }
            return children[index];
        }
    }

    /// <summary>
    /// Unlike enumeration, counting runs EnsureValid first.
    /// </summary>
    public int GetCount() {
        EnsureValid();
        return children.Count;
    }

    /// <summary>
    /// Returns the list's own enumerator, so adding or removing children during iteration makes it
    /// throw InvalidOperationException.
    /// </summary>
    public System.Collections.Generic.IEnumerator<ScaledElement> GetEnumerator() {
        return children.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    /// <summary>
    /// Children are reset and unlinked only when this container owns them; in any other mode the
    /// list is left as is.
    /// </summary>
    internal override void Reset() {
        base.Reset();
        if (mode == NodeFlags2.OwnsChildren) {
            foreach (ScaledElement child in children) {
                child.Reset();
                child.SetParent(null);
            }
            children.Clear();
        }
    }
}
internal sealed partial class AuthorizedClient : IHttpTransport {
    /// <summary>
    /// Built once per instance around a single ApiResponseFilter transport.
    /// </summary>
    private readonly WebApiClient client;

    /// <summary>
    /// Static, so all instances share one token and see a refresh made by any of them.
    /// </summary>
    private static string accessToken;

    public AuthorizedClient() {
        System.Collections.Generic.List<IHttpTransport> transports = new System.Collections.Generic.List<IHttpTransport>();
        transports.Add(new ApiResponseFilter());
        client = new WebApiClient(transports);
    }

    /// <summary>
    /// Fetches a token on first use when none is cached, and returns the text unchanged.
    /// </summary>
    public string GetResponseText(string text) {
        if (string.IsNullOrEmpty(accessToken)) {
            RefreshToken();
        }
        return text;
    }

    public void WriteRequest(System.Net.WebRequest request, System.IO.Stream body) {
        // The header value is a decoded prefix followed by the shared token; the timeout is read
        // from the current settings on every request.
        request.Headers.Add(StringDecoder2.GetString(1581212472), StringDecoder2.GetString(1580927579) + accessToken);
        request.Timeout = ClientSettings.GetCurrent().GetTimeout();
    }

    public void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream body) {
        // A 401 reply refreshes the shared token before AuthorizationException is thrown, so the
        // failed call still fails but later requests read whatever the refresh stored.
        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized) {
            RefreshToken();
            throw new AuthorizationException();
        }
    }
    /// <summary>
    /// Plain mutable holder for one token string.
    /// </summary>
    private sealed class TokenHolder {
        private string token;

        public string AccessToken {
            get {
                return token;
            }

            set {
                token = value;
            }
        }
    }
}
/// <summary>
/// Pairs a name with an integer priority; the base is always built from the fixed values 8 and 6.
/// </summary>
internal sealed class NamedPriority : Pair6 {
    private readonly string name;

    private int priority;

    public NamedPriority(string name, int priority) : base(8, 6) {
        this.name = name;
        this.priority = priority;
    }

    public int GetPriority() {
        return priority;
    }

    public string GetName() {
        return name;
    }
}
internal sealed class ConstantsHolder2 {
    public static string placeholder = StringDecoder2.GetString(1579565745);
}
/// <summary>
/// Reads a file and writes either its Base64 encoding or the bytes decoded from it.
/// </summary>
internal sealed class Base64OutputCommand : EmbeddedResourceCommand {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName() {
        return StringDecoder2.GetString(1580482909);
    }

    /// <summary>
    /// Every argument is checked: two spellings switch to decoding, two ask for usage text, and the
    /// first argument not starting with the option prefix becomes the path; later such arguments
    /// are ignored.
    /// </summary>
    public override void Run(string[] args) {
        bool decode = false;
        bool printUsage = false;
        string path = null;
        string content;
        foreach (string argument in args) {
            if (argument == StringDecoder2.GetString(1579637896) || argument == StringDecoder2.GetString(1579637891)) {
                decode = true;
            }
            if (argument == StringDecoder2.GetString(1579637904) || argument == StringDecoder2.GetString(1579637931)) {
                printUsage = true;
            }
            if (path == null && !argument.StartsWith(StringDecoder2.GetString(1580698598))) {
                path = argument;
            }
        }
        // Usage takes precedence, so when it is requested no file is read and no path is required.
        if (printUsage) {
            WriteOutput(StringDecoder2.GetString(1579637950));
        } else {
            if (string.IsNullOrEmpty(path)) {
                throw new CommandException(StringDecoder2.GetString(1579638491));
            }
            using (System.IO.StreamReader reader = OpenReader(path)) {
                content = reader.ReadToEnd();
            }
            if (!decode) {
                // The file text is turned into ASCII bytes first, so characters outside ASCII
                // become '?' before encoding.
                WriteOutput(System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(content)));
            } else {
                try {
                    // The whole file text must be valid Base64; decoded bytes go raw to the
                    // command stream when one is set, and otherwise go as ASCII text to the
                    // context output.
                    byte[] data = System.Convert.FromBase64String(content);
                    if (GetStream() != null) {
                        GetStream().Write(data, 0, data.Length);
                    } else {
                        GetContext().GetOutput().Write(System.Text.Encoding.ASCII.GetString(data));
                    }
                } catch (System.Exception) {
                    throw new CommandException(string.Format(StringDecoder2.GetString(1579638515), GetName(), path));
                }
            }
        }
    }

    /// <summary>
    /// Writes to the context output when there is no stream; otherwise the writer is flushed but
    /// not disposed, because disposing a StreamWriter also closes the command's stream.
    /// </summary>
    private void WriteOutput(string text) {
        if (GetStream() == null) {
            GetContext().GetOutput().Write(text);
        } else {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(GetStream());
            writer.Write(text);
            writer.Flush();
        }
    }
}
/// <summary>
/// Holds three tag lists filled once by the static constructor, plus checks for hidden elements and
/// for alternate text.
/// </summary>
internal static class ElementHelper {
    public static readonly string[] primaryTags;

    public static readonly string[] secondaryTags;

    public static readonly string[] fallbackTags;

    static ElementHelper() {
        string[] primary = new string[] {
        StringDecoder2.GetString(1580487071), StringDecoder2.GetString(1580664456),
        StringDecoder2.GetString(1580688911), StringDecoder2.GetString(1580486689),
        StringDecoder2.GetString(1580486674)};
        string[] secondary = new string[] {
        StringDecoder2.GetString(1580486855),
        StringDecoder2.GetString(1580448946)};
        string[] fallback = new string[] {
        StringDecoder2.GetString(1580592362), StringDecoder2.GetString(1580487058),
        StringDecoder2.GetString(1580487073)};
        primaryTags = primary;
        secondaryTags = secondary;
        fallbackTags = fallback;
    }

    /// <summary>
    /// Hidden when the computed display or visibility equals the catalog's hidden value, or when
    /// the element carries an attribute whose value equals that attribute's own name.
    /// </summary>
    public static bool IsHidden(DomElement element) {
        // The computed style comes from the owning document's window cast to BrowserWindow; any
        // other window type makes this throw InvalidCastException.
        ICssStyleDeclaration style = ((BrowserWindow)(object)element.OwnerDocument.Context.Window).Resolve((Element6)element);
        CssValue3 display = style.GetPropertyCssValue(StringDecoder2.GetString(1580724613));
        CssValue3 visibility = style.GetPropertyCssValue(StringDecoder2.GetString(1580726235));
        string attribute = element.GetAttribute(StringDecoder2.GetString(1580664456));
        return display == (CssValue3)ValueCatalog.Palette.HiddenDisplay || visibility == (CssValue3)ValueCatalog.Palette.HiddenVisibility || attribute == StringDecoder2.GetString(1580664456);
    }

    /// <summary>
    /// Element kinds not handled below get an empty string.
    /// </summary>
    internal static string GetAltText(DomElement element) {
        string text = string.Empty;
        if (element is AnchorElement) {
            AnchorElement anchor = (AnchorElement)element;
            text = anchor.GetAttribute(StringDecoder2.GetString(1580653315));
            // The anchor's text is used only when the attribute is empty and the text is not
            // blank; otherwise the images inside the anchor are checked next.
            if (string.IsNullOrEmpty(text) && !StringSlices.IsBlank(anchor.TextContent)) {
                return anchor.TextContent;
            }
            System.Collections.Generic.IEnumerable<HtmlImageElement> images = System.Linq.Enumerable.Where<HtmlImageElement>(
                System.Linq.Enumerable.Select<Node4, HtmlImageElement>((System.Collections.Generic.IEnumerable<Node4>)anchor.QuerySelectorAll(StringDecoder2.GetString(1580669134)), (Node4 node) => (HtmlImageElement)node),
                (HtmlImageElement image) => !string.IsNullOrEmpty(image.AlternateText));
            // The first image with non-empty alternate text overrides text even when the attribute
            // already gave one: an attribute "x" and an inner image with alt "y" give "y".
            if (System.Linq.Enumerable.Any<HtmlImageElement>(images, (HtmlImageElement image) => image.AlternateText.Length > 0)) {
                text = System.Linq.Enumerable.First<HtmlImageElement>(images, (HtmlImageElement image) => image.AlternateText.Length > 0).AlternateText;
            }
        } else if (element is HtmlImageElement) {
            text = ((HtmlImageElement)element).AlternateText;
        } else if (element is HtmlInputElement) {
            HtmlInputElement input = (HtmlInputElement)element;
            // An input gives its Alt only for one specific type value; any other type yields the
            // empty string.
            if (input.Type == StringDecoder2.GetString(1580688911)) {
                text = input.Alt;
            }
        }
        return text;
    }
}
/// <summary>
/// Node that stores only its parent container and finds everything else by walking that chain
/// upward.
/// </summary>
internal abstract class ChildNode : IMaskable {
    private INodeContainer parent;

    public abstract System.Collections.Generic.List<IContentOperator> GetChildren();

    public ChildNode(INodeContainer parent) {
        this.parent = parent;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual INodeContainer GetContext() {
        return parent;
    }

    /// <summary>
    /// Climbs until it reaches a PageBase with no parent; a PageBase that still has a parent is
    /// passed over, and a chain whose top is not a PageBase ends in null.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public virtual PageBase FindRoot() {
        IMaskable node = this;
        while (node != null) {
            if (node.GetContext() == null && node is PageBase) {
                break;
            }
            node = node.GetContext();
        }
        return node as PageBase;
    }

    /// <summary>
    /// Returns the nearest ICollectionItem, counting this node itself, or null when none is on the
    /// chain.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public virtual ICollectionItem FindCollectionItem() {
        IMaskable node = this;
        while (node != null) {
            if (node is ICollectionItem) {
                break;
            }
            node = node.GetContext();
        }
        return node as ICollectionItem;
    }

    /// <summary>
    /// Needs FindRoot to find a root, since a null result throws NullReferenceException here;
    /// GetSection needs the same, and GetRecord needs FindCollectionItem to find an item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public virtual DraneZo.Page GetPage() {
        return FindRoot().GetPage();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual IContentSource GetSection() {
        return FindRoot().GetSection();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual IItemCollection2 GetRecord() {
        return FindCollectionItem().GetRecord();
    }

    /// <summary>
    /// Starts from the parent, so this node is never returned, and matches an Annotation2 whose
    /// filter is the very same instance; the result is null when no ancestor matches.
    /// </summary>
    public virtual Annotation2 FindAncestor(INodeFilter2 filter) {
        IMaskable node = this;
        while (node != null) {
            node = node.GetContext();
            if (node is Annotation2 && (node as Annotation2).GetFilter() == filter) {
                break;
            }
        }
        return node as Annotation2;
    }
}
/// <summary>
/// Handler that accepts only StyledElement3 nodes, under a decoded name.
/// </summary>
internal sealed class RwdRule : HttpMessageHandler {
    [System.Runtime.CompilerServices.SpecialName]
    protected override string Name() {
        return StringDecoder2.GetString(1580238726);
    }

    public override bool CanHandle(Node5 node) {
        return node is StyledElement3;
    }
}
internal sealed class FixedValue : NumberFormatterBase {
    /// <summary>
    /// -32768 lies outside the range Accept applies, so a fresh instance changes nothing until a
    /// value is set or parsed.
    /// </summary>
    private float value = -32768f;

    public FixedValue() {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581198417);
    }

    public float GetValue() {
        return value;
    }

    public void SetValue(float newValue) {
        value = newValue;
    }

    /// <summary>
    /// Drops the first two characters and the last one before parsing: "ab12.5c" has length 7, so
    /// Substring(2, 4) gives "12.5". Text shorter than three characters makes Substring throw, and
    /// the return value is always 0.
    /// </summary>
    public override int Parse(string text) {
        value = float.Parse(text.Substring(2, text.Length - 1 - 2), NumberFormatterBase.FormatProvider);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context) {
        // Only values from -32767 to 32767 inclusive reach the transform; anything else, the
        // default included, is skipped without notice.
        if (value >= -32767f && value <= 32767f) {
            context.GetTransform().Apply(value);
        }
    }

    public override string ToString() {
        // Formats the value with the four-digit format, puts it in place of a placeholder in a
        // decoded template, and prefixes the default label.
        string formatted = FormatNumber(value, NumberFormatterBase.FourDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198443).Replace(StringDecoder2.GetString(1580711850), formatted));
    }
}
