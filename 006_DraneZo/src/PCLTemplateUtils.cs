/*
 * Holds several small internal types used when reading and rendering documents. A text-command
 * handler takes a braced name and an optional bracketed size from a command string, passes them to
 * a resolver and stores the text after the braces as the current name. Two operators each gather
 * attributes by name in VisitNode and then draw a curve or write them out in order. A filter
 * decrypts each incoming sample into a buffer and trims a leading prefix when it finishes. A
 * loader wraps streams, paths and byte arrays into FontFile3 objects and runs them through one
 * shared Load path that logs and rethrows errors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Pcl.Creader.Attr;

/// <exclude />
internal sealed class FontTagHandler : ParserBase2 {
    /// <summary>
    /// Matching is by prefix only. It uses the same table key that Load registers this handler
    /// under, so the two must stay the same.
    /// </summary>
    public override bool CanParse(string text) {
        return text.StartsWith(StringTable5.Lookup(-843777951));
    }

    public override CommandResult ParseCore(string text) {
        // The text must contain '{' followed later by '}'. Otherwise the IndexOf and Substring
        // calls throw. For example, with '{' at 8 and '}' at 14, the name is the five characters
        // from 9 to 13.
        int open = text.IndexOf('{');
        int close = text.IndexOf('}', open);
        string name = text.Substring(open + 1, close - (open + 1));
        IValueConverter3 converter = Source.__n8bde0a86ba809c38ed4663b1();
        string path = name;
        // With no converter, the name is treated as relative and is joined to the value from
        // Source using '/', which is AltDirectorySeparatorChar on both Windows and Unix.
        if (converter == null) {
            path = string.Concat(Source.__n6c1697e5cdcc8a9deeebc3d8(), global::System.IO.Path.AltDirectorySeparatorChar, path);
        }

        // Only the text before '{' is searched for a size, so brackets inside the name or the
        // trailing text never affect it.
        SizeF size = ParseSize(text.Substring(0, open));
        CommandResult result = null;
        // Both values are NaN only when there is no '['. A bracket whose content fails the regex
        // gives 0 by 0, which still takes the sized overload.
        if (float.IsNaN(size.Width) && float.IsNaN(size.Height)) {
            result = Resolver.__n060044115f54cbf42a6291a4(path, converter);
        } else {
            result = Resolver.__n060044115f54cbf42a6291a4(path, size.Width, size.Height, converter);
        }

        // The result is handed to the resolver wrapped in a list. The method then returns null, so
        // callers receive the result through the resolver and not through the return value.
        Resolver.__nd42a3a4ab661ec40fed68af4(TextUtils.WrapInList(result));
        if (Resolver.__nf18fe5cd7daa0b745819641b()) {
            Resolver.__n802bb1e258e9377ba460d5f0().Add(result);
        }

        // Whatever follows the closing brace is trimmed and becomes the current name for later
        // commands.
        SetCurrentName(TextUtils.TrimBeforeSuffix(text.Substring(close + 1)));
        return null;
    }

    /// <summary>
    /// Returns NaN by NaN when there is no '[', the two regex groups parsed as floats when the
    /// content matches, and 0 by 0 otherwise.
    /// </summary>
    private static SizeF ParseSize(string text) {
        int open = text.IndexOf('[');
        if (open == -1) {
            return new SizeF(float.NaN, float.NaN);
        }

        Match match;
        // A ']' must follow the '['. Otherwise close is -1, the length becomes negative and
        // Substring throws.
        int close = text.IndexOf(']', open);
        string content = text.Substring(open + 1, close - (open + 1));
        Regex regex = new Regex(StringTable5.Lookup(-843777926));
        match = regex.Match(content);
        if (match.Success) {
            string width = match.Groups[1].Value;
            string height = match.Groups[2].Value;
            // Group 1 is the width and group 2 the height. float.Parse uses the invariant culture,
            // so the decimal separator does not depend on the thread culture.
            return new SizeF(float.Parse(width, CultureInfo.InvariantCulture), float.Parse(height, CultureInfo.InvariantCulture));
        }

        return new SizeF(0.0f, 0.0f);
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so the handler can be registered only once in each
    /// dictionary.
    /// </summary>
    internal override void Load(Dictionary<string, ParserBase2> parsers) {
        parsers.Add(StringTable5.Lookup(-843777951), this);
    }
}

/// <exclude />
internal sealed class MetadataEntry : NamedNodeBase {
    /// <summary>
    /// The single string that the writer method emits, set once by the constructor.
    /// </summary>
    private readonly string value;

    internal MetadataEntry(Context5 context, string value) : base (context) {
        this.value = value;
    }

    /// <summary>
    /// Writes the stored value as one entry under a fixed table key through writer.ekvf.
    /// </summary>
    [ElementTag(true)]
    internal override void __nd8dcb6e2fef8d83e92e32add(BinaryRecordWriter writer) {
        writer.ekvf(StringTable5.Lookup(-845088995), value);
    }

    /// <summary>
    /// The element name comes from the string table, not from the value.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override string __n6af469e4acdab905917ba93d() {
        return StringTable5.Lookup(-845090440);
    }
}

/// <exclude />
internal sealed class LineDrawOperator : AttributeValue2 {
    /// <summary>
    /// These three are filled by VisitNode and read by ApplyEntry and the emitter, so they stay
    /// null until a matching attribute has been visited or a setter has been called.
    /// </summary>
    private Attribute3 boundingBox;
    private Attribute3 startPoint;
    private Attribute3 endPoint;
    public override void ApplyEntry(RenderContext2 context) {
        // Nothing is drawn unless all three attributes are present. A partial operator is skipped
        // without error.
        if (boundingBox != null && startPoint != null && endPoint != null) {
            float[] box = AttributeValue2.GetFloatQuad(boundingBox);
            // The four floats from the bounding box become a rectangle that is clamped against the
            // same context object the curve is later drawn on.
            RectangleF rectangle = AttributeValue2.GetClampedRectangle(box, context.__nb905b5d755922750d24dffae());
            float[] start = AttributeValue2.GetFloatPair(startPoint);
            float[] end = AttributeValue2.GetFloatPair(endPoint);
            ((IDrawContext)context.__nb905b5d755922750d24dffae()).DrawCurve(rectangle, new PointF(start[0], start[1]), new PointF(end[0], end[1]), false);
        }
    }

    /// <summary>
    /// Returns the hex form of 158, the same code the emitter writes after the operands.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetOperatorName() {
        return AttributeValue2.ToHexString(158);
    }

    /// <summary>
    /// The operands are written first, in the order box, start, end, and the operator code comes
    /// last. Reordering them changes the emitted sequence.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter) {
        AttributeValue2.WriteAttribute(boundingBox, emitter);
        AttributeValue2.WriteAttribute(startPoint, emitter);
        AttributeValue2.WriteAttribute(endPoint, emitter);
        emitter.godk(158);
    }

    /// <summary>
    /// Attributes are matched by name and any other name is ignored. A later attribute with the
    /// same name replaces the earlier one.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute) {
        if (attribute.gfnf() == AttrName.BoundingBox) {
            boundingBox = attribute;
            return;
        }

        if (attribute.gfnf() == AttrName.StartPoint) {
            startPoint = attribute;
            return;
        }

        if (attribute.gfnf() == AttrName.EndPoint) {
            endPoint = attribute;
        }
    }

    public Attribute3 GetBoundingBox() {
        return boundingBox;
    }

    public void SetBoundingBox(Attribute3 value) {
        boundingBox = value;
    }

    public Attribute3 GetStartPoint() {
        return startPoint;
    }

    public void SetStartPoint(Attribute3 value) {
        startPoint = value;
    }

    public Attribute3 GetEndPoint() {
        return endPoint;
    }

    public void SetEndPoint(Attribute3 value) {
        endPoint = value;
    }
}

/// <exclude />
internal sealed class AttributeCollection : IServiceCollection, IList<MemberBinding>, ICollection<MemberBinding>, IEnumerable<MemberBinding>, global::System.Collections.IEnumerable {
    /// <summary>
    /// Every member forwards to this list, so ordering, index ranges and the exceptions thrown on a
    /// bad index are those of List&lt;T&gt;.
    /// </summary>
    private readonly List<MemberBinding> items = new List<MemberBinding>();

    public int Count {
        get {
            return items.Count;
        }
    }

    public bool IsReadOnly {
        get {
            return false;
        }
    }

    public MemberBinding this[int index] {
        get {
            return items[index];
        }
        set {
            items[index] = value;
        }
    }

    public void Clear() {
        items.Clear();
    }

    public bool Contains(MemberBinding item) {
        return items.Contains(item);
    }

    public void CopyTo(MemberBinding[] array, int arrayIndex) {
        items.CopyTo(array, arrayIndex);
    }

    public bool Remove(MemberBinding item) {
        return items.Remove(item);
    }

    public IEnumerator<MemberBinding> GetEnumerator() {
        return items.GetEnumerator();
    }

    /// <summary>
    /// Add is implemented explicitly, so it can be called only through an
    /// ICollection&lt;MemberBinding&gt; reference.
    /// </summary>
    void ICollection<MemberBinding>.Add(MemberBinding item) {
        items.Add(item);
    }

    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    public int IndexOf(MemberBinding item) {
        return items.IndexOf(item);
    }

    public void Insert(int index, MemberBinding item) {
        items.Insert(index, item);
    }

    public void RemoveAt(int index) {
        items.RemoveAt(index);
    }
}

/// <exclude />
internal sealed class DecryptionFilter : BaseNode, IIntCounter {
    /// <summary>
    /// Holds the decrypted output once Finish has run. It is reset to null when the filter starts
    /// again.
    /// </summary>
    private byte[] data;
    private ByteWriter buffer;
    private StreamCipher2 cipher;
    private int value;
    private int limit;

    public DecryptionFilter(EncoderOptions options, BaseNode parent) : base (options, parent) {
        dmfc(true);
        // Fills the inherited byte-sequence tables with ASCII bytes of table strings: four entries
        // here and ten in the next table.
        dmeg = new byte[][] { global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777612))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777606))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783310))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783317))
        };
        dmef = new byte[][] { global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777591))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777570))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777565))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777559))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778038))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778044))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778179))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778186))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777537))
        , global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844779445))
        };
    }

    public byte[] GetData() {
        return data;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public int GetLimit() {
        return limit;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetLimit(int value) {
        limit = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public int GetValue() {
        return value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetValue(int value) {
        this.value = value;
    }

    /// <summary>
    /// Clears the output and the buffer and creates a fresh decrypting cipher before the base
    /// reset, so each run starts with new cipher state.
    /// </summary>
    public override void __n9d2197e2c4a7425accd1acb8() {
        data = null;
        buffer = null;
        cipher = new StreamCipher2(StreamCipher2.wio.Decrypt);
        base.__n9d2197e2c4a7425accd1acb8();
    }

    /// <summary>
    /// Each sample is decrypted and appended in arrival order before base processing, so the buffer
    /// keeps the same byte order as the input.
    /// </summary>
    protected override void ProcessSample(int index) {
        byte decoded = cipher.fskz(dmei[index]);
        buffer.WriteByte(decoded);
        base.ProcessSample(index);
    }

    protected override void Initialize() {
        base.Initialize();
        // Runs after base.Initialize and uses the current value as the buffer size, so SetValue
        // must be called before this step.
        buffer = new ByteWriter(GetValue());
    }

    protected override void Finish() {
        // Drops the first awna().dkun() bytes. For example, a 100-byte buffer with a prefix of 4
        // gives a 96-byte array copied from offset 4.
        data = new byte[buffer.GetLength() - awna().dkun()];
        Array.Copy((Array)buffer.ToArray(), awna().dkun(), (Array)data, 0, buffer.GetLength() - awna().dkun());
        base.Finish();
    }
}

/// <exclude />
internal sealed class PayloadEnvelope {
    private byte[] payload;
    private PayloadOwner handle;
    /// <summary>
    /// Starts at int.MinValue, so a sequence that was never set can be told apart from any number a
    /// caller sets.
    /// </summary>
    private int sequence = int.MinValue;

    public PayloadEnvelope() {
    }

    public byte[] GetPayload() {
        return payload;
    }

    public void SetPayload(byte[] payload) {
        this.payload = payload;
    }

    public int GetSequence() {
        return sequence;
    }

    public void SetSequence(int sequence) {
        this.sequence = sequence;
    }

    public PayloadOwner GetHandle() {
        return handle;
    }

    public void SetHandle(PayloadOwner handle) {
        this.handle = handle;
    }
}

/// <exclude />
internal sealed class DocumentLoader : IValueHolder3 {
    /// <summary>
    /// One logger shared by all instances and taken from the application services when the type is
    /// initialized.
    /// </summary>
    private static ILogger2 logger = AppServices.GetInstance().GetPcdProvider().__n3b046a16dcb1e806a76caeaf();
    private CursorState3 cursor;

    static DocumentLoader() {
    }

    /// <summary>
    /// Picks a load request from the file's format and builds the element from the file. It then
    /// passes in the cursor, computes and applies a style, and releases the request when the
    /// element does not report itself as registered. Any failure is logged with a description of
    /// the file and rethrown.
    /// </summary>
    public ElementBase5 Load(FontFile3 file) {
        try {
            LoadRequest request = LoadRequest.grly(file.GetFormat());
            ElementBase5 element = request.__n0be15fcf8c067a840c9fa6bb(file);
            ((IValueHolder3)element).SetValue(cursor);
            element.SetStyle(wly.fszg().fszh().evhn(element));
            element.GetStyle().__n5648e05e8d085c7b15a6e253(element);
            if (!element.IsRegistered) {
                ReleaseRequest(request);
            }

            return element;
        } catch (Exception exception) {
            logger.Log(string.Format(StringTable5.Lookup(-844864062), TypeNamer.dfqn(file)), exception);
            throw;
        }
    }

    public ElementBase5 Load(FontFormat2 format, IDataSource2 source) {
        // The overloads that take a source, a path or bytes only wrap their input in a FontFile3
        // and then share the main Load path.
        ResourceKey2 key = new ResourceKey2(source);
        FontFile3 file = new FontFile3(format, key);
        return Load(file);
    }

    public ElementBase5 Load(FontFormat2 format, string path) {
        ResourceKey2 key = new ResourceKey2(new global::System.IO.FileInfo(path));
        FontFile3 file = new FontFile3(format, key);
        return Load(file);
    }

    public ElementBase5 Load(FontFormat2 format, byte[] data) {
        FontFile3 file = new FontFile3(format, new ByteArraySource2(data));
        return Load(file);
    }

    /// <summary>
    /// Unlike the other overloads, this one logs any exception and returns null without rethrowing.
    /// It also returns null when the transformer produces no file.
    /// </summary>
    internal ElementBase5 Load(IChildNodeProvider provider, ITransformer transformer) {
        try {
            FontFile3 file = transformer.__n9d0a46dfde4854cfe955e7e7(provider);
            if (file != null) {
                return Load(file);
            }
        } catch (Exception exception) {
            logger.Log(string.Format(StringTable5.Lookup(-844864004), exception.ToString()));
        }

        return null;
    }

    /// <summary>
    /// Reading and writing the cursor value are both handed to the script engine over its resource
    /// stream, with this instance passed as the first argument.
    /// </summary>
    void IValueHolder3.SetValue(CursorState3 value) {
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = value;
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream stream = ScriptHost3.GetResourceStream();
        engine.acfq(stream, "%*$3%`PfeQ", arguments);
    }

    CursorState3 IValueHolder3.GetValue() {
        object[] arguments = new object[1];
        arguments[0] = this;
        CursorState3 result = (CursorState3)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "pVt+f`PfeN", arguments);
        return result;
    }

    /// <summary>
    /// Passes the request's resource to ResourceCleaner. Load calls this only for elements that are
    /// not registered.
    /// </summary>
    private static void ReleaseRequest(LoadRequest request) {
        ResourceCleaner.bphi(request.__n05b6506b26418bd8f47d82e5());
    }
}
