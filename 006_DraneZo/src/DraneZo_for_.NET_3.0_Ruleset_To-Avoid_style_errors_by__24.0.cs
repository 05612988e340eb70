/// <summary>
/// Several independent helpers live here. One reader hands out the trailer bytes of a record with
/// every bit flipped. Another type turns a line number and grammar rule into report text, and a
/// large style object holds text-layout settings whose collections are created on first use. A
/// hash-keyed pool hands back one shared instance per equal item, and a font data block runs an
/// interpreter over its bytes once, under a lock. A visitor writes results as quoted, escaped text
/// with separators driven by a shared count, and a bit reader pulls fields of up to eight bits out
/// of single stream bytes.
/// </summary>
internal sealed class InvertedStreamReader : System.IDisposable
{
    /// <summary>
    /// Built over the source stream with the secondary reader as its fallback; only its trailer
    /// bytes are ever read back through this class.
    /// </summary>
    private RecordReader3 primaryReader;

    /// <summary>
    /// Stays null when no fallback stream is passed, and the primary reader is then built with a
    /// null fallback.
    /// </summary>
    private RecordReader3 secondaryReader;

    /// <summary>
    /// Stays null when the primary reader has no trailer bytes; the read and peek methods
    /// dereference it, so they need a trailer to exist.
    /// </summary>
    private System.IO.MemoryStream trailerStream;

    /// <summary>
    /// The fallback reader has to exist before the primary one, because the primary reader takes it
    /// as a constructor argument.
    /// </summary>
    public InvertedStreamReader(System.IO.Stream source, System.IO.Stream fallback)
    {
        if (fallback != null)
        {
            // The cast on null picks the constructor overload whose second parameter is a
            // RecordReader3.
            secondaryReader = new RecordReader3(fallback, (RecordReader3)null);
        }

        primaryReader = new RecordReader3(source, secondaryReader);

        if (primaryReader.GetTrailerBytes() != null)
        {
            trailerStream = new System.IO.MemoryStream(primaryReader.GetTrailerBytes());
        }
    }

    /// <summary>
    /// Saves the primary reader's trailer section to the given path through its SaveBitmap method.
    /// </summary>
    internal void WriteText(string path)
    {
        primaryReader.GetTrailerSection().SaveBitmap(path);
    }

    /// <summary>
    /// Returns the next trailer byte with all eight bits flipped, or -1 once the stream is
    /// exhausted.
    /// </summary>
    public int ReadInvertedByte()
    {
        int num = trailerStream.ReadByte();

        if (num != -1)
        {
            // Every byte in the trailer is returned, the last one included, so a 3-byte trailer
            // yields three values and then -1.
            if (trailerStream.Position <= trailerStream.Length)
            {
                // The ~ flips all 32 bits of the int, so the mask keeps the result in 0..255; for
                // 0x0F, ~15 is -16, and -16 & 0xff gives 0xF0, which is 240.
                num = ~num & 0xff;
            }
            else
            {
                num = -1;
            }
        }

        return num;
    }

    /// <summary>
    /// Saving and restoring Position means the following ReadInvertedByte call returns this same
    /// value; at the end both give -1.
    /// </summary>
    public int PeekInvertedByte()
    {
        long position = trailerStream.Position;

        int result = ReadInvertedByte();

        trailerStream.Position = position;

        return result;
    }

    /// <summary>
    /// Only the trailer stream is released; the two record readers are left as they are. Setting
    /// the field to null makes a second Dispose call do nothing.
    /// </summary>
    public void Dispose()
    {
        if (trailerStream != null)
        {
            trailerStream.Dispose();
        }

        trailerStream = null;
    }
}

