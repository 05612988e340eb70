/*
 * Holds several independent pieces of a document-processing pipeline. Three setting classes read a
 * value from the middle of a short text token, apply it to a render context, and rebuild the token
 * from a template. A binary record reads and writes a fixed field order. Stack operations take
 * operands from an EvalStack and push results. SourceDocument2 copies document bytes into its own
 * stream and deduplicates documents by content hash through a DocumentContext4. GroupLayout turns
 * a group of positioned items into a tree of container blocks and hidden gap nodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class FloatSetting : OperandBase2
{
    private float value;
    [SpecialName]
    public override string SettingKey()
    {
        return StringTable5.Lookup(-844201268);
    }
    public float GetValue()
    {
        return value;
    }

    public void SetValue(float newValue)
    {
        value = newValue;
    }

    /// <summary>
    /// Keeps the text between the first two characters and the last one, so "xy12.5z" (length 7)
    /// becomes Substring(2, 4) = "12.5", parsed with ValueBase3.Culture. Text shorter than three
    /// characters makes Substring throw. CheckText runs before the value is touched, and the method
    /// returns 0 whatever was parsed.
    /// </summary>
    public override int ParseText(string text)
    {
        CheckText(text);
        value = float.Parse(text.Substring(2, text.Length - 1 - 2), ValueBase3.Culture);
        return 0;
    }

    public override void ApplyTo(RenderContext2 context)
    {
        // Values outside 0.25 to 999.75 are stored and round-trip through ToString, but are never
        // applied. A parsed 0.2 or 1000 leaves the font height unchanged.
        if (value >= 0.25f && value <= 999.75f)
        {
            context.GetFontState().SetHeight(value, GetSelector());
        }
    }

    public override string ToString()
    {
        string number = FormatNumber(value, ValueBase3.NumberFormat);
        // The formatted number replaces a placeholder inside a template, and the result is
        // prefixed with ValueBase3.Prefix before CloseText finishes it.
        string text = ValueBase3.Prefix + StringTable5.Lookup(-844201262).Replace(StringTable5.Lookup(-844751025), number);
        return CloseText(text);
    }
}

internal sealed class IntegerSetting2 : OperandBase2
{
    private int number;
    [SpecialName]
    public override string SettingKey()
    {
        return StringTable5.Lookup(-844201464);
    }
    public int GetNumber()
    {
        return number;
    }
    public void SetNumber(int newNumber)
    {
        number = newNumber;
    }
    /// <summary>
    /// Uses the same trimming as the other settings ("xy42z" gives 42). Unlike its siblings, it
    /// returns the parsed number instead of 0.
    /// </summary>
    public override int ParseText(string text)
    {
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return number;
    }
    /// <summary>
    /// Applying loads the base class's binary data as a soft font. The parsed number plays no part
    /// in this step.
    /// </summary>
    public override void ApplyTo(RenderContext2 context)
    {
        SoftFontContext fonts = context.GetSoftFontContext();
        fonts.LoadSoftFont(GetBinaryData());
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ValueBase3.Prefix);
        builder.Append(StringTable5.Lookup(-844201442).Replace(StringTable5.Lookup(-844751025), number.ToString()));
        // Append(object) adds the binary data through its ToString, directly after the templated
        // number.
        builder.Append((object)GetBinaryData());
        return builder.ToString();
    }
}

internal sealed class ToggleSetting : ValueBase3
{
    private int enabled;
    [SpecialName]
    public override string SettingKey()
    {
        return StringTable5.Lookup(-844198640);
    }
    public int GetEnabled()
    {
        return enabled;
    }
    public void SetEnabled(int newEnabled)
    {
        enabled = newEnabled;
    }
    /// <summary>
    /// Any nonzero number enables the flag, so "xy2z" turns it on just as "xy1z" does. Text that is
    /// not an integer makes int.Parse throw.
    /// </summary>
    public override int ParseText(string text)
    {
        string digits = text.Substring(2, text.Length - 1 - 2);
        enabled = int.Parse(digits);
        return 0;
    }
    public override void ApplyTo(RenderContext2 context)
    {
        if (enabled == 0)
        {
            context.SetFlag(false);
            return;
        }

        context.SetFlag(true);
    }

    public override string ToString()
    {
        return ValueBase3.Prefix + StringTable5.Lookup(-844198618).Replace(StringTable5.Lookup(-844751025), enabled.ToString());
    }
}

/// <summary>
/// The serialized fields appear in this order: data offset, Int16 version, Int16 flag word, length.
/// ReadFields and WriteFields must keep the same order, or every field after a mismatch is read
/// from the wrong bytes.
/// </summary>
internal sealed class PackedStreamRecord : RecordBase
{
    private long dataOffset;
    private short version;
    private bool isCompressed;
    private bool isEncrypted;
    private long length;
    internal System.IO.Stream payload;
    internal long GetDataOffset()
    {
        return dataOffset;
    }

    internal void SetDataOffset(long newOffset)
    {
        dataOffset = newOffset;
    }

    internal short GetVersion()
    {
        return version;
    }

    internal void SetVersion(short newVersion)
    {
        version = newVersion;
    }

    internal bool GetIsCompressed()
    {
        return isCompressed;
    }

    internal void SetIsCompressed(bool compressed)
    {
        isCompressed = compressed;
    }

    internal bool GetIsEncrypted()
    {
        return isEncrypted;
    }

    internal void SetIsEncrypted(bool encrypted)
    {
        isEncrypted = encrypted;
    }

    internal long GetLength()
    {
        return length;
    }

    internal void SetLength(long newLength)
    {
        length = newLength;
    }

    protected override void ReadFields(System.IO.BinaryReader reader)
    {
        SetDataOffset(BinaryHelper.ReadLong(reader));
        SetVersion(reader.ReadInt16());
        short flags = reader.ReadInt16();
        // Bit 1 marks compression and bit 2 marks encryption, so flags 3 sets both. Other bits are
        // dropped on read and written back as zero.
        SetIsCompressed((flags & 1) == 1);
        SetIsEncrypted((flags & 2) == 2);
        SetLength(BinaryHelper.ReadLong(reader));
    }

    protected override void WriteFields(System.IO.BinaryWriter writer)
    {
        BinaryHelper.WriteLong(writer, GetDataOffset());
        BinaryHelper.WriteShort(writer, GetVersion());
        short flags = (short)((GetIsCompressed() ? 1 : 0) | (GetIsEncrypted() ? 2 : 0));
        writer.Write(flags);
        BinaryHelper.WriteLong(writer, GetLength());
    }

    /// <summary>
    /// Records the stream position just before copying, so the data offset points at the first
    /// payload byte. The header holds this offset only if WriteFields runs after this call. With no
    /// payload, the old offset is kept and nothing is written.
    /// </summary>
    internal void WritePayload(System.IO.BinaryWriter writer)
    {
        if (payload != null)
        {
            SetDataOffset(writer.BaseStream.Position);
            StreamCopier.Copy(payload, writer.BaseStream);
        }
    }
}

internal sealed class EmptyHelper
{
    internal static void DoNothing()
    {

    }
}

/// <summary>
/// Name, offset and size are fixed at construction. The label stays null until SetLabel is called.
/// </summary>
internal sealed class ArchiveEntry3
{
    private string name;
    private long offset;
    private long size;
    private string label;
    public ArchiveEntry3(string name, long offset, long size)
    {
        this.name = name;
        this.offset = offset;
        this.size = size;
    }

    public string GetName()
    {
        return name;
    }

    public long GetOffset()
    {
        return offset;
    }

    public long GetSize()
    {
        return size;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string newLabel)
    {
        label = newLabel;
    }
}

[Serializable]
internal sealed class StoreValueOperation : BinaryRecord6
{
    private bool initialized;
    public StoreValueOperation()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string OperationName()
    {
        return StringTable5.Lookup(-845034565);
    }

    private void InitializeArgumentTypes()
    {
        argumentTypes = new System.Type[]
        {

            typeof(ActionTypeBase)
        }; 
    }

    /// <summary>
    /// Reads an integer from the stack into the static BinaryRecord6.RecordSize. That value is
    /// shared by every instance, not only this operation.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack stack)
    {
        BinaryRecord6.RecordSize = stack.PeekAsIntValue().GetInt();
        return true;
    }
}

[Serializable]
internal sealed class BitwiseAndOperation : ItemCatalog2
{
    private bool initialized;
    public BitwiseAndOperation()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string OperationName()
    {
        return StringTable5.Lookup(-844875982);
    }

    private void InitializeArgumentTypes()
    {
        argumentTypes = new System.Type[]
        {

            typeof(DocumentItem),

            typeof(DocumentItem)
        }; 
    }

    /// <summary>
    /// Two booleans give a logical AND, and two integers give a bitwise AND, for example 6 &amp; 3
    /// = 2. The first value taken is the right-hand operand. A mixed or other pair is reported as
    /// unsupported, yet the method still returns true.
    /// </summary>
    public override bool Apply(EvalStack stack)
    {
        if (stack.MatchesTypes(typeof(BoolValue), typeof(BoolValue)))
        {
            BoolValue right = stack.PeekAsBoolValue();
            BoolValue left = stack.PeekAsBoolValue();
            stack.Push(left.GetBool() & right.GetBool());
        }
        else if (stack.MatchesTypes(typeof(IntegerValue), typeof(IntegerValue)))
        {
            IntegerValue right = stack.PeekAsIntValue();
            IntegerValue left = stack.PeekAsIntValue();
            stack.Push(left.GetInt() & right.GetInt());
        }
        else
        {
            DocumentItem.ReportError(stack, new UnsupportedError());
        }

        return true;
    }
}

[Serializable]
internal sealed class SwapOperation : RuleSetProvider
{
    private bool initialized;
    public SwapOperation()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string OperationName()
    {
        return StringTable5.Lookup(-844777986);
    }

    private void InitializeArgumentTypes()
    {
        argumentTypes = new System.Type[]
        {

            typeof(DocumentItem),

            typeof(DocumentItem)
        }; 
    }

    /// <summary>
    /// Takes the top item, then the one below it. It registers the lower item against the top one
    /// in the session's name registry and copies the lower item's kind onto the top item as its
    /// label. Nothing is pushed back, so the stack shrinks by two.
    /// </summary>
    public override bool ThrowNotSupported(EvalStack stack)
    {
        DocumentItem top = stack.Pop();
        DocumentItem below = stack.Pop();
        stack.GetSessionState().GetNameRegistry().Register(below, top);
        top.SetLabel(below.GetKind());
        return true;
    }
}

[Serializable]
internal sealed class PushFloatArrayOperation : ActionRegistry3
{
    public override string OperationName()
    {
        return StringTable5.Lookup(-845032791);
    }
    /// <summary>
    /// Converts the current graphics color to normalized RGB and then to the color space named by
    /// the looked-up string. Each component is pushed as a double in array order, so the number of
    /// pushes equals the component count.
    /// </summary>
    public override bool Execute(EvalStack stack)
    {
        float[] components = ColorConvert.ConvertFromRgb(StringTable5.Lookup(-844685079), ColorConvert.ToNormalizedRgb(stack.GetGraphicsState().GetColor()));
        for (int index = 0; index < components.Length; index++)
        {
            stack.Push((double)components[index]);
        }

        return true;
    }
}

/// <summary>
/// Owns a private copy of a document's bytes in the stream from CreateStream. DocumentContext4
/// registers each instance under a content hash, so equal content is shared rather than duplicated.
/// The leaveStreamOpen flag decides whether a caller's source stream is rewound or disposed after
/// loading.
/// </summary>
internal class SourceDocument2
{
    private DocumentContext4 owner;
    private string filePath;
    private bool leaveStreamOpen;
    private Stream stream;
    private bool isLocked;
    private int version;
    /// <summary>
    /// Chains to the keep-open constructor, so documents loaded from a path keep their source open
    /// by default. EmbeddedFont instances skip the first existence check, but LoadFromFile still
    /// throws ArgumentException for a missing file.
    /// </summary>
    internal SourceDocument2(DocumentContext4 context, string path) : this(context, true)
    {
        if (!(this is EmbeddedFont))
        {
            XpsParsingHelpers.EnsureFileExists(path);
        }

        filePath = path;
        LoadFromFile();
    }
    internal SourceDocument2(DocumentContext4 context, bool keepStreamOpen = false)
    {
        // CreateStream is virtual and runs before owner is assigned, so an override must not
        // depend on GetOwner or on fields its own constructor sets.
        stream = CreateStream();
        owner = context;
        leaveStreamOpen = keepStreamOpen;
    }
    /// <summary>
    /// A null source leaves the new document with an empty buffer.
    /// </summary>
    internal SourceDocument2(DocumentContext4 context, Stream source, bool keepStreamOpen = false) : this(context, keepStreamOpen)
    {
        if (source != null)
        {
            XpsParsingHelpers.CopyStream(source, stream);
        }
    }
    /// <summary>
    /// Copies the other document's bytes and keep-open flag, but attaches the copy to the given
    /// context. The file path is carried over.
    /// </summary>
    internal SourceDocument2(DocumentContext4 context, SourceDocument2 other) : this(context, other.stream, other.leaveStreamOpen)
    {
        filePath = other.filePath;
    }
    internal DocumentContext4 GetOwner()
    {
        return owner;
    }

    internal virtual Stream CreateStream()
    {
        return new ChunkedMemoryStream(1000000);
    }

    internal virtual void LoadFromFile()
    {
        if (!File.Exists(filePath))
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844208029), filePath));
        }

        using (Stream file = File.OpenRead(filePath))
        {
            XpsParsingHelpers.CopyStream(file, stream);
        }
    }

    /// <summary>
    /// If the context already has a name for this exact stream, the registered document is returned
    /// before the try block. In that case the passed document is discarded, and the source is
    /// neither rewound nor disposed. A registered document of another type then fails at the cast.
    /// </summary>
    internal static T LoadFromStream<T>(DocumentContext4 context, T document, Stream source) where T : SourceDocument2
    {
        string name = context.GetStreamName(source);
        if (name != null)
        {
            return (T) context.FindSourceFile(name);
        }

        source.Seek(0, SeekOrigin.Begin);
        try
        {
            name = XpsParsingHelpers.ComputeStreamHash(source);
            SourceDocument2 existing = context.FindSourceFile(name);
            // Equal content already registered as a different document type is rejected rather
            // than returned under the wrong type.
            if (existing != null && existing.GetType() != typeof(T))
            {
                throw new ArgumentException(StringTable5.Lookup(-844208007));
            }

            // Mapping the stream to its hash lets a later call with the same stream object take
            // the fast path at the top.
            context.RegisterStreamName(source, name);
            if (existing != null)
            {
                return (T) existing;
            }

            context.RegisterSourceFile(name, document);
            XpsParsingHelpers.CopyStream(source, document.GetStream());
            return document;
        }
        finally
        {
            // Runs on success and on failure alike. The flag comes from the passed document, not
            // from a reused existing one.
            if (document.leaveStreamOpen)
            {
                source.Seek(0, SeekOrigin.Begin);
            }
            else
            {
                source.Dispose();
            }
        }
    }

    /// <summary>
    /// Hashes the document's own bytes. If a document with that hash is already registered, it is
    /// returned instead. A document owned by another context is cloned first, which throws if it is
    /// locked. The clone is then registered.
    /// </summary>
    internal static T ReloadDocument<T>(DocumentContext4 context, T document) where T : SourceDocument2
    {
        try
        {
            document.stream.Seek(0, SeekOrigin.Begin);
            string hash = XpsParsingHelpers.ComputeStreamHash(document.stream);
            SourceDocument2 existing = context.FindSourceFile(hash);
            if (existing != null && existing.GetType() != typeof(T))
            {
                throw new ArgumentException(StringTable5.Lookup(-844208007));
            }

            if (existing != null)
            {
                return (T) existing;
            }

            if (document.owner != context)
            {
                document = (T) document.CloneForOwner(context);
            }

            context.RegisterSourceFile(hash, document);
            return document;
        }
        finally
        {
            // Rewinds whatever document refers to at this point, which is the clone if one was
            // made.
            document.stream.Seek(0, SeekOrigin.Begin);
        }
    }

    internal static SourceDocument2 OpenDocument(DocumentContext4 context, string path, Stream source)
    {
        SourceDocument2 document = null;
        // Only the lower-cased extension without its dot decides the type, so a path ending in
        // ".ABC" is compared as "abc". An unrecognized extension returns null, and the path is
        // stored only on a created document.
        string extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
        if (extension == StringTable5.Lookup(-844749156)
            || extension == StringTable5.Lookup(-844749129)
            || extension == StringTable5.Lookup(-844735834)
            || extension == StringTable5.Lookup(-845051783)
            || extension == StringTable5.Lookup(-844749150)
            || extension == StringTable5.Lookup(-845051889))
        {
            document = AssemblySource.Create(context, source, extension, false);
        }
        else if (extension == StringTable5.Lookup(-844208100))
        {
            document = ModuleSource.Create(context, source, false);
        }
        else if (extension == StringTable5.Lookup(-844748606)
            || extension == StringTable5.Lookup(-844781588)
            || extension == StringTable5.Lookup(-845079352))
        {
            document = EmbeddedFont.Create(context, source, path, false);
        }

        if (document != null)
        {
            document.filePath = path;
        }

        return document;
    }

    /// <summary>
    /// After this call, LoadFromStream disposes the source instead of rewinding it.
    /// </summary>
    internal void DetachStream()
    {
        leaveStreamOpen = false;
    }

    internal bool GetLeaveStreamOpen()
    {
        return leaveStreamOpen;
    }

    internal string GetFilePath()
    {
        return filePath;
    }

    internal void SetFilePath(string path)
    {
        filePath = path;
    }

    internal Stream GetStream()
    {
        return stream;
    }

    internal virtual string GetFormatName()
    {
        return null;
    }

    internal virtual string GetFormatDescription()
    {
        return null;
    }

    internal int GetVersion()
    {
        return version;
    }

    internal void SetVersion(int newVersion)
    {
        version = newVersion;
    }

    internal void ThrowIfLocked()
    {
        if (isLocked)
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844208094));
        }
    }

    /// <summary>
    /// Disposes the buffer and clears the lock. The stream field still refers to the disposed
    /// stream afterwards.
    /// </summary>
    internal void ReleaseResources()
    {
        if (stream != null)
        {
            stream.Dispose();
        }

        isLocked = false;
    }

    /// <summary>
    /// Refuses to copy a locked document. Otherwise the copy constructor duplicates the bytes for
    /// the new context.
    /// </summary>
    internal virtual SourceDocument2 CloneForOwner(DocumentContext4 context)
    {
        ThrowIfLocked();
        return new SourceDocument2(context, this);
    }
}

internal sealed class ResourceEntryCommand : GuardedOperation
{
    /// <summary>
    /// The context is read with `as`, so a context that is not a PathResource leaves resource null
    /// and the next line throws. The new path element takes the current handler's style before
    /// being added to it.
    /// </summary>
    protected override void Execute()
    {
        PathResource resource = GetContext() as PathResource;
        PathElement element = PathElement.Create(resource.GetData(), false);
        element.SetStyle(GetCurrentHandler().GetStyle());
        GetCurrentHandler().Add(element);
    }
}

/// <summary>
/// Counts the total length of all included and excluded text across calls, capped at 10 and 40
/// characters. Null or empty text is ignored and not counted. When the cache switch is enabled,
/// calls are skipped entirely and nothing is counted.
/// </summary>
internal sealed class TextLengthLimiter : IFilter2
{
    private int includedLength;
    private int excludedLength;
    private readonly CacheSwitch cacheSwitch;
    public TextLengthLimiter(CacheSwitch cacheSwitch)
    {
        this.cacheSwitch = cacheSwitch;
    }

    public void Include(string text)
    {
        if (cacheSwitch.IsEnabled())
        {
            return;
        }

        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        // The check uses the running total. After "abcdef" (6), adding "abcde" (5) gives 11 > 10,
        // so the error helper is called with the limit before the count is added.
        if (includedLength + text.Length > 10)
        {
            ErrorHelper2.ThrowFormatted(ErrorMessages.IncludeLimitExceeded, new object[] { 10 });
        }

        includedLength += text.Length;
    }

    public void Exclude(string text)
    {
        if (cacheSwitch.IsEnabled())
        {
            return;
        }

        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (excludedLength + text.Length > 40)
        {
            ErrorHelper2.ThrowFormatted(ErrorMessages.ExcludeLimitExceeded, new object[] { 40 });
        }

        excludedLength += text.Length;
    }
}

internal sealed class GroupLayout : ShapeGroup2
{
    private bool isVertical;
    private ContainerBlock lastBlock;
    private PageLayout2 tree;
    internal GroupLayout(bool vertical)
    {
        isVertical = vertical;
    }

    /// <summary>
    /// The root node takes the orientation opposite to the group's. Neighbors are merged before
    /// items are gathered in reading order: left to right for a vertical group, top to bottom
    /// otherwise. Each item is then added as a block, and a positive gap between consecutive items
    /// becomes a hidden, selected node.
    /// </summary>
    internal ContainerBlock BuildLayout()
    {
        Compact();
        QuadNode root = CreateNode(GetBounds2(), !GetIsVertical());
        ContainerBlock result = new ContainerBlock(root);
        MergeNeighbors();
        QuadNode gapNode;
        ContainerBlock block;
        float gap;
        RectangleF previous = RectangleF.Empty;
        ElementCollection4 items = GetIsVertical() ? CollectElements(Orientation2.LeftToRight, false) : CollectElements(Orientation2.TopToBottom, false);
        foreach (PositionedItem item in items)
        {
            if (previous != RectangleF.Empty)
            {
                RectangleF gapBounds;
                ContainerBlock gapBlock;
                float distance;
                if (!GetIsVertical())
                {
                    RectangleF itemBounds = item.GetItem().GetBounds2();
                    distance = itemBounds.Top - previous.Bottom;
                }
                else
                {
                    distance = item.GetItem().GetBounds2().Left - previous.Right;
                }

                gap = distance;
                if (gap > 0)
                {
                    RectangleF area;
                    if (!GetIsVertical())
                    {
                        RectangleF bounds = GetBounds2();
                        // The gap strip spans the whole group across the flow. For example, a
                        // previous bottom of 100 and a next top of 112 give a strip at y 100,
                        // height 12, with the group's full width.
                        area = new RectangleF(bounds.Left, previous.Bottom, GetBounds2().Width, gap);
                    }
                    else
                    {
                        area = new RectangleF(previous.Right, GetBounds2().Top, gap, GetBounds2().Height);
                    }

                    gapBounds = area;
                    gapNode = CreateNode(gapBounds, GetIsVertical());
                    gapNode.SetSelected(true);
                    gapNode.SetVisible(false);
                    gapBlock = new ContainerBlock(gapNode);
                    root.AddChild(gapNode);
                    result.AddElement(gapBlock);
                }
            }

            previous = item.GetItem().GetBounds2();
            if (item.GetItem() is ContainerBlock)
            {
                block = (ContainerBlock) item.GetItem();
                // A container whose node differs from the root in leaf status is attached
                // directly. One that matches is wrapped in an extra hidden node first.
                if (root.IsLeaf() != block.GetNode().IsLeaf())
                {
                    result.AddElement(block);
                    root.AddChild(block.GetNode());
                }
                else
                {
                    result.AddElement(WrapBlock(block, root));
                }
            }
            else
            {
                AppendBlock(item, result, root);
            }
        }

        result.SetOwner(GetOwner());
        return result;
    }

    /// <summary>
    /// Puts the block under a new hidden node sized to the block, then links that node under the
    /// parent. Both the block tree and the node tree gain one level.
    /// </summary>
    private ContainerBlock WrapBlock(ContainerBlock block, QuadNode parent)
    {
        QuadNode node = CreateNode(block.GetBounds2(), GetIsVertical());
        node.SetVisible(false);
        ContainerBlock wrapper = new ContainerBlock(node);
        parent.AddChild(node);
        wrapper.AddElement(block);
        node.AddChild(block.GetNode());
        return wrapper;
    }

    /// <summary>
    /// For each item that is not a container, looks ahead along the row (vertical) or behind
    /// (horizontal). Candidates that do not overlap it on the other axis are removed. If the item
    /// is a ShapeGroup2, the remaining neighbors are moved into it and detached from this group.
    /// </summary>
    private void MergeNeighbors()
    {
        foreach (PositionedItem item in this)
        {
            if (item.GetItem() is ContainerBlock)
            {
                continue;
            }

            ElementCollection4 neighbors = GetIsVertical() ? CollectRowAhead(item, 0.5f, 0) : FindNeighborsBehind(item, 0, 0.5f);
            neighbors.RemoveAll(SelectDisjoint(item, GetIsVertical(), neighbors));
            if (neighbors.IsEmpty())
            {
                continue;
            }

            ShapeGroup2 group = item.GetItem() as ShapeGroup2;
            if (group == null)
            {
                continue;
            }

            foreach (PositionedItem neighbor in neighbors)
            {
                group.AddElement(neighbor.GetItem());
                neighbor.Detach();
            }
        }
    }

    /// <summary>
    /// Returns the candidates that do not overlap the item horizontally (vertical mode) or
    /// vertically, so the caller can remove them.
    /// </summary>
    private static ElementCollection4 SelectDisjoint(PositionedItem item, bool vertical, ElementCollection4 candidates)
    {
        ElementCollection4 result = new ElementCollection4();
        foreach (PositionedItem candidate in candidates)
        {
            bool disjoint = vertical
                ? TextBlockGeometry.IsHorizontallyDisjoint(candidate.GetItem(), item.GetItem())
                : TextBlockGeometry.IsVerticallyDisjoint(candidate.GetItem(), item.GetItem());
            if (disjoint)
            {
                result.Add(candidate);
            }
        }

        return result;
    }

    /// <summary>
    /// Stretches the rectangle across the group on the cross axis. Horizontal example: bounds
    /// (30,40,10,5) in a group (0,0,200,100) become (0,40,200,5). Vertical groups take the group's
    /// Y and height instead.
    /// </summary>
    private RectangleF FitToGroup(RectangleF bounds)
    {
        if (GetIsVertical())
        {
            RectangleF own = GetBounds2();
            bounds.Height = own.Height;
            PointF location = bounds.Location;
            bounds.Location = new PointF(location.X, GetBounds2().Location.Y);
            return bounds;
        }

        RectangleF width = GetBounds2();
        bounds.Width = width.Width;
        RectangleF origin = GetBounds2();
        PointF start = origin.Location;
        bounds.Location = new PointF(start.X, bounds.Location.Y);
        return bounds;
    }

    /// <summary>
    /// The cast's result is discarded, but it throws if the owner is not a ShapeGroup2. The shapes
    /// are split into segments, merged into blocks and simplified in a temporary layout, then every
    /// resulting entry is moved into the target.
    /// </summary>
    private static void SplitGroup(ShapeGroup shapes, ShapeGroup2 target)
    {
        _ = (ShapeGroup2) shapes.GetOwner();
        List<LayoutItem3> segments = PathSegmenter.SplitIntoSegments(shapes, false, false);
        PageLayout2 layout = new PageLayout2();
        foreach (ShapeGroup segment in segments)
        {
            layout.AddElement(segment);
        }

        BlockMerger merger = new BlockMerger(layout);
        layout.AppendFrom(merger.GetResults());
        PathSimplifier.SimplifyPath(layout);
        foreach (PositionedItem entry in layout)
        {
            target.AddElement(entry.GetItem());
        }
    }

    /// <summary>
    /// Moves the second rectangle onto the first's vertical span, so only the x extents count. For
    /// example, x 0..50 and x 40..100 give 10, and disjoint spans give 0.
    /// </summary>
    private static float HorizontalOverlap(RectangleF first, RectangleF second)
    {
        return RectangleF.Intersect(first, new RectangleF(second.X, first.Y, second.Width, first.Height)).Width;
    }

    /// <summary>
    /// An item overlapping the previous block by more than 1 unit horizontally gives its children
    /// to that block, and no new block is made. The last block is kept in a field, so this merging
    /// also carries across BuildLayout calls.
    /// </summary>
    private void AppendBlock(PositionedItem item, ContainerBlock result, QuadNode parent)
    {
        ContainerBlock block;
        QuadNode node;
        ShapeGroup shapes;
        if (lastBlock != null)
        {
            float overlap = HorizontalOverlap(lastBlock.GetBounds2(), item.GetItem().GetBounds2());
            if (overlap > 1)
            {
                foreach (PositionedItem child in item.GetItem())
                {
                    lastBlock.AddElement(child.GetItem());
                }

                return;
            }
        }

        RectangleF bounds = FitToGroup(item.GetItem().GetBounds2());
        node = CreateNode(bounds, GetIsVertical());
        node.SetVisible(false);
        block = new ContainerBlock(node);
        parent.AddChild(node);
        // Shape groups are split into segments, and a nested GroupLayout has each shape-group
        // child split. Every other item is added as it is.
        if (item.GetItem() is ShapeGroup)
        {
            ShapeGroup group = (ShapeGroup) item.GetItem();
            SplitGroup(group, block);
        }
        else if (item.GetItem() is GroupLayout)
        {
            foreach (PositionedItem child in item.GetItem())
            {
                shapes = child.GetItem() as ShapeGroup;
                if (shapes != null)
                {
                    SplitGroup(shapes, block);
                }
                else
                {
                    block.AddElement(child.GetItem());
                }
            }
        }
        else
        {
            block.AddElement(item.GetItem());
        }

        result.AddElement(block);
        lastBlock = block;
    }

    private static QuadNode CreateNode(RectangleF bounds, bool vertical)
    {
        LineSegment[] edges = new Region2(bounds).GetEdges();
        return new QuadNode(edges[3], edges[0], edges[1], edges[2], vertical);
    }

    internal bool GetIsVertical()
    {
        return isVertical;
    }

    /// <summary>
    /// Fills the group's bounds in red after the base rendering, so the fill is painted over it.
    /// </summary>
    internal override void Render(ResizableBox box)
    {
        base.Render(box);
        ShapePainter.FillRectangle(box, GetBounds2(), ShapePainter.RedColor);
    }

    /// <summary>
    /// Only vertical groups can report true: any item with an aspect ratio below 1.3 sets it. Empty
    /// and horizontal groups give false, and a ratio of exactly 1.3 never triggers it.
    /// </summary>
    internal bool HasTightGap()
    {
        bool result = false;
        if (GetIsVertical())
        {
            foreach (PositionedItem item in this)
            {
                if (!(TextBlockGeometry.AspectRatio(item.GetItem()) < 1.3f))
                {
                    continue;
                }

                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// A vertical group gives true unless some item's aspect ratio exceeds 1.3, so an empty
    /// vertical group gives true. Horizontal groups always give false.
    /// </summary>
    internal bool HasOnlyWideGaps()
    {
        bool result = true;
        if (GetIsVertical())
        {
            foreach (PositionedItem item in this)
            {
                if (!(TextBlockGeometry.AspectRatio(item.GetItem()) > 1.3f))
                {
                    continue;
                }

                result = false;
                break;
            }
        }
        else
        {
            result = false;
        }

        return result;
    }

    internal PageLayout2 GetTree()
    {
        return tree;
    }

    internal void SetTree(PageLayout2 newTree)
    {
        tree = newTree;
    }
}
