/*
 * Gathers small, loosely related helpers. One is a fax-compression filter stage that wraps an
 * output stream and writes its parameter entries. Others are stream wrappers with mark and reset
 * support, a fixed-size multiplicative hash table of ints, and an operator that adds a circular
 * arc to the current path. The rest are node, rule, layout and glyph types that mostly hold values
 * handed to their constructors or pulled from a parse or render context. Few of the types call
 * each other; they share only the base classes and the string decoder they use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// Filter stage for the two CCITT compression kinds: it picks a mode from the compression, wraps
/// the stream with it, and writes the matching parameter entries through the content writer.
/// </summary>
internal sealed class CcittFaxFilter2 : IFilterStage
{
    private readonly ImageCompression compression;

    private readonly ScaledBounds bounds;

    internal CcittFaxFilter2(ImageCompression compression, ScaledBounds bounds)
    {
        this.compression = compression;
        this.bounds = bounds;
    }

    internal override Stream WrapStream(Stream stream)
    {
        // Ccitt3 maps to mode 3 and every other value to mode 4, so an unsupported compression is
        // not caught here. It is caught only when Initialize calls GetEncodingParameter.
        int mode = this.compression == ImageCompression.Ccitt3 ? 3 : 4;
        // The wrapping stream gets the vertical resolution as a float and the pixel width from the
        // same bounds that Initialize writes out, so the encoded data and its declared size agree.
        return new ScaledStream(stream, (CompressionMode4)mode, (float)this.bounds.GetDpiY(), this.bounds.GetWidth());
    }

    internal override void Initialize(ContentWriter3 writer)
    {
        // The entries are written in a fixed order; the two frfy calls bracket the group of
        // parameter entries.
        writer.frgb(StringDecoder2.DecodeString(1580291004), StringDecoder2.DecodeString(1580290994));
        writer.frfy(StringDecoder2.DecodeString(1580290648));
        writer.frgb(StringDecoder2.DecodeString(1580290662), this.GetEncodingParameter());
        writer.frgb(StringDecoder2.DecodeString(1580290681), this.bounds.GetWidth());
        writer.frgb(StringDecoder2.DecodeString(1580290574), this.bounds.GetHeight());
        writer.frfy(StringDecoder2.DecodeString(1580290562));
    }

    /// <summary>
    /// Returns 0 for Ccitt3 and -1 for Ccitt4. Any other compression throws
    /// InvalidOperationException, which makes Initialize fail before it writes the remaining
    /// entries.
    /// </summary>
    private int GetEncodingParameter()
    {
        ImageCompression current = this.compression;
        int result;
        if (current != ImageCompression.Ccitt3)
        {
            if (current != ImageCompression.Ccitt4)
            {
                throw new InvalidOperationException(StringDecoder2.DecodeString(1580290581));
            }
            result = -1;
        }
        else
        {
            result = 0;
        }
        return result;
    }
}

/// <summary>
/// Keeps the style state and a list of element lists from its start offset; GetItem indexes the
/// list directly and so throws on an out-of-range index.
/// </summary>
internal sealed class ObjectTable : BinaryRecordBase
{
    private int count;

    private StyleState3 styleState;

    private List<ElementList9> items = new List<ElementList9>();

    internal ObjectTable(long offset, StyleState3 styleState) : base(offset)
    {
        this.styleState = styleState;
    }

    public int GetCount()
    {
        return this.count;
    }

    public ElementList9 GetItem(int index)
    {
        return this.items[index];
    }
}

internal sealed class TextCell : FlagSettingRule
{
    /// <summary>
    /// Builds one match rule per entry of the source list, so the result array is index-aligned
    /// with that list. Each entry must report kind 1 and be an IndexedEntry2; otherwise a binding
    /// or table exception stops the loop and leaves later slots null.
    /// </summary>
    protected override void CreateItems()
    {
        IndexedEntry2 left = null;
        this.dxez = new ITokenReader[this.dxex.gmri().Count];
        int num = 0;
        while (num < this.dxex.gmri().Count)
        {
            if (this.dxex.gmri()[num].ahef() == 1)
            {
                IndexedEntry2 left2 = this.dxex.gmri()[num] as IndexedEntry2;
                left = left2;
                if (left == null)
                {
                    throw new BindingException(string.Format(StringDecoder2.DecodeString(1580479960), this.dxex.gmrf()));
                }
                this.dxez[num] = new ItemMatchRule(left, this.dxex);
            }
            else
            {
                throw new Table2(string.Format(StringDecoder2.DecodeString(1580479884), this.dxex.gmrf(), this.dxex.gmri()[num].ahef()));
            }
            num++;
        }
    }
}

internal sealed class ScriptFunctionCall : PropertySpec
{
    private IRenderContext3 renderContext;

    public ScriptFunctionCall(IRenderContext3 renderContext, string name, ScriptValue value) : base(value)
    {
        this.SetName(name);
        this.renderContext = renderContext;
    }

    public Operand LookupFunction(VariableScope scope, Operand[] operands)
    {
        return this.renderContext.GetDomImplementation().WrapString(scope.ToString());
    }

    /// <summary>
    /// Both accepted names run the same lookup, which wraps the scope's string form as a DOM
    /// string. Any other name throws before the result is recorded on callInfo.
    /// </summary>
    public override Operand Bind(CallInfo callInfo, VariableScope scope, Operand[] operands)
    {
        Operand result;
        if (this.GetName() == StringDecoder2.DecodeString(1580888417))
        {
            result = this.LookupFunction(scope, operands);
        }
        else if (this.GetName() == StringDecoder2.DecodeString(1580888438))
        {
            result = this.LookupFunction(scope, operands);
        }
        else
        {
            throw new ScriptException(StringDecoder2.DecodeString(1580888078));
        }
        callInfo.__nd2a6476ea86c7374ef07e1ce(result);
        return result;
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.DecodeString(1580888175), this.GetName());
    }
}

/// <summary>
/// Node in a doubly linked chain. The link name given to the constructor is separate from the
/// general name, which starts null until SetName is called.
/// </summary>
internal sealed class HyperlinkNode : INamedNode, ILinkedNode
{
    private ILinkedNode next;

    private ILinkedNode previous;

    private string linkName;

    private string name;

    private FontStyleState owner;

    public HyperlinkNode(string linkName)
    {
        // The constructor stores its argument as the link name (read back by GetName17), not as
        // the general name.
        this.SetName6(linkName);
    }

    public ILinkedNode GetNext()
    {
        return this.next;
    }

    public void SetNext(ILinkedNode value)
    {
        this.next = value;
    }

    public ILinkedNode GetPrevious()
    {
        return this.previous;
    }

    public void SetPrevious(ILinkedNode value)
    {
        this.previous = value;
    }

    public string GetName17()
    {
        return this.linkName;
    }

    public void SetName6(string value)
    {
        this.linkName = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public FontStyleState GetOwner()
    {
        return this.owner;
    }

    public void SetOwner(FontStyleState value)
    {
        this.owner = value;
    }

    public override string ToString()
    {
        return StringDecoder2.DecodeString(1580950784) + this.GetName17();
    }

    /// <summary>
    /// Double dispatch: lets a visitor handle this node through its hyperlink-specific method.
    /// </summary>
    public void Accept(IVisitor8 visitor)
    {
        visitor.VisitHyperlink(this);
    }
}

internal sealed class ThresholdCriterion : ThresholdFilter3
{
    /// <summary>
    /// True when this criterion's own value is at least the context's value for the Option15 tag.
    /// </summary>
    public override bool Evaluate(ValueContext context)
    {
        return this.ejvc().dbbp() >= context.__n4c38bc3fc32c89363c7a5371().ccuw().bbms(TagKind.Option15);
    }
}

internal sealed class NamedTypeInfo3 : ArgumentParser3
{
    public override string DisplayName()
    {
        return StringDecoder2.DecodeString(1580379374);
    }

    public override ValueKind2 TypeCode()
    {
        return (ValueKind2)154;
    }
}

internal abstract class FilterRule : CssElementBase
{
    private int resolvedIndex;

    protected FilterRule(string name, CssValue3 value) : base(name, value)
    {
        // The value must be a CssLength3; any other CssValue3 makes this cast throw
        // InvalidCastException at construction. The float result is truncated toward zero when
        // stored as an int.
        this.resolvedIndex = (int)((CssLength3)value).GetFloatValue(1);
    }

    protected int GetResolvedIndex()
    {
        return this.resolvedIndex;
    }
}

/// <summary>
/// Single-slot-per-bucket hash table of ints with 2^bits slots. A value's slot comes from
/// multiplying it by a fixed constant as unsigned 32-bit and keeping the top bits. A later Add that
/// lands on the same slot overwrites the earlier value.
/// </summary>
internal sealed class ValueTable2
{
    private readonly int bits;

    private readonly int shift;

    private int[] table;

    public ValueTable2(int bits)
    {
        // With bits of 0 the table stays null and shift stays 0, so every lookup or Add on such an
        // instance throws.
        if (bits != 0)
        {
            int num = 1 << bits;
            this.table = new int[num];
            // Shifting right by 32 - bits keeps the top bits bits of the product. With bits = 4,
            // shift is 28 and slots range from 0 to 15.
            this.shift = 32 - bits;
            this.bits = bits;
        }
    }

    public void Clear()
    {
        this.table = null;
    }

    /// <summary>
    /// Checks only the single slot the value hashes to, so a value overwritten by a colliding Add
    /// reports false.
    /// </summary>
    public bool Contains(int value)
    {
        long num = (long)(unchecked(506832829u * (uint)value) >> this.shift);
        return this.table[(int)num] == value;
    }

    /// <summary>
    /// Copies 2^bits entries, so the other table must have at least this table's size and must not
    /// have been cleared.
    /// </summary>
    public void CopyFrom(ValueTable2 other)
    {
        Array.Copy(other.table, this.table, 1 << this.bits);
    }

    /// <summary>
    /// Gives the same slot index as Add and Contains; Get can then read that slot directly without
    /// hashing again.
    /// </summary>
    public long ComputeHash(int value)
    {
        return (long)(unchecked(506832829u * (uint)value) >> this.shift);
    }

    public void Add(int value)
    {
        long num = (long)(unchecked(506832829u * (uint)value) >> this.shift);
        this.table[(int)num] = value;
    }

    public int Get(long hash)
    {
        return this.table[(int)hash];
    }
}

/// <summary>
/// Stream wrapper whose Close does nothing, so a consumer closing it leaves the wrapped stream
/// open. CloseUnderlying runs the base class close when the owner decides to.
/// </summary>
internal sealed class NonClosingStream : StreamBase
{
    public NonClosingStream(Stream stream) : base(stream)
    {
    }

    public override void Close()
    {
    }

    public void CloseUnderlying()
    {
        base.Close();
    }
}

/// <summary>
/// Pass-through stream wrapper that forwards every standard operation to the inner stream. It adds
/// an input-style mark, reset and skip that rely on seeking.
/// </summary>
internal class StreamBase : Stream
{
    protected Stream inner;

    private long markPosition;

    private int markLimit;

    private long previousMarkPosition;

    private int previousMarkLimit;

    public StreamBase(Stream stream)
    {
        this.inner = stream;
    }

    public override void Flush()
    {
        this.inner.Flush();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return this.inner.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        this.inner.SetLength(value);
    }

    public override int ReadByte()
    {
        return this.inner.ReadByte();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return this.inner.Read(buffer, offset, count);
    }

    public virtual void WriteSingleByte(int value)
    {
        this.inner.WriteByte((byte)value);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        this.inner.Write(buffer, offset, count);
    }

    public override bool CanRead
    {
        get
        {
            return this.inner.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return this.inner.CanSeek;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return this.inner.CanWrite;
        }
    }

    public override long Length
    {
        get
        {
            return this.inner.Length;
        }
    }

    public Stream GetInnerStream()
    {
        return this.inner;
    }

    public override long Position
    {
        get
        {
            return this.inner.Position;
        }
        set
        {
            this.inner.Position = value;
        }
    }

    public virtual bool IsMarkSupported()
    {
        return this.inner.CanSeek;
    }

    /// <summary>
    /// Saves the current mark as the previous one before recording the inner position. One Reset
    /// therefore returns to this mark and then reinstates the mark set before it. The read limit is
    /// stored but never checked.
    /// </summary>
    public virtual void Mark(int readLimit)
    {
        this.previousMarkPosition = this.markPosition;
        this.previousMarkLimit = this.markLimit;
        this.markPosition = this.inner.Position;
        this.markLimit = readLimit;
    }

    /// <summary>
    /// Seeks back to the mark, then restores the previous mark. A second Reset without a new Mark
    /// returns to the earlier mark.
    /// </summary>
    public virtual void Reset()
    {
        bool flag = this.markPosition < 0L;
        if (flag)
        {
            throw new IOException(StringDecoder2.DecodeString(1581234250));
        }
        this.inner.Seek(this.markPosition, SeekOrigin.Begin);
        this.RestoreMark();
    }

    /// <summary>
    /// Clamps the request to what Available reports, then advances the position. The return value
    /// is the number of bytes actually skipped, for example 4 when asked for 10 with 4 left.
    /// </summary>
    public virtual int Skip(int count)
    {
        int num = this.Available();
        bool flag = count > num;
        if (flag)
        {
            count = num;
        }
        this.inner.Position += (long)count;
        return count;
    }

    protected void EnsureOpen()
    {
        bool flag = this.inner == null;
        if (flag)
        {
            throw new IOException(StringDecoder2.DecodeString(1581234423));
        }
    }

    /// <summary>
    /// Remaining bytes are length minus position. This requires a stream with a known length, and
    /// the result is cast to int.
    /// </summary>
    public virtual int Available()
    {
        this.EnsureOpen();
        return (int)(this.inner.Length - this.inner.Position);
    }

    public void RestoreMark()
    {
        this.markPosition = this.previousMarkPosition;
        this.markLimit = this.previousMarkLimit;
    }
}

internal sealed class LabelAttribute : Attribute
{
    private readonly string label;

    public LabelAttribute(string label)
    {
        this.label = label;
    }
}

/// <summary>
/// Snapshot of one basic-link value and four block values, read from the parse context when
/// constructed.
/// </summary>
internal sealed class LayoutValue
{
    public int basicLink;

    public BlockValue top;

    public BlockValue right;

    public BlockValue before;

    public BlockValue left;

    public LayoutValue(ParseContext context)
    {
        this.basicLink = context.alau(PropertyId.FO_BASIC_LINK).__n89fb19598f301a1da5586b5c();
        this.top = context.alau(PropertyId.PR_TOP).__na0ba9654c4432c8d4b8ad9cf();
        this.before = context.alau(PropertyId.FO_REGION_BEFORE).__na0ba9654c4432c8d4b8ad9cf();
        this.left = context.alau(PropertyId.PR_LEFT).__na0ba9654c4432c8d4b8ad9cf();
        this.right = context.alau(PropertyId.PR_RIGHT).__na0ba9654c4432c8d4b8ad9cf();
    }

    /// <summary>
    /// Appends in the order top, before, left, right, which differs from the field declaration
    /// order, and closes with a brace.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.DecodeString(1579543319));
        stringBuilder.Append(StringDecoder2.DecodeString(1579543349)).Append(this.basicLink);
        stringBuilder.Append(StringDecoder2.DecodeString(1579543498));
        stringBuilder.Append(this.top);
        stringBuilder.Append(StringDecoder2.DecodeString(1579543518));
        stringBuilder.Append(this.before);
        stringBuilder.Append(StringDecoder2.DecodeString(1579543535));
        stringBuilder.Append(this.left);
        stringBuilder.Append(StringDecoder2.DecodeString(1579543522));
        stringBuilder.Append(this.right);
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
}

[Serializable]
internal sealed class SerializableFault2 : DescriptorBase3
{
    public override string GetKindName()
    {
        return StringDecoder2.DecodeString(1581234059);
    }
}

[Serializable]
internal sealed class ColorOperator : ElementSet
{
    private bool initialized;

    /// <summary>
    /// A fresh instance always has initialized false, so this always sets the five numeric argument
    /// types. The serialization constructor skips this step and leaves them unset.
    /// </summary>
    public ColorOperator()
    {
        bool flag = !this.initialized;
        if (flag)
        {
            this.InitializeArgumentTypes();
            this.initialized = true;
        }
    }

    public ColorOperator(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.DecodeString(1580649987);
    }

    private void InitializeArgumentTypes()
    {
        this.allowedTypes = new Type[]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    /// <summary>
    /// Reads five numbers from the context, in order: start angle, end angle, radius, then the y
    /// and x of the center. It adds the arc to the current scope's path and always returns true.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        float num = context.PeekDnh().ToSingle();
        float num2 = context.PeekDnh().ToSingle();
        float num3 = context.PeekDnh().ToSingle();
        float num4 = context.PeekDnh().ToSingle();
        float num5 = context.PeekDnh().ToSingle();
        // Raises the start angle in steps of 360 until it is not below the end angle. Then -(start
        // - end) is zero or negative: start 10 and end 90 become 370 and 90, a sweep of -280.
        while (num < num2)
        {
            num += 360f;
        }
        float num6 = 2f * num3;
        // A zero radius produces a degenerate rectangle, so nothing is drawn and the operator
        // still reports success.
        bool flag2 = num6 == 0f;
        bool result;
        if (flag2)
        {
            result = true;
        }
        else
        {
            // Bounding square of side 2r, centered on the point read from the context.
            RectangleF rect = new RectangleF(num5 - num3, num4 - num3, num6, num6);
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            path.AddArc(rect, num, -(num - num2));
            // The reversed arc is appended with connect set to true. The new figure therefore
            // joins the last open figure of the current path instead of starting a separate one.
            path.Reverse();
            context.GetCurrentScope().__necadd9279643f3ae1051e6f0().AddPath(path, true);
            path.Dispose();
            result = true;
        }
        return result;
    }
}

[Serializable]
internal sealed partial class FontGlyph : SymbolItem, ISerializable
{
    private PathBuilder15 metadata;

    /// <summary>
    /// Reads the metadata back under the same key that GetObjectData writes, after the base class
    /// restores its own fields.
    /// </summary>
    public FontGlyph(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        this.metadata = (PathBuilder15)info.GetValue(StringDecoder2.DecodeString(1580455488), typeof(PathBuilder15));
    }

    public override bool __n1f238d161aead260d73cafc1()
    {
        return this.image != null;
    }

    public PathBuilder15 Metadata()
    {
        return this.metadata;
    }

    public void Metadata(PathBuilder15 value)
    {
        this.metadata = value;
    }

    public override int GetHashCode()
    {
        // A null metadata contributes 0, so glyphs equal by the base rules with null metadata hash
        // alike.
        return base.GetHashCode() ^ (this.metadata?.GetHashCode() ?? 0);
    }

    public override bool Equals(object other)
    {
        FontGlyph glyph = other as FontGlyph;
        // Requires base equality, a FontGlyph on the other side, and equal metadata as judged by
        // object.Equals, which treats two nulls as equal.
        return base.Equals(other) && glyph != null && object.Equals(this.metadata, glyph.metadata);
    }

    /// <summary>
    /// Rebuilds from the base fields, copies the rest through CopyTo, and then shares the same
    /// metadata reference with the clone.
    /// </summary>
    public override object Clone()
    {
        FontGlyph glyph = new FontGlyph(this.dvcg, (int)this.dvch, this.label2);
        this.CopyTo(glyph);
        glyph.metadata = this.metadata;
        return glyph;
    }

    public override string ToString()
    {
        return base.ToString() + StringDecoder2.DecodeString(1581228396) + this.metadata;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringDecoder2.DecodeString(1580455488), this.metadata, typeof(PathBuilder15));
    }
}

internal struct Forwarder : IServiceModule
{
    /// <summary>
    /// Delegates registration entirely to ServiceExtensions and holds no state of its own.
    /// </summary>
    public void ConfigureServices(ServiceCollection services)
    {
        ServiceExtensions.RegisterServices(services);
    }
}