/// <summary>
/// ToString joins five parts: a decoded prefix, the resolved line number, a decoded separator, the
/// text of the context rule and a decoded suffix.
/// </summary>
internal sealed class ReportLine : DiagnosticRecord
{
    public override string ToString()
    {
        string str = StringDecoder2.GetString(1580708178);

        int num = 1;

        int num2 = ResolveLineNumber();

        string[] array = new string[5];

        array[0] = str;

        array[num] = num2.ToString();

        array[2] = StringDecoder2.GetString(1580708109);

        int num3 = 3;

        // The context comes from the base record; when it is null that slot stays null, and
        // string.Concat writes a null element as an empty string.
        GrammarRule rule = context;

        string interim = null;

        if (rule != null)
        {
            interim = rule.ToString();
        }

        array[num3] = interim;

        array[4] = StringDecoder2.GetString(1580704161);

        string[] value = array;

        return string.Concat(value);
    }
}

internal abstract partial class TextStyleBase
{
    private bool isModified;

    private bool isEnabled;

    private bool isLocked;

    private bool isExpanded;

    private bool isCompressed;

    /// <summary>
    /// Starts true, unlike the other flags, which start false unless the constructor sets them.
    /// </summary>
    private bool isInitialized = true;

    private readonly Owner context;

    private StyleBundle options;

    private RenderFlags metrics;

    private abnz mode;

    private TextHolder2 cache;

    private bool isPrinting;

    private bool isSelected;

    private bool isHidden;

    private bool isUnderlined;

    /// <summary>
    /// Starts at 96 and is stored as given by SetDpi, with no range check.
    /// </summary>
    private int dpi = 96;

    private System.Collections.Generic.IDictionary<int, int> characterMap;

    private System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> glyphBounds;

    private bool wrapText = true;

    private System.Collections.Generic.IList<string> lines;

    private bool isWrapped;

    private bool isJustified;

    private float scale;

    /// <summary>
    /// Starts as an empty string rather than null, although SetText stores whatever it is given,
    /// null included.
    /// </summary>
    private string text = string.Empty;

    /// <summary>
    /// Nullable and null at first; SetMaxWidth may store null again.
    /// </summary>
    private float? maxWidth;

    private bool isRightToLeft;

    private TextStyleBase.TextAlignment alignment;

    private bool isKerned;

    private bool isEditable = true;

    private bool isFlipped;

    private string fontName;

    private bool isItalic;

    private bool isStruck;

    /// <summary>
    /// Sets the defaults the getters report before any setter runs: enabled, not compressed, Normal
    /// mode, and fresh options, metrics and cache objects. The readonly context can only be set
    /// here.
    /// </summary>
    protected TextStyleBase(Owner settings)
    {
        isEnabled = true;
        context = settings;
        options = new StyleBundle();
        isCompressed = false;
        metrics = new RenderFlags();
        mode = abnz.Normal;
        cache = new TextHolder2();
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    /// <summary>
    /// Returns 0 until SetScale is called, because the field has no initializer.
    /// </summary>
    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }

    public void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    public TextStyleBase.TextAlignment GetAlignment()
    {
        return alignment;
    }

    public void SetAlignment(TextStyleBase.TextAlignment value)
    {
        alignment = value;
    }

    public bool GetIsPrinting()
    {
        return isPrinting;
    }

    public void SetIsPrinting(bool value)
    {
        isPrinting = value;
    }

    public Owner GetContext()
    {
        return context;
    }

    public bool GetIsModified()
    {
        return isModified;
    }

    public void SetIsModified(bool value)
    {
        isModified = value;
    }

    public bool GetIsInitialized()
    {
        return isInitialized;
    }

    public void SetIsInitialized(bool value)
    {
        isInitialized = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsExpanded()
    {
        return isExpanded;
    }

    public void SetIsExpanded(bool value)
    {
        isExpanded = value;
    }

    public bool GetIsCompressed()
    {
        return isCompressed;
    }

    public void SetIsCompressed(bool value)
    {
        isCompressed = value;
    }

    public StyleBundle GetOptions()
    {
        return options;
    }

    /// <summary>
    /// The value goes to ArgumentValidator.efdm together with a decoded name first; the field
    /// changes only if that call returns normally.
    /// </summary>
    public void SetOptions(StyleBundle value)
    {
        ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460));

