/*
 * Abstract base for a font element. Subclasses supply metadata, glyph tables, encoding and file
 * kind. The static From* factories all delegate to one shared DocumentLoader4 created in the
 * static constructor, along with the path regex and the logger. The save methods write through a
 * ContentReader3 made for this element; Save, SaveToFile and Export then log memory figures, while
 * the flag-taking variants skip logging. ParseGlyphs turns text into one glyph per code point,
 * with an empty placeholder for each unmapped one.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

internal abstract partial class PdfElement : IDocumentNode3, IPdfNode, IContentWriter3, IAnnotationHolder
{
    /// <summary>
    /// Created in the instance constructor and handed out by GetChildren, so it is never null for a
    /// constructed element.
    /// </summary>
    private StoreHolder store;

    /// <summary>
    /// Compiled once in the static constructor and used by SplitPath.
    /// </summary>
    private static Regex pathPattern;

    private PairHolder annotation;

    private IRenderable7 resourceSet;

    /// <summary>
    /// A single loader that every From* factory goes through.
    /// </summary>
    private static DocumentLoader4 loader;

    private static ILogger2 logger;

    public abstract PdfElement Attach(FontFormat format);

    public abstract Binder2 BuildMetrics();

    public abstract FontFormat Id();

    public abstract string Title();

    public abstract void SetTitle(string title);

    public abstract ElementKind6 Kind();

    public abstract string Subject();

    public abstract void SetSubject(string subject);

    public abstract string Author();

    public abstract void SetAuthor(string author);

    public abstract LocaleTable2 Handler();

    internal abstract void SetHandler(LocaleTable2 handler);

    public abstract LocaleTable2 Renderer();

    internal abstract void SetRenderer(LocaleTable2 renderer);

    public abstract int Depth();

    public abstract IShapeStyle FontSet();

    public abstract IObjectTable Encoding();

    public abstract ShapeContainer GetContainer(GlyphInfo glyph);

    public abstract GlyphInfo[] GetItems();

    public abstract FontFileKind Level();

    public abstract FontFile2 Context();

    internal TallyCounter manager = new TallyCounter();

    internal PdfElement()
    {
        store = new StoreHolder();
    }

    static PdfElement()
    {
        pathPattern = new Regex(StringDecoder2.GetString(1580593159));
        loader = new DocumentLoader4();
        logger = Platform2.Current().Logging().CreateLogger();
    }

    internal StoreHolder GetChildren()
    {
        return store;
    }

    internal bool IsRoot
    {
        get
        {
            object[] args = new object[1];
            args[0] = this;
            // The flag comes from an invoker call that gets this element as its only argument; the
            // result is cast to bool.
            return (bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetStream(), ";Jg/aCi+'L", args);
        }
    }

    public static PdfElement FromSource(FontFile2 source)
    {
        return loader.Load(source);
    }

    internal static PdfElement FromSpec(IPartsProvider parts, IPatternCompiler compiler)
    {
        return loader.LoadWithResolver(parts, compiler);
    }

    public static PdfElement FromIdWithOptions(FontFormat format, StreamSource2 source)
    {
        return loader.LoadFromSource(format, source);
    }

    public static PdfElement FromIdWithName(FontFormat format, string name)
    {
        return loader.LoadFromFile(format, name);
    }

    public static PdfElement FromIdWithBytes(FontFormat format, byte[] data)
    {
        return loader.LoadFromBytes(format, data);
    }

    internal static PdfElement Empty(FontFormat format)
    {
        // Only the default format is accepted; any other format throws ElementNotFoundException
        // before any font is created.
        if (format != default(FontFormat))
        {
            throw new ElementNotFoundException();
        }
        return OpenTypeFont.Create();
    }

    internal static PdfElement Wrap(FontFormat format, PdfElement baseElement, ConversionOptions3 options)
    {
        if (format != default(FontFormat))
        {
            throw new ElementNotFoundException();
        }
        // The options are cast with as, so options that are not a ToggleState4 reach CreateCopy as
        // null.
        return OpenTypeFont.CreateCopy(baseElement, options as ToggleState4);
    }

    public virtual void Save(Stream stream)
    {
        // Uses the default save flags; LogMemory then reports on the same reader.
        ContentReader3 reader = ContentReader3.CreateFor(this, stream, default(SaveFlags));
        reader.Process();
        LogMemory(reader);
    }

    public virtual void SaveToFile(string path)
    {
        // The using block disposes the stream even if Process throws. File.Create replaces an
        // existing file.
        using (Stream stream = File.Create(path))
        {
            ContentReader3 reader = ContentReader3.CreateFor(this, stream, default(SaveFlags));
            reader.Process();
            LogMemory(reader);
        }
    }

    public void Export(Stream stream, Options2 options)
    {
        OpenTypeFont font;
        // An OpenTypeFont is used as it is unless its kerning is Xfa and the option is not
        // Flatten. Any other element is always converted first.
        if (this is OpenTypeFont)
        {
            font = this as OpenTypeFont;
            if (font.GetKerning() == FontFormat2.Xfa && options != Options2.Flatten)
            {
                font = Platform2.Current().Conversion().Convert(this, options).GetResult();
            }
        }
        else
        {
            font = Platform2.Current().Conversion().Convert(this, options).GetResult();
        }
        // The XFA path writes the encoded bytes of the completed source and returns early, so
        // LogMemory does not run for it.
        if (options == Options2.XFA)
        {
            IEncodingSource source = Platform2.Current().Conversion().CreateEncodingSource(font);
            FontWriter3 xfaWriter = new FontWriter3(stream, false);
            try
            {
                byte[] bytes = source.GetEncoding().GetBytes(source.Complete());
                xfaWriter.WriteBytes(bytes);
            }
            finally
            {
                ((IDisposable)xfaWriter).Dispose();
            }
            return;
        }
        // The writer is obtained with an as cast; a reader that is not a FontWriter2 ends the
        // export with an exception.
        FontWriter2 writer = ContentReader3.CreateFor(font, stream, default(SaveFlags)) as FontWriter2;
        if (writer == null)
        {
            throw new InvalidOperationFailure(StringDecoder2.GetString(1580593205));
        }
        // An option matching none of these cases writes nothing, yet LogMemory still runs.
        switch (options)
        {
            case Options2.Default:
                writer.Process();
                break;
            case Options2.XML:
                writer.WriteDefault();
                break;
            case Options2.XDP:
                writer.SaveStreaming();
                break;
            case Options2.Flatten:
                writer.WriteWithOffsets();
                break;
        }
        LogMemory(writer);
    }

    internal void SaveWithFlags(Stream stream, SaveFlags flags)
    {
        // Unlike Save, this path logs no memory figures.
        ContentReader3 reader = ContentReader3.CreateFor(this, stream, flags);
        reader.Process();
    }

    internal void SaveToFileWithFlags(string path, SaveFlags flags)
    {
        using (Stream stream = File.Create(path))
        {
            ContentReader3 reader = ContentReader3.CreateFor(this, stream, flags);
            reader.Process();
        }
    }

    /// <summary>
    /// When there is no match, the full name comes back unchanged with an empty rule. When there is
    /// a match, both outputs come from named groups, and a group that did not take part yields an
    /// empty string. A null fullName makes Regex.Match throw ArgumentNullException.
    /// </summary>
    internal static void SplitPath(string fullName, out string newFullName, out string rule)
    {
        newFullName = fullName;
        rule = string.Empty;
        Match match = pathPattern.Match(newFullName);
        if (match.Success)
        {
            newFullName = match.Groups[StringDecoder2.GetString(1580593294)].Value;
            rule = match.Groups[StringDecoder2.GetString(1580593311)].Value;
        }
    }

    public virtual GlyphInfo[] ParseGlyphs(string text)
    {
        uint[] codes;
        // Text that cannot be split into code points throws instead of returning a partial array.
        if (!TextElementCodec.TryGetCodePoints(text, out codes))
        {
            throw new Exception(StringDecoder2.GetString(1580593327));
        }
        GlyphInfo[] glyphs = new GlyphInfo[codes.Length];
        // Output length always equals the number of code points. For example, three code points
        // with the middle one unmapped give three entries, the middle one a placeholder.
        for (int i = 0; i < codes.Length; i++)
        {
            GlyphInfo glyph = Encoding().FindGlyph(codes[i]);
            // The is null pattern skips any overloaded == on GlyphInfo.
            if (glyph is null)
            {
                // The placeholder type depends on the file kind: Enhanced files get SymbolKey's
                // empty value, all others LabelValue2's.
                if (Level() == FontFileKind.Enhanced)
                {
                    glyph = SymbolKey.GetEmpty();
                }
                else
                {
                    glyph = LabelValue2.GetEmptyInstance();
                }
            }
            glyphs[i] = glyph;
        }
        return glyphs;
    }

    private static void LogMemory(ContentReader3 reader)
    {
        // Logs the reader's offset through LogMegabytes, and also logs the unit when the reader's
        // source has any border.
        MemoryDiagnostics.LogMegabytes(reader.GetOffset());
        if (ValueHelpers2.HasAnyBorder(reader.GetSource()))
        {
            MemoryDiagnostics.LogUnit();
        }
    }

    public IPdfNode AsPdfNode()
    {
        return this;
    }

    public IContentWriter3 AsNode()
    {
        return this;
    }

    internal static ElementKind6 ParseKind(string name)
    {
        ElementKind6 kind = default(ElementKind6);
        if (name != null)
        {
            // Lowercasing makes both substring checks case-insensitive. A name that contains both
            // markers gets both flags combined.
            string lower = name.ToLower();
            if (lower.IndexOf(StringDecoder2.GetString(1580697696)) != -1)
            {
                kind |= ElementKind6.Bold;
            }
            if (lower.IndexOf(StringDecoder2.GetString(1580697670)) != -1)
            {
                kind |= ElementKind6.Italic;
            }
        }
        // A null name, or one with neither marker, gives Regular instead of the empty default.
        if (kind == default(ElementKind6))
        {
            kind = ElementKind6.Regular;
        }
        return kind;
    }

    void IAnnotationHolder.SetAnnotation(PairHolder value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        // The annotation is stored through an invoker call that gets this element and the new
        // value.
        invoker.InvokeVoid(ResourceLoader7.GetStream(), "eno/;Ci+'L", args);
    }

    PairHolder IAnnotationHolder.GetAnnotation()
    {
        object[] args = new object[1];
        args[0] = this;
        // The annotation is read back through an invoker call with this element as its only
        // argument, and the result is cast to PairHolder.
        return (PairHolder)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetStream(), ":Mji^Ci+'K", args);
    }

    internal IRenderable7 GetResourceSet()
    {
        return resourceSet;
    }

    internal void SetResourceSet(IRenderable7 value)
    {
        resourceSet = value;
    }
}
