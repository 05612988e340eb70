/*
 * Groups several helpers of a layout and conversion pipeline. ScriptWriter builds output text from
 * a header, a deduplicated definitions buffer and an ordered list of block buffers. Clip fields
 * stay on a stack so they are reopened and closed around each group, and ToBytes joins everything
 * into UTF-8. TemplateException escapes text and builds positioned error messages, RenderContext5
 * resolves the current measurable from a frame stack or the provider, and CacheKey2 gives value
 * equality over four components. XfaConverterHelper runs parse, render and font subsetting in
 * order and then clears the thread cache, while ElementModel reads layout properties from named
 * items and paints border and overlay into one group.
 */
using DraneZo;
internal sealed class KysSingleton : SingletonBase<SharedState>
{

/// <summary>
/// Created eagerly when the type initializes, so every GetInstance call returns this same object.
/// </summary>
private static readonly KysSingleton instance = new KysSingleton();

internal static KysSingleton GetInstance()
{
    return instance;
}

}
internal sealed class TemplateException : System.Exception
{

private int errorCode;

public TemplateException(string message, int errorCode) : base(message)
{
    this.errorCode = errorCode;
}

public static int ErrorNone = 0;

public static int ErrorSyntax = 1;

public static int ErrorRange = 2;

public static int ErrorFatal = 3;

/// <summary>
/// Walks the text one UTF-16 unit at a time and replaces special characters with table strings.
/// Surrogate pairs are therefore handled as two separate units. text must be non-null, because its
/// Length is read directly.
/// </summary>
public static string EscapeText(string text)
{
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    for (int index = 0; index < text.Length; index++)
    {
        char current = text[index];
        switch (current)
        {
            // A NUL character is dropped completely rather than replaced.
            case '\0':
                continue;
            case '\b':
                builder.Append(StringTable5.Lookup(-844770815));
                continue;
            case '\t':
                builder.Append(StringTable5.Lookup(-844754842));
                continue;
            case '\n':
                builder.Append(StringTable5.Lookup(-844754849));
                continue;
            case '\f':
                builder.Append(StringTable5.Lookup(-845015861));
                continue;
            case '\r':
                builder.Append(StringTable5.Lookup(-844754835));
                continue;
            case '"':
                builder.Append(StringTable5.Lookup(-843613667));
                continue;
            case '\'':
                builder.Append(StringTable5.Lookup(-844375510));
                continue;
            case '\\':
                builder.Append(StringTable5.Lookup(-844711616));
                continue;
        }

        // Anything outside the printable ASCII range ' '..'~' (0x20–0x7E), including every
        // non-ASCII character, is written as a table prefix followed by the last four characters
        // of its formatted code. For example, 'é' has code 233, which is formatted and then cut to
        // four characters.
        if (current < ' ' || current > '~')
        {
            int code = current;
            string hex = StringTable5.Lookup(-843809224) + code.ToString(StringTable5.Lookup(-844883963));
            // Substring keeps only the last four characters of the prefixed, formatted code, so
            // the output width is fixed whatever length the formatting produces.
            builder.Append(StringTable5.Lookup(-845015854) + hex.Substring(hex.Length - 4));
            continue;
        }

        builder.Append(current);
    }

    return builder.ToString();
}

/// <summary>
/// Builds the error text from the line, the column, a description of the offending input and the
/// escaped text before it. lexicalState is accepted but not part of the message.
/// </summary>
protected static string BuildMessage(bool endOfInput, int lexicalState, int line, int column, string precedingText, char currentChar)
{
    string found;
    // At end of input a single fixed table string takes the place of the character description.
    if (endOfInput)
    {
        found = StringTable5.Lookup(-843779213);
    }
    else
    {
        // Describes the character twice: escaped, and as its integer code. For example, 'A'
        // becomes the escaped text "A" plus 65. The same table entry that opens this part also
        // closes the final message.
        found = StringTable5.Lookup(-844745277) + EscapeText(string.Empty + currentChar) + StringTable5.Lookup(-843779225) + (int)currentChar + StringTable5.Lookup(-843779219);
    }

    return StringTable5.Lookup(-843779413) + line + StringTable5.Lookup(-843779391) + column + StringTable5.Lookup(-843779250) + found + StringTable5.Lookup(-843779322) + EscapeText(precedingText) + StringTable5.Lookup(-844745277);
}

public override string Message
{
    get
    {
        return base.Message;
    }
}

}
/// <summary>
/// Collects output in three parts written in this order: the header, the definitions and the
/// blocks. Blocks alternate between BlockSegment groups, which hold field geometry, and
/// PreambleWriter blocks, which hold plain lines. Fields whose shape includes Clip are pushed onto
/// openFields. They are then closed at the end of each segment and written again at the start of
/// the next.
/// </summary>
internal sealed class ScriptWriter
{

private System.Collections.Generic.IList<LineBuffer> blocks;

private ReportSection2 header;

private LineBuffer definitions;

/// <summary>
/// Accumulates the descriptor lines of the field being built until FlushPending moves them into the
/// current segment.
/// </summary>
private LineBuffer pendingField;

/// <summary>
/// Non-null only between BeginField and the next FlushPending; it decides whether a flush does
/// anything.
/// </summary>
private FieldInfo3 currentField;

/// <summary>
/// Counts WriteCoordinates calls. Only the first one writes to the header.
/// </summary>
private int coordinateCount;

private ColorFormatter colorFormatter;

private UriFormatterHelper geometryFormatter;

/// <summary>
/// Buffers of clip fields still open. EndBlock pops them; CloseFields and ReopenFields only read
/// them.
/// </summary>
private System.Collections.Generic.Stack<LineBuffer> openFields;

public ScriptWriter()
{
    blocks = new System.Collections.Generic.List<LineBuffer>();
    header = new ReportSection2();
    definitions = new FooterWriter();
    pendingField = new LineBuffer();
    colorFormatter = new ColorFormatter();
    geometryFormatter = new UriFormatterHelper();
    openFields = new System.Collections.Generic.Stack<LineBuffer>();
}

/// <summary>
/// Flushes any pending field first so its geometry is included. It then writes header, a separator
/// line, definitions and the blocks, and ends with a closing table string.
/// </summary>
public byte[] ToBytes()
{
    FlushPending();
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    header.WriteTo(builder);
    builder.AppendLine(StringTable5.Lookup(-844749606));
    definitions.WriteTo(builder);
    for (int index = 0; index < blocks.Count; index++)
    {
        // A block-start line is written before a non-segment block only when it is the first block
        // or follows one marked with a trailing newline. Segments never get this line.
        if (index == 0 || blocks[index - 1].HasTrailingNewline())
        {
            if (!(blocks[index] is BlockSegment))
            {
                WriteBlockStart(builder);
            }
        }

        blocks[index].WriteTo(builder);
    }

    builder.Append(StringTable5.Lookup(-844749581));
    return System.Text.Encoding.UTF8.GetBytes(builder.ToString());
}

private void WriteBlockStart(System.Text.StringBuilder builder)
{
    builder.AppendLine(StringTable5.Lookup(-844749682) + ScriptDefaults.Identifier + StringTable5.Lookup(-844749653));
}

/// <summary>
/// Adds the element's formatted definition only if that exact line is not already present, so
/// repeated elements share one definition. The element name is returned in both cases.
/// </summary>
public string ResolveName(Element5 element)
{
    string definition = colorFormatter.FormatColor(element);
    if (definitions.ContainsLine(definition))
    {
        return element.GetName();
    }

    definitions.AppendLine2(definition, false);
    return element.GetName();
}

public void AddText(string text)
{
    BeginBlock();
    blocks[blocks.Count - 1].AppendLine2(text, false);
}

/// <summary>
/// Does nothing if no field is pending or the last block is not a segment. In the second case the
/// pending state is kept for a later flush.
/// </summary>
internal void FlushPending()
{
    if (currentField == null)
    {
        return;
    }

    LineBuffer last = blocks[blocks.Count - 1];
    if (!(last is BlockSegment))
    {
        return;
    }

    // Finishes the field buffer before it is used as the body of one or more geometry sections
    // below.
    pendingField.AppendLine2(StringTable5.Lookup(-844749501), false);
    // Background and Border each add a section with the same field buffer and mark the segment as
    // having content. A field can carry several shape kinds at once.
    if ((currentField.GetShapeKinds() & ShapeKind.Background) == ShapeKind.Background)
    {
        last.AppendSection(geometryFormatter.FormatGeometry(currentField, ShapeKind.Background), pendingField);
        ((BlockSegment)last).SetHasContent(true);
    }

    if ((currentField.GetShapeKinds() & ShapeKind.Border) == ShapeKind.Border)
    {
        last.AppendSection(geometryFormatter.FormatGeometry(currentField, ShapeKind.Border), pendingField);
        ((BlockSegment)last).SetHasContent(true);
    }

    // A clip field puts its clip geometry at the front of the buffer, writes the buffer into the
    // segment and stays open on the stack.
    if ((currentField.GetShapeKinds() & ShapeKind.Clip) == ShapeKind.Clip)
    {
        pendingField.InsertLine(0, geometryFormatter.FormatGeometry(currentField, ShapeKind.Clip), false);
        last.AppendBuffer(pendingField);
        openFields.Push(pendingField);
    }

    // Reset so a following BeginField starts a fresh buffer and a repeated flush is a no-op.
    pendingField = new LineBuffer();
    currentField = null;
}

/// <summary>
/// Makes sure a segment is current first. With restart false, the new descriptor is appended to the
/// existing pending buffer and replaces currentField without flushing the previous one.
/// </summary>
public void BeginField(FieldInfo3 field, bool inline, bool restart)
{
    BeginGroup();
    if (pendingField != null)
    {
        if (restart)
        {
            FlushPending();
        }
    }

    if (pendingField == null || restart)
    {
        pendingField = new LineBuffer();
    }

    // The descriptor is suffixed with an extra table string when the field is optional.
    pendingField.AppendLine2(geometryFormatter.FormatDescriptor(field, inline) + (field.IsOptional() ? StringTable5.Lookup(-844749493) : string.Empty), false);
    currentField = field;
}

public void AddLine(string text)
{
    BeginBlock();
    blocks[blocks.Count - 1].AppendLine2(text, false);
}

/// <summary>
/// The first call writes x and y into the header using the invariant DefaultCulture format. Each
/// later call marks the last block as ending with a newline, so the next Begin* call opens a new
/// block. Calls after the first need at least one block.
/// </summary>
public void WriteCoordinates(float x, float y)
{
    if (coordinateCount == 0)
    {
        header.AppendLine2(string.Format(StringTable5.Lookup(-844749477), x.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture), y.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)), false);
    }

    if (coordinateCount > 0)
    {
        blocks[blocks.Count - 1].SetTrailingNewline(true);
    }

    coordinateCount++;
}