        options = value;
    }

    public bool GetIsSelected()
    {
        return isSelected;
    }

    public void SetIsSelected(bool value)
    {
        isSelected = value;
    }

    public bool GetIsKerned()
    {
        return isKerned;
    }

    public void SetIsKerned(bool value)
    {
        isKerned = value;
    }

    public RenderFlags GetMetrics()
    {
        return metrics;
    }

    /// <summary>
    /// Passes its value to the same validator call, with the same decoded name, as SetOptions.
    /// </summary>
    public void SetMetrics(RenderFlags value)
    {
        ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460));

        metrics = value;
    }

    public abnz GetMode()
    {
        return mode;
    }

    public void SetMode(abnz value)
    {
        mode = value;
    }

    /// <summary>
    /// Returns the holder created in the constructor.
    /// </summary>
    public TextHolder2 GetCache()
    {
        return cache;
    }

    public bool GetIsEditable()
    {
        return isEditable;
    }

    public void SetIsEditable(bool value)
    {
        isEditable = value;
    }

    public bool GetIsFlipped()
    {
        return isFlipped;
    }

    public void SetIsFlipped(bool value)
    {
        isFlipped = value;
    }

    public bool GetIsStruck()
    {
        return isStruck;
    }

    public void SetIsStruck(bool value)
    {
        isStruck = value;
    }

    public bool GetIsUnderlined()
    {
        return isUnderlined;
    }

    public void SetIsUnderlined(bool value)
    {
        isUnderlined = value;
    }

    public int GetDpi()
    {
        return dpi;
    }

    public void SetDpi(int value)
    {
        dpi = value;
    }

    public string GetFontName()
    {
        return fontName;
    }

    public void SetFontName(string value)
    {
        fontName = value;
    }

    public bool GetIsItalic()
    {
        return isItalic;
    }

    public void SetIsItalic(bool value)
    {
        isItalic = value;
    }

    /// <summary>
    /// Creates and stores an empty dictionary on first use, so callers never get null. After
    /// SetCharacterMap(null), the next call starts a new empty map.
    /// </summary>
    public System.Collections.Generic.IDictionary<int, int> GetCharacterMap()
    {
        System.Collections.Generic.IDictionary<int, int> dictionary = characterMap;

        if (dictionary == null)
        {
            dictionary = new System.Collections.Generic.Dictionary<int, int>();

            characterMap = dictionary;
        }

        return dictionary;
    }

    /// <summary>
    /// A map passed here is stored as the same object, so later changes through GetCharacterMap
    /// show up in the caller's dictionary.
    /// </summary>
    public void SetCharacterMap(System.Collections.Generic.IDictionary<int, int> value)
    {
        characterMap = value;
    }

    /// <summary>
    /// Lazily creates an empty map from an int key to a list of rectangles, in the same way as
    /// GetCharacterMap.
    /// </summary>
    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetGlyphBounds()
    {
        System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> dictionary = glyphBounds;

        if (dictionary == null)
        {
            dictionary = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>>();

            glyphBounds = dictionary;
        }

        return dictionary;
    }

    public void SetGlyphBounds(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> value)
    {
        glyphBounds = value;
    }

    public bool GetWrapText()
    {
        return wrapText;
    }

    public void SetWrapText(bool value)
    {
        wrapText = value;
    }

    /// <summary>
    /// Creates an empty list on first read, so the list stored by SetLines, or this new one, is the
    /// one that callers fill.
    /// </summary>
    public System.Collections.Generic.IList<string> GetLines()
    {
        System.Collections.Generic.IList<string> list = lines;

        if (list == null)
        {
            list = new System.Collections.Generic.List<string>();

            lines = list;
        }

        return list;
    }

    public void SetLines(System.Collections.Generic.IList<string> value)
    {
        lines = value;
    }

    public bool GetIsWrapped()
    {
        return isWrapped;
    }

    public void SetIsWrapped(bool value)
    {
        isWrapped = value;
    }

    public bool GetIsJustified()
    {
        return isJustified;
    }

    public void SetIsJustified(bool value)
    {
        isJustified = value;
    }

    public float? GetMaxWidth()
    {
        return maxWidth;
    }

    public void SetMaxWidth(float? value)
    {
        maxWidth = value;
    }

    public bool GetIsRightToLeft()
    {
        return isRightToLeft;
    }

    public void SetIsRightToLeft(bool value)
    {
        isRightToLeft = value;
    }
}

