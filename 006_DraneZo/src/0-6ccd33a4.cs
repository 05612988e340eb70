/*
 * These are small collaborating types from a document and scripting engine. Several of them are
 * stack operators: each one reads typed operands from an EvalStack, then either pushes a result,
 * changes a target in place, or reports an error through DocumentItem.ReportError and still
 * returns true. GlyphShape and BinaryRecordFormat persist their own state, one through
 * ISerializable name/value pairs and the other through a binary header that is patched after the
 * body is written. The rest are option holders, a parser that registers its keyword prefixes, a
 * file logger and thin value or exception wrappers.
 */
using System;

/// <summary>
/// Glyph metrics layered on TextSpan; the code value is passed to the base as a char, so only its
/// low 16 bits reach the base while the full int is kept in code.
/// </summary>
[System.Serializable]
internal class GlyphShape : TextSpan, System.Runtime.Serialization.ISerializable
{
    /// <summary>
    /// Per-glyph value list. Equals compares it, Clone deep-copies it, and CopyStateTo shares the
    /// same reference.
    /// </summary>
    private ValueList3 style;

    private int code;

    protected string label;

    protected System.Drawing.Bitmap icon;

    /// <summary>
    /// Persisted by hand in GetObjectData as the six-element array from Matrix.Elements and rebuilt
    /// in the serialization constructor.
    /// </summary>
    [System.NonSerialized]
    private System.Drawing.Drawing2D.Matrix transform;

    /// <summary>
    /// For subclasses. The base receives the token and sub-expression, while the float metrics are
    /// left for the caller to fill.
    /// </summary>
    protected GlyphShape(string token, int hash, string canonName, string subExpr)
        : base(token, (char)hash, subExpr)
    {
        this.label = canonName;
        this.code = hash;
    }

    /// <summary>
    /// Copies the six floats in argument order into the base's Start2, Spacing, X2, Y, Right and
    /// Bottom slots, so the names on the base do not match the parameter names.
    /// </summary>
    public GlyphShape(int hashCode, string canonicalName, float x, float y,
      float width, float height, float strokeWidth, float descent, ValueList3 widths)
        : base(null, (char)hashCode, StringTable5.Lookup(-845027130))
    {
        base.Start2 = x;
        base.Spacing = y;
        base.X2 = width;
        base.Y = height;
        base.Right = strokeWidth;
        base.Bottom = descent;
        this.code = hashCode;
        this.label = canonicalName;
        this.style = widths;
    }