/// <summary>
/// Reuses the last segment unless it ends with a trailing newline. Otherwise it opens a new segment
/// and writes the still-open clip fields into it again.
/// </summary>
public void BeginGroup()
{
    LineBuffer last = blocks.Count == 0 ? null : blocks[blocks.Count - 1];
    if (last is BlockSegment && !last.HasTrailingNewline())
    {
        return;
    }

    PreambleWriter preamble = last as PreambleWriter;
    // An empty list or a non-preamble last block gets a new segment appended. A disabled preamble
    // is replaced in place, so it never reaches the output.
    if (preamble == null || preamble.IsEnabled())
    {
        blocks.Add(new BlockSegment());
    }
    else
    {
        blocks[blocks.Count - 1] = new BlockSegment();
    }

    ReopenFields();
}

/// <summary>
/// Reuses the last preamble unless it ends with a trailing newline. Leaving a segment flushes its
/// pending field and closes its open fields first.
/// </summary>
public void BeginBlock()
{
    LineBuffer last = blocks.Count == 0 ? null : blocks[blocks.Count - 1];
    if (last is PreambleWriter && !last.HasTrailingNewline())
    {
        return;
    }

    BlockSegment segment = last as BlockSegment;
    if (segment != null)
    {
        FlushPending();
    }

    // A segment that received no geometry is removed, and the decision is made again against the
    // block before it. That block may be a preamble that can be reused.
    if (segment != null && !segment.HasContent())
    {
        blocks.RemoveAt(blocks.Count - 1);
        BeginBlock();
        return;
    }

    if (segment != null)
    {
        CloseFields();
    }

    // The new preamble is not a segment, so ToBytes writes a block-start line before it when it
    // follows a trailing newline.
    blocks.Add(new PreambleWriter());
}

