using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Text;

[Exposed]
[DomName("HTMLMediaElement")]
internal class MediaElementSource : HTMLElement
{
    /// <summary>
    /// Returns Src HTMLElement attribute value.
    /// </summary>
    [DomName("src")]
    public string Src
    {
        get { return GetAttributeByLocalName(DocumentTypes.AttributeNames.Src, string.Empty); }
        set { SetAttributeByLocalName(DocumentTypes.AttributeNames.Src, value); }
    }
}

/// <summary>
/// Static helper that hands out invokers bound to one shared context and runs the handler from the
/// embedded resource once, when that context is first created.
/// </summary>
internal static class EmbeddedResources
{
    private static InvokerContext context;

    /// <summary>
    /// Thread-static, so each thread decrypts and keeps its own copy of the resource stream, while
    /// the context below is shared by all threads.
    /// </summary>
    [ThreadStatic]
    private static Stream stream;

    public static string GetResourceName()
    {
        return StringTable.Get(1815082981);
    }

    public static Stream GetResourceStream()
    {
        // Decryption runs at most once per thread; later calls on that thread return the same
        // stream.
        if (stream == null)
        {
            stream = ResourceDecryptor.Decrypt(typeof(EmbeddedResources).Assembly.GetManifestResourceStream(
                                                    "5cac302bfae54d54507378b51ce97a90"),
                                        new byte[] { 0x00, 0x00, 0x00, 0x00 },
                    GetResourceName());
        }
        return stream;
    }

    internal static void InvokeHandler(Invoker invoker)
    {
        object[] args = new object[1];
        args[0] = invoker;
        // Calls back into GetOrCreateHandle on the same thread. Synchronized uses a reentrant
        // monitor, so the nested call does not block, and since context is already set it does not
        // run the handler again.
        GetOrCreateHandle().Invoke(GetResourceStream(), "B].q1jlGUf", args);
    }

    /// <summary>
    /// Synchronized takes a lock on the type, so two threads cannot both see a null context and
    /// create two of them.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static Invoker GetOrCreateHandle()
    {
        bool created = false;
        if (context == null)
        {
            // Context is assigned before InvokeHandler runs. Otherwise the nested
            // GetOrCreateHandle call would see null and start the handler again without end.
            context = new InvokerContext();
            created = true;
        }
        // Each call returns a new invoker, but all of them share the single context.
        var invoker = new Invoker(context);
        if (created)
        {
            InvokeHandler(invoker);
        }
        return invoker;
    }
}

/// <summary>
/// Replaced element whose offsets and layout come from its image element, loaded at most once from
/// a URI resolved against the document base.
/// </summary>
internal sealed class ClipMetadata : ReplacedElement
{
    private bool loaded;
    private Uri sourceUri;
    private RawImage layout;
    private PointF dimension = PointF.Empty;

    public ClipMetadata(NodeImpl owner) : base(owner)
    {
    }

    public override void ApplyContext(IRenderState state)
    {
        var src = state.Evaluate(CSSPropertyName.PR_BASE_DIR).GetEncodedString();
        // The source URI must be resolved before anything calls EnsureLoaded, because loading
        // reads it and is never repeated.
        sourceUri = OwnerDocument().Options().FileSystemProvider().ResolveUri(OwnerDocument().BaseURI(),
                                                                                src);
        base.ApplyContext(state);
    }

    internal override void Detach()
    {
        // Reverses Attach: leaves the image waiting list and the post-processors.
        base.Detach();
        ImagesWaitingStatus().Unregister(this);
        DocumentHandler().PostProcessors().Remove((NodeImpl) this);
    }

    internal override void Attach()
    {
        // The check comes before registration, so a failed attach leaves nothing registered.
        if (Configurator == null)
        {
            ThrowRenderingException(StringTable.Get(1816001181));
        }
        ImagesWaitingStatus().Register(this);
    }

    internal override void HandleAttribute(IPageInfo position, string item, string group)
    {
        // This attribute goes to source handling only. Other attributes are dropped when there is
        // no configurator.
        if (StringTable.Get(1815041380).Equals(item))
        {
            HandleSourceAttribute(position, item, group);
            return;
        }
        if (Configurator != null)
        {
            ApplyAttribute(position, new TagAttributeParser(item, null, group));
        }
    }

    public override string GetTagName()
    {
        return StringTable.Get(1815004066);
    }

    public override int GetKind()
    {
        return 37;
    }

    private void EnsureLoaded(int size)
    {
        // Only the first call loads. Later calls with a different size reuse the first dimension
        // and layout.
        if (!loaded)
        {
            var element = (IImageElement) Configurator;
            dimension = element.GetDimension(new Point(size, size), sourceUri);
            layout = element.GetLayout();
            loaded = true;
        }
    }

    private void EnsureLoaded()
    {
        EnsureLoaded(0);
    }

