/*
 * Base for renderers that run a source string through a templated parse pass and then render a
 * page to an output stream. MeasurePage drives the flow. Parse wraps the source in a caption
 * template, builds ContextSettings from the style and runs a PassCounter. If the first pass is not
 * usable, MeasurePage clears the style's converter and parses again with the source wrapped in a
 * decoded prefix and suffix. Render copies a laid-out stream to the style's output before calling
 * the subclass's RenderPage. Subclasses supply the context, the format and the page rendering.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal abstract class DocumentRenderer2
{
    /// <summary>
    /// Used by Parse as the caption whenever the style's caption is null or empty.
    /// </summary>
    internal static readonly string DefaultCaption = StringDecoder2.DecodeString(1579592861);

    /// <summary>
    /// Format string that receives the caption as argument {0} and the source as argument {1}.
    /// </summary>
    private static readonly string SourceTemplate = StringDecoder2.DecodeString(1579591058);

    /// <summary>
    /// Set by UpdateOffset at the end of every MeasurePage call and read back through GetOffset.
    /// </summary>
    private long offset;

    /// <summary>
    /// Passed to every PassCounter that Parse creates, through SetTokenResult.
    /// </summary>
    private LicenseRequestKind requestKind;

    /// <summary>
    /// Copied from the counter's IsFinished after each Parse, so after a retry it reflects the
    /// second pass.
    /// </summary>
    private bool finished;

    internal abstract EncodedImage2 CreateContext(ColorStyle2 style);

    internal abstract SizeF RenderPage(ContextSettings settings, GraphicsElement2 format, Stream output);

    internal abstract GraphicsElement2 CreateFormat();

    internal void LogState(LicenseRequestKind kind)
    {
        // The invoker loaded from ResourceLoader7 does the work. This method only packs this
        // renderer and the kind as the invoker's two arguments.
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        Stream stream = ResourceLoader7.GetResourceStream();
        object[] args = new object[2]
        {
            this,
            kind
        };
        invoker.Invoke(stream, "s(H._Ci+'3", args);
    }

    internal bool IsTracing
    {
        get
        {
            // The evaluated result is unboxed to bool, so a result of any other type throws
            // InvalidCastException.
            return (bool)ResourceLoader7.GetInvoker().Evaluate(ResourceLoader7.GetResourceStream(), "K4o\"8Ci+'3", new object[1] { this });
        }
    }

    public SizeF MeasurePage(string source, Stream output, ColorStyle2 style)
    {
        ExecutionResult result = Parse(source, style, out PassCounter counter, out ContextSettings settings, out GraphicsElement2 format, out string caption);
        ResourceCollections collections = FindResourceCollections(settings.GetHandler());
        // The first pass counts as usable when opens plus closes exceed skips and the result code
        // is below 2. For example, 3 opens, 1 close, 2 skips and result 1 give 4 > 2, so the pass
        // is usable.
        bool firstPassUsable = counter.GetOpenCount() + counter.GetCloseCount() > counter.GetSkipCount() && (int)result < 2;
        SizeF size;
        if (firstPassUsable)
        {
            size = Render(style, settings, format, output);
            style.SetFileName(BuildFileName(collections));
            // The first-pass branch adds 94 to the caption length, and both retry branches add 96.
            UpdateOffset(counter, 94 + caption.Length);
        }
        else
        {
            // The converter is the same list that the first pass used as its handler. Clearing it
            // means the retry's lookup sees only items from the retry, while the collections
            // already found stay referenced.
            style.GetConverter().Clear();
            Parse(StringDecoder2.DecodeString(1580711834) + source + StringDecoder2.DecodeString(1580711834), style, out counter, out ContextSettings retrySettings, out GraphicsElement2 retryFormat, out caption);
            ResourceCollections retryCollections = FindResourceCollections(retrySettings.GetHandler());
            // When the first result is 2 or more but the retry found a resource collection,
            // rendering still uses the first pass's settings, format and collections. Only the
            // counter and caption come from the retry.
            if ((int)result >= 2 && retryCollections != null)
            {
                size = Render(style, settings, format, output);
                style.SetFileName(BuildFileName(collections));
                UpdateOffset(counter, 96 + caption.Length);
            }
            else
            {
                // In every other case, rendering, the file name and the offset all come from the
                // retry pass.
                SizeF retrySize = Render(style, retrySettings, retryFormat, output);
                style.SetFileName(BuildFileName(retryCollections));
                UpdateOffset(counter, 96 + caption.Length);
                size = retrySize;
            }
        }
        return size;
    }

    /// <summary>
    /// Each call builds fresh settings. The converter is created only when the style has none, so
    /// the same list is reused across calls until it is cleared.
    /// </summary>
    private ExecutionResult Parse(string source, ColorStyle2 style, out PassCounter counter, out ContextSettings settings, out GraphicsElement2 format, out string caption)
    {
        IWriterSource writer;
        settings = ContextSettings.CreateDefault(ResourceContext2.CreateFromDefaultSource());
        ContextSettings target = settings;
        // Uncompressed styles get a BufferedTextWriter and compressed styles a
        // ConsoleOutputProvider; Render relies on this writer when it writes the leading blank
        // line.
        if (!style.GetCompressed())
        {
            writer = new BufferedTextWriter();
        }
        else
        {
            writer = new ConsoleOutputProvider();
        }
        target.SetWriter(writer);
        settings.SetReader(style.GetTarget());
        settings.SetLayout(new MemoryStreamStore());
        settings.SetSecondaryFont(style.GetLayout());
        settings.SetIsVisible(style.GetShowHeader());
        settings.SetRenderer(CreateContext(style));
        if (style.GetConverter() == null)
        {
            style.SetConverter(new ItemList11());
        }
        settings.SetHandler(style.GetConverter());
        caption = ((!string.IsNullOrEmpty(style.GetCaption())) ? style.GetCaption() : DefaultCaption);
        string text = string.Format(SourceTemplate, caption, source);
        format = CreateFormat();
        // Encoding.ASCII turns any non-ASCII character in the caption or source into '?' before
        // the counter reads it.
        counter = new PassCounter(new MemoryStream(Encoding.ASCII.GetBytes(text)), format, settings);
        counter.SetTokenResult(requestKind);
        counter.ApplyStyle(style.GetMaxItems(), style.GetOpacity(), style.GetBackground(), style.GetBackColor());
        ExecutionResult result = counter.Execute();
        finished = counter.IsFinished;
        return result;
    }

    private void UpdateOffset(PassCounter counter, long length)
    {
        // The stored offset is whatever the counter computes from the given length; this renderer
        // does no arithmetic of its own.
        offset = counter.ComputeElapsed(length);
    }

    private SizeF Render(ColorStyle2 style, ContextSettings settings, GraphicsElement2 format, Stream output)
    {
        if (style.GetCompressed())
        {
            // Compressed styles get one empty line written before any output is copied.
            settings.GetWriter().GetWriter().WriteLine();
        }
        StreamEntry entry = settings.GetLayout().Open(StringDecoder2.DecodeString(1579590687), false);
        // The named layout entry is copied in 4096-byte chunks, but only when both the entry
        // stream and the style's output stream exist.
        if (entry.GetStream() != null && style.GetOutputStream() != null)
        {
            byte[] buffer = new byte[4096];
            for (int read = entry.GetStream().Read(buffer, 0, 4096); read > 0; read = entry.GetStream().Read(buffer, 0, 4096))
            {
                style.GetOutputStream().Write(buffer, 0, read);
            }
        }
        // The cast needs the layout to be a MemoryStreamStore, which Parse always sets.
        if (style.GetResolver() != null)
        {
            ((MemoryStreamStore)settings.GetLayout()).CopyTo(style.GetResolver());
        }
        return RenderPage(settings, format, output);
    }

    /// <summary>
    /// Returns the first ResourceCollections in the list. It returns null when the list is empty or
    /// holds no such item.
    /// </summary>
    private static ResourceCollections FindResourceCollections(ItemList11 items)
    {
        ResourceCollections result;
        if (items.Count == 0)
        {
            result = null;
        }
        else
        {
            result = null;
            foreach (LabeledObject item in items)
            {
                if (item is ResourceCollections)
                {
                    result = (ResourceCollections)item;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// A null input gives a null file name. Otherwise the trimmed name is extended with a separator
    /// and the key of the first record whose mode is 100, and at most one suffix is added.
    /// </summary>
    private static string BuildFileName(ResourceCollections collections)
    {
        if (collections == null)
        {
            return null;
        }

        string result = collections.GetName().Trim();
        Record[] array = collections.GetPaths();
        foreach (Record record in array)
        {
            if (record.GetMode() == (ActionCode)100)
            {
                result = result + StringDecoder2.DecodeString(1579590702) + record.GetKey();
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Copies the whole source from its start regardless of its current position, then seeks back,
    /// so the source must be seekable.
    /// </summary>
    internal static void CopyStreamRewind(Stream source, Stream destination)
    {
        long position = source.Position;
        source.Seek(0L, SeekOrigin.Begin);
        byte[] array = new byte[4096];
        for (int num = source.Read(array, 0, array.Length); num > 0; num = source.Read(array, 0, array.Length))
        {
            destination.Write(array, 0, num);
        }
        source.Seek(position, SeekOrigin.Begin);
    }

    internal long GetOffset()
    {
        return offset;
    }
}
