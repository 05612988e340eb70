/*
 * The code writes an indented text dump of named values, forwards path calls to a PDF content
 * writer, makes a solid paint from a color name, parses a length, divides on an operand stack,
 * packs coordinate records into bit fields, writes an XML report around a graphics-state balancing
 * pass, and builds layout nodes for an element. A SectionWriter5 is used by writing values between
 * its constructor and Close4, and each OpenSection is paired with a Close3 on the same Emitter3.
 * ArithmeticCircuitEmitter keeps a running position that its record methods update as they write
 * bits through GetSnapshot. LayoutBlockProcessor's Collect builds the payload and source window
 * that Arrange and CollectContinuation reuse, and a dirty flag limits how many continuations are
 * produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

internal partial class SectionWriter5 : Builder2
{
    /// <summary>
    /// OpenSection hands this same emitter to the child writer, so the child's lines land in the
    /// same output one indent level deeper.
    /// </summary>
    protected internal Emitter3 Output;
    /// <summary>
    /// The constructor sets this to true and Close4 sets it to false. CheckOpen reads it but only
    /// reports; it never blocks a write.
    /// </summary>
    private bool isOpen;
    /// <summary>
    /// Close4 calls End on this after writing the closing line. When it is null, nothing is
    /// notified.
    /// </summary>
    private BlockWriter2 owner;
    protected internal CrossReferenceWriter Context;
    /// <summary>
    /// A non-null value means a child was opened by OpenSection and not yet passed to Close3.
    /// OpenSection and Close4 both print it to standard error as a warning and then carry on.
    /// </summary>
    private string openSection = null;

    /// <summary>
    /// The opening line is written before Indent, so it stays at the parent's level while every
    /// later line of this section is nested one level deeper until Close4.
    /// </summary>
    internal SectionWriter5(CrossReferenceWriter context, Emitter3 output, BlockWriter2 parent)
    {
        Context = context;
        owner = parent;
        Output = output;
        Output.WriteLine(StringDecoder2.GetString(1580230546));
        Output.Indent();
        isOpen = true;
    }

    /// <summary>
    /// This undoes the constructor in reverse order: it unindents first, so the closing line lines
    /// up with the opening line, and only then notifies the owner.
    /// </summary>
    internal virtual void Close4()
    {
        if (openSection != null)
        {
            Console.Error.WriteLine(StringDecoder2.GetString(1580230564) + openSection + StringDecoder2.GetString(1580230223));
        }
        Output.Unindent();
        Output.WriteLine(StringDecoder2.GetString(1580290562));
        if (owner != null)
        {
            owner.End();
        }
        isOpen = false;
    }

    /// <summary>
    /// This only writes a message to standard error, so a caller that writes after Close4 still
    /// gets its line emitted.
    /// </summary>
    private void CheckOpen()
    {
        if (!isOpen)
        {
            Console.Error.WriteLine(StringDecoder2.GetString(1580230228));
        }
    }

    /// <summary>
    /// Only this overload wraps the escaped value between a prefix and a closing suffix.
    /// WriteKeyValue escapes the same way but uses the plain separator and no suffix, like the
    /// other typed overloads.
    /// </summary>
    public virtual void Write(string name, string value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580210666) + TextFormatter2.EscapeParens(value) + StringDecoder2.GetString(1580704161));
    }

    public virtual void WriteKeyValue(string name, string value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + TextFormatter2.EscapeParens(value));
    }

    /// <summary>
    /// The Handle, int, double, bool, NamedRange and DateTime overloads all share the layout of
    /// prefix, name, separator and text and differ only in how the text is produced.
    /// </summary>
    public virtual void Write(string name, Handle value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + value.ToString());
    }

    public virtual void Write(string name, int value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + value.ToString());
    }

    /// <summary>
    /// Doubles go through TextFormatter2.FormatDouble instead of ToString, the same as the elements
    /// written by WriteList(double[]).
    /// </summary>
    public virtual void Write(string name, double value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(value));
    }

    /// <summary>
    /// The two fixed strings chosen here are the same pair that WriteList(bool[]) uses for each
    /// element.
    /// </summary>
    public virtual void Write(string name, bool value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + (value ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535)));
    }

    public virtual void Write(string name, NamedRange value)
    {
        CheckOpen();
        // A null range writes this fixed placeholder instead of calling ToString, so null does not
        // throw.
        string text = StringDecoder2.GetString(1580709356);
        if (value != null)
        {
            text = value.ToString();
        }
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + text);
    }

    /// <summary>
    /// This writes the name and the separator with no value after it.
    /// </summary>
    public virtual void Write(string name)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615));
    }

    public virtual void Write(string name, DateTime value)
    {
        CheckOpen();
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDate(value));
    }

    /// <summary>
    /// The whole list goes on one line through BeginLine, Append and EndLine. The separator is
    /// added only before items after the first, so three items give item, separator, item,
    /// separator, item, and an empty array gives just the opening and closing text. A null element
    /// throws a NullReferenceException at ToString.
    /// </summary>
    public virtual void WriteList(string name, object[] values)
    {
        CheckOpen();
        Output.BeginLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580209276));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                Output.Append(StringDecoder2.GetString(1580706615));
            }
            Output.Append(values[i].ToString());
        }
        Output.Append(StringDecoder2.GetString(1580709332));
        Output.EndLine();
    }

    /// <summary>
    /// This matches the object overload, except that numbers go through AppendNumber.
    /// </summary>
    public virtual void WriteList(string name, int[] values)
    {
        CheckOpen();
        Output.BeginLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580209276));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                Output.Append(StringDecoder2.GetString(1580706615));
            }
            Output.AppendNumber(values[i]);
        }
        Output.Append(StringDecoder2.GetString(1580709332));
        Output.EndLine();
    }

    public virtual void WriteList(string name, double[] values)
    {
        CheckOpen();
        Output.BeginLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580209276));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                Output.Append(StringDecoder2.GetString(1580706615));
            }
            Output.Append(TextFormatter2.FormatDouble(values[i]));
        }
        Output.Append(StringDecoder2.GetString(1580709332));
        Output.EndLine();
    }

    public virtual void WriteList(string name, bool[] values)
    {
        CheckOpen();
        Output.BeginLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580209276));
        for (int i = 0; i < values.Length; i++)
        {
            if (i != 0)
            {
                Output.Append(StringDecoder2.GetString(1580706615));
            }
            Output.Append(values[i] ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535));
        }
        Output.Append(StringDecoder2.GetString(1580709332));
        Output.EndLine();
    }

    /// <summary>
    /// If a previous child is still open, this warns and then replaces the label. The name line is
    /// written before the child is created, and the child's constructor adds its own opening line
    /// and indent. Pass the returned writer to Close3, or openSection stays set.
    /// </summary>
    public virtual SectionWriter5 OpenSection(string name)
    {
        CheckOpen();
        if (openSection != null)
        {
            Console.Error.WriteLine(StringDecoder2.GetString(1580230564) + openSection + StringDecoder2.GetString(1580230223));
        }
        openSection = StringDecoder2.GetString(1580230150) + name;
        Output.WriteLine(StringDecoder2.GetString(1580711127) + name);
        return new SectionWriter5(Context, Output);
    }

    /// <summary>
    /// Clearing openSection after closing the child stops the next OpenSection or Close4 on this
    /// writer from warning about it.
    /// </summary>
    public virtual void Close3(SectionWriter5 section)
    {
        section.Close4();
        openSection = null;
    }
}

/// <summary>
/// Each path call goes first to the PDF writer and then to the base class, so the base sees the
/// same sequence that was written. CubicTo maps to the writer's CurveTo.
/// </summary>
internal sealed class PathEventForwarder : PathBuilderBase
{
    private PdfContentWriter writer;

    public PathEventForwarder(PdfContentWriter writer)
    {
        this.writer = writer;
    }

    public override void MoveTo(double x, double y)
    {
        writer.MoveTo(x, y);
        base.MoveTo(x, y);
    }

    public override void LineTo(double x, double y)
    {
        writer.LineTo(x, y);
        base.LineTo(x, y);
    }

    public override void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        writer.CurveTo(x1, y1, x2, y2, x3, y3);
        base.CubicTo(x1, y1, x2, y2, x3, y3);
    }

    public override void ClosePath()
    {
        writer.ClosePath();
        base.ClosePath();
    }
}

/// <summary>
/// Each CreatePaint call returns a new SolidFill for the stored color name and ignores the session,
/// canvas, opacity and cancellation token.
/// </summary>
internal sealed class NamedSourceProvider : IRenderer3
{
    private readonly string colorName;

    public NamedSourceProvider(string colorName)
    {
        this.colorName = colorName;
    }

    public IPaint CreatePaint(IResourceSession session, Canvas canvas, float opacity, CancellationToken cancellationToken)
    {
        return new SolidFill(new SolidPaint(colorName));
    }
}

/// <summary>
/// Parsing is handed to the base class's ResolveAutoLength with the given canvas.
/// </summary>
internal sealed class NamedItemLoader : ParserBase2<Quantity2>
{
    protected override Quantity2 ParseValue(Canvas canvas, string value)
    {
        return ResolveAutoLength(canvas, value);
    }
}

/// <summary>
/// The divisor is popped first because the right operand is on top. For a stack holding 6 then 3, 3
/// is popped as the divisor, 6 as the dividend, and 2 is pushed. Because this is double division, a
/// zero divisor gives infinity or NaN rather than an exception.
/// </summary>
internal sealed class DivideOperation3 : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        double divisor = (double)stack.Pop();
        double dividend = (double)stack.Pop();
        stack.Push((StackValue)(dividend / divisor));
    }
}

/// <summary>
/// positionX and positionY hold the current position. EmitPair sets it absolutely, while EmitQuad
/// and EmitConditionalPair add their deltas to it.
/// </summary>
internal sealed class ArithmeticCircuitEmitter : SessionHolder
{
    private int positionX;
    private int positionY;

    /// <summary>
    /// This writes one false flag and then an unsigned zero in 5 bits.
    /// </summary>
    public void EmitPrologue()
    {
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteUnsigned(0, 5, true);
    }

    /// <summary>
    /// Five false flags and one true flag come first. Then a 5-bit count gives the width that both
    /// signed values are written with, and that width comes from RequiredBits over x and y
    /// together. The position is replaced, not added to.
    /// </summary>
    public void EmitPair(int x, int y)
    {
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(true, false);
        int bits = BitWriter5.RequiredBits(new int[] { x, y });
        GetSnapshot().WriteUnsigned(bits, 5, false);
        GetSnapshot().WriteSigned(x, bits, false);
        GetSnapshot().WriteSigned(y, bits, false);
        positionX = x;
        positionY = y;
    }

    /// <summary>
    /// EmitHeader and EmitFooter both write six flags and a single 1 bit. They differ only in which
    /// flag is true, the third in this method and the fifth in EmitFooter.
    /// </summary>
    public void EmitHeader()
    {
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteUnsigned(1, 1, false);
    }

    public void EmitFooter()
    {
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteUnsigned(1, 1, false);
    }

    /// <summary>
    /// After a true and a false flag, the shared width is stored minus 2 in 4 bits, so the field
    /// covers widths 2 to 17. All four values are deltas, and the position advances by their sums:
    /// control (3,1) and anchor (2,-1) move it by (5,0).
    /// </summary>
    public void EmitQuad(int controlX, int controlY, int anchorX, int anchorY)
    {
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        int bits = BitWriter5.RequiredBits(new int[] { controlX, controlY, anchorX, anchorY });
        GetSnapshot().WriteUnsigned(bits - 2, 4, false);
        GetSnapshot().WriteSigned(controlX, bits, false);
        GetSnapshot().WriteSigned(controlY, bits, false);
        GetSnapshot().WriteSigned(anchorX, bits, false);
        GetSnapshot().WriteSigned(anchorY, bits, false);
        positionX += controlX + anchorX;
        positionY += controlY + anchorY;
    }

    /// <summary>
    /// A zero delta writes nothing and leaves the position unchanged. Otherwise the general flag is
    /// set only when both components are nonzero. When it is clear, a second flag marks whether
    /// only dy follows, and only the nonzero components are written. For dx=0 and dy=4 the flags
    /// are false then true, and only dy is written.
    /// </summary>
    public void EmitConditionalPair(int dx, int dy)
    {
        if (dx == 0 && dy == 0)
        {
            return;
        }
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(true, false);
        int bits = BitWriter5.RequiredBits(new int[] { dx, dy });
        GetSnapshot().WriteUnsigned(bits - 2, 4, false);
        bool general = dx != 0 && dy != 0;
        bool vertical = dx == 0;
        GetSnapshot().WriteFlag(general, false);
        if (!general)
        {
            GetSnapshot().WriteFlag(vertical, false);
        }
        if (dx != 0)
        {
            GetSnapshot().WriteSigned(dx, bits, false);
        }
        if (dy != 0)
        {
            GetSnapshot().WriteSigned(dy, bits, false);
        }
        positionX += dx;
        positionY += dy;
    }

    public int GetPositionX()
    {
        return positionX;
    }

    public int GetPositionY()
    {
        return positionY;
    }
}

internal sealed class PdfXmlSerializer
{
    private DraneZo.Document document;
    private Stream outputStream;
    private SafeXmlDocument xmlDocument;
    private XmlNode rootNode;
    /// <summary>
    /// SetOptions ignores null, so GetOptions never returns null.
    /// </summary>
    private VisibilityFlag options = new VisibilityFlag();

    public PdfXmlSerializer(DraneZo.Document document)
    {
        this.document = document;
    }

    public DraneZo.Document GetDocument()
    {
        return document;
    }

    public void SetOutputStream(Stream stream)
    {
        outputStream = stream;
    }

    public VisibilityFlag GetOptions()
    {
        return options;
    }

    public void SetOptions(VisibilityFlag value)
    {
        if (value != null)
        {
            options = value;
        }
    }

    /// <summary>
    /// Nothing happens unless Export has created rootNode. Each call appends one element with three
    /// children, which hold the id, the priority's ToString text and the message.
    /// </summary>
    public void WriteEntry(int id, Priority priority, int code, string message)
    {
        if (rootNode != null)
        {
            XmlNode entry = rootNode.OwnerDocument.CreateElement(StringDecoder2.GetString(1580670141));
            rootNode.AppendChild(entry);
            XmlNode idNode = rootNode.OwnerDocument.CreateElement(StringDecoder2.GetString(1580719449));
            idNode.InnerText = id.ToString();
            entry.AppendChild(idNode);
            XmlNode priorityNode = rootNode.OwnerDocument.CreateElement(StringDecoder2.GetString(1580898588));
            priorityNode.InnerText = priority.ToString();
            entry.AppendChild(priorityNode);
            XmlNode messageNode = rootNode.OwnerDocument.CreateElement(StringDecoder2.GetString(1580670824));
            messageNode.InnerText = message;
            entry.AppendChild(messageNode);
        }
    }

    /// <summary>
    /// When a stream is set, a new XML document and root are created before balancing, so entries
    /// produced during the pass go into this report. The balancer runs only when the options are
    /// visible, and a skipped pass leaves the result true. The document is saved only after the
    /// pass.
    /// </summary>
    public bool Export(bool fix)
    {
        bool result = true;
        if (outputStream != null)
        {
            xmlDocument = new SafeXmlDocument();
            rootNode = xmlDocument.CreateElement(StringDecoder2.GetString(1580898605));
            xmlDocument.AppendChild(rootNode);
        }
        if (GetOptions().GetVisible())
        {
            result &= new GraphicsStateBalancer(this).BalanceGraphicsState(fix);
        }
        if (outputStream != null)
        {
            xmlDocument.Save(outputStream);
        }
        return result;
    }
}

/// <summary>
/// The list indexer throws ArgumentOutOfRangeException when the list is empty.
/// </summary>
internal sealed class EntryList5 : List<LayoutBox3>
{
    internal LayoutBox3 GetLast()
    {
        return this[Count - 1];
    }
}

internal sealed class LayoutBlockProcessor : LayoutBase3
{
    private MarkupElement2 element;
    private GlyphMetrics glyphMetrics;
    /// <summary>
    /// collectedItems and filter are set only in the type-158 branch of BuildRoot, and only the
    /// type-158 path of Arrange reads them.
    /// </summary>
    private List<IGraphicsState2> collectedItems;
    private OutputFilter filter;
    private int baseOffset;

    public LayoutBlockProcessor(MarkupElement2 element) : base(element)
    {
        this.element = element;
    }

    /// <summary>
    /// The glyph metrics come from the border's first symbol, sized by the border's size slot. Only
    /// the type-35 branch of BuildRoot uses them, to measure its character.
    /// </summary>
    public override void Initialize()
    {
        FontRegistry3 registry = element.GetDocumentContext().GetFontRegistry();
        SymbolInfo[] symbols = element.GetBorder().GetSymbols(registry);
        glyphMetrics = registry.GetInstance(symbols[0], ((ITimingValues)element.GetBorder().Size).GetSlot(this), symbols[0].Length());
        SetObserver(element.GetBounds());
    }

    public override CounterNode CreateRoot(RenderOptions6 options)
    {
        return BuildRoot(options);
    }

    protected override IntVector3 CreateSource(int depth)
    {
        return ComputeSource(depth);
    }

    /// <summary>
    /// The margin offset is subtracted from the depth and from each size slot. With depth 100 and
    /// offset 10 the base offset is 90, and a preferred slot of 50 becomes 40. The result holds
    /// minimum, preferred and maximum as x, y and z.
    /// </summary>
    private IntVector3 ComputeSource(int depth)
    {
        int offset = 0;
        if (Margin != null)
        {
            offset = Margin.GetOffset(false, this);
        }
        SetBaseOffset(depth - offset);
        int preferred = ((ITimingValues)element.GetStyle().GetPreferred(this).GetValue()).GetSlot(this) - offset;
        int minimum = ((ITimingValues)element.GetStyle().GetMinimum(this).GetValue()).GetSlot(this) - offset;
        int maximum = ((ITimingValues)element.GetStyle().GetMaximum(this).GetValue()).GetSlot(this) - offset;
        return IntVector3.Create(minimum, preferred, maximum);
    }

    /// <summary>
    /// The node kind is chosen by the element's type code. Type 123 gives PrintSettings unless the
    /// count is 95, in which case it gives a StructNode. Codes not handled here leave the result
    /// null, and Collect treats a null payload by marking itself dirty and returning null.
    /// </summary>
    private CounterNode BuildRoot(RenderOptions6 options)
    {
        CounterNode result = null;
        int order = element.GetMinOrder();
        if (element.GetTypeCode() == 123)
        {
            if (element.GetCount() != 95)
            {
                PrintSettings settings = new PrintSettings();
                settings.SetCode(element.GetCount());
                settings.SetMaxWidth(((ITimingValues)element.GetSuffix()).GetSlot(this));
                result = settings;
            }
            else
            {
                result = new StructNode();
                if (order >= 0)
                {
                    result.SetOrder(order);
                }
            }
            result.SetHeight(((ITimingValues)element.GetSuffix()).GetSlot(this));
            result.SetProperty(TypeRegistry5.Tint, element.GetTint());
            if (order >= 0)
            {
                result.SetOrder(order);
            }
        }
        else if (element.GetTypeCode() == 134)
        {
            result = new StructNode();
            result.SetHeight(((ITimingValues)element.GetSuffix()).GetSlot(this));
            if (order >= 0)
            {
                result.SetOrder(order);
            }
        }
        else if (element.GetTypeCode() == 35)
        {
            // A single '.' command is built, and its measured width is also used as its height and
            // spacing. If the prefix slot is wider, a padding node fills the gap: a width of 4
            // with a prefix of 10 gives padding 6 and a segment length of 10.
            CommandBuilder builder = new CommandBuilder();
            char bullet = '.';
            int width = glyphMetrics.MeasureChar(bullet);
            int[] orders = order < 0 ? null : new int[] { order };
            builder.AddCommand(bullet.ToString(), width, null, orders, null, 0);
            builder.SetWidth(width);
            builder.SetHeight(width);
            builder.SetSpacing(width);
            CacheWriter.ApplyMetrics(builder, glyphMetrics);
            builder.SetProperty(TypeRegistry5.Tint, element.GetTint());
            StructNode padding = null;
            int prefixWidth = ((ITimingValues)element.GetPrefix()).GetSlot(this);
            if (prefixWidth > width)
            {
                padding = new StructNode();
                padding.SetWidth(prefixWidth - width);
                if (order >= 0)
                {
                    padding.SetOrder(order);
                }
                width = prefixWidth;
            }
            RepeatedSegmentList segments = new RepeatedSegmentList();
            segments.SetSegmentLength(width);
            segments.OnAttached(builder);
            if (padding != null)
            {
                segments.OnAttached(padding);
            }
            segments.SetHeight(builder.GetHeight());
            result = segments;
        }
        else if (element.GetTypeCode() == 158)
        {
            // With no child cursor, this reports the element as unresolved and returns before any
            // styles are attached.
            if (element.GetChildCursor() == null)
            {
                ServiceLocator6.ResolveService(GetBounds().GetContext().GetServiceKey()).ReportUnresolved(this, GetBounds().GetLocation());
                return null;
            }
            // The child content is laid out through an OutputFilter holding a BorderedCell. The
            // collected items are kept for Arrange, and the child options start at depth 0 with
            // the parent's breakpoint.
            Source = null;
            RepeatedSegmentList segments = new RepeatedSegmentList();
            filter = new OutputFilter(segments, this);
            AddChild(filter);
            BorderedCell cell = new BorderedCell(element);
            filter.AddChild(cell);
            cell.Initialize();
            RenderOptions6 childOptions = new RenderOptions6(0, options);
            childOptions.SetBreakpoint(options.GetBreakpoint());
            collectedItems = filter.Collect(childOptions, 0);
            int weight = filter.GetTotalWeight();
            // A total weight of zero falls back to an empty StructNode with the suffix height and
            // the element's minimum order. Otherwise the same padding rule as type 35 applies:
            // weight 7 with a prefix of 12 gives padding 5 and a segment length of 12.
            if (weight != 0)
            {
                StructNode padding = null;
                if (((ITimingValues)element.GetPrefix()).GetSlot(this) > weight)
                {
                    padding = new StructNode();
                    padding.SetWidth(((ITimingValues)element.GetPrefix()).GetSlot(this) - weight);
                    if (order >= 0)
                    {
                        padding.SetOrder(order);
                    }
                    weight = ((ITimingValues)element.GetPrefix()).GetSlot(this);
                }
                segments.SetSegmentLength(weight);
                if (padding != null)
                {
                    segments.OnAttached(padding);
                }
                result = segments;
            }
            else
            {
                result = new StructNode();
                result.SetHeight(((ITimingValues)element.GetSuffix()).GetSlot(this));
                result.SetOrder(element.FindMinOrder());
            }
        }
        CacheWriter.AttachStyles(result, element.GetStyleSheet());
        return result;
    }

    /// <summary>
    /// Other type codes use the base arrangement. For type 158 the offset and margin are applied to
    /// Payload, the filter is arranged over every item collected in BuildRoot, Current is applied,
    /// and the cursor is drained.
    /// </summary>
    public override void Arrange(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        if (element.GetTypeCode() != 158)
        {
            base.Arrange(cursor, options);
            return;
        }
        SyncState();
        ApplyOffset(Payload, options);
        if (Margin != null)
        {
            CacheWriter.ApplyMargin(Payload, Margin, false, false, this);
            CacheWriter.ApplyMarginOffset(Payload, Margin, this);
        }
        RangeEnumerator2<IGraphicsState2> range = new RangeEnumerator2<IGraphicsState2>(collectedItems, 0, collectedItems.Count);
        filter.Arrange(range, options);
        Current.Apply(Payload);
        while (cursor.TryResolve())
        {
            cursor.TakeResult();
        }
    }

    /// <summary>
    /// Payload is rebuilt on every call. The segment length for type 158 replaces the preferred
    /// value only when it lies in the range from just above preferred up to maximum: range
    /// (5,10,30) with length 20 becomes (5,20,30), while length 40 leaves it unchanged. Window
    /// keeps the range and break for CollectContinuation.
    /// </summary>
    public override List<IGraphicsState2> Collect(RenderOptions6 options, int mode)
    {
        Payload = CreateRoot(options);
        NodeStack items = new TrailingSentinelList();
        if (Payload == null)
        {
            SetDirty(true);
            return null;
        }
        CurrentBreak = new Breakpoint(Payload.GetHeight(), element.GetHeader(), element.GetKind(), element.GetFooter(), element.GetWidth(), options.GetBreakpoint());
        IntVector3 range = CreateSource(options.GetDepth());
        if (element.GetTypeCode() == 158 && Payload is RepeatedSegmentList segments)
        {
            int length = segments.GetSegmentLength();
            if (range.GetY() < length && length <= range.GetZ())
            {
                range = IntVector3.Create(range.GetX(), length, range.GetZ());
            }
        }
        Window = new LayoutBase3.SourceWindow(0, range, false, options.GetBreakpoint());
        Payload.CreateBreakdown(range.ZMinusY(), range.YMinusX(), 0);
        AddLeadingSpacers(items);
        IntVector3 span = IntVector3.Zero;
        int offset = Window.Range.GetY();
        TreeNodeBase parentBounds = GetParent().GetBounds();
        // Modes 70 and 0 start at offset 0 and span the whole window range. Other modes start at
        // the preferred value and keep a zero span, except in the parent-layer case below, which
        // uses offset 0 and a uniform span built from a fixed constant.
        if (mode == 70 || mode == 0)
        {
            offset = 0;
            span = Window.Range;
        }
        else if (parentBounds is ShapeLayer3 layer && layer.GetBodyLayout().GetCount() == 207 && element.GetStyle().GetPreferred(this) is WeightedValue && options.GetDepth() == 0)
        {
            offset = 0;
            span = IntVector3.CreateUniform(116250);
        }
        items.Add(new LayoutItem3(offset, CurrentBreak, new LabeledValue(this, -1), true));
        items.Add(new ValueRecord(0, OperandBase.DefaultLimit, false, new LabeledValue(this, -1), true));
        // In the other modes only the span's y value reaches the segment, and it is zero unless
        // the parent-layer case applied.
        if (mode == 70 || mode == 0)
        {
            items.Add(new Segment(span, new LabeledValue(this, 0), false));
        }
        else
        {
            items.Add(new Segment(span.GetY(), 0, 0, new LabeledValue(this, 0), false));
        }
        items.Add(new LayoutItem3(0, CurrentBreak, new LabeledValue(this, -1), true));
        AddTrailingSpacers(items);
        SetDirty(true);
        // Every item is placed in one TrailingSentinelList, and that list is returned as the
        // single element of the result.
        return new List<IGraphicsState2> { items };
    }

    public override void ApplyStyle(NodeBase6 node, OffsetCursor cursor)
    {
        base.ApplyStyle(node, cursor);
    }

    /// <summary>
    /// Clearing the dirty flag here is what lets CollectContinuation produce output. It sets the
    /// flag again, so each TryContinue allows at most one continuation.
    /// </summary>
    public override bool TryContinue(List<IGraphicsState2> items)
    {
        SetDirty(false);
        return false;
    }

    public override List<IGraphicsState2> CollectContinuation(List<IGraphicsState2> previous, int mode)
    {
        if (IsDirty())
        {
            return null;
        }
        List<IGraphicsState2> items = new List<IGraphicsState2>();
        AddLeadingSpacers(items);
        // This rebuilds the item sequence from the Window saved by Collect, but the first item's
        // offset is always 0 here.
        items.Add(new LayoutItem3(0, Window.Break, new LabeledValue(this, -1), true));
        items.Add(new ValueRecord(0, OperandBase.DefaultLimit, false, new LabeledValue(this, -1), true));
        if (mode == 70 || mode == 0)
        {
            items.Add(new Segment(Window.Range, new LabeledValue(this, 0), false));
        }
        else
        {
            items.Add(new Segment(Window.Range.GetY(), 0, 0, new LabeledValue(this, 0), false));
        }
        items.Add(new LayoutItem3(0, Window.Break, new LabeledValue(this, -1), true));
        AddTrailingSpacers(items);
        SetDirty(true);
        return items;
    }

    /// <summary>
    /// The given key is forwarded to the parent, but the node argument is ignored and the parent's
    /// own bounds are passed instead.
    /// </summary>
    public override int GetAttributeValue(int key, TreeNodeBase node)
    {
        return GetParent().GetAttributeValue(key, GetParent().GetBounds());
    }

    public override int GetBaseOffset()
    {
        return baseOffset;
    }

    private void SetBaseOffset(int value)
    {
        baseOffset = value;
    }

    public override void Invalidate()
    {
        // Nodes is cleared before the base invalidation runs.
        Nodes.Clear();
        base.Invalidate();
    }
}

internal abstract class StreamProcessorBase
{
    protected TextKeyResolver sourceHost;
    protected OpenTypeFont typedHost;

    public abstract GlyphInfo Evaluate(int code);

    /// <summary>
    /// The metrics are cast to OpenTypeFont, so a host whose metrics are of another type throws an
    /// InvalidCastException here.
    /// </summary>
    public StreamProcessorBase(TextKeyResolver host)
    {
        sourceHost = host;
        typedHost = (OpenTypeFont)host.GetFontHost().GetMetrics();
    }

    public virtual bool CanProcess()
    {
        return true;
    }
}

internal sealed class ProviderSelector2
{
    /// <summary>
    /// Checks run in order: a document that is converting uses ObjectFactory7, and a null document
    /// skips that check. Next, OpenTypeFont metrics get a VisibilityFilter, and anything else gets
    /// an AcceptAllFilter4.
    /// </summary>
    public static IValidatable Select(IFontHost host)
    {
        IDocumentCursor cursor = host.GetCursor();
        if (cursor.GetDocument() != null)
        {
            if (cursor.GetDocument().isConverting)
            {
                return ObjectFactory7.ResolveSource(host);
            }
        }
        if (host.GetMetrics() is OpenTypeFont font)
        {
            return new VisibilityFilter(font);
        }
        return new AcceptAllFilter4();
    }
}