internal sealed class DiagnosticDescriptors
{
    /// <summary>
    /// Each descriptor pairs a fixed numeric code, 2501 through 2509, with a message decoded once
    /// when the class is first used.
    /// </summary>
    public static ErrorInfo5 Diagnostic2501 = new ErrorInfo5(2501u, StringDecoder2.GetString(1580590481));

    public static ErrorInfo5 Diagnostic2502 = new ErrorInfo5(2502u, StringDecoder2.GetString(1580590110));

    public static ErrorInfo5 Diagnostic2503 = new ErrorInfo5(2503u, StringDecoder2.GetString(1580590134));

    public static ErrorInfo5 Diagnostic2504 = new ErrorInfo5(2504u, StringDecoder2.GetString(1580590293));

    public static ErrorInfo5 Diagnostic2505 = new ErrorInfo5(2505u, StringDecoder2.GetString(1580590324));

    public static ErrorInfo5 Diagnostic2506 = new ErrorInfo5(2506u, StringDecoder2.GetString(1580590233));

    public static ErrorInfo5 Diagnostic2507 = new ErrorInfo5(2507u, StringDecoder2.GetString(1580590971));

    public static ErrorInfo5 Diagnostic2508 = new ErrorInfo5(2508u, StringDecoder2.GetString(1580590883));

    public static ErrorInfo5 Diagnostic2509 = new ErrorInfo5(2509u, StringDecoder2.GetString(1580591092));
}

/// <summary>
/// Keeps at most one stored instance per hash key, so equal items can share the stored instance
/// instead of the caller's copy.
/// </summary>
internal sealed class CanonicalPool<T> : InstanceTracker where T : class, IIdentifiers, ICounter4, System.IEquatable<T>
{
    /// <summary>
    /// Keyed by each item's ComputeHash result and constructed with a capacity of 200.
    /// </summary>
    private LruCache<int, T> cache = new LruCache<int, T>(200);

    /// <summary>
    /// Obtained once through LazyHolder when the generic type is first used, one per type argument.
    /// </summary>
    public static readonly CanonicalPool<T> Instance = LazyHolder<CanonicalPool<T>>.Get();

    public T Canonicalize(T item)
    {
        return Canonicalize(item, null);
    }

    /// <summary>
    /// A key that is not yet stored files the item and returns it. A stored entry equal to the item
    /// is returned in its place. Otherwise the item takes over the key and is returned itself.
    /// </summary>
    private T Canonicalize(T item, System.Collections.Generic.IList<int> visited)
    {
        int key = item.ComputeHash();

        T interim;

        if (!cache.TryGet(key, out interim))
        {
            cache.Put(key, item);

            return item;
        }
        else if (!interim.Equals(item))
        {
            // The stored entry is hashed again; if its hash has moved away from key, the recursive
            // call files it under the new value before key is given to the new item.
            int num = interim.ComputeHash();

            // visited holds the hashes already handled, so a chain of entries whose hashes keep
            // moving stops once a hash repeats instead of looping forever.
            if (visited == null || !visited.Contains(num))
            {
                if (visited == null)
                {
                    visited = new System.Collections.Generic.List<int>();
                }

                visited.Add(num);

                Canonicalize(interim, visited);
            }

            interim = item;

            cache.Put(key, interim);
        }

        return interim;
    }
}

internal sealed class PackedBlob : DataBlock7
{
    /// <summary>
    /// Holds the raw block bytes read by LoadFrom; it stays null until loading has happened.
    /// </summary>
    internal byte[] Data;

    private object syncRoot = new object();