    /// <summary>
    /// Reads back exactly the keys that GetObjectData writes, using the same lookup values, so any
    /// key change must be made in both places together.
    /// </summary>
    public GlyphShape(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context, StringTable5.Lookup(-845027130))
    {
        this.code = (int)info.GetValue(StringTable5.Lookup(-845027116), typeof(int));
        this.label = (string)info.GetValue(StringTable5.Lookup(-844868247), typeof(string));
        this.style = (ValueList3)info.GetValue(StringTable5.Lookup(-845027110), typeof(ValueList3));
        float[] array = (float[])info.GetValue(StringTable5.Lookup(-845027089), typeof(float[]));
        // A null array means no transform was stored, and the field then stays null; otherwise the
        // elements are taken in Matrix order m11, m12, m21, m22, dx, dy.
        if (array != null)
        {
            transform = new System.Drawing.Drawing2D.Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
        }
        icon = (System.Drawing.Bitmap)info.GetValue(StringTable5.Lookup(-844748990), typeof(System.Drawing.Bitmap));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKindName()
    {
        return StringTable5.Lookup(-845027130);
    }

    public int GetCode()
    {
        return code;
    }

    public void SetCode(int value)
    {
        code = value;
    }

    public virtual bool IsVisible()
    {
        return true;
    }

    public ValueList3 GetStyle()
    {
        return style;
    }

    public void SetStyle(ValueList3 value)
    {
        style = value;
    }

    public System.Drawing.Bitmap GetIcon()
    {
        return icon;
    }

    public void SetIcon(System.Drawing.Bitmap value)
    {
        icon = value;
    }

    public System.Drawing.Drawing2D.Matrix GetTransform()
    {
        return transform;
    }

    public void SetTransform(System.Drawing.Drawing2D.Matrix value)
    {
        transform = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    /// <summary>
    /// Equality first requires the base to agree, then label (null equals only null), then style
    /// (same null rule), then code. The reference check only runs after the base check.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!base.Equals(obj))
        {
            return false;
        }
        if (!typeof(GlyphShape).IsInstanceOfType(obj))
        {
            return false;
        }
        GlyphShape other = (GlyphShape)obj;
        if (this == other)
        {
            return true;
        }
        if ((label == null && other.label != null) || (label != null && !label.Equals(other.label)))
        {
            return false;
        }
        if ((style == null && other.GetStyle() != null) || (style != null && !style.Equals(other.style)))
        {
            return false;
        }
        if (code == other.code)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Combines only code and label, both of which Equals also compares, so equal glyphs always
    /// hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return code.GetHashCode() + (label != null ? label.GetHashCode() : 0);
    }

    /// <summary>
    /// Rebuilds through the public constructor with a cloned style and the same icon reference;
    /// transform is not passed to the clone.
    /// </summary>
    public override object Clone()
    {
        GlyphShape clone = new GlyphShape(code, label, base.Start2, base.Spacing, base.X2, base.Y, base.Right, base.Bottom, style != null ? (ValueList3)style.Clone() : null);
        clone.icon = icon;
        return clone;
    }

    /// <summary>
    /// Unlike Clone, this copies every field, including transform, and shares the style and icon
    /// references instead of copying them.
    /// </summary>
    protected void CopyStateTo(GlyphShape clone)
    {
        CopyTo(clone);
        clone.code = code;
        clone.style = style;
        clone.icon = icon;
        clone.label = label;
        clone.transform = transform;
    }

    public override string ToString()
    {
        string text = StringTable5.Lookup(-844955915);
        return text + Label + StringTable5.Lookup(-844955915);
    }

    /// <summary>
    /// The base data goes in first. The transform key is always written, with null when there is no
    /// matrix, so the reader's GetValue finds it either way.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringTable5.Lookup(-845027116), code, typeof(int));
        info.AddValue(StringTable5.Lookup(-844868247), label, typeof(string));
        info.AddValue(StringTable5.Lookup(-845027110), style, typeof(ValueList3));
        if (transform != null)
        {
            info.AddValue(StringTable5.Lookup(-845027089), transform.Elements, typeof(float[]));
        }
        else
        {
            info.AddValue(StringTable5.Lookup(-845027089), null, typeof(float[]));
        }
        info.AddValue(StringTable5.Lookup(-844748990), icon, typeof(System.Drawing.Bitmap));
    }
}
/// <summary>
/// Overwrites a run inside an existing array or string at a given offset; the target keeps its
/// size.
/// </summary>
[System.Serializable]
internal sealed class RangeInsertOperation : ArrayCommandBase
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845022243);
    }

    public override bool Execute(EvalStack context)
    {
        int i;
        int j;
        // Array case: the operands are taken as the value list, then the offset, then the target
        // array.
        if (context.MatchesTypes(typeof(ArrayNode), typeof(IntegerValue), typeof(ValueList3)))
        {
            ValueList3 values = context.PeekAsOperation();
            IntegerValue offset = context.PeekAsIntValue();
            ArrayNode target = context.PeekAsDelegateValue();
            // The run must fit completely. With target size 5, offset 2 and 3 values, 2+3=5 is not
            // greater than 5, so indexes 2 to 4 are written; offset 3 gives 6 > 5 and reports an
            // error without writing anything.
            if (offset.GetInt() < 0 || offset.GetInt() + values.Size() > target.Size())
            {
                DocumentItem.ReportError(context, new DisplayNameProvider());
            }
            else
            {
                for (i = 0; i < values.Size(); i++)
                {
                    target.Set(offset.GetInt() + i, values.GetItem(i));
                }
                // Flagged only after a successful copy, never on the error path.
                target.SetModified(true);
            }
        }
        else if (context.MatchesTypes(typeof(TextSegment6), typeof(IntegerValue), typeof(TextSegment6)))
        {
            // String case: the same bounds rule, applied to characters instead of list items.
            TextSegment6 source = context.PeekAsArrayRef();
            IntegerValue offset2 = context.PeekAsIntValue();
            TextSegment6 target2 = context.PeekAsArrayRef();
            if (offset2.GetInt() < 0 || offset2.GetInt() + source.GetCount() > target2.GetCount())
            {
                DocumentItem.ReportError(context, new DisplayNameProvider());
            }
            else
            {
                for (j = 0; j < source.GetCount(); j++)
                {
                    target2.SetCharAt(offset2.GetInt() + j, source.GetCharAt(j));
                }
                target2.SetModified(true);
            }
        }
        else
        {
            // Any other operand pattern is reported as unsupported.
            DocumentItem.ReportError(context, new UnsupportedError());
        }
        // Errors are reported through the stack, not through the return value, so the result is
        // true in every branch.
        return true;
    }
}
/// <summary>
/// Sine of an angle given in degrees.
/// </summary>
[System.Serializable]
internal sealed class SinDegreesFunction : ComponentHost
{
    private bool initialized;