/// <summary>
/// Flushes only after BeginGroup, so a pending field lands in the current segment before the break
/// line.
/// </summary>
public void AddBreak()
{
    BeginGroup();
    FlushPending();
    blocks[blocks.Count - 1].AppendLine2(StringTable5.Lookup(-844749522), false);
}

/// <summary>
/// Writes one closing line into the current segment and pops one open field. At least one field
/// must be open, because Stack.Pop throws on an empty stack.
/// </summary>
public void EndBlock()
{
    FlushPending();
    LineBuffer last = blocks.Count == 0 ? null : blocks[blocks.Count - 1];
    if (last is BlockSegment)
    {
        last.AppendLine2(StringTable5.Lookup(-844749510), false);
    }

    openFields.Pop();
}

/// <summary>
/// Stack enumeration returns the most recently pushed field first. Reversing the copy writes the
/// outermost field first, so the nesting matches the original order.
/// </summary>
private void ReopenFields()
{
    LineBuffer last = blocks.Count == 0 ? null : blocks[blocks.Count - 1];
    if (!(last is BlockSegment))
    {
        return;
    }

    System.Collections.Generic.List<LineBuffer> fields = new System.Collections.Generic.List<LineBuffer>(openFields);
    fields.Reverse();
    foreach (LineBuffer field in fields)
    {
        last.AppendLine2(StringTable5.Lookup(-844749522), false);
        last.AppendBuffer(field);
    }
}