    /// <summary>
    /// Volatile so that a thread seeing true outside the lock also sees the functions map that was
    /// assigned before the flag was set.
    /// </summary>
    private volatile bool functionsLoaded;

    /// <summary>
    /// Starts as an empty map and is replaced by the interpreter's result the first time GetTable
    /// is called.
    /// </summary>
    private FunctionMap functions = new FunctionMap();

    internal PackedBlob(ComponentRegistry3 registry, OpenTypeFont font) : base(registry, font)
    {
    }

    internal PackedBlob(FallbackChainNode node, uint tag, uint offset, uint length) : base(node, tag, offset, length)
    {
    }

    public static string GetName()
    {
        return StringDecoder2.GetString(1580594290);
    }

    /// <summary>
    /// Both byte accessors call Load first, so Data is filled before it is handed out.
    /// </summary>
    internal byte[] GetBytesInternal()
    {
        Load();

        return Data;
    }

    public byte[] GetBytes()
    {
        Load();

        return Data;
    }

    internal FunctionMap GetTable()
    {
        EnsureFunctions();
        return functions;
    }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        base.__n4deed728285d7e8fddd012cd(reader);
    }

    /// <summary>
    /// After the base reads its fields, the reader seeks to the value from GetLength and reads
    /// GetBlockSize bytes into Data.
    /// </summary>
    internal override void LoadFrom(BigEndianReader reader)
    {
        base.LoadFrom(reader);

        reader.Seek(GetLength());

        Data = reader.ReadBytes((int)GetBlockSize());
    }

    /// <summary>
    /// When GetOwnsSource is true, the block is rebuilt from Data, or left empty if Data is null,
    /// and FinishWrite produces the outputs. Otherwise the base serializer runs.
    /// </summary>
    internal override void Serialize(out byte[] data, out uint checksum, out uint length)
    {
        FontWriter3 innerWriter = null;

        if (GetOwnsSource())
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                using (FontWriter3 writer = new FontWriter3(memoryStream, true))
                {
                    innerWriter = writer;

                    if (Data != null)
                    {
                        innerWriter.WriteBytes(Data);
                    }

                    FinishWrite(innerWriter, memoryStream, out data, out checksum, out length);

                    // Returning inside both using blocks still disposes the writer and then the
                    // memory stream, after FinishWrite has produced the outputs.
                    return;
                }
            }
        }

        base.Serialize(out data, out checksum, out length);
    }

    /// <summary>
    /// Double-checked locking runs the interpreter at most once on success. If Execute throws, the
    /// flag stays false and the next call tries again.
    /// </summary>
    private void EnsureFunctions()
    {
        if (!functionsLoaded)
        {
            object interim = syncRoot;

            bool lockTaken = false;

            try
            {
                // The ref form of Enter sets lockTaken only when the lock is actually held, so the
                // finally block never exits a lock it did not take.
                System.Threading.Monitor.Enter(interim, ref lockTaken);

                if (!functionsLoaded)
                {
                    // GetBytes calls Load, so interpreting the block also loads its bytes if that
                    // has not happened yet.
                    Interpreter interpreter = new Interpreter(GetBytes(), GetContainer());

                    interpreter.Execute();

                    functions = interpreter.GetFunctions();

                    // Set last, after functions is assigned, so no thread can see the flag as true
                    // while the map is still the empty one.
                    functionsLoaded = true;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(interim);
                }
            }
        }
    }
}

internal sealed partial class JsonValueWriter : NodeWriter2
{
    private System.Collections.Generic.Stack<IHandler> handlers;

    /// <summary>
    /// Static, so every instance shares one count. EnterChildren sets it to the total number of
    /// items across all filters, and each handler Exit takes one off.
    /// </summary>
    private static int remainingCount;

    private void WriteOpen(JsonValueWriter.ValueKind kind, ExecutionScope scope)
    {
        // Writes a decoded prefix and the engine's newline, then one of two decoded openers chosen
        // by whether the kind is Array.
        Write(StringDecoder2.GetString(1580699451), scope.GetEngine().NewLine, kind != JsonValueWriter.ValueKind.Array ? StringDecoder2.GetString(1580711842) : StringDecoder2.GetString(1580709942));
    }

