/*
 * Collects helpers from a document-rendering pipeline: value holders for points and offsets, a
 * per-pixel alpha pass over locked 32-bit bitmaps, two-way mapping between line-ending values and
 * names, a loader that creates registered handler types by name and fills them from a stream, a
 * registry that keeps outline items apart from other shapes, and a resolver that turns paths into
 * URIs and opens resources as streams. The classes share no state with one another. Inside
 * ResourceLoader9, the list of unknown names is static and shared by every instance, and syncRoot
 * guards it. AlphaMaskRenderer reads the destination and mask bitmaps with the same row index and
 * byte offset, so both must have the same pixel layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Xml;
/// <summary>
/// Holds one float point and serves it in two roles: Produce returns it whole, and GetScaleX and
/// GetScaleY return its coordinates as horizontal and vertical scale factors.
/// </summary>
internal sealed class PointWrapper : IScalePair, IProducer<PointF>
{
    private PointF point;

    /// <summary>
    /// The int overload only widens both values to float before storing them.
    /// </summary>
    public PointWrapper(int x, int y)
    {
        point = new PointF(x, y);
    }

    public PointWrapper(float x, float y)
    {
        point = new PointF(x, y);
    }

    public PointF Produce()
    {
        return point;
    }

    public float GetScaleX()
    {
        return point.X;
    }

    public float GetScaleY()
    {
        return point.Y;
    }
}
/// <summary>
/// An immutable pair of offsets fixed at construction.
/// </summary>
internal sealed class Offset2 : BaseOffset
{
    private readonly float x;

    private readonly float y;

    public Offset2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public float GetX()
    {
        return x;
    }

    public float GetY()
    {
        return y;
    }
}
/// <summary>
/// Runs one pass over a block of pixels. A pixel is composed from the layers only if it keeps a
/// non-zero alpha after the mask is applied; masked-out pixels are left untouched.
/// </summary>
internal sealed class AlphaMaskRenderer : LayerCompositor2
{
    /// <summary>
    /// The locked mask bitmap, addressed with the same row and byte offset as the destination, so
    /// the two must match in size and pixel format.
    /// </summary>
    protected BitmapData maskData;

    protected bool hasMask;

    protected bool maskIsOpaque;

    protected LayerCompositor.Layer2 maskSource;

    public AlphaMaskRenderer(LayerCompositor.BlendOptions options, LayerCompositor.LayerBitmapLock target, LayerCompositor.LayerBitmapLock[] layers, bool enabled, int level, BitmapData destination, BitmapData mask, LayerCompositor.Layer2 source)
        : base(options, target, layers, enabled, level, destination)
    {
        maskData = mask;
        maskSource = source;
        // maskIsOpaque is only worked out when the group's dwei() result is non-null, so dwdx() is
        // never called on null.
        hasMask = source.group.dwei() != null;
        maskIsOpaque = hasMask && source.group.dwei().dwdx();
    }

    /// <summary>
    /// The row and column bounds are inclusive. Each pixel takes 4 bytes with alpha in the last
    /// byte, so column 5 starts at offset 20 and its alpha is at 23.
    /// </summary>
    public override void __n188d74d15d2ea737c0ffce69(int firstRow, int lastRow, int firstColumn, int lastColumn)
    {
        for (int row = firstRow; row <= lastRow; row++)
        {
            Span<byte> span = LayerCompositor.GetScanLineSpan(fkel, row);
            Span<byte> maskSpan = LayerCompositor.GetScanLineSpan(maskData, row);
            bool anyVisible = false;
            for (int column = firstColumn; column <= lastColumn; column++)
            {
                int offset = column * 4;
                byte alpha = span[offset + 3];
                // ApplyAlpha can set the local alpha to zero, which skips the layer lookup and the
                // write for this pixel.
                ApplyAlpha(ref alpha, offset, span, maskSpan);
                if (alpha != 0)
                {
                    anyVisible = true;
                    FindVisibleLayer(column, row, out var layer, out var meta);
                    layer.SetRowIndex(row);
                    ComposePixel(offset, layer, meta, offset, span);
                    WritePixels(offset, row);
                }
            }
            // Called once per row, even when no pixel in the row was visible, so ApplyMask can act
            // on empty rows too.
            ApplyMask(anyVisible, row);
        }
    }

    /// <summary>
    /// A zero incoming alpha is returned unchanged. A zero mask alpha clears only the local copy
    /// and leaves the target byte as it was. In the other branches the target alpha byte is
    /// rewritten while the local alpha keeps its old non-zero value, so the caller still composes
    /// the pixel.
    /// </summary>
    protected void ApplyAlpha(ref byte alpha, int offset, Span<byte> target, Span<byte> mask)
    {
        if (alpha == 0)
        {
            return;
        }
        if (mask[offset + 3] == 0)
        {
            alpha = 0;
            return;
        }
        if (hasMask)
        {
            // With an opaque mask group the destination alpha is forced to 255 whatever the mask
            // byte holds.
            if (maskIsOpaque)
            {
                target[offset + 3] = byte.MaxValue;
            }
            else
            {
                // Uses the first byte of the mask pixel, not its alpha byte, as the factor, then
                // lets the group adjust the product.
                byte multiplied = MultiplyChannel(mask[offset], alpha);
                byte computed = LayerCompositor.ComputeAlpha(maskSource.group, mask, offset, multiplied, alpha);
                target[offset + 3] = computed;
            }
            return;
        }
        // Without a mask group, the product of the mask's first byte and the alpha becomes the new
        // destination alpha.
        byte result = MultiplyChannel(mask[offset], alpha);
        target[offset + 3] = result;
    }
}
/// <summary>
/// Emits no output of its own at either begin hook; only EmitEnd acts, by loading bindings with
/// this element as the argument.
/// </summary>
internal sealed class DefaultOperation : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580680145);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
/// <summary>
/// ToName and FromName use the same string ids for each value, so a name produced by ToName parses
/// back to the same value.
/// </summary>
internal sealed class LineEndingConverter
{
    public static string ToName(DraneZo.Annotations.LineEnding lineEnding)
    {
        switch (lineEnding)
        {
            case DraneZo.Annotations.LineEnding.None:
                return StringDecoder2.GetString(1580497591);
            case DraneZo.Annotations.LineEnding.Square:
                return StringDecoder2.GetString(1580251172);
            case DraneZo.Annotations.LineEnding.Circle:
                return StringDecoder2.GetString(1581219245);
            case DraneZo.Annotations.LineEnding.Diamond:
                return StringDecoder2.GetString(1581206348);
            case DraneZo.Annotations.LineEnding.OpenArrow:
                return StringDecoder2.GetString(1581206338);
            case DraneZo.Annotations.LineEnding.ClosedArrow:
                return StringDecoder2.GetString(1581206354);
            case DraneZo.Annotations.LineEnding.Butt:
                return StringDecoder2.GetString(1581206396);
            case DraneZo.Annotations.LineEnding.ROpenArrow:
                return StringDecoder2.GetString(1581206385);
            case DraneZo.Annotations.LineEnding.RClosedArrow:
                return StringDecoder2.GetString(1581206272);
            case DraneZo.Annotations.LineEnding.Slash:
                return StringDecoder2.GetString(1581206317);
            default:
                // Any value other than the ten handled cases throws rather than falling back to a
                // default.
                throw new NotSupportedException(StringDecoder2.GetString(1581219492));
        }
    }

    public static DraneZo.Annotations.LineEnding FromName(string name)
    {
        // Narrows candidates by length, and for lengths 4 and 6 also by first letter, so at most
        // one full string comparison runs per call.
        if (name != null)
        {
            int length = name.Length;
            if (length != 4)
            {
                if (length == 6)
                {
                    switch (name[0])
                    {
                        case 'S':
                            if (name == StringDecoder2.GetString(1580251172))
                            {
                                return DraneZo.Annotations.LineEnding.Square;
                            }
                            break;
                        case 'C':
                            if (name == StringDecoder2.GetString(1581219245))
                            {
                                return DraneZo.Annotations.LineEnding.Circle;
                            }
                            break;
                    }
                }
                else
                {
                    switch (length)
                    {
                        case 7:
                            if (name == StringDecoder2.GetString(1581206348))
                            {
                                return DraneZo.Annotations.LineEnding.Diamond;
                            }
                            break;
                        case 9:
                            if (name == StringDecoder2.GetString(1581206338))
                            {
                                return DraneZo.Annotations.LineEnding.OpenArrow;
                            }
                            break;
                        case 11:
                            if (name == StringDecoder2.GetString(1581206354))
                            {
                                return DraneZo.Annotations.LineEnding.ClosedArrow;
                            }
                            break;
                        case 10:
                            if (name == StringDecoder2.GetString(1581206385))
                            {
                                return DraneZo.Annotations.LineEnding.ROpenArrow;
                            }
                            break;
                        case 12:
                            if (name == StringDecoder2.GetString(1581206272))
                            {
                                return DraneZo.Annotations.LineEnding.RClosedArrow;
                            }
                            break;
                        case 5:
                            if (name == StringDecoder2.GetString(1581206317))
                            {
                                return DraneZo.Annotations.LineEnding.Slash;
                            }
                            break;
                    }
                }
            }
            else
            {
                // Only names starting with 'N' or 'B' are compared; any other four-letter name
                // falls through to the default.
                switch (name[0])
                {
                    case 'N':
                        if (name == StringDecoder2.GetString(1580497591))
                        {
                            return DraneZo.Annotations.LineEnding.None;
                        }
                        break;
                    case 'B':
                        if (name == StringDecoder2.GetString(1581206396))
                        {
                            return DraneZo.Annotations.LineEnding.Butt;
                        }
                        break;
                }
            }
        }
        // Null, unknown and wrongly cased names all come out as None, the same result as the name
        // of None itself.
        return DraneZo.Annotations.LineEnding.None;
    }
}
/// <summary>
/// Subclasses fill typeRegistry in RegisterTypes. Both constructors call it through Initialize
/// right after the dictionary is created. Because this happens in the base constructor, it runs
/// before a subclass constructor body.
/// </summary>
internal abstract class ResourceLoader9 : IStreamReader
{
    protected DocumentLoader2 host;

    protected Dictionary<string, Type> typeRegistry;

    /// <summary>
    /// Set just before ReadAndStore and cleared there, so it is non-null only while a block is
    /// being read.
    /// </summary>
    internal IBinaryData pendingData;

    protected static List<string> missingNames;

    public abstract bool ReadBlock(int blockId, Stream stream);

    internal abstract void RegisterTypes();

    public ResourceLoader9()
    {
        Initialize();
    }

    public ResourceLoader9(DocumentLoader2 loader)
    {
        host = loader;
        Initialize();
    }

    protected static object syncRoot = new object();

    private void Initialize()
    {
        typeRegistry = new Dictionary<string, Type>();
        missingNames = new List<string>();
        RegisterTypes();
    }

    /// <summary>
    /// Locks syncRoot, which CreateHandler also takes when it adds to the list.
    /// </summary>
    public static void PrintMissing()
    {
        lock (syncRoot)
        {
            Console.Out.WriteLine(StringDecoder2.GetString(1581201008));
            foreach (string name in missingNames)
            {
                Console.Out.WriteLine(name);
            }
        }
    }

    /// <summary>
    /// A name without a registered type is added to the shared missing list and yields null.
    /// Otherwise a new instance of the registered type is created, which needs a parameterless
    /// constructor.
    /// </summary>
    internal virtual IBinaryData CreateHandler(string name)
    {
        lock (this)
        {
            if (!typeRegistry.ContainsKey(name))
            {
                lock (syncRoot)
                {
                    missingNames.Add(name);
                }
                return null;
            }
            return (IBinaryData)Activator.CreateInstance(typeRegistry[name]);
        }
    }

    /// <summary>
    /// Asks the handler for a byte count using the name, reads that many bytes into the handler
    /// when the count is positive, then passes the handler to the host. A FormatException or
    /// ArgumentException is swallowed, and the method returns whatever count was set, 0 if the
    /// first call threw. A thread interrupt is rethrown wrapped in a SystemException.
    /// </summary>
    internal virtual int __nffe9dc188f2578eaab895e81(IBinaryData data, string name, Stream stream)
    {
        int length = 0;
        try
        {
            length = data.__nffe9dc188f2578eaab895e81(name);
            // A zero or negative count skips reading, but the handler still reaches the host.
            if (length > 0)
            {
                pendingData = data;
                ReadAndStore(stream, length);
            }
            host.__n457d75f6fcc98ecbcce18ba9().efxo(data);
        }
        catch (ThreadInterruptedException exception)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), exception);
        }
        catch (FormatException)
        {
        }
        catch (ArgumentException)
        {
        }
        return length;
    }

    /// <summary>
    /// Hands the bytes to pendingData and then clears it, so each pending handler receives data
    /// once. Read is repeated until the block is filled or the stream ends; a tail the stream does
    /// not supply stays zero.
    /// </summary>
    internal virtual void ReadAndStore(Stream stream, int length)
    {
        byte[] buffer = new byte[length];
        int offset = 0;
        while (offset < length)
        {
            int read = stream.Read(buffer, offset, length - offset);
            if (read <= 0)
            {
                break;
            }
            offset += read;
        }
        byte[] copy = new byte[buffer.Length];
        Array.Copy(buffer, copy, buffer.Length);
        pendingData.SetBytes(copy);
        pendingData = null;
    }

    /// <summary>
    /// Never returns normally; it always throws, keeping the given exception as the inner one.
    /// </summary>
    internal virtual void HandleError(Exception e)
    {
        throw new SystemException(StringDecoder2.GetString(1581200919), e);
    }
}
/// <summary>
/// GetContext throws NamedLink2 when the context has no State. ReleaseContext looks up the calling
/// thread's context and runs its State without that check.
/// </summary>
internal sealed class ContextAccessor
{
    public static EventScheduler GetContext(ThreadContext context)
    {
        if (context.State == null)
        {
            throw new NamedLink2(null, null);
        }
        return context.State;
    }

    public static void ReleaseContext()
    {
        ThreadContext.GetContextForThread(Thread.CurrentThread).State.Run();
    }
}
/// <summary>
/// Items keeps every added shape in order, and anchors keeps only the OutlineItem ones.
/// </summary>
internal sealed class ItemRegistry3
{
    private readonly List<DrawingShape> items;

    private List<OutlineItem> anchors;

    private bool isReset;

    internal ItemRegistry3()
    {
        items = new List<DrawingShape>();
        SetAnchors(new List<OutlineItem>());
        SetReset(false);
    }

    internal List<DrawingShape> GetItems()
    {
        return items;
    }

    internal List<OutlineItem> GetAnchors()
    {
        return anchors;
    }

    private void SetAnchors(List<OutlineItem> value)
    {
        anchors = value;
    }

    internal bool IsReset()
    {
        return isReset;
    }

    private void SetReset(bool value)
    {
        isReset = value;
    }

    internal void Add13(DrawingShape shape)
    {
        GetItems().Add(shape);
        if (shape is OutlineItem outlineItem)
        {
            GetAnchors().Add(outlineItem);
            // Once any outline item with an index below 1 is added, IsReset stays true; nothing
            // sets it back to false.
            if (outlineItem.GetIndex() < 1)
            {
                SetReset(true);
            }
        }
    }
}
/// <summary>
/// Presents a ContextState as a plain script object; the wrapped state is fixed at construction.
/// </summary>
internal abstract class ProxyBase2 : ArrayObject
{
    internal readonly ContextState target;

    protected ProxyBase2(Context6 context, ContextState state)
        : base(context, ScriptValueType.Object, ValueKind4.Object | ValueKind4.PlainObject)
    {
        target = state;
    }
}
internal sealed class PathResolver7 : IUriResolverHost
{
    private bool throwOnMissing;

    private Aspose.Foundation.UriResolver.UriResolver uriResolver;

    private XmlUrlResolver xmlResolver = new XmlUrlResolver();

    public PathResolver7(bool throwOnMissing)
    {
        this.throwOnMissing = throwOnMissing;
    }

    public Aspose.Foundation.UriResolver.UriResolver GetUriResolver()
    {
        return uriResolver;
    }

    public void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver)
    {
        uriResolver = resolver;
    }

    /// <summary>
    /// Turns backslashes into slashes and adds a fixed suffix if it is missing. A path naming an
    /// existing directory returns at once through UriBuilder. Anything else must parse as an
    /// absolute Uri, or the parse exception reaches the caller.
    /// </summary>
    public string ResolvePath(string path)
    {
        path = path.Replace('\\', '/');
        if (!path.EndsWith(StringDecoder2.GetString(1580711127)))
        {
            path += StringDecoder2.GetString(1580711127);
        }
        if (!File.Exists(path) && Directory.Exists(path))
        {
            return new UriBuilder(path).ToString();
        }
        try
        {
            Uri uri = new Uri(path);
            string scheme = uri.Scheme;
            bool isDirectory = true;
            // Only for the scheme matched here is the local path checked for being a directory;
            // other schemes count as directories.
            if (StringDecoder2.GetString(1580696739).Equals(scheme))
            {
                string localPath = uri.LocalPath;
                isDirectory = !File.Exists(localPath) && Directory.Exists(localPath);
            }
            if (scheme == null || !isDirectory)
            {
                string message = StringDecoder2.GetString(1579568403) + path + StringDecoder2.GetString(1579568423);
                // When throwOnMissing is false, the message is built but dropped, and the Uri
                // string is returned anyway.
                if (throwOnMissing)
                {
                    throw new Exception(message);
                }
            }
            return uri.ToString();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// With an empty or null base, relativePath alone must be an absolute URI. Path.Combine returns
    /// relativePath unchanged when it is rooted.
    /// </summary>
    public static Uri CombineUri(string basePath, string relativePath)
    {
        Uri uri;
        if (basePath != null && basePath.Length > 0)
        {
            uri = new Uri(Path.Combine(basePath, relativePath));
        }
        else
        {
            uri = new Uri(relativePath);
        }
        return uri;
    }

    /// <summary>
    /// Needs SetUriResolver to have been called first. A response with an exception or no data
    /// gives null instead of throwing.
    /// </summary>
    public Stream OpenStream(string method, Uri uri)
    {
        Aspose.Foundation.UriResolver.RequestResponses.Response response = GetUriResolver().GetResource(uri, method, new Aspose.Foundation.UriResolver.RequestHeaderCollection());
        if (response.Exception != null || response.Data == null)
        {
            return null;
        }
        return new MemoryStream(response.Data);
    }

    public void SetThrowOnMissing(bool value)
    {
        throwOnMissing = value;
    }
}