    public SinDegreesFunction()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844661523);
    }

    private void InitializeTypes()
    {
        operandTypes = new System.Type[1] { typeof(ActionTypeBase) };
    }

    public override bool ThrowUnsupported(EvalStack context)
    {
        // The constant is π/180, so 90 becomes π/2 and the pushed value is 1.0.
        double num = System.Math.Sin(context.PeekAsStringValue().AsDouble() * 0.017453292519943295);
        context.Push(num);
        return true;
    }
}
/// <summary>
/// Commits the transaction that the evaluation context holds and has no operands of its own.
/// </summary>
[System.Serializable]
internal sealed class CommitOperation : ActionRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844231437);
    }

    public override bool Execute(EvalStack context)
    {
        context.GetTransaction().Commit();
        return true;
    }
}
[System.Serializable]
internal sealed class IndexOperation : RuleSetProvider
{
    private bool initialized;

    public IndexOperation()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845029869);
    }

    private void InitializeTypes()
    {
        operandTypes = new System.Type[1] { typeof(IntegerValue) };
    }

    /// <summary>
    /// Requires a non-negative integer. For example, 3 pushes a new ConfigSection built from 3 and
    /// the context's busy flag, while -1 reports an error and pushes nothing.
    /// </summary>
    public override bool ThrowNotSupported(EvalStack context)
    {
        IntegerValue count = context.PeekAsIntValue();
        if (count.GetInt() < 0)
        {
            DocumentItem.ReportError(context, new DisplayNameProvider());
        }
        else
        {
            context.Push(new ConfigSection(count.GetInt(), context.IsBusy()));
        }
        return true;
    }
}
/// <summary>
/// Immutable rectangle that keeps width and height as given, including negative values.
/// </summary>
internal class BoundingRectangle : BrushBase4, IDOMRectReadOnly
{
    protected double posX;

    protected double posY;

    protected double extentWidth;

    protected double extentHeight;

    public BoundingRectangle(double x, double y, double width, double height)
    {
        posX = x;
        posY = y;
        extentWidth = width;
        extentHeight = height;
    }

    public double X
    {
        get
        {
            return posX;
        }
    }

    public double Y
    {
        get
        {
            return posY;
        }
    }

    public double Width
    {
        get
        {
            return extentWidth;
        }
    }