    private void WriteClose(JsonValueWriter.ValueKind kind, ExecutionScope scope)
    {
        Write(StringDecoder2.GetString(1580699451), scope.GetEngine().NewLine, kind != JsonValueWriter.ValueKind.Array ? StringDecoder2.GetString(1580711058) : StringDecoder2.GetString(1580709332));
    }

    /// <summary>
    /// Writes the quoted name, a decoded separator, the quoted value, and then a decoded terminator
    /// followed by a newline.
    /// </summary>
    private void WriteProperty(string name, string value, ExecutionScope scope)
    {
        WriteQuoted(name);

        Write(StringDecoder2.GetString(1580445852));

        WriteQuoted(value);

        Write(StringDecoder2.GetString(1580445847), scope.GetEngine().NewLine);
    }

    public override void Enter(Document3 document, ExecutionScope scope)
    {
        WriteOpen(JsonValueWriter.ValueKind.Object, scope);
    }

    public override void Exit(Document3 document, ExecutionScope scope)
    {
        WriteClose(JsonValueWriter.ValueKind.Object, scope);
    }

    /// <summary>
    /// Writes a quoted decoded key, then sums the item counts of every filter so that handler Exit
    /// calls know how many values remain.
    /// </summary>
    public override void EnterChildren(System.Collections.Generic.IList<ResultFilter> filters, ExecutionScope scope)
    {
        WriteQuoted(StringDecoder2.GetString(1580445864));

        System.Collections.Generic.IList<ResultFilter> source = filters;

        System.Func<ResultFilter, int> interim = JsonValueWriter.CountSelector.Selector;

        // The delegate is built on first use and kept in the static Selector field, so later calls
        // reuse it.
        if (interim == null)
        {
            interim = new System.Func<ResultFilter, int>(JsonValueWriter.CountSelector.Instance.GetCount);

            JsonValueWriter.CountSelector.Selector = interim;
        }

        remainingCount = System.Linq.Enumerable.Sum<ResultFilter>(source, interim);

        Write(StringDecoder2.GetString(1580706436));

        WriteOpen(JsonValueWriter.ValueKind.Array, scope);
    }

    public override void ExitChildren(System.Collections.Generic.IList<ResultFilter> filters, ExecutionScope scope)
    {
        WriteClose(JsonValueWriter.ValueKind.Array, scope);
    }

    public override void Enter(IHandler handler, ExecutionScope scope)
    {
        WriteOpen(JsonValueWriter.ValueKind.Object, scope);
    }

    /// <summary>
    /// A separator follows every value but the last: for filters of 2 and 1 items the count starts
    /// at 3, and the Exits leave 2, 1 and 0, so separators follow only the first two values.
    /// </summary>
    public override void Exit(IHandler handler, ExecutionScope scope)
    {
        WriteClose(JsonValueWriter.ValueKind.Object, scope);

        remainingCount--;

        if (remainingCount > 0)
        {
            Write(StringDecoder2.GetString(1580709144));
        }
    }

    public override void Enter(ContentWrapper2 content, ExecutionScope scope)
    {
        WriteQuoted(StringDecoder2.GetString(1580442238));

        Write(StringDecoder2.GetString(1580445852));
    }

    public override void Visit(Document3 document, ExecutionScope scope)
    {
        Write(scope.GetEngine().NewLine);

        // The bool is written as lowercase text, so true becomes "true" rather than "True".
        WriteProperty(StringDecoder2.GetString(1580445886), document.AllValid().ToString().ToLower(), scope);
    }

    public override void Visit(IIdentityProvider provider, ExecutionScope scope)
    {
        Write(scope.GetEngine().NewLine);

        WriteProperty(StringDecoder2.GetString(1580486918), provider.GetNamespaceUri(), scope);
    }

    public override void Visit(NamedItemSet items, ExecutionScope scope)
    {
        WriteProperty(StringDecoder2.GetString(1580446540), items.GetNamespaceUri(), scope);
    }

