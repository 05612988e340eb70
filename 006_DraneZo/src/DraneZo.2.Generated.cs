/*
 * Holds small pieces of a larger program that work independently of one another. Handlers take
 * operands from an ExecutionContext and act on them. ControlLayoutBinder binds declared names to
 * values in a scope. SizeLayoutWriter writes a page description as nested XML elements. LzDecoder
 * rebuilds a row of bytes from run-length commands laid over the previous row. Several classes
 * expose name/value tables through GetTablesA and GetTablesB, and the rest are plain holders or
 * tree nodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

/// <summary>
/// Handler that takes an integer offset and a record from the execution context and writes the
/// offset into that record.
/// </summary>
[Serializable]
internal sealed class DocumentWriteHandler : ComponentRegistry6
{
    private bool initialized = false;

    public DocumentWriteHandler()
    {
        // `initialized` is still false when this constructor body runs, so the allowed operand
        // types are always set here. The serialization constructor below leaves them unset.
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public DocumentWriteHandler(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231234);
    }

    private void InitializeAllowedTypes()
    {
        // Operand types accepted by this handler, listed in the same order that Process reads them
        // from the context.
        allowedTypes = new Type[] { typeof(RecordBase2), typeof(IntegerValue6) };
    }

    public override bool Process(ExecutionContext context)
    {
        // The offset comes from PeekSsp and the record from PeekJgd, so both operands must already
        // be on the context before Process is called.
        IntegerValue6 offset = context.PeekSsp();
        RecordBase2 record = context.PeekJgd();
        try
        {
            record.WriteOffset(offset.GetIntValue());
        }
        catch (IOException)
        {
            // An IOException from the write is not rethrown; it is reported through
            // ProtocolMessage, and the handler still returns true.
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        return true;
    }
}

[Serializable]
internal sealed class DefaultStatusHandler : DescriptorBase3
{
    public override string GetDisplayName()
    {
        return StringDecoder2.GetString(1581232426);
    }
}

/// <summary>
/// Handler that copies an enabled flag from the execution context into the inherited isEnabled2
/// field.
/// </summary>
[Serializable]
internal sealed class ItemSelectionHandler : ConfigurableComponent
{
    private bool initialized = false;

    public ItemSelectionHandler()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public ItemSelectionHandler(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581232096);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(SerializableFlag) };
    }

    public override bool Process(ExecutionContext context)
    {
        // Takes the flag object from PeekTmr and stores only its boolean result, not the object
        // itself.
        isEnabled2 = context.PeekTmr().GetEnabled();
        return true;
    }
}

internal static class StringExtensions2
{
    /// <summary>
    /// Returns the character at `index`, or '\0' when `index` is past the end. For "ab", index 1
    /// gives 'b' and index 2 gives '\0'. An empty string gives '\0' for index 0. A negative index
    /// passes the check and reaches the indexer, which throws IndexOutOfRangeException.
    /// </summary>
    internal static char CharAtOrNul(this string text, int index)
    {
        if (index <= text.Length - 1)
        {
            return text[index];
        }
        return '\0';
    }
}

internal sealed class IntegerPropertyProvider : IntegerValue7
{
    /// <summary>
    /// Returns one property entry whose value is the current integer from GetValue, formatted as
    /// decimal text.
    /// </summary>
    public override PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        int value = GetValue();
        entries[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), value.ToString());
        return entries;
    }

    public override ConfigNode2[] GetTablesB()
    {
        // Has no child tables, so an empty array is returned rather than null.
        return new ConfigNode2[0];
    }
}

/// <summary>
/// Report element that writes nothing in its begin and body steps; only its end step does any work.
/// </summary>
internal sealed class NoOpViewNode : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580695159);
    }

    public override void EmitEnd()
    {
        // Passes this element to LoadBindings when emission finishes.
        LoadBindings(this);
    }

    public override void EmitBody(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}

/// <summary>
/// Binds the names in a variable declaration. Initialize turns each declarator into a BindingEntry
/// once, and Emit then walks those entries in declarator order against the current scope.
/// </summary>
internal sealed class ControlLayoutBinder : WrapperBase<VariableDeclarationNode>
{
    private BindingEntry[] entries = Array.Empty<BindingEntry>();

    public ControlLayoutBinder(VariableDeclarationNode node) : base(node)
    {
    }

    protected override void Initialize(EvaluationContext2 context)
    {
        // One entry per declarator, so the array index matches the declarator index.
        entries = new BindingEntry[Node.GetDeclarators().Count];
        for (int i = 0; i < entries.Length; i++)
        {
            DeclaratorNode declarator = Node.GetDeclarators()[i];
            ExpressionBase target = null;
            ReferenceExpression reference;
            ExpressionBase initializer = null;
            DeclarationSource pattern = null;
            // A left side that is a DeclarationSource is kept as a pattern. Any other left side
            // must be an IdentifierExpression2, and the cast throws if it is not.
            DeclarationSource source = declarator.Left() as DeclarationSource;
            if (source != null)
            {
                pattern = source;
            }
            else
            {
                target = ExpressionBase.Create((IdentifierExpression2)declarator.Left());
            }
            if (declarator.Right() != null)
            {
                initializer = ExpressionBase.Create(declarator.Right());
            }
            reference = target as ReferenceExpression;
            BindingEntry entry = new BindingEntry();
            entry.primarySource = target;
            entry.directHandler = pattern;
            entry.owner = reference;
            // Set only for an identifier target whose reference reports the unresolved kind. Emit
            // passes it on to named evaluation.
            entry.isUnresolved = reference != null && reference.IsUnresolvedKind();
            entry.secondarySource = initializer;
            entries[i] = entry;
        }
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        Context6 scope = context.Scope;
        foreach (BindingEntry entry in entries)
        {
            // Non-Var declarations with an identifier target always get a binding: Undefined when
            // there is no initializer, otherwise the initializer's value. They skip the rest of
            // the loop body.
            if (Node.GetDeclarationKind() != DeclarationKind.Var)
            {
                if (entry.primarySource != null)
                {
                    Reference reference = (Reference)entry.primarySource.EvaluateReference(context);
                    ScriptValue2 value = ScriptValue2.Undefined;
                    if (entry.secondarySource != null)
                    {
                        // If the initializer's syntax is a ListBackedPropertyHost, the produced
                        // value is named after the binding's key before it is stored.
                        value = entry.secondarySource.Resolve(context).ToValue();
                        if (ConverterHelper.IsInstanceOf<ListBackedPropertyHost>(entry.secondarySource.Syntax))
                        {
                            ((BindingResult2)value).SetFunctionName(reference.GetKey(), null, false);
                        }
                    }
                    reference.WriteBinding(value);
                    // The reference is registered with the scope only after its value has been
                    // written.
                    scope.Declarations.Register(reference);
                    continue;
                }
            }
            // From here on only entries with an initializer do anything. A Var declarator without
            // one, or a pattern without one, is skipped.
            if (entry.secondarySource != null)
            {
                if (entry.directHandler != null)
                {
                    // Patterns in non-Var declarations bind into the lexical environment. Var
                    // patterns pass null, and the final argument tells EvaluateTarget which of the
                    // two cases applies.
                    DataValueBase environment = Node.GetDeclarationKind() != DeclarationKind.Var ? scope.GetLexicalScope().Environment : null;
                    ScriptValue2 value = entry.secondarySource.Resolve(context);
                    CallResolver.EvaluateTarget(context, entry.directHandler, value, environment, Node.GetDeclarationKind() != DeclarationKind.Var);
                }
                else if (entry.owner == null || NamedEvaluation.Evaluator.TryEvaluate(context, entry.owner, entry.secondarySource, entry.isUnresolved) == null)
                {
                    // Reached when there is no reference owner, or when named evaluation returns
                    // null. The value is then computed and bound directly in the variable
                    // environment.
                    if (entry.primarySource != null)
                    {
                        Reference reference = (Reference)entry.primarySource.EvaluateReference(context);
                        // The reference is pointed at the variable environment before the
                        // initializer runs and before InitializeBinding stores the value.
                        reference.ApplyEnvironment(scope.GetVariableEnvironment());
                        ScriptValue2 value = entry.secondarySource.Resolve(context).ToValue();
                        if (ConverterHelper.IsInstanceOf<ListBackedPropertyHost>(entry.secondarySource.Syntax))
                        {
                            ((BindingResult2)value).SetFunctionName(reference.GetKey(), null, false);
                        }
                        scope.InitializeBinding(reference, value);
                        scope.Declarations.Register(reference);
                    }
                }
            }
        }
        // Emit returns the same default state every time; its work shows up only as changes to the
        // scope.
        return GraphicsState6.GetDefault();
    }

    /// <summary>
    /// Per-declarator data built by Initialize. Either primarySource (identifier target) or
    /// directHandler (pattern) is set, never both.
    /// </summary>
    private sealed class BindingEntry
    {
        internal ExpressionBase primarySource;
        internal DeclarationSource directHandler;
        internal ExpressionBase secondarySource;
        internal ReferenceExpression owner;
        internal bool isUnresolved;
    }
}

/// <summary>
/// Walks the entries of a collection opened from a stream. Call Advance first, and use ReadString
/// or WriteTo only while Advance has just returned true.
/// </summary>
internal sealed class StreamEntryReader
{
    private readonly IResourceCollection2 collection;
    private readonly IEnumerator<ICodeHolder> enumerator;

    public StreamEntryReader(ResourceProvider3 provider, Stream stream)
    {
        // The collection is opened once here, and the constructor takes one enumerator over it
        // that all later calls share.
        collection = provider.Open(stream);
        enumerator = collection.GetEnumerator();
    }

    internal string ReadString()
    {
        return GetCurrent().GetText();
    }

    private ICodeHolder GetCurrent()
    {
        return enumerator.Current;
    }

    public bool Advance()
    {
        return enumerator.MoveNext();
    }

    /// <summary>
    /// Copies the current entry into a new MemoryStream and rewinds it to position 0, so the caller
    /// can read from the start.
    /// </summary>
    public MemoryStream ReadToMemory()
    {
        MemoryStream stream = new MemoryStream();
        WriteTo(stream);
        stream.Position = 0L;
        return stream;
    }

    public void WriteTo(Stream stream)
    {
        GetCurrent().Save(stream);
    }
}

/// <summary>
/// Writes a page description as XML: a header, then feature elements that hold options, properties
/// and typed values. Each helper opens an element with a name attribute and leaves it for the
/// caller to close.
/// </summary>
internal static class SizeLayoutWriter
{
    public static void WriteDocument(SafeXmlWriter writer, SizeF size, bool flag)
    {
        // The order is fixed: header, page size, orientation, mode, then the document is closed.
        WriteHeader(writer);
        WritePageSize(writer, size);
        WriteOrientation(writer, size);
        WriteMode(writer, flag);
        writer.EndDocument();
    }

    /// <summary>
    /// Writes only the header, with no features.
    /// </summary>
    public static void WriteEmptyDocument(SafeXmlWriter writer)
    {
        WriteHeader(writer);
        writer.EndDocument();
    }

    private static void WriteHeader(SafeXmlWriter writer)
    {
        writer.StartDocument(StringDecoder2.GetString(1580242023));
        writer.WriteAttributeString(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580726572));
        writer.WriteAttributeString(StringDecoder2.GetString(1580241933), StringDecoder2.GetString(1580241949));
        writer.WriteAttributeString(StringDecoder2.GetString(1580465500), StringDecoder2.GetString(1580714760));
        writer.WriteAttributeString(StringDecoder2.GetString(1580242156), StringDecoder2.GetString(1580242172));
        writer.WriteAttributeString(StringDecoder2.GetString(1580242069), StringDecoder2.GetString(1580242086));
        writer.WriteAttributeString(StringDecoder2.GetString(1580242715), StringDecoder2.GetString(1580242731));
    }

    private static void WritePageSize(SafeXmlWriter writer, SizeF size)
    {
        // A page counts as landscape only when it is strictly wider than tall; a square page is
        // portrait. The shorter side is always written as the width. For example, 842 by 595
        // points is landscape, so width comes from 595 and height from 842.
        bool landscape = size.Width > size.Height;
        int width = landscape ? UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Height) : UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Width);
        int height = landscape ? UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Width) : UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Height);
        StartFeature(writer, StringDecoder2.GetString(1580242939));
        // The option name comes from PaperSizes3.FindPaperName for the unswapped size.
        StartOption(writer, PaperSizes3.FindPaperName(size));
        StartProperty(writer, StringDecoder2.GetString(1580242819));
        WriteValue(writer, StringDecoder2.GetString(1580242858), width.ToString());
        // Closes the first property; the value element inside it closed itself in WriteValue.
        writer.EndElement();
        StartProperty(writer, StringDecoder2.GetString(1580242868));
        WriteValue(writer, StringDecoder2.GetString(1580242858), height.ToString());
        writer.EndElement();
        // These two calls close the option and then the feature, matching StartOption and
        // StartFeature above.
        writer.EndElement();
        writer.EndElement();
    }

    private static void WriteOrientation(SafeXmlWriter writer, SizeF size)
    {
        bool landscape = size.Width > size.Height;
        StartFeature(writer, StringDecoder2.GetString(1580242526));
        // Same landscape test as WritePageSize, so the orientation always agrees with how width
        // and height were written.
        StartOption(writer, landscape ? StringDecoder2.GetString(1580242445) : StringDecoder2.GetString(1580242528));
        writer.EndElement();
        writer.EndElement();
    }

    private static void WriteMode(SafeXmlWriter writer, bool flag)
    {
        // The flag picks which feature name is written; the option inside it is the same in both
        // cases.
        StartFeature(writer, flag ? StringDecoder2.GetString(1580242471) : StringDecoder2.GetString(1580242457));
        StartOption(writer, StringDecoder2.GetString(1580242636));
        writer.EndElement();
        writer.EndElement();
    }

    private static void StartFeature(SafeXmlWriter writer, string name)
    {
        writer.StartElement(StringDecoder2.GetString(1580242651));
        writer.WriteAttributeString(StringDecoder2.GetString(1580696750), name);
    }

    private static void StartOption(SafeXmlWriter writer, string name)
    {
        writer.StartElement(StringDecoder2.GetString(1580242661));
        writer.WriteAttributeString(StringDecoder2.GetString(1580696750), name);
    }

    private static void StartProperty(SafeXmlWriter writer, string name)
    {
        writer.StartElement(StringDecoder2.GetString(1580242676));
        writer.WriteAttributeString(StringDecoder2.GetString(1580696750), name);
    }

    /// <summary>
    /// Writes a complete, closed element: a type attribute and then the text content.
    /// </summary>
    private static void WriteValue(SafeXmlWriter writer, string type, string text)
    {
        writer.StartElement(StringDecoder2.GetString(1580242591));
        writer.WriteAttributeString(StringDecoder2.GetString(1580465556), type);
        writer.WriteString(text);
        writer.EndElement();
    }
}

internal sealed partial class PageSizeCatalog : GroupNode3, IRenderable3, IRenderable, INamed3
{
    public sealed partial class PageSizeOption : EnumBase
    {
        /// <summary>
        /// Fixed set of page size choices, each built from a decoded name.
        /// </summary>
        public static readonly PageSizeOption Letter = new PageSizeOption(StringDecoder2.GetString(1581248209));
        public static readonly PageSizeOption Legal = new PageSizeOption(StringDecoder2.GetString(1581248249));
        public static readonly PageSizeOption A4 = new PageSizeOption(StringDecoder2.GetString(1581248152));
        public static readonly PageSizeOption A3 = new PageSizeOption(StringDecoder2.GetString(1581248191));
        public static readonly PageSizeOption Custom = new PageSizeOption(StringDecoder2.GetString(1581226900));
    }
}

/// <summary>
/// Tree node for a for-of loop: the iterable expression, the loop binding, the body and an await
/// flag. The fields are set only through its constructor.
/// </summary>
internal sealed class ForOfNode : FillableResource
{
    private ElementBase iterable;
    private ListBackedPropertyHost binding;
    private FillableResource body;
    private bool isAwait;

    public ForOfNode(ElementBase iterable, ListBackedPropertyHost binding, FillableResource body, bool isAwait) : base(NodeKind5.ForOfStatement)
    {
        SetIterable(iterable);
        SetBinding(binding);
        SetBody(body);
        SetIsAwait(isAwait);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetIterable()
    {
        return iterable;
    }

    private void SetIterable(ElementBase value)
    {
        iterable = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetBinding()
    {
        return binding;
    }

    private void SetBinding(ListBackedPropertyHost value)
    {
        binding = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal FillableResource GetBody()
    {
        return body;
    }

    private void SetBody(FillableResource value)
    {
        body = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool GetIsAwait()
    {
        return isAwait;
    }

    private void SetIsAwait(bool value)
    {
        isAwait = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private ForOfNode Create(ElementBase iterable, ListBackedPropertyHost binding, FillableResource body)
    {
        // Builds a replacement node with new children but keeps this node's await flag.
        return new ForOfNode(iterable, binding, body, GetIsAwait());
    }

    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // Hands over the children in the order iterable, binding, body.
        return enumerator.NextOfThree(GetIterable(), GetBinding(), GetBody());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitOperator(this);
    }

    public ForOfNode Update(ElementBase iterable, ListBackedPropertyHost binding, FillableResource body)
    {
        // If all three children are the same instances, the node itself is returned and nothing is
        // allocated. Otherwise a new node is built, and this one is left unchanged.
        if (ReferenceEquals(iterable, GetIterable()) && ReferenceEquals(binding, GetBinding()) && ReferenceEquals(body, GetBody()))
        {
            return this;
        }
        return Create(iterable, binding, body);
    }
}

internal sealed class AttributeNode : NamedResource3
{
    private readonly string value;

    internal AttributeNode(GenerationContext context, string value) : base(context)
    {
        this.value = value;
    }

    [SkipPort(true)]
    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580293431), value);
    }

    internal override string GetName15()
    {
        return StringDecoder2.GetString(1580293906);
    }
}

/// <summary>
/// Rebuilds one row of bytes from commands that overwrite chosen spans of the previous row held in
/// `state`. Each control byte gives a literal run length in its top 3 bits (1 to 8 bytes) and, in
/// its low 5 bits, how many bytes to keep unchanged first.
/// </summary>
internal sealed class LzDecoder
{
    public static int Decode(IStreamState state, byte[] data, int count, BinaryWriterWrapper writer)
    {
        // Same as the overload below, starting at offset 0.
        return Decode(state, data, 0, count, writer);
    }

    public static int Decode(IStreamState state, byte[] data, int offset, int count, BinaryWriterWrapper writer)
    {
        // Input shorter than 2 bytes returns 0 and leaves `state` untouched.
        if (data.Length < 2)
        {
            return 0;
        }
        if (offset > data.Length)
        {
            throw new SystemException(StringDecoder2.GetString(1581189271));
        }
        // A count that runs past the array is cut back to the bytes that remain after `offset`.
        if (offset + count > data.Length)
        {
            count = data.Length - offset;
        }
        // Output starts as a copy of the previous row, so skipped bytes keep their previous
        // values.
        byte[] output = new byte[state.GetBuffer().Length];
        Array.Copy(state.GetBuffer(), output, state.GetBuffer().Length);
        int outPos = 0;
        int inPos = 0;
        // Stops when input is used up or the output position reaches the row length in `state`.
        while (inPos < count && outPos < state.GetLength())
        {
            int control = data[offset + inPos] & 255;
            inPos++;
            // Example: control 0x45 (69) gives runLength (69 >> 5) + 1 = 3 and skip 69 & 31 = 5.
            int runLength = (control >> 5) + 1;
            int skip = control & 31;
            // A skip of 31 continues in extension bytes that are added to it. A 255 byte asks for
            // another one, so 31, 255, 10 gives a skip of 296.
            if (skip == 31)
            {
                // Extension bytes are checked against the clamped count, not against the whole
                // array.
                if (inPos > count - 1)
                {
                    break;
                }
                int extra = data[offset + inPos] & 255;
                inPos++;
                skip += extra;
                while (extra == 255)
                {
                    if (inPos > count - 1)
                    {
                        // Leaves only the extension loop. The skip read so far is still used.
                        break;
                    }
                    extra = data[offset + inPos] & 255;
                    skip += extra;
                    inPos++;
                }
            }
            // A literal run is never longer than the input bytes left.
            if (runLength > count - inPos)
            {
                runLength = count - inPos;
            }
            // A skip that would pass the row length ends decoding; no more bytes are copied.
            if (outPos + skip > state.GetLength())
            {
                break;
            }
            outPos += skip;
            if (outPos + runLength > state.GetLength())
            {
                // A run that would cross the row end is shortened to fit.
                runLength = state.GetLength() - outPos;
            }
            Array.Copy(data, offset + inPos, output, outPos, runLength);
            inPos += runLength;
            outPos += runLength;
        }
        // A separate copy of the decoded row is handed to a PendingRow, so later writes to the
        // buffer do not change it.
        byte[] snapshot = new byte[output.Length];
        Array.Copy(output, snapshot, output.Length);
        state.SetTag(new RasterEncoder2.PendingRow(state, snapshot));
        // The old length is saved before `state` takes the new buffer and the decoded length. That
        // old length is what the method returns.
        int previousLength = state.GetLength();
        state.SetBuffer(output);
        state.SetLength(outPos);
        return previousLength;
    }
}

/// <summary>
/// Content item that wraps a source stream and gives callers a separate, empty MemoryStream to
/// write into.
/// </summary>
internal sealed class PageStreamSource : ContentItem
{
    private Stream sourceStream;
    private Stream outputStream;
    /// <summary>
    /// Stays (0, 0) until SetPageSize is called.
    /// </summary>
    private SizeF pageSize;

    internal PageStreamSource(Stream source)
    {
        sourceStream = source;
        outputStream = new MemoryStream();
    }

    public Stream GetOutputStream()
    {
        return outputStream;
    }

    public SizeF GetPageSize()
    {
        return pageSize;
    }

    internal void SetPageSize(SizeF size)
    {
        pageSize = size;
    }

    public bool HasTextContent()
    {
        return false;
    }

    public bool IsSeekable()
    {
        return true;
    }

    public bool IsCompressed()
    {
        return false;
    }

    public bool IsEncrypted()
    {
        return false;
    }

    public object GetSourceObject()
    {
        return sourceStream;
    }

    public string GetSourceText()
    {
        // HasTextContent always returns false, so this always returns null.
        return HasTextContent() ? GetSourceObject() as string : null;
    }

    public Stream GetSourceStream()
    {
        return sourceStream;
    }
}

/// <summary>
/// Section holding a header, a footer and a list of report groups, shown as child tables.
/// </summary>
internal sealed class DocumentSection : IGlyphTables
{
    private DocumentOptions4 header;
    private SectionFooter footer;
    private List<ReportGroup> items = new List<ReportGroup>();

    public DocumentSection()
    {
    }

    /// <summary>
    /// Returns the live list, so changes a caller makes are seen by GetTablesB.
    /// </summary>
    internal List<ReportGroup> GetItems()
    {
        return items;
    }

    internal void SetItems(List<ReportGroup> value)
    {
        items = value;
    }

    internal DocumentOptions4 GetHeader()
    {
        return header;
    }

    internal void SetHeader(DocumentOptions4 value)
    {
        header = value;
    }

    internal SectionFooter GetFooter()
    {
        return footer;
    }

    internal void SetFooter(SectionFooter value)
    {
        footer = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> nodes = new List<ConfigNode2>();
        // Header first, footer second, then one node per group in list order, all groups under the
        // same name. A null header or footer is passed through as is.
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580663146), (IGlyphTables)header));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580663268), (IGlyphTables)footer));
        foreach (ReportGroup group in items)
        {
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580663290), (IGlyphTables)group));
        }
        return nodes.ToArray();
    }
}

internal sealed partial class DocumentSettings : IGlyphTables
{
    private CounterHolder counter;
    private BooleanFlag2 firstFlag;
    private BooleanFlag2 secondFlag;
    private PageMode2 pageMode = PageMode2.Default;
    private MediaKind mediaKind = MediaKind.Default;

    public DocumentSettings()
    {
    }

    /// <summary>
    /// Five entries in fixed order. The page mode and media kind are turned into text here; the
    /// counter and the flags are passed as name providers.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580718051), (INameProvider)counter));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580716352), ModeConverter2.ModeToString(pageMode)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580716374), KindConverter5.GetKindName(mediaKind)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580716412), (INameProvider)firstFlag));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580716401), (INameProvider)secondFlag));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}

internal sealed class ReportSection3 : IGlyphTables
{
    /// <summary>
    /// The two parts appear as the two child tables in GetTablesB.
    /// </summary>
    private RangeInfoProvider headerPart;
    private GeometryPath bodyPart;

    internal RangeInfoProvider GetHeaderPart()
    {
        return headerPart;
    }

    internal void SetHeaderPart(RangeInfoProvider value)
    {
        headerPart = value;
    }

    internal GeometryPath GetBodyPart()
    {
        return bodyPart;
    }

    internal void SetBodyPart(GeometryPath value)
    {
        bodyPart = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        // Always two nodes, header part first. They differ only in their second name and in the
        // part they point to.
        ConfigNode2[] nodes = new ConfigNode2[2];
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580672088), (IGlyphTables)headerPart, StringDecoder2.GetString(1580272275));
        nodes[1] = new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580274964), (IGlyphTables)bodyPart, StringDecoder2.GetString(1580272275));
        return nodes;
    }
}

/// <summary>
/// Groups layout slots so one item can be cached in all of them, and the cached value read back
/// from the first.
/// </summary>
internal sealed class EntryCollection9
{
    public Direction2 Owner;
    public List<LayoutSlot> Entries;

    public EntryCollection9()
    {
        Entries = new List<LayoutSlot>();
    }

    /// <summary>
    /// Overwrites the cached slot in every entry with the same item.
    /// </summary>
    public void ApplyToAll(LayoutItem5 item)
    {
        foreach (LayoutSlot entry in Entries)
        {
            entry.SetCachedSlot(item);
        }
    }

    public LayoutItem5 GetFirstResult()
    {
        // An empty list gives null instead of throwing.
        if (Entries.Count == 0)
        {
            return null;
        }
        return Entries[0].GetCachedSlot();
    }
}