    public double Height
    {
        get
        {
            return extentHeight;
        }
    }

    /// <summary>
    /// Left, Top, Right and Bottom normalise negative extents. With X=10 and Width=-4, Left is 6
    /// and Right is 10, while Width still reads -4.
    /// </summary>
    public double Left
    {
        get
        {
            return System.Math.Min(posX + extentWidth, posX);
        }
    }

    public double Top
    {
        get
        {
            return System.Math.Min(posY + extentHeight, posY);
        }
    }

    public double Right
    {
        get
        {
            return System.Math.Max(posX + extentWidth, posX);
        }
    }

    public double Bottom
    {
        get
        {
            return System.Math.Max(posY + extentHeight, posY);
        }
    }

    public override System.Type GetInterfaceType()
    {
        return typeof(IDOMRectReadOnly);
    }
}
/// <summary>
/// Base class that holds a single element, fixed at construction.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute(PriorityLevel.M04_Pdf_Paragraph_Abstract_Class_Hierarchy)]
internal abstract class ValueHolder4<T> : ComponentBase2 where T : HtmlElement
{
    private readonly T value;

    protected ValueHolder4(T para, ContextOptions contextOptions)
        : base(contextOptions)
    {
        value = para;
    }

    public T GetValue()
    {
        return value;
    }
}
internal sealed class ObjectVisitor : AttributeValue2
{
    protected internal override void VisitNode(Attribute3 visitor)
    {
    }

    /// <summary>
    /// The element is cast to IIndexedCollection, so an element that does not implement that
    /// interface throws InvalidCastException.
    /// </summary>
    public override void ApplyEntry(RenderContext2 element)
    {
        ((IIndexedCollection)(object)element).Clear();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTargetName()
    {
        // Uses the same value that Write emits, so the reported name and the output stay
        // consistent.
        return ToHexString(87);
    }

    public override void Write(Emitter4 contextVisitor)
    {
        contextVisitor.Emit(87);
    }
}
/// <summary>
/// Exception that carries a 16-bit code, which callers read with GetErrorCode.
/// </summary>
internal sealed class ErrorCodeException2 : System.Exception
{
    private ushort errorCode;

    public ErrorCodeException2(ushort type)
    {
        errorCode = type;
    }

    public ErrorCodeException2(ushort type, string message)
        : base(message)
    {
        errorCode = type;
    }

    internal ushort GetErrorCode()
    {
        return errorCode;
    }
}
/// <summary>
/// Only records a name and a document; processing and reset do nothing.
/// </summary>
internal sealed class PlaceholderCommand : ResourceBase
{
    public PlaceholderCommand(string codeListName, ActionBase3 doc)
    {
        name = codeListName;
        document = doc;
    }

    public override void Process(ActionBase3 doc)
    {
    }

    public override void Reset()
    {
    }
}
/// <summary>
/// Binary file body made of a packed header followed by a record block whose size the header
/// describes.
/// </summary>
internal sealed class BinaryRecordFormat : RecordBase
{
    private RecordBlock2 primaryBlock;

    private PackedHeaderRecord headerBlock;

    public BinaryRecordFormat()
    {
        headerBlock = new PackedHeaderRecord();
    }

    internal RecordBlock2 GetPrimaryBlock()
    {
        return primaryBlock;
    }

    internal void SetPrimaryBlock(RecordBlock2 value)
    {
        primaryBlock = value;
    }

    internal PackedHeaderRecord GetHeaderBlock()
    {
        return headerBlock;
    }

    internal void SetHeaderBlock(PackedHeaderRecord value)
    {
        headerBlock = value;
    }

    /// <summary>
    /// A fresh builder with fixed version and magic values. Reading and writing both start from it,
    /// so the two sides always agree on these values.
    /// </summary>
    public static ConfigBuilder CreateHeader()
    {
        ConfigBuilder builder = new ConfigBuilder();
        builder.SetVersion(3);
        builder.SetMagic(61730);
        return builder;
    }