    public override int GetXOffset(int embeddedWidth)
    {
        EnsureLoaded(embeddedWidth);
        if (!dimension.IsEmpty)
        {
            // Offsets are in thousandths, truncated toward zero: an X of 12.5 gives 12500.
            return (int) (dimension.X*1000f);
        }
        return 0;
    }

    public override int GetYOffset(int embeddedHeight)
    {
        EnsureLoaded(embeddedHeight);
        if (!dimension.IsEmpty)
        {
            return (int) (dimension.Y*1000f);
        }
        return 0;
    }

    public override int GetXOffset()
    {
        return GetXOffset(0);
    }

    public override int GetYOffset()
    {
        return GetYOffset(0);
    }

    public override RawImage GetLayout()
    {
        EnsureLoaded();
        return layout;
    }

    internal override void OnDetach(NodeImpl node)
    {
        base.OnDetach(node);
    }

    public IImageElement GetPageElement()
    {
        return (IImageElement) Configurator;
    }
}

internal sealed class EntityHandle : HandlerBase2, INamed2
{
    private uint rawId;

    internal EntityHandle(uint rawId)
    {
        this.rawId = rawId;
    }

    public uint GetRawId()
    {
        return rawId;
    }

    public void SetRawId(uint newValue)
    {
        rawId = newValue;
    }

    public string Name()
    {
        string format = StringTable.Get(1815052349);
        // The name is built from the current id, so it follows SetRawId.
        return string.Format(format, rawId);
    }

    public FieldMapping[] GetFieldMappings()
    {
        FieldMapping[] parameters = new FieldMapping[1];
        // The value is computed on each call, never cached.
        parameters[0] = new FieldMapping(StringTable.Get(1815054243),
                                         Name());
        return parameters;
    }

    public ChildItem[] GetChildItems()
    {
        // Has no children; returns a fresh empty array each time.
        return new ChildItem[0];
    }
}

internal sealed class ImageMetadataWriter : GapHelper
{
    private static string basePath;

    private static bool prepareOutput;

    public ImageMetadataWriter(ContentAnalyzerElementProgram program, string path, bool prepare)
        : base(program)
    {
        basePath = path;
        prepareOutput = prepare;
        // Creates the output directory only when asked to, before any image is saved.
        PrepareOutput();
    }

    private void PrepareOutput()
    {
        if (!prepareOutput)
        {
            return;
        }
        ContentStreamAnalyzer.CreateDirectory(basePath);
    }

    public override void Process(RenderNode node)
    {
        var element = (DrawingElement) node;
        // The image is saved first, because the tag needs the relative path that saving returns.
        string p = SaveImage(element.GetImageData());
        WriteImageTag(element, p);
    }

    private void WriteImageTag(DrawingElement el, string imagePath)
    {
        var stringBuilder = new StringBuilder(StringTable.Get(1815078263));
        // Numbers use the invariant format, so the decimal separator never clashes with the comma
        // between X and Y.
        StringBuilder stringBuilder1 =
            stringBuilder.Append(el.GetPosition().X.ToString(StringTable.Get(1815078544), ImageUtils.InvariantFormat))
                                .Append(',')
                                .Append(el.GetPosition().Y.ToString(StringTable.Get(1815078544),
                                                                    ImageUtils.InvariantFormat))
                                .Append(StringTable.Get(1815078267))
                                .Append(StringTable.Get(1815077728));
        float width = el.GetSize().GetWidth();
        StringBuilder stringBuilder2 = stringBuilder1.Append(width.ToString(StringTable.Get(1815078544), ImageUtils.InvariantFormat))
                                                     .Append(StringTable.Get(1815077698));
        float height = el.GetSize().GetHeight();
        stringBuilder2.Append(height.ToString(StringTable.Get(1815078544), ImageUtils.InvariantFormat))
                                .Append(StringTable.Get(1815077715))
                                .Append(imagePath)
                                .Append(StringTable.Get(1815077670));
        ContentStreamAnalyzer.DrawString(stringBuilder.ToString());
    }

    private static string SaveImage(byte[] data)
    {
        ImageFormat format;
        string text;
        // The bytes are read twice, through separate streams: once decoded to detect the format,
        // once for the name.
        Image img = Image.FromStream(
                                                new BufferedStream(
                                                    new MemoryStream(data)));
        format = ImageUtils.GetImageFormat(img);
        string extension = ImageUtils.GetExtension(format);
        string name = ImageUtils.ComputeName(
                                                 new BufferedStream(
                                                     new MemoryStream(data)));
        text = StringTable.Get(1815077679) + name + StringTable.Get(1815084439) + extension;
        // The full path is basePath plus the relative text joined with no separator added. The
        // caller gets only the relative part.
        ImageUtils.Save(basePath + text, data, format);
        return text;
    }
}