    public override void Visit(IFormatOptions options, ExecutionScope scope)
    {
        WriteProperty(StringDecoder2.GetString(1580698809), options.__naa73ad2f173287c210567b58(), scope);

        WriteProperty(StringDecoder2.GetString(1580670824), options.__n6aef63e250b87cd8a7888bcc(), scope);
    }

    public override void WriteNode(ContentWrapper2 content, ExecutionScope scope)
    {
        WriteQuoted(GetNodeText(content));
    }

    /// <summary>
    /// A null value is treated as length 0, so only the two quote marks are written. The switch
    /// escapes control characters, quotes and backslashes.
    /// </summary>
    private void WriteQuoted(string value)
    {
        int num = (value ?? string.Empty).Length;

        Write('"');

        for (int i = 0; i < num; i++)
        {
            char c2 = value[i];

            switch (c2)
            {
                default:

                    // Other characters below the space character are written as a decoded prefix
                    // followed by their code, formatted with a decoded format string and the
                    // invariant culture.
                    if (c2 < ' ')
                    {
                        Write(StringDecoder2.GetString(1580446551));

                        int num3 = c2;

                        Write(num3.ToString(StringDecoder2.GetString(1580446574), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        Write(c2);
                    }

                    break;

                case '\u0008':

                    Write(StringDecoder2.GetString(1580497234));

                    break;

                case '\t':

                    Write(StringDecoder2.GetString(1580708173));

                    break;

                case '\n':

                    Write(StringDecoder2.GetString(1580709562));

                    break;

                case '\r':

                    Write(StringDecoder2.GetString(1580708164));

                    break;

                case '\f':

                    Write(StringDecoder2.GetString(1580446556));

                    break;

                // Quotes and backslashes get a backslash before them: the input a"b comes out as
                // "a\"b" with its surrounding quotes.
                case '"':
                case '\\':
                    Write('\\');

                    Write(c2);

                    break;
            }
        }

        Write('"');
    }

    [System.Serializable]
    private sealed class CountSelector
    {
        public static System.Func<ResultFilter, int> Selector;

        public static readonly JsonValueWriter.CountSelector Instance = new JsonValueWriter.CountSelector();

        internal int GetCount(ResultFilter filter)
        {
            // Counts one filter's items by turning it into a read-only list and reading Count.
            return filter.ToReadOnlyList().Count;
        }
    }
}

/// <summary>
/// Reads bit fields from the stream, starting at the most significant bit of each byte.
/// </summary>
internal sealed class BitReader5
{
    private readonly System.IO.Stream stream;

    /// <summary>
    /// The number of bits already used in the current byte. A value of 8 triggers the read of a new
    /// byte.
    /// </summary>
    private int bitOffset;

    private int currentByte;

    private int bytesRead;

    public BitReader5(System.IO.Stream source)
    {
        stream = source;
    }

    public int GetBytesRead()
    {
        return bytesRead;
    }

    /// <summary>
    /// The field must fit in the current byte, so count plus bitOffset may not exceed 8. For byte
    /// 0xB4 at offset 0, reading 3 bits uses shift 5 and mask 0xE0 and returns 5; reading the next
    /// 5 bits uses shift 0 and mask 0x1F and returns 20.
    /// </summary>
    public byte ReadBits(int count)
    {
        int num = GetCurrentByte();

        int num2 = 8 - count - bitOffset;

        int num3 = (1 << count) - 1 << num2;

        byte result = (byte)((num & num3) >> num2);

        this.bitOffset += count;

        return result;
    }

    private int GetCurrentByte()
    {
        // A new byte is read at the start and after exactly 8 bits; at the end of the stream
        // currentByte becomes -1, so the masked field comes back with all its bits set.
        if (bitOffset % 8 == 0)
        {
            bitOffset = 0;

            currentByte = stream.ReadByte();

            // Counts every fetch, including the one that reached the end of the stream.
            bytesRead++;
        }

        return currentByte;
    }
}