    /// <summary>
    /// The verification fails before anything else is consumed, and a mismatch throws
    /// FormatException.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        if (!ConfigBuilder.Verify(CreateHeader(), reader))
        {
            throw new System.FormatException(StringTable5.Lookup(-843758652));
        }
        GetHeaderBlock().Read(reader);
        // The record block is sized from the header's payload and kind fields, so the header must
        // be read first.
        SetPrimaryBlock(new RecordBlock2((int)GetHeaderBlock().GetPayload(), (int)GetHeaderBlock().GetKind()));
        GetPrimaryBlock().Read(reader);
    }

    /// <summary>
    /// Writes a provisional header, writes the body, then seeks back and rewrites the header with
    /// the real length. The stream therefore has to be seekable.
    /// </summary>
    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        SetHeaderBlock(CreateHeader().Build());
        // Kind stores the record count as a short, which is the value that ReadContent passes on
        // to RecordBlock2.
        GetHeaderBlock().SetKind((short)GetPrimaryBlock().GetRecords().Count);
        long position = writer.BaseStream.Position;
        GetHeaderBlock().Write(writer);
        GetPrimaryBlock().Write(writer);
        long position2 = writer.BaseStream.Position;
        writer.BaseStream.Position = position;
        // Payload is the number of bytes written after the start minus 8. If the header starts at
        // 100 and writing ends at 260, the payload is 152.
        GetHeaderBlock().SetPayload(position2 - position - 8);
        GetHeaderBlock().Write(writer);
        // Rewriting the header in place assumes it is the same size both times; the stream is then
        // left at the end of the body.
        writer.BaseStream.Position = position2;
    }
}
/// <summary>
/// Appends lines to a file in a directory found by walking up from the executing assembly's folder.
/// </summary>
internal sealed class LogFileWriter
{
    private static string logDirectory;

    private static object syncRoot = new object();

    /// <summary>
    /// The first successful result is cached in a static field, so the directory search and
    /// creation happen only once per process.
    /// </summary>
    private static string GetLogDirectory()
    {
        if (logDirectory != null)
        {
            return logDirectory;
        }
        string directoryName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        string[] array = new string[1] { StringTable5.Lookup(-844750526) };
        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(directoryName);
        System.IO.DirectoryInfo current = directoryInfo;
        // Goes upward one parent at a time and stops at the first directory that contains a child
        // for every name in the array. The array has one entry, so a count of 1 means a match.
        while (current != null)
        {
            System.IO.DirectoryInfo[] directories = current.GetDirectories();
            int num = 0;
            foreach (System.IO.DirectoryInfo directory in directories)
            {
                if (System.Array.IndexOf(array, directory.Name) > -1)
                {
                    num++;
                }
            }
            if (num == array.Length)
            {
                break;
            }
            current = current.Parent;
        }
        // Running past the root without a match returns null and caches nothing, so the next call
        // searches again.
        if (current == null)
        {
            return null;
        }
        // The log folder sits two levels below the matched ancestor and is created if it does not
        // exist.
        logDirectory = PathUtil2.Combine(new string[] { current.FullName, StringTable5.Lookup(-844750526), StringTable5.Lookup(-844750510) });
        if (!System.IO.Directory.Exists(logDirectory))
        {
            System.IO.Directory.CreateDirectory(logDirectory);
        }
        return logDirectory;
    }

    /// <summary>
    /// The directory is resolved outside the lock. The lock then serialises the open, write and
    /// close within this process so that lines from different threads do not interleave.
    /// </summary>
    public static void AppendLogLine(string message)
    {
        string path = PathUtil2.Combine(new string[] { GetLogDirectory(), StringTable5.Lookup(-844750489) });
        bool lockTaken = false;
        try
        {
            // lockTaken makes sure that Exit runs only if Enter actually took the lock.
            System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
            using (System.IO.StreamWriter streamWriter = System.IO.File.AppendText(path))
            {
                streamWriter.WriteLine(message);
            }
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
    }
}
internal sealed class FunctionResolver : ResourceReaderBase
{
    private readonly Hyperlink2 styler;

