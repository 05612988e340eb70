/*
 * Gathers several small helpers from a document and graphics pipeline. TableFrameLayout decodes
 * floating-table positioning from property modifiers, one modifier at a time, and then exposes the
 * stored distances, positions and anchors as named descriptor entries. FieldInstruction holds a
 * field's interned instruction name, parent, code page and argument segments. It escapes its
 * result and alternate text when they are assigned, and compares fields by the text UriFormatter
 * produces for them. The other types are a two-value binary record, a text-scaling operand, a
 * name-keyed command registry, an object-type selection, a record writer that serializes to a
 * stream, a shared lookup cache and a node that holds glyph groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Fields not set by ApplyTableProperty keep their defaults: the anchor and align fields start at
/// NullValue, and BuildEntries passes each field as it stands.
/// </summary>
internal sealed class TableFrameLayout : IResources
{
    private ScoreValue leftDistance;
    private ScoreValue rightDistance;
    private ScoreValue topDistance;
    private ScoreValue bottomDistance;
    private AbsolutePosition horizontalPosition;
    private AbsolutePosition verticalPosition;
    private Aspose.Doc.ML.WAnchorValue verticalAnchor = Aspose.Doc.ML.WAnchorValue.NullValue;
    private Aspose.Doc.ML.WAnchorValue horizontalAnchor = Aspose.Doc.ML.WAnchorValue.NullValue;
    private Aspose.Doc.ML.WxAlignType horizontalAlign = Aspose.Doc.ML.WxAlignType.NullValue;
    private Aspose.Doc.ML.WyAlignType verticalAlign = Aspose.Doc.ML.WyAlignType.NullValue;
    public TableFrameLayout()
    {
    }
    /// <summary>
    /// Returns true when the modifier's opcode is one of the handled cases and its value was
    /// stored. For any other opcode it returns false and leaves every field unchanged.
    /// </summary>
    internal bool ApplyTableProperty(SprmEntry entry)
    {
        bool handled = true;
        SprmOperation operation = (SprmOperation)entry.GetSprm().GetCode();
        switch (operation)
        {
            case SprmOperation.sprmTDxaFromText:
                // The distance is read as an unsigned 16-bit value from the first two operand
                // bytes, in platform byte order. For example, bytes 0x20 0x01 give 288 on a
                // little-endian machine.
                leftDistance = new ScoreValue((uint)System.BitConverter.ToUInt16(entry.ToBytes(), 0));
                break;
            case SprmOperation.sprmTDxaFromTextRight:
                rightDistance = new ScoreValue((uint)System.BitConverter.ToUInt16(entry.ToBytes(), 0));
                break;
            case SprmOperation.sprmTDyaFromText:
                topDistance = new ScoreValue((uint)System.BitConverter.ToUInt16(entry.ToBytes(), 0));
                break;
            case SprmOperation.sprmTDyaFromTextBottom:
                bottomDistance = new ScoreValue((uint)System.BitConverter.ToUInt16(entry.ToBytes(), 0));
                break;
            case SprmOperation.sprmTPc:
                {
                    // The position code packs two 2-bit fields: bits 7–6 select the horizontal
                    // anchor and bits 5–4 the vertical one. For example, 0x60 gives horizontal 1
                    // (Margin) and vertical 2 (Text).
                    byte positionCode = entry.ToBytes()[0];
                    // A field value of 3 matches no case, so the horizontal anchor keeps whatever
                    // value it had before.
                    switch ((positionCode & 192) >> 6)
                    {
                        case 0:
                            horizontalAnchor = Aspose.Doc.ML.WAnchorValue.Text;
                            break;
                        case 1:
                            horizontalAnchor = Aspose.Doc.ML.WAnchorValue.Margin;
                            break;
                        case 2:
                            horizontalAnchor = Aspose.Doc.ML.WAnchorValue.Page;
                            break;
                    }
                    // The vertical mapping uses a different order from the horizontal one: 0 is
                    // Margin, 1 is Page and 2 is Text. A value of 3 leaves the anchor unchanged.
                    switch ((positionCode & 48) >> 4)
                    {
                        case 0:
                            verticalAnchor = Aspose.Doc.ML.WAnchorValue.Margin;
                            break;
                        case 1:
                            verticalAnchor = Aspose.Doc.ML.WAnchorValue.Page;
                            break;
                        case 2:
                            verticalAnchor = Aspose.Doc.ML.WAnchorValue.Text;
                            break;
                    }
                    break;
                }
            case SprmOperation.sprmTDxaAbs:
                // The position is read as signed 16-bit and then widened, so it may be negative
                // here. For example, 0xFFFF becomes -1.
                horizontalPosition = new AbsolutePosition((int)System.BitConverter.ToInt16(entry.ToBytes(), 0));
                break;
            case SprmOperation.sprmTDyaAbs:
                verticalPosition = new AbsolutePosition((int)System.BitConverter.ToInt16(entry.ToBytes(), 0));
                break;
            default:
                handled = false;
                break;
        }
        return handled;
    }
    /// <summary>
    /// Builds a new array of ten descriptors, each pairing a decoded name with one field's current
    /// value. The order is fixed: the four distances, then the vertical and horizontal anchors,
    /// then each align followed by its position.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        System.Collections.Generic.List<ItemDescriptor2> entries = new System.Collections.Generic.List<ItemDescriptor2>();
        // Distance and position fields are cast to IIdentified2, while the anchor and align enums
        // go through CreateDescribed.
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663574), (IIdentified2)leftDistance));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663587), (IIdentified2)rightDistance));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663759), (IIdentified2)topDistance));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663769), (IIdentified2)bottomDistance));
        entries.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580663780), verticalAnchor));
        entries.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580663798), horizontalAnchor));
        entries.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580663681), horizontalAlign));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663699), (IIdentified2)horizontalPosition));
        entries.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580663719), verticalAlign));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663734), (IIdentified2)verticalPosition));
        ItemDescriptor2[] result = entries.ToArray();
        return result;
    }
    /// <summary>
    /// Returns an empty array, not null, so callers can enumerate the result without a null check.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
    internal void ProcessStyle(RtfContainer container, StyleCatalog2 catalog)
    {
    }
}
/// <summary>
/// Holds two 64-bit values but serializes each as a 32-bit field, with the second value stored
/// before the first.
/// </summary>
internal sealed class LongPairRecord : BinaryRecord10
{
    private long firstTimestamp;
    private long secondTimestamp;
    internal long GetFirstTimestamp()
    {
        long value = firstTimestamp;
        return value;
    }
    internal void SetFirstTimestamp(long value)
    {
        firstTimestamp = value;
    }
    internal long GetSecondTimestamp()
    {
        long value = secondTimestamp;
        return value;
    }
    internal void SetSecondTimestamp(long value)
    {
        secondTimestamp = value;
    }
    /// <summary>
    /// Reads the second value and then the first, matching the order in WriteContent so that a
    /// round trip restores each field. Both values are read as unsigned, so they come back in
    /// 0..4294967295.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        SetSecondTimestamp(BinaryHelper.ReadUInt32(reader));
        SetFirstTimestamp(BinaryHelper.ReadUInt32(reader));
    }
    /// <summary>
    /// Writes in the same order that ReadContent expects; swapping these two calls would exchange
    /// the fields after a round trip.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        BinaryHelper.WriteInt32(writer, GetSecondTimestamp());
        BinaryHelper.WriteInt32(writer, GetFirstTimestamp());
    }
}
internal sealed class FieldInstruction
{
    internal string Code;
    internal string Argument;
    internal IResourceProvider6 Parent;
    internal object Tag;
    internal System.Nullable<ushort> CodePage;
    internal bool IsLocked;
    internal System.Collections.Generic.List<System.Text.StringBuilder> Segments = new System.Collections.Generic.List<System.Text.StringBuilder>();
    /// <summary>
    /// Starts as an interned empty string, so Instruction itself is never null.
    /// </summary>
    internal InternedName Instruction = InternedName.Intern(string.Empty);
    private string resultText = string.Empty;
    private string altText = string.Empty;
    public FieldInstruction()
    {
    }
    /// <summary>
    /// Maps the instruction name to an endpoint. A null or unrecognised name gives an empty
    /// EndpointSpec. One name hands the first segment to TemplateParser and acts on the parse
    /// result, and six other names build a spec from the instruction, parent and code page.
    /// </summary>
    internal EndpointSpec Resolve()
    {
        string name = Instruction.GetValue();
        if (name == null)
        {
            return new EndpointSpec();
        }
        // This branch reads Segments[0], so it needs at least one segment; with an empty list the
        // indexer throws ArgumentOutOfRangeException.
        if (name == StringDecoder2.GetString(1580707230))
        {
            Maybe<FieldInstruction> parsed = new TemplateParser().Parse(Segments[0].ToString());
            if (parsed.IsPresent())
            {
                return new EndpointSpec();
            }
            return parsed.GetValue().Resolve();
        }
        if (name == StringDecoder2.GetString(1580694207)
            || name == StringDecoder2.GetString(1580374550)
            || name == StringDecoder2.GetString(1580374582)
            || name == StringDecoder2.GetString(1580374568)
            || name == StringDecoder2.GetString(1580484339)
            || name == StringDecoder2.GetString(1580374591))
        {
            // All six names share the same spec construction, with no typed key.
            return new EndpointSpec(Instruction, Parent, CodePage, (TypedKey)null);
        }
        return new EndpointSpec();
    }
    internal bool IsInstructionEmpty()
    {
        bool result = Instruction.IsBuiltIn();
        return result;
    }
    internal bool IsSimpleField()
    {
        // A field with no parent, whose parent's reader is Unsupported, or that is locked counts
        // as simple whatever its instruction is.
        if (Parent == null || Parent.GetReader() == ErrorCategory.Unsupported || IsLocked)
        {
            return true;
        }
        // In every other case, only the Sftp protocol instruction counts as simple.
        return Instruction.Equals(Config2.Protocols.Sftp);
    }
    internal bool HasAnyText()
    {
        // Result text is checked first; alt text is consulted only when the result text is null or
        // empty.
        if (!string.IsNullOrEmpty(GetResultText()))
        {
            return true;
        }
        bool hasAltText = !string.IsNullOrEmpty(GetAltText());
        return hasAltText;
    }
    internal string GetResultText()
    {
        string value = resultText;
        return value;
    }
    /// <summary>
    /// Stores an escaped copy rather than the input: each code point passes through UriEscaper in
    /// default mode, so GetResultText returns the escaped form. The cursor is advanced once before
    /// the loop so that it sits on the first code point.
    /// </summary>
    internal void SetResultText(string value)
    {
        System.Text.StringBuilder builder = StringBuilderPool.Rent();
        CharCursor3 cursor = new CharCursor3(value);
        cursor.Advance();
        while (!cursor.AtEnd())
        {
            builder.Append(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.DefaultMode));
            cursor.Advance();
        }
        // The string is taken before the builder goes back to the pool, because after Return the
        // builder belongs to the pool again.
        string escaped = builder.ToString();
        StringBuilderPool.Return(builder);
        resultText = escaped;
    }
    internal string GetAltText()
    {
        string value = altText;
        return value;
    }
    /// <summary>
    /// Applies the same code-point escaping as SetResultText, here to the alternate text.
    /// </summary>
    internal void SetAltText(string value)
    {
        System.Text.StringBuilder builder = StringBuilderPool.Rent();
        CharCursor3 cursor = new CharCursor3(value);
        cursor.Advance();
        while (!cursor.AtEnd())
        {
            builder.Append(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.DefaultMode));
            cursor.Advance();
        }
        string escaped = builder.ToString();
        StringBuilderPool.Return(builder);
        altText = escaped;
    }
    /// <summary>
    /// Removes the last segment and does nothing when there are none. It keeps the segment when an
    /// Sftp instruction has exactly one segment that LocaleChecks treats as a short script code.
    /// </summary>
    internal void TrimLastSegment()
    {
        if (Segments.Count == 0)
        {
            return;
        }
        if (Instruction.Equals(Config2.Protocols.Sftp))
        {
            if (Segments.Count == 1)
            {
                if (LocaleChecks.IsShortScriptCode(Segments[0].ToString()))
                {
                    return;
                }
            }
        }
        Segments.RemoveAt(Segments.Count - 1);
    }
    /// <summary>
    /// Passing null, or an object that is not a FieldInstruction, gives false through
    /// MatchesFieldOptions. Options are excluded from the comparison.
    /// </summary>
    public override bool Equals(object other)
    {
        bool result = MatchesField(other as FieldInstruction);
        return result;
    }
    public bool MatchesField(FieldInstruction other)
    {
        bool result = MatchesFieldOptions(other, false);
        return result;
    }
    /// <summary>
    /// Returns true when both fields format to the same UriFormatter string; includeOptions decides
    /// whether options take part. When both references are the same object, the method returns true
    /// without formatting.
    /// </summary>
    public bool MatchesFieldOptions(FieldInstruction other, bool includeOptions)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        UriFormatter formatter = new UriFormatter();
        return string.Equals(formatter.FormatUri(this, includeOptions), formatter.FormatUri(other, includeOptions));
    }
    /// <summary>
    /// The hash uses the same option-free formatting as Equals, so fields that are equal also hash
    /// equally.
    /// </summary>
    public override int GetHashCode()
    {
        UriFormatter formatter = new UriFormatter();
        int hash = formatter.FormatUri(this, false).GetHashCode();
        return hash;
    }
}
internal sealed class DefaultValueSource : IResultProvider3
{
    [System.Runtime.CompilerServices.SpecialName]
    public FontConfig GetResult()
    {
        return default(FontConfig);
    }
}
internal sealed class ByteBufferFiller : ImageDataReader
{
    /// <summary>
    /// Decodes pixelStride samples and keeps only the first byte of each in row[0..pixelStride-1].
    /// Each call advances rowOffset by one; when it reaches rowBytes, PadRow runs if rowBytes is
    /// below paddedRowBytes, and the counter restarts. For example, with rowBytes 3 and
    /// paddedRowBytes 4, the third call pads and resets the counter to 0.
    /// </summary>
    public override void ReadRow(byte[] row)
    {
        for (int index = 0; index < pixelStride; index++)
        {
            decoder.ReadFrom(pixelBuffer);
            row[index] = pixelBuffer[0];
        }
        rowOffset++;
        if (rowOffset == rowBytes)
        {
            if (rowBytes < paddedRowBytes)
            {
                PadRow();
            }
            rowOffset = 0;
        }
    }
}
internal sealed partial class TextScalingOperand : OperatorBase
{
    private double scale;
    /// <summary>
    /// Chains to the parameterless constructor before it stores the value.
    /// </summary>
    public TextScalingOperand(double value) : this()
    {
        SetValue(value);
    }
    public double GetValue()
    {
        double value = scale;
        return value;
    }
    private void SetValue(double value)
    {
        scale = value;
    }
    /// <summary>
    /// Accepts exactly one operand and stores its value as a double. Any other count, including
    /// zero or two, leaves scale unchanged and sets enabled to false.
    /// </summary>
    public override void SetOperators(System.Collections.Generic.IList<PdfValue> operands)
    {
        if (operands.Count == 1)
        {
            PdfValue operand = operands[0];
            double value = operand.GetDouble();
            SetValue(value);
            return;
        }
        enabled = false;
    }
    protected override void WriteOperands(IByteWriter writer)
    {
        WriteReal(writer, GetValue());
    }
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        ITextState textState = renderer.GetCanvas().GetTextState();
        textState.SetWordSpacing(GetValue());
    }
    /// <summary>
    /// Wraps this operand in a SetHorizontalTextScaling operator tagged with the given index.
    /// </summary>
    public override DraneZo.Operator GetOperator(int index)
    {
        DraneZo.Operators.SetHorizontalTextScaling result = new DraneZo.Operators.SetHorizontalTextScaling(index, this);
        return result;
    }
    /// <summary>
    /// Writes the value first, then a space, then the operator name, so the operand comes before
    /// the operator.
    /// </summary>
    public override void AppendTo(System.Text.StringBuilder builder)
    {
        builder.Append(OperatorBase.FormatReal(GetValue())).Append(' ');
        builder.Append(GetName());
    }
}
internal sealed class NamedRegistry2
{
    /// <summary>
    /// Keys are the names returned by each command's GetName.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, EmbeddedResourceCommand> commands = new System.Collections.Generic.Dictionary<string, EmbeddedResourceCommand>();
    internal NamedRegistry2()
    {
    }
    public void Register(EmbeddedResourceCommand command)
    {
        // Dictionary.Add throws ArgumentException when the name is already registered; use
        // Unregister first to replace a command.
        commands.Add(command.GetName(), command);
    }
    public void Unregister(string name)
    {
        // Removing a name that is not registered does nothing.
        commands.Remove(name);
    }
    internal bool TryGet(string name, out EmbeddedResourceCommand command)
    {
        bool found = commands.TryGetValue(name, out command);
        return found;
    }
    /// <summary>
    /// Returns the dictionary's live key view. It reflects later Register and Unregister calls, and
    /// changing the registry while enumerating the view throws.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, EmbeddedResourceCommand>.KeyCollection GetKeys()
    {
        System.Collections.Generic.Dictionary<string, EmbeddedResourceCommand>.KeyCollection keys = commands.Keys;
        return keys;
    }
}
internal sealed class FinishingStep : GuardedOperation
{
    protected override void Execute()
    {
        GetState().Finish();
    }
}
/// <summary>
/// Holds up to four bindings, one per object kind, which are filled by ApplyAttribute or the
/// setters.
/// </summary>
internal sealed class ObjectSelection : GraphicsObjectBase
{
    private NodeBinding2 textObjects;
    private NodeBinding2 vectorObjects;
    private NodeBinding2 rasterObjects;
    private NodeBinding2 allObjects;
    public override void Accept(IGraphicsContext3 context)
    {
        // The cast throws InvalidCastException when the context is not an ITableModel.
        ITableModel table = (ITableModel)context;
        ObjectTarget target;
        // Only the first non-null binding is applied, in the order text, vector, raster, all; each
        // branch returns before the later ones run.
        if (textObjects != null)
        {
            int textValue = GraphicsObjectBase.GetIntScalar(textObjects);
            table.CurrentRow().GetTextTargets().Include((ObjectTarget)textValue);
            return;
        }
        if (vectorObjects != null)
        {
            int vectorValue = GraphicsObjectBase.GetIntScalar(vectorObjects);
            table.CurrentRow().GetVectorTargets().Include((ObjectTarget)vectorValue);
            return;
        }
        if (rasterObjects != null)
        {
            int rasterValue = GraphicsObjectBase.GetIntScalar(rasterObjects);
            table.CurrentRow().GetRasterTargets().Include((ObjectTarget)rasterValue);
            return;
        }
        // The all-types binding is used only when the other three are null, and it adds the same
        // target to the text, vector and raster sets.
        if (allObjects != null)
        {
            target = (ObjectTarget)GraphicsObjectBase.GetIntScalar(allObjects);
            table.CurrentRow().GetTextTargets().Include(target);
            table.CurrentRow().GetVectorTargets().Include(target);
            table.CurrentRow().GetRasterTargets().Include(target);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        // Formats the same byte value that WriteTo emits after the attributes.
        return GraphicsObjectBase.ToHexString(126);
    }
    /// <summary>
    /// Writes the four bindings in a fixed order and then the command byte, so the attributes
    /// always come before the command.
    /// </summary>
    public override void WriteTo(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(textObjects, writer);
        GraphicsObjectBase.WriteAttribute(vectorObjects, writer);
        GraphicsObjectBase.WriteAttribute(rasterObjects, writer);
        GraphicsObjectBase.WriteAttribute(allObjects, writer);
        writer.WriteByte(126);
    }
    /// <summary>
    /// Each check is independent: a binding whose link is one of the four parameters replaces the
    /// earlier binding for that slot. Bindings with any other link are ignored.
    /// </summary>
    internal protected override void ApplyAttribute(NodeBinding2 binding)
    {
        if (binding.GetLink() == PclParameter.TextObjects)
        {
            textObjects = binding;
        }
        if (binding.GetLink() == PclParameter.VectorObjects)
        {
            vectorObjects = binding;
        }
        if (binding.GetLink() == PclParameter.RasterObjects)
        {
            rasterObjects = binding;
        }
        if (binding.GetLink() == PclParameter.AllObjectTypes)
        {
            allObjects = binding;
        }
    }
    public NodeBinding2 GetTextObjects()
    {
        NodeBinding2 binding = textObjects;
        return binding;
    }
    public void SetTextObjects(NodeBinding2 binding)
    {
        textObjects = binding;
    }
    public NodeBinding2 GetVectorObjects()
    {
        NodeBinding2 binding = vectorObjects;
        return binding;
    }
    public void SetVectorObjects(NodeBinding2 binding)
    {
        vectorObjects = binding;
    }
    public NodeBinding2 GetRasterObjects()
    {
        NodeBinding2 binding = rasterObjects;
        return binding;
    }
    public void SetRasterObjects(NodeBinding2 binding)
    {
        rasterObjects = binding;
    }
    public NodeBinding2 GetAllObjects()
    {
        NodeBinding2 binding = allObjects;
        return binding;
    }
    public void SetAllObjects(NodeBinding2 binding)
    {
        allObjects = binding;
    }
}
internal abstract class RecordWriter2
{
    internal abstract void WriteTo(BinaryPrimitiveWriter writer);
    /// <summary>
    /// The writer is neither flushed nor disposed here, and the stream is returned without
    /// rewinding its position.
    /// </summary>
    internal System.IO.MemoryStream SerializeToStream()
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(stream);
        WriteTo(writer);
        return stream;
    }
}
internal abstract class LookupCache<T0, T1>
{
    /// <summary>
    /// C# gives each closed generic type its own copy of this field and of syncRoot, so every pair
    /// of T0 and T1 gets a separate instance.
    /// </summary>
    private static ThreadLocalCache<T0, T1> instance;
    protected abstract System.Collections.Generic.Dictionary<T0, T1> GetStorage();
    protected static readonly object syncRoot = new object();
    /// <summary>
    /// Creates the instance lazily with double-checked locking. The second null check inside the
    /// lock stops two threads that both saw null from creating two instances.
    /// </summary>
    public static LookupCache<T0, T1> GetInstance()
    {
        if (LookupCache<T0, T1>.instance == null)
        {
            lock (syncRoot)
            {
                if (LookupCache<T0, T1>.instance == null)
                {
                    LookupCache<T0, T1>.instance = new ThreadLocalCache<T0, T1>();
                }
            }
        }
        return LookupCache<T0, T1>.instance;
    }
    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a missing key; call Contains first
    /// when the key may be absent.
    /// </summary>
    public T1 Lookup(T0 key)
    {
        T1 value = GetStorage()[key];
        return value;
    }
    public void Store(T0 key, T1 value)
    {
        // Overwrites an existing entry instead of throwing on a duplicate key.
        GetStorage()[key] = value;
    }
    public bool Contains(T0 key)
    {
        bool found = GetStorage().ContainsKey(key);
        return found;
    }
    public void Remove(T0 key)
    {
        // Removing a missing key does nothing.
        GetStorage().Remove(key);
    }
    public void Clear4()
    {
        GetStorage().Clear();
    }
}
internal sealed class IndexedGroupNode : NamedEntry2
{
    private GlyphRangeTable header;
    private System.Collections.Generic.List<System.Collections.Generic.List<ushort>> groups = new System.Collections.Generic.List<System.Collections.Generic.List<ushort>>();
    internal IndexedGroupNode(long offset, int length) : base(offset, length)
    {
    }
    public GlyphRangeTable GetHeader()
    {
        GlyphRangeTable value = header;
        return value;
    }
    /// <summary>
    /// Returns the list itself rather than a copy, so changes made through it change this node's
    /// groups.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<ushort>> GetGroups()
    {
        System.Collections.Generic.List<System.Collections.Generic.List<ushort>> value = groups;
        return value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetName()
    {
        return StringDecoder2.GetString(1580480279);
    }
}