/// <summary>
/// Writes one closing line per open field but leaves the stack unchanged, so ReopenFields can
/// restore the same fields in the next segment.
/// </summary>
private void CloseFields()
{
    LineBuffer last = blocks.Count == 0 ? null : blocks[blocks.Count - 1];
    if (!(last is BlockSegment))
    {
        return;
    }

    for (int index = 0; index < openFields.Count; index++)
    {
        last.AppendLine2(StringTable5.Lookup(-844749510), false);
    }
}

public void AddAttribute(string key, string value)
{
    header.AddEntry(key, value);
}

public void AddAttributes(System.Collections.Generic.IList<string> items)
{
    header.SetItems(items);
}

public void AddRaw(string title)
{
    header.SetTitle(title);
}

}
/// <summary>
/// Context for one rendering pass. The constructor reads the scope once from the document's parent
/// host. The frame stack is created lazily and is pushed and popped around nested work.
/// </summary>
internal sealed class RenderContext5
{

private FactoryBase2 provider;

private ChainedScope document;

private ElementBase4 scope;

private System.Collections.Generic.Stack<IDataPipe> frames;

public RenderContext5(FactoryBase2 provider, ChainedScope document)
{
    this.provider = provider;
    this.document = document;
    scope = document.FindParentHost();
}

/// <summary>
/// Uses the top frame's measurable. If there is no frame, the top frame is null, or it returns
/// null, the provider's measurable for the document is used instead.
/// </summary>
public IMeasurable ResolveCurrent()
{
    IMeasurable measurable = PeekFrame();
    if (measurable == null)
    {
        return provider.GetMeasurable(document);
    }

    return measurable;
}

public CellBox GetRootNode()
{
    return document.Lookup(103).GetBox();
}

public ElementBase4 GetScope()
{
    return scope;
}

public ChainedScope GetDocument()
{
    return document;
}

public FactoryBase2 GetProvider()
{
    return provider;
}

public void PushFrame(IDataPipe frame)
{
    if (frames == null)
    {
        frames = new System.Collections.Generic.Stack<IDataPipe>();
    }

    frames.Push(frame);
}

/// <summary>
/// Does nothing before the first push. After that, every pop must match an earlier push, because
/// Stack.Pop throws when empty.
/// </summary>
public void PopFrame()
{
    if (frames != null)
    {
        frames.Pop();
    }
}

/// <summary>
/// Returns null when the document has no host; otherwise it returns the host's color value.
/// </summary>
internal ColorValue4 GetPageInfo()
{
    if (document.GetHost() == null)
    {
        return null;
    }

    return document.GetHost().GetColorValue();
}

private IMeasurable PeekFrame()
{
    if (frames != null && frames.Count > 0)
    {
        IDataPipe frame = frames.Peek();
        if (frame != null)
        {
            return frame.GetMeasurable();
        }
    }

    return null;
}

}
/// <summary>
/// A composite cache key built from four components, passed to the base with 2. Components,
/// hashing, equality and formatting all use the same four values in the same order.
/// </summary>
internal sealed class CacheKey2 : KeyBase
{

public readonly KeyBase inner;

public readonly string name;

public readonly int index;

/// <summary>
/// Compared and hashed through GetValue, so two keys with different Tolerance objects holding equal
/// values are equal.
/// </summary>
public readonly Tolerance<int> source;

public CacheKey2(KeyBase inner, string name, int index, Tolerance<int> source) : base(2)
{
    this.inner = inner;
    this.name = name;
    this.index = index;
    this.source = source;
}

public override ElementList3<object> GetComponents()
{
    object[] values = new object[] { inner, name, index, source.GetValue() };
    return new ElementList3<object>(values);
}

public override string GetTypeName()
{
    return StringTable5.Lookup(-843927873);
}

public override int GetHashCode()
{
    object[] values = new object[] { inner, name, index, source.GetValue() };
    return BaseConverter.CombineHashes(2, values);
}

/// <summary>
/// A reference match succeeds at once. Otherwise the keys must have the same type, then each
/// component is compared in order and the first mismatch returns false.
/// </summary>
public override bool Equals(object obj)
{
    if (object.ReferenceEquals(this, obj))
    {
        return true;
    }

    CacheKey2 other = obj as CacheKey2;
    if (other == null)
    {
        return false;
    }

    if (!ReflectionHelper2.IsEqualValue<object>(inner, other.inner))
    {
        return false;
    }

    if (!ReflectionHelper2.IsEqualValue<object>(name, other.name))
    {
        return false;
    }

    if (!ReflectionHelper2.IsEqualValue<object>(index, other.index))
    {
        return false;
    }

    object sourceValue = source.GetValue();
    if (!ReflectionHelper2.IsEqualValue<object>(sourceValue, other.source.GetValue()))
    {
        return false;
    }

    return true;
}

public override string ToFormattedString()
{
    object[] values = new object[] { inner, name, index, source.GetValue() };
    return BaseConverter.FormatFields(StringTable5.Lookup(-843927873), values);
}

}
internal sealed class XfaConverterHelper
{

/// <summary>
/// Runs the conversion in a fixed order: create the context, parse the tag streams into a tracker,
/// configure the canvas, render, then build font subsets from what rendering used. The finally
/// block clears the thread cache whether any of these steps succeeds or throws.
/// </summary>
internal static System.Collections.Generic.List<ResizableBox> ConvertTemplate(System.Collections.Generic.Dictionary<DraneZo.XfaTag, System.IO.Stream> streams, DraneZo.XfaConverter.XfaParserOptions options, FontCache fontCache)
{
    try
    {
        XfaLayoutBuilder builder = new XfaLayoutBuilder();
        LayoutContext context = XfaLayoutBuilder.CreateContext();
        LayoutTracker tracker = builder.Parse(streams, options, context, fontCache);
        Canvas2 canvas = new Canvas2();
        canvas.SetEmulateRequiredGroups(options.EmulateRequierdGroups);
        builder.Render(canvas, tracker, context);
        fontCache.BuildFontSubsets();
        return canvas.GetBoxes();
    }
    finally
    {
        ThreadCache.GetInstance().Clear();
    }
}

}
internal sealed class CompositeStyleHandler : BaseElement2
{

/// <summary>
/// Returns a fresh instance of the same type; no state is carried over.
/// </summary>
internal override ConfigNode2 Clone()
{
    return new CompositeStyleHandler();
}

internal static string GetDisplayName()
{
    return StringTable5.Lookup(-844729575);
}

internal override string GetElementName()
{
    return GetDisplayName();
}

/// <summary>
/// Names the two element kinds this handler depends on.
/// </summary>
internal override string[] GetDependencies()
{
    return new string[]
    {
        KeyProvider2.ElementName(),
        StyleSubset.ElementName()
    };
}

}
internal sealed class FallbackHandler2 : ConfigNode2
{

/// <summary>
/// Returns a fresh instance; nothing from this object is carried over.
/// </summary>
internal override ConfigNode2 CloneTyped()
{
    return new FallbackHandler2();
}

internal static string GetLabel()
{
    return StringTable5.Lookup(-845005558);
}

internal override string GetElementName()
{
    return GetLabel();
}

}
/// <summary>
/// Layout element whose properties are read from named items by key and cast to fixed types. Each
/// cast throws if the stored value has another type. Its child names include its own element name,
/// so the element can nest inside itself.
/// </summary>
internal sealed class ElementModel : BaseElement2, LayoutSource, IPlacementLayout, IStyleMetrics, ISized
{

private LayoutElement2 host;

public ValueParser.VisibilityState GetPaintStyle()
{
    return (ValueParser.VisibilityState)FindItem(StringTable5.Lookup(-844307213)).GetValue();
}

public string GetTitle()
{
    return (string)FindItem(StringTable5.Lookup(-844419675)).GetValue();
}

internal override ConfigNode2 Clone()
{
    return new ElementModel();
}

internal override string GetElementName()
{
    return StringTable5.Lookup(-844176692);
}

internal override string[] GetChildNames()
{
    return new string[]
    {
        HintElement.ElementName(),
        BindingElement.ElementName(),
        NamedFontFamily.GetBaseFamilyName(),
        OverlayPainter.ElementName(),
        UserPreferences.SectionName(),
        CertificateHandlerDescriptor.GetHandlerName(),
        NameProvider2.ElementName(),
        KeyProvider2.ElementName(),
        EntryLookup.TypeKey(),
        MarginSet.ElementName(),
        OccurrenceRule.ElementName(),
        PageBreakElement.ElementName(),
        StringTable5.Lookup(-844419895),
        StyleProvider.GetCategoryName(),
        ValidationElement.ElementName(),
        ConnectionElement.ElementName(),
        StandardFontFamily.GetSansFamilyName(),
        StringTable5.Lookup(-844763948),
        EmptyStyleElement.GetDefaultName(),
        ScriptElement.ElementName(),
        EmptyDependencyNode.DefaultName(),
        StringTable5.Lookup(-844423859),
        DocumentSectionLoader.DefaultName(),
        VariablesElement.ElementName(),
        StringTable5.Lookup(-844356434),
        StringTable5.Lookup(-844176840),
        EntityModel.ElementName(),
        NameProvider7.GetDefaultName(),
        StringTable5.Lookup(-844176692),
        StringTable5.Lookup(-844423854)
    };
}

[System.Runtime.CompilerServices.SpecialName]
public ValueParser.LayoutDirection Geometry()
{
    return (ValueParser.LayoutDirection)FindItem(StringTable5.Lookup(-844423126)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public LayoutElement2 Host()
{
    return host;
}

[System.Runtime.CompilerServices.SpecialName]
public void Host(LayoutElement2 value)
{
    host = value;
}

/// <summary>
/// Returns the child margin set if there is one; otherwise a new default is returned without being
/// attached as a child.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public MarginSet GetOrigin()
{
    MarginSet margins = GetChild(MarginSet.ElementName()) as MarginSet;
    if (margins == null)
    {
        margins = new MarginSet();
    }

    return margins;
}

[System.Runtime.CompilerServices.SpecialName]
public ValueParser.AnchorPosition GetSize()
{
    return (ValueParser.AnchorPosition)FindItem(StringTable5.Lookup(-844424981)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetTop()
{
    return (float)FindItem(StringTable5.Lookup(-844726322)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetRight()
{
    return (float)FindItem(StringTable5.Lookup(-844726311)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetBottom()
{
    return (float)FindItem(StringTable5.Lookup(-844726521)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetLeft()
{
    return (float)FindItem(StringTable5.Lookup(-844726934)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetScaleX()
{
    return (float)FindItem(StringTable5.Lookup(-844424633)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetScaleY()
{
    return (float)FindItem(StringTable5.Lookup(-844424787)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetRotation()
{
    return (float)FindItem(StringTable5.Lookup(-844424628)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public float GetSkew()
{
    return (float)FindItem(StringTable5.Lookup(-844424782)).GetValue();
}

[System.Runtime.CompilerServices.SpecialName]
public int GetOpacity()
{
    return (int)FindItem(StringTable5.Lookup(-845003816)).GetValue();
}

internal float[] GetCoordinates()
{
    return (float[])FindItem(StringTable5.Lookup(-844419517)).GetValue();
}

/// <summary>
/// Size is not stored: the getter always returns Empty and the setter ignores its value.
/// </summary>
public System.Drawing.SizeF Size()
{
    return System.Drawing.SizeF.Empty;
}

public void Size(System.Drawing.SizeF value)
{
}

/// <summary>
/// Paints the border and then the overlay into one new group at the given location and size. The
/// group is added to the canvas even when neither is present.
/// </summary>
public void Place(Canvas2 canvas, System.Drawing.PointF location, System.Drawing.SizeF size)
{
    BorderPainter border = GetChild(BorderPainter.GetBorderName()) as BorderPainter;
    GroupElement2 group = new GroupElement2();
    // Without its own border child, the border is taken from the target of a style reference, if
    // one exists.
    if (border == null)
    {
        StyleReference reference = GetChild(StyleReference.ElementName()) as StyleReference;
        if (reference != null)
        {
            border = reference.GetTarget().FindChild(BorderPainter.GetBorderName()) as BorderPainter;
        }
    }

    System.Drawing.SizeF area = size;
    if (border != null)
    {
        border.Draw(group, location, area, 0f, canvas.GetGraphicsState(), false);
    }

    OverlayPainter overlay = GetChild(OverlayPainter.ElementName()) as OverlayPainter;
    if (overlay != null)
    {
        overlay.Draw(group, location, area, 0f, canvas.GetGraphicsState(), false);
    }

    canvas.AddElement(group);
}

/// <summary>
/// Defaults to 1 without an occurrence rule. An initial count of 0 becomes 1 only when the rule is
/// implicit. For example, initial 0 implicit gives 1, initial 0 explicit gives 0, and initial 3
/// gives 3.
/// </summary>
internal int GetRepeatCount()
{
    int count = 1;
    OccurrenceRule occurrence = FindElement(OccurrenceRule.ElementName()) as OccurrenceRule;
    if (occurrence != null)
    {
        count = occurrence.GetInitial() == 0 && occurrence.IsImplicit() ? 1 : occurrence.GetInitial();
    }

    return count;
}

internal override bool IsRenderable()
{
    return true;
}

}
/// <summary>
/// Serializes three records. ReadContent and WriteContent use the same order, header, body, footer,
/// which a round trip depends on.
/// </summary>
internal sealed class SerializableState : RecordBase
{

private HeaderRecord headerRecord = new HeaderRecord();

private BodyRecord bodyRecord = new BodyRecord();

private FooterRecord footerRecord = new FooterRecord();

public SerializableState()
{
}

protected override void ReadContent(System.IO.BinaryReader reader)
{
    headerRecord.ReadFrom(reader);
    bodyRecord.ReadFrom(reader);
    footerRecord.ReadFrom(reader);
}

protected override void WriteContent(System.IO.BinaryWriter writer)
{
    headerRecord.WriteTo(writer);
    bodyRecord.WriteTo(writer);
    footerRecord.WriteTo(writer);
}

}
internal sealed class PathSegmentFormatter3 : TypedSerializerBase<HorizontalPathSegment>
{

/// <summary>
/// Fills the format string with the segment's type letter and its X value, formatted by the
/// registry's float converter.
/// </summary>
public override string Format(HorizontalPathSegment segment, FormatProvider provider)
{
    string format = StringTable5.Lookup(-844747238);
    string letter = segment.PathSegTypeAsLetter;
    return string.Format(format, letter, ConverterRegistry.FormatValue<float>(segment.X));
}

}
internal sealed class EmptyBehavior : LayoutElement2
{
    /// <summary>
    /// Intentionally empty: this element needs no preparation.
    /// </summary>
    internal override void Prepare()
    {
    }
}