    private CssValue[] bulletStyleSelectors;

    internal FunctionResolver(Hyperlink2 graphicsStyler, CssValue[] graphicsBulletStyleSelectors)
    {
        styler = graphicsStyler;
        bulletStyleSelectors = graphicsBulletStyleSelectors;
    }

    /// <summary>
    /// Looks up a definition keyed by the styler given at construction and returns null when the
    /// registry has none.
    /// </summary>
    internal override IRenderSettings Resolve(ICompressionFactory expander, IGraphicsFactory2 name, CreationContext component)
    {
        FunctionDefinition definition = component.GetRegistry().Find(styler);
        if (definition != null)
        {
            return definition.Create(expander, name);
        }
        return null;
    }
}
/// <summary>
/// Handles keywords that start with any registered node-type prefix and turns them into node-adding
/// reactions.
/// </summary>
internal sealed class NodeTypeHandler : ParserBase2
{
    /// <summary>
    /// Callers are expected to check CanParse first; otherwise itemType can be null and GetPrefix
    /// would throw.
    /// </summary>
    public override CommandResult ParseCore(string keyword)
    {
        NodeTypeInfo itemType = FindNodeType(keyword);
        Resolver.AddReaction(new NodeAddingReaction(this, Listener.ReactionKind.ReactOnNodeAdding, itemType));
        // The current name is the keyword with its prefix removed, then passed through
        // TrimBeforeSuffix.
        SetCurrentName(TextUtils.TrimBeforeSuffix(keyword.Substring(itemType.GetPrefix().Length)));
        return null;
    }

    public override bool CanParse(string keyword)
    {
        return FindNodeType(keyword) != null;
    }

    /// <summary>
    /// The first type in GetAll order whose prefix matches wins.
    /// </summary>
    private static NodeTypeInfo FindNodeType(string keyword)
    {
        foreach (NodeTypeInfo nodeType in NodeTypeInfo.GetAll())
        {
            if (!keyword.StartsWith(nodeType.GetPrefix()))
            {
                continue;
            }
            // For types that need a separator, the next character must be a space, '{' or a digit.
            // With prefix "ab", "ab{" and "ab3" match, "abc" does not, and a bare "ab" matches
            // because there is no next character.
            if (nodeType.RequiresSeparator() && keyword.Length > nodeType.GetPrefix().Length)
            {
                char next = keyword[nodeType.GetPrefix().Length];
                switch (next)
                {
                case ' ':
                case '{':
                    break;
                default:
                    if (!char.IsDigit(next))
                    {
                        continue;
                    }
                    break;
                }
            }
            return nodeType;
        }
        return null;
    }

    /// <summary>
    /// Registers this handler under every prefix; Dictionary.Add throws if any of the prefixes is
    /// already present.
    /// </summary>
    internal override void Load(System.Collections.Generic.Dictionary<string, ParserBase2> versionSpecificOperatorSets)
    {
        foreach (NodeTypeInfo nodeType in NodeTypeInfo.GetAll())
        {
            versionSpecificOperatorSets.Add(nodeType.GetPrefix(), this);
        }
    }

    /// <summary>
    /// Deferred action queued by ParseCore; when it fires, it creates the node under the parent
    /// syntax.
    /// </summary>
    public sealed class NodeAddingReaction : Listener
    {
        private readonly NodeTypeHandler owner;

        private readonly NodeTypeInfo itemType;

        public NodeAddingReaction(NodeTypeHandler owner, Listener.ReactionKind type, NodeTypeInfo itemType)
            : base(type)
        {
            this.itemType = itemType;
            this.owner = owner;
        }

