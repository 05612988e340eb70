/*
 * Holds a mixed set of program pieces. Several operator classes each declare their allowed operand
 * types and run through Process against an ExecutionContext, reading operands and pushing results,
 * path segments or bindings. Code128BarcodeRenderer turns its text into symbol values, then bar
 * widths, then a list of drawing operators added to a form. Small holders follow: metadata, a
 * cache limit, a binary record serializer, a status node writer, a color projection onto a curve
 * and a sign-based selector.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Converts one numeric operand from degrees and pushes its cosine.
/// </summary>
[Serializable]
internal sealed class CosineOperation : BuiltinObjectList
{
    /// <summary>
    /// Set only after InitializeArgumentTypes runs. A new instance always starts with false, so the
    /// parameterless constructor always fills allowedTypes.
    /// </summary>
    private bool initialized = false;

    public CosineOperation()
    {
        bool needsInit = !initialized;
        if (needsInit)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The deserialization path runs no initialization, so allowedTypes is not set here.
    /// </summary>
    public CosineOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext) { }

    public override string GetKindName() { return StringDecoder2.GetString(1580648217); }

    private void InitializeArgumentTypes() { allowedTypes = new System.Type[] { typeof(NumericValue3) }; }

    public override bool Process(ExecutionContext context)
    {
        NumericValue3 angle = context.PeekDnh();
        // The operand is treated as degrees and multiplied by pi/180 before Math.Cos. For example,
        // 60 gives about 0.5, which is pushed as a double.
        double cosine = System.Math.Cos(angle.ToDouble() * 0.017453292519943295);
        context.Push(cosine);
        return true;
    }
}

/// <summary>
/// Replaces a stream source on top of the value stack with a SignableDocumentStream over a
/// Type1FontStream of its stream. When the top is not a stream source, it reports an error instead.
/// </summary>
[Serializable]
internal sealed class StreamWriteOperation : ProviderRegistry
{
    private bool initialized = false;

    public StreamWriteOperation()
    {
        bool needsInit = !initialized;
        if (needsInit) { InitializeArgumentTypes(); initialized = true; }
    }

    public StreamWriteOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext) { }

    public override string GetKindName() { return StringDecoder2.GetString(1580220543); }

    private void InitializeArgumentTypes() { allowedTypes = new System.Type[] { typeof(IStreamSource) }; }

    public override bool Process(ExecutionContext context)
    {
        IStreamSource source = default;
        // The type is checked before reading, so a wrong operand goes to the error at the end
        // rather than into PeekZgd.
        if (context.IsTopOfType(typeof(IStreamSource)))
        {
            try
            {
                IStreamSource top = context.PeekZgd();
                source = top;
                // The source is popped before its stream is opened inside the Append argument. An
                // IOException from GetStream therefore leaves the stack without the source; the
                // catch reports TypeNameProvider3 and the method still returns false.
                context.GetValueStackView().Pop();
                ((ObjectArrayList)context.GetValueStackView()).Append(new SignableDocumentStream(new Type1FontStream(source.GetStream(), 55665, 4), true));
            }
            catch (System.IO.IOException)
            {
                ProtocolMessage.SendError(context, new TypeNameProvider3());
            }
            return false;
        }
        // Reached only when the top is not an IStreamSource. This path returns true, unlike the
        // success and IOException paths.
        ProtocolMessage.SendError(context, new NameOnlyHandler());
        return true;
    }
}

/// <summary>
/// Appends a cubic curve to the current path from four numeric operands, placed relative to the
/// current point.
/// </summary>
[Serializable]
internal sealed class CurveSegmentOperation : SerializedState2, System.Runtime.Serialization.ISerializable
{
    public override string GetKindName() { return StringDecoder2.GetString(1580569098); }

    private void InitializeArgumentTypes()
    {
        allowedTypes = new System.Type[] { typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context)
    {
        float startY, startX, offsetY, offsetX, secondDy, firstDx;
        bool noCurrentPoint;
        System.Drawing.PointF point;
        float lastDx;
        // With no current point, BlankStringRule is reported and no operands are read.
        // TryPopMarker still runs in both branches.
        System.Nullable<System.Drawing.PointF> current = context.GetCurrentScope().GetCurrentPoint();
        noCurrentPoint = !current.HasValue;
        if (noCurrentPoint)
        {
            ProtocolMessage.SendError(context, new BlankStringRule());
        }
        else
        {
            point = current.Value; startY = (float)point.Y; point = current.Value;
            startX = (float)point.X;
            // Four PeekDnh reads supply lastDx, secondDy, firstDx and offsetY, in that order.
            lastDx = context.PeekDnh().ToSingle();
            secondDy = context.PeekDnh().ToSingle();
            firstDx = context.PeekDnh().ToSingle();
            offsetY = context.PeekDnh().ToSingle();
            offsetX = 0f;
            // offsetX is fixed at 0, so the first control point lies straight above or below the
            // start, and the end point shares the second control point's Y. Example: current point
            // (10,20), offsetY 5, firstDx 3, secondDy 4 and lastDx 6 give control points (10,25)
            // and (13,29) and end point (19,29).
            context.GetCurrentScope().GetPath().CurveTo(startX + offsetX, startY + offsetY, startX + offsetX + firstDx, startY + offsetY + secondDy, startX + offsetX + firstDx + lastDx, startY + offsetY + secondDy + 0f);
        }
        context.TryPopMarker();
        return true;
    }
}

/// <summary>
/// Defers BuildDocument until the first MergeFrom or AppendChars call, so document exists before
/// the base handling runs.
/// </summary>
internal class LazyInitRenderer : XmlElementBuilder
{
    public override string GetCategory() { return TypeFactoryRegistry.DefaultCategory; }

    public override string GetLabel() { return StringDecoder2.GetString(1580724941); }

    internal override void MergeFrom(Node10 node)
    {
        if (document == null) { BuildDocument(); }
        base.MergeFrom(node);
    }

    internal override void AppendChars(char[] buffer, int start, int length, ParseContext parseContext, IViewportInfo viewport)
    {
        if (document == null) { BuildDocument(); }
        base.AppendChars(buffer, start, length, parseContext, viewport);
    }
}

/// <summary>
/// Draws text as a Code 128 style barcode, with the text itself drawn over a white strip along the
/// bottom of the bars.
/// </summary>
internal sealed class Code128BarcodeRenderer
{
    private readonly double barHeight;
    /// <summary>
    /// Width of one unit; every bar-pattern byte is multiplied by it.
    /// </summary>
    private readonly double moduleWidth;
    private string text;
    /// <summary>
    /// Indexed by symbol value. Each entry needs at least six width bytes, since BuildBarPattern
    /// copies six per symbol.
    /// </summary>
    private readonly byte[][] codePatterns;
    /// <summary>
    /// Copied as seven width bytes after the check symbol.
    /// </summary>
    private readonly byte[] stopPattern;

    /// <summary>
    /// Returns false when fewer than count characters remain, so callers can test ahead without
    /// their own bounds checks. A count of 0 gives true.
    /// </summary>
    private static bool IsDigits(string value, int start, int count)
    {
        if (start + count > value.Length) { return false; }
        while (count > 0)
        {
            if (value[start++] is < '0' or > '9') { return false; }
            --count;
        }
        return true;
    }

    /// <summary>
    /// Packs each two-digit pair into one char whose value is the pair's number: "07" becomes char
    /// 7 and "42" char 42. count must be even and the digits already checked.
    /// </summary>
    private static string DigitPairsToChars(string value, int start, int count)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        while (count > 0)
        {
            count -= 2;
            builder.Append((char)((value[start++] - 48) * 10 + (value[start++] - 48)));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Builds the symbol-value string. Chars 'g', 'h' and 'i' act both as the current code-set
    /// state and as the start value written first. 'c', 'd' and 'e' are the switch values written
    /// when changing to 'i', 'h' and 'g'.
    /// </summary>
    private static string EncodeCode128(string value)
    {
        // Empty text yields only the 'h' start value.
        if (value.Length == 0) { return 'h'.ToString(); }
        // Any character above 127 throws FormatException before any output is built.
        foreach (char ch in value)
        {
            if (ch > 127)
            {
                throw new System.FormatException(string.Format(StringDecoder2.GetString(1581036209), (int)ch));
            }
        }
        char codeSet = 'h';
        int position = 0;
        var builder = new System.Text.StringBuilder();
        // The start set comes from the first characters: two leading digits start in 'i', a
        // control char in 'g', anything else in 'h'. For example, "1234" gives 'i' and char 12,
        // then the loop adds char 34.
        if (IsDigits(value, position, 2))
        {
            codeSet = 'i'; builder.Append(codeSet);
            builder.Append(DigitPairsToChars(value, position, 2)); position += 2;
        }
        else if (value[0] < 32)
        {
            // Control characters are offset by +64 in 'g'; printable ones by -32 in 'g' and 'h'.
            codeSet = 'g'; builder.Append(codeSet); builder.Append((char)(value[0] + 64));
            position++;
        }
        else { builder.Append(codeSet); builder.Append((char)(value[0] - 32)); position++; }
        while (position < value.Length)
        {
            switch (codeSet)
            {
                case 'g':
                    // In 'g' and 'h', a run of four or more digits switches to 'i'. A run of two
                    // or three digits is encoded one char at a time in the current set.
                    if (IsDigits(value, position, 4)) { codeSet = 'i'; builder.Append('c'); builder.Append(DigitPairsToChars(value, position, 4)); position += 4; }
                    else
                    {
                        var ch = value[position++];
                        // Chars above 95 switch from 'g' to 'h' via 'd'. For example, 'a' (97)
                        // becomes 'd' then char 65.
                        if (ch > 95) { codeSet = 'h'; builder.Append('d'); builder.Append((char)(ch - 32)); }
                        else if (ch < 32) { builder.Append((char)(ch + 64)); }
                        else { builder.Append((char)(ch - 32)); }
                    }
                    break;
                case 'h':
                    if (IsDigits(value, position, 4)) { codeSet = 'i'; builder.Append('c'); builder.Append(DigitPairsToChars(value, position, 4)); position += 4; }
                    else
                    {
                        var ch = value[position++];
                        // Only control chars leave 'h'; they switch to 'g' via 'e'.
                        if (ch < 32) { codeSet = 'g'; builder.Append('e'); builder.Append((char)(ch + 64)); }
                        else { builder.Append((char)(ch - 32)); }
                    }
                    break;
                case 'i':
                    // 'i' keeps consuming pairs. A lone or non-digit char switches to 'g' for
                    // control chars or to 'h' otherwise. For example, "123" gives 'i', char 12,
                    // then 'd' and char 19.
                    if (IsDigits(value, position, 2)) { builder.Append(DigitPairsToChars(value, position, 2)); position += 2; }
                    else
                    {
                        var ch = value[position++];
                        if (ch < 32) { codeSet = 'g'; builder.Append('e'); builder.Append((char)(ch + 64)); }
                        else { codeSet = 'h'; builder.Append('d'); builder.Append((char)(ch - 32)); }
                    }
                    break;
            }
        }
        return builder.ToString();
    }

    private byte[] BuildBarPattern(string encoded)
    {
        // Everything from the first U+FFFF onward is dropped before the checksum.
        var end = encoded.IndexOf('\uFFFF');
        if (end >= 0) { encoded = encoded[..end]; }
        // Weighted check: the first value plus each later value times its index, mod 103. For "AB"
        // ('h'=104, 33, 34): 104+33+68=205, and 205 mod 103 = 102, appended as char 102.
        int checksum = encoded[0];
        for (int index = 1; index < encoded.Length; ++index) { checksum += index * encoded[index]; }
        checksum %= 103;
        char checkChar = (char)checksum;
        encoded = string.Concat(encoded.AsSpan(), new ReadOnlySpan<char>(in checkChar));
        // Reserves six bytes per symbol including the check, seven for the stop and six more.
        // Those final six stay zero and add no width when rendered.
        byte[] bars = new byte[(encoded.Length + 1) * 6 + 7];
        int position = 0;
        for (; position < encoded.Length; ++position)
        {
            System.Array.Copy(codePatterns[encoded[position]], 0, bars, position * 6, 6);
        }
        System.Array.Copy(stopPattern, 0, bars, position * 6, 7);
        return bars;
    }

    private DraneZo.Rectangle GetBounds()
    {
        // Width in module units is (encoded length + 2) * 11 + 2. "AB" encodes to three values,
        // giving 5*11+2 = 57 modules.
        double width = (EncodeCode128(text).Length + 2) * 11 * moduleWidth + 2 * moduleWidth;
        double height = barHeight;
        return new DraneZo.Rectangle(0, 0, width, height, true);
    }

    public string GetText() { return text; }

    public void SetText(string value) { text = value; }

    public void Render(DraneZo.XForm form)
    {
        string encoded = EncodeCode128(text);
        // The font is registered under its fixed resource name only once per form, so repeated
        // renders reuse it.
        if (!form.GetResources().Fonts.Contains(StringDecoder2.GetString(1580498330)))
        {
            form.GetResources().Fonts.AddFont(StringDecoder2.GetString(1580498330), StringDecoder2.GetString(1580463081));
        }
        // Text width at 8 points decides whether the bars or the text is shifted to center against
        // the other.
        var textWidth = form.GetResources().Fonts[StringDecoder2.GetString(1580498330)].GetFontHost().MeasureText(text, 8);
        byte[] bars = BuildBarPattern(encoded);
        var operators = new List<DraneZo.Operator>();
        operators.Add(new DraneZo.Operators.GSave());
        operators.Add(new DraneZo.Operators.SetGray(0));
        // Widths alternate bar then space, starting with a bar. Only even-indexed entries get a
        // rectangle, and all of them are filled together by the single Fill below.
        var drawBar = true;
        var bounds = GetBounds();
        // When the text is wider than the bars, the bars start at half the excess. For example,
        // text 70 and bars 57 put the bars at x 6.5.
        var x = (bounds.Width - textWidth) >= 0 ? 0 : (textWidth - bounds.Width) / 2;
        for (int i = 0; i < bars.Length; i++)
        {
            var barWidth = bars[i] * moduleWidth;
            if (drawBar) { operators.Add(new DraneZo.Operators.Re(x, 0, barWidth, barHeight)); }
            drawBar = !drawBar;
            x += barWidth;
        }
        operators.Add(new DraneZo.Operators.Fill());
        // A white box 8 units high at the text position blanks the bars beneath, then the text is
        // drawn in black on top.
        operators.Add(new DraneZo.Operators.SetGray(1));
        var textX = (bounds.Width - textWidth) >= 0 ? (bounds.Width - textWidth) / 2 : 0;
        operators.Add(new DraneZo.Operators.Re(textX, 0, textWidth, 8d));
        operators.Add(new DraneZo.Operators.Fill());
        operators.Add(new DraneZo.Operators.SetGray(0d));
        operators.Add(new DraneZo.Operators.BT());
        operators.Add(new DraneZo.Operators.SelectFont(StringDecoder2.GetString(1580498330), 8d));
        operators.Add(new DraneZo.Operators.SetTextMatrix(1d, 0d, 0d, 1d, textX, 0d));
        operators.Add(new DraneZo.Operators.ShowText(text));
        operators.Add(new DraneZo.Operators.ET());
        operators.Add(new DraneZo.Operators.GRestore());
        // GSave and GRestore bracket the operators, so the gray and font settings do not carry
        // into later form content.
        form.Contents.Add(operators);
    }
}

/// <summary>
/// Calls context.Clear and reports true; it declares no argument types.
/// </summary>
[Serializable]
internal sealed class ClearStateOperation : LazyTypeBase
{
    public override string GetKindName() { return StringDecoder2.GetString(1580719223); }

    public override bool Process(ExecutionContext context)
    {
        context.Clear();
        return true;
    }
}

/// <summary>
/// Takes a ConfigTable operand and appends it to the context's binding table.
/// </summary>
[Serializable]
internal sealed class PushValueOperation : ProviderRegistry4
{
    private bool initialized = false;

    public PushValueOperation()
    {
        bool needsInit = !initialized;
        if (needsInit) { InitializeArgumentTypes(); initialized = true; }
    }

    public PushValueOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext) { }

    public override string GetKindName() { return StringDecoder2.GetString(1580296266); }

    private void InitializeArgumentTypes() { allowedTypes = new System.Type[] { typeof(ConfigTable) }; }

    public override bool Process(ExecutionContext context)
    {
        ConfigTable table = context.PeekConfigTable();
        context.GetBindingTable().Append(table);
        return true;
    }
}

/// <summary>
/// Reads an ArrayNode and a SerializableFlag. When the flag is enabled, one value is popped, the
/// node is appended in its place and false is returned. Otherwise it returns true with no further
/// Pop or Append.
/// </summary>
[Serializable]
internal sealed class ConditionalPushOperation : ProviderRegistry
{
    private bool initialized = false;

    public ConditionalPushOperation()
    {
        bool needsInit = !initialized;
        if (needsInit) { InitializeArgumentTypes(); initialized = true; }
    }

    public ConditionalPushOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext) { }

    public override string GetKindName() { return StringDecoder2.GetString(1580222593); }

    private void InitializeArgumentTypes() { allowedTypes = new System.Type[] { typeof(SerializableFlag), typeof(ArrayNode) }; }

    public override bool Process(ExecutionContext context)
    {
        ArrayNode node = context.PeekAnb();
        SerializableFlag flag = context.PeekTmr();
        if (flag.GetEnabled())
        {
            context.GetValueStackView().Pop();
            ((ObjectArrayList)context.GetValueStackView()).Append(node);
        }
        else { return true; }
        return false;
    }
}

/// <summary>
/// Holds a ScriptMetadata root, a list of ProfileDescriptor2 items and bounds, and exposes them as
/// ConfigNode2 tables.
/// </summary>
internal sealed class RenderItemContainer : IGlyphTables
{
    private ScriptMetadata root;
    private List<ProfileDescriptor2> items = new List<ProfileDescriptor2>();
    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    public RenderItemContainer() { }

    internal List<ProfileDescriptor2> GetItems() { return items; }

    internal void SetItems(List<ProfileDescriptor2> value) { items = value; }

    internal ScriptMetadata GetRoot() { return root; }

    internal void SetRoot(ScriptMetadata value) { root = value; }

    /// <summary>
    /// Always empty.
    /// </summary>
    public PropertyEntry2[] GetTablesA() { return []; }

    internal System.Drawing.RectangleF GetBounds() { return bounds; }

    internal void SetBounds(System.Drawing.RectangleF value) { bounds = value; }

    /// <summary>
    /// The root entry comes first, then one entry per item, so the array length is items.Count + 1.
    /// An empty list yields only the root.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        var nodes = new List<ConfigNode2>();
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580671477), root));
        foreach (ProfileDescriptor2 item in items)
        {
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580717684), StringDecoder2.GetString(1580671371), item, StringDecoder2.GetString(1580717596)));
        }
        return nodes.ToArray();
    }

    /// <summary>
    /// Substring tests run in order and the first matching group returns; a name matching none gets
    /// the final fallback key. name must not be null.
    /// </summary>
    private static string GetCategoryKey(string name)
    {
        if (name.IndexOf(StringDecoder2.GetString(1580695761)) != -1 || name.IndexOf(StringDecoder2.GetString(1580671414)) != -1 || name.IndexOf(StringDecoder2.GetString(1580671050)) != -1 ||
            name.IndexOf(StringDecoder2.GetString(1580671071)) != -1)
        { return StringDecoder2.GetString(1580697476); }
        if (name.IndexOf(StringDecoder2.GetString(1580671059)) != -1 || name.IndexOf(StringDecoder2.GetString(1580695792)) != -1)
        { return StringDecoder2.GetString(1580697587); }
        if (name.IndexOf(StringDecoder2.GetString(1580695772)) != -1)
        { return StringDecoder2.GetString(1580697593); }
        if (name.IndexOf(StringDecoder2.GetString(1580695807)) != -1)
        { return StringDecoder2.GetString(1580697497); }
        return StringDecoder2.GetString(1580722351);
    }
}

/// <summary>
/// Property bag for document info. Strings start null and the three dates start at
/// DateTime.MinValue until set.
/// </summary>
internal sealed class DocumentMetadata3
{
    private string title, author, subject, keywords, creator, producer, version, category, comments;
    private System.DateTime createdDate = System.DateTime.MinValue;
    private System.DateTime modifiedDate = System.DateTime.MinValue;
    private System.DateTime accessedDate = System.DateTime.MinValue;

    public DocumentMetadata3() { }

    public string GetTitle() { return title; }
    public void SetTitle(string value) { title = value; }
    public string GetAuthor() { return author; }
    public void SetAuthor(string value) { author = value; }
    public string GetSubject() { return subject; }
    public void SetSubject(string value) { subject = value; }
    public string GetKeywords() { return keywords; }
    public void SetKeywords(string value) { keywords = value; }
    public string GetCreator() { return creator; }
    public void SetCreator(string value) { creator = value; }
    public string GetProducer() { return producer; }
    public void SetProducer(string value) { producer = value; }
    public string GetVersion() { return version; }
    public void SetVersion(string value) { version = value; }
    public string GetCategory() { return category; }
    public void SetCategory(string value) { category = value; }
    public string GetComments() { return comments; }
    public void SetComments(string value) { comments = value; }
    public System.DateTime GetCreatedDate() { return createdDate; }
    public void SetCreatedDate(System.DateTime value) { createdDate = value; }
    public System.DateTime GetModifiedDate() { return modifiedDate; }
    public void SetModifiedDate(System.DateTime value) { modifiedDate = value; }
    public System.DateTime GetAccessedDate() { return accessedDate; }
    public void SetAccessedDate(System.DateTime value) { accessedDate = value; }
}

internal static class MessageFormats
{
    /// <summary>
    /// Each method inserts value into a decoded template via string.Format.
    /// </summary>
    internal static class FormatTemplates
    {
        internal static string FormatPrimary(string value) { return string.Format(StringDecoder2.GetString(1581191447), value); }

        internal static string FormatSecondary(string value) { return string.Format(StringDecoder2.GetString(1581191462), value); }
    }
}

/// <summary>
/// Treats a cache dictionary as full once it reaches maxCount entries.
/// </summary>
internal sealed class CountThresholdFilter : ResourceRegistry.GuardedCache<IFontHost, FontResourceRegistry>
{
    int maxCount = 50;

    public CountThresholdFilter(ResourceRegistry registry) : base(registry) { }

    public int GetMaxCount() { return maxCount; }

    public void SetMaxCount(int value) { maxCount = value; }

    /// <summary>
    /// Uses &gt;=, so with the default 50, a dictionary of 50 entries is full. A limit of 0 or less
    /// makes every dictionary full.
    /// </summary>
    protected override bool IsFull(SynchronizedDictionary<IFontHost, FontResourceRegistry> item) { return item.Count >= maxCount; }
}

internal sealed class NamedCommandSetup : ModelBase
{
    public NamedCommandSetup(string text, ReportElement element)
    {
        this.text = text; target = element; this.key = StringDecoder2.GetString(1580726572);
    }

    /// <summary>
    /// Does nothing for this node.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element) { }

    /// <summary>
    /// Starts from key and switches to text only when MarkupLoader.IsNumeric accepts it, so
    /// non-numeric text falls back to key.
    /// </summary>
    public override void ResolveValue()
    {
        this.resolvedValue = this.key;
        if (MarkupLoader.IsNumeric(text)) resolvedValue = text;
    }
}

internal sealed class TripleStreamSerializer : BinaryRecord10
{
    private LongPairRecord primaryTable = new();
    private FourLongRecord secondaryTable = new();
    private PackedHeader3 indexTable = new();

    public TripleStreamSerializer() { }

    internal LongPairRecord GetPrimaryTable() { return primaryTable; }

    internal FourLongRecord GetSecondaryTable() { return secondaryTable; }

    internal PackedHeader3 GetIndexTable() { return indexTable; }

    internal void SetIndexTable(PackedHeader3 value) { indexTable = value; }

    /// <summary>
    /// Template header with both shorts 0 and the int 0xF006. It is used both to check input and to
    /// build the written index table.
    /// </summary>
    public static RecordFilter CreateHeader()
    {
        RecordFilter filter = new RecordFilter(); filter.SetSecondShort(0); filter.SetFirstShort(0); filter.SetInt(0xF006); return filter;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        RecordFilter filter = CreateHeader();
        // Input that does not match the header throws FormatException before any table is read.
        if (!RecordFilter.Matches(filter, reader)) throw new System.FormatException(StringDecoder2.GetString(1579472705));
        // Reads the index, secondary and then primary tables. WriteContent writes the same order,
        // so the two must change together.
        GetIndexTable().ReadFrom(reader); GetSecondaryTable().ReadFrom(reader);
        GetPrimaryTable().ReadFrom(reader);
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        // The index table is rebuilt on every write, and its extra value is derived from the
        // secondary table as 16 + (second value - 1) * 8. For example, a second value of 3 gives
        // 32.
        SetIndexTable(CreateHeader().Build()); GetIndexTable().SetExtra(16L + (GetSecondaryTable().GetSecondValue() - 1L) * 8L);
        GetIndexTable().WriteTo(writer); GetSecondaryTable().WriteTo(writer); GetPrimaryTable().WriteTo(writer);
    }
}

internal sealed class StatusMessageNode : Node3
{
    public StatusMessageNode(Element6 element, RenderContext4 renderContext, Node3 parent, PageOverlay overlay) : base(renderContext, parent, overlay)
    {
        NullableText kind = Accessors.GetContextValue(element).Kind;
        // Kind picks one of six names; any other kind falls back to the same name as the first
        // case.
        if (kind.Equals(Config2.ActionKeys.ActionKey013)) SetName(StringDecoder2.GetString(1580249186));
        else if (kind.Equals(Config2.ActionKeys.ActionKey014)) SetName(StringDecoder2.GetString(1580249204));
        else if (kind.Equals(Config2.ActionKeys.ActionKey015)) SetName(StringDecoder2.GetString(1580249102));
        else if (kind.Equals(Config2.ActionKeys.ActionKey016)) SetName(StringDecoder2.GetString(1580249088));
        else if (kind.Equals(Config2.ActionKeys.ActionKey017)) SetName(StringDecoder2.GetString(1580249114));
        else if (kind.Equals(Config2.ActionKeys.ActionKey018)) SetName(StringDecoder2.GetString(1580249132));
        else SetName(StringDecoder2.GetString(1580249186));
    }

    public override void Render(StreamTableWriter writer)
    {
        // Children are emitted before this node's own entry.
        EmitChildren(writer);
        writer.WriteNode(this); writer.WriteBeginEntry(); Write(writer);
        // After the common fields from Write come the parent identifier, the owner binding, the
        // name and a fixed value.
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        writer.WriteEndArray(); writer.WriteEnd();
    }
}

/// <summary>
/// Moves an out-of-range color to the nearest point on a lightness-to-chroma curve at the color's
/// own hue.
/// </summary>
internal sealed class ClosestPointSolver : ColorOperation
{
    public void ProjectToClosestPoint(float[] color, FloatArrayPredicate isInside, IVectorMath curve)
    {
        // Colors already inside return unchanged before the null check on curve, so a null curve
        // throws only for outside colors.
        if (isInside(color)) { return; }
        if (curve == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1580217692)); }
        float[] lab = new float[3];
        // Only the first three components are used; color must have at least three.
        System.Array.Copy(color, lab, lab.Length);
        LabPcsConverter.UnitRangeToLab(lab);
        float[] lch = LabPcsConverter.LabToLch(lab);
        float lightness = lch[0];
        float chroma = lch[1];
        float hue = lch[2];
        // These start values are replaced by the first candidate whose distance is below 7000.
        float bestLightness = 7000f;
        float bestChroma = 7000f;
        float bestDistance = 7000f;
        // 5000 evenly spaced lightness candidates start at GetMean and step by (GetSum -
        // GetMean)/5000, so GetSum itself is never reached. For example, 0 and 100 give 0, 0.02,
        // ..., 99.98.
        float step = (curve.GetSum() - curve.GetMean()) / 5000f;
        float candidateLightness = curve.GetMean();
        for (int i = 0; i < 5000; i++)
        {
            float candidateChroma = curve.Lerp(hue, candidateLightness);
            // Distance is measured in the lightness-chroma plane only; the hue is kept from the
            // input.
            float distance = (float)System.Math.Sqrt((double)((candidateLightness - lightness) * (candidateLightness - lightness) + (candidateChroma - chroma) * (candidateChroma - chroma)));
            // Strict < keeps the earliest candidate on ties.
            if (distance < bestDistance)
            {
                bestDistance = distance;
                bestLightness = candidateLightness;
                bestChroma = candidateChroma;
            }
            candidateLightness += step;
        }
        lch[0] = bestLightness;
        lch[1] = bestChroma;
        lch[2] = hue;
        // The result goes back through Lab to unit range and overwrites the first three components
        // of color in place.
        lab = LabPcsConverter.LchToLab(lch);
        LabPcsConverter.LabToUnitRange(lab);
        System.Array.Copy(lab, color, lab.Length);
    }
}

/// <summary>
/// ComputeDistance returns whenPositive when selector is above zero, and otherwise for zero,
/// negative or NaN.
/// </summary>
internal sealed class ValueSelector2 : IInterpolator
{
    public double ComputeDistance(double selector, double whenPositive, double otherwise)
    {
        if (selector > 0) { return whenPositive; }
        return otherwise;
    }
}