        /// <summary>
        /// Creates the node through the owner's resolver, marks the reaction handled, and returns
        /// the node wrapped in a container.
        /// </summary>
        public override CommandResult Apply(CommandResult parentSyntax)
        {
            CommandResult item = owner.Resolver.CreateNode(itemType, parentSyntax);
            SetHandled(true);
            CommandResult result = ElementFactory7.WrapInContainer(item);
            return result;
        }

        /// <summary>
        /// The indexed overload produces nothing.
        /// </summary>
        public override CommandResult Apply(CommandResult parentSyntax, int index)
        {
            return null;
        }
    }
}
/// <summary>
/// Raster export settings with format and resolution; the format defaults to Png.
/// </summary>
internal sealed class ImageExportOptions : CanvasState
{
    private RenderQuality? optionalBounds;

    private float dpi;

    private bool includeAlpha;

    private RasterFormat format = RasterFormat.Png;

    public ImageExportOptions()
    {
        SetDpi(96f);
    }

    public ImageExportOptions(RasterFormat imageFormat)
    {
        format = imageFormat;
        SetDpi(96f);
    }

    public ImageExportOptions(ExportSettings stream)
        : base(stream)
    {
        SetDpi(96f);
    }

    public ImageExportOptions(ExportSettings stream, RasterFormat imageFormat)
        : base(stream)
    {
        format = imageFormat;
        SetDpi(96f);
    }

    public ImageExportOptions(RasterFormat imageFormat, bool isMappingSpecial)
        : base(isMappingSpecial)
    {
        format = imageFormat;
        SetDpi(96f);
    }

    public ImageExportOptions(ExportSettings stream, bool isMappingSpecial)
        : base(isMappingSpecial, stream)
    {
        SetDpi(96f);
    }

    public ImageExportOptions(ExportSettings stream, RasterFormat imageFormat, bool isMappingSpecial)
        : base(isMappingSpecial, stream)
    {
        format = imageFormat;
        SetDpi(96f);
    }

    /// <summary>
    /// Unlike the other constructors, this one does not call SetDpi, so dpi stays at the float
    /// default of 0.
    /// </summary>
    public ImageExportOptions(bool isMappingSpecial)
        : base(isMappingSpecial)
    {
    }

    public RenderQuality? GetOptionalBounds()
    {
        return optionalBounds;
    }

    public void SetOptionalBounds(RenderQuality? value)
    {
        optionalBounds = value;
    }

    public float GetDpi()
    {
        return dpi;
    }

    public void SetDpi(float value)
    {
        dpi = value;
    }

    public RasterFormat GetFormat()
    {
        return format;
    }

    public void SetFormat(RasterFormat value)
    {
        format = value;
    }

    public bool GetIncludeAlpha()
    {
        return includeAlpha;
    }

    public void SetIncludeAlpha(bool value)
    {
        includeAlpha = value;
    }
}
/// <summary>
/// JSX opening-fragment node; the flag passed to the constructor is stored as the opening state.
/// </summary>
internal sealed class OpeningFragmentNode : FragmentBase
{
    private bool isOpening;

    public OpeningFragmentNode(bool allowUnbalancedMarkedContent)
        : base(JsxNodeKind.OpeningFragment)
    {
        SetOpening(allowUnbalancedMarkedContent);
    }

    internal bool IsOpening()
    {
        return isOpening;
    }

    private void SetOpening(bool value)
    {
        isOpening = value;
    }

    /// <summary>
    /// Contributes no style and always returns null.
    /// </summary>
    internal override Expression4 ResolveStyle(ref NodeSequence.NodeEnumerator pageInterruptReason)
    {
        return null;
    }

    /// <summary>
    /// Double dispatch: the visitor's overload for this type decides the result.
    /// </summary>
    protected internal override object Accept(IObjectVisitor elementVisitor)
    {
        return elementVisitor.Visit(this);
    }
}
