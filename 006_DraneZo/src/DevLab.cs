/*
 * Collects unrelated helpers for document generation, rendering, font parsing and style handling,
 * and they share no state with each other. SizedStreamWriter lets a caller fill its buffer stream,
 * then writes size-related header entries and picks compression options from the context's
 * settings. ArrowRenderer and HuffmanTableDecoder take their inputs from bindings or a session
 * cell and then draw a line or build a two-way lookup table. QueryFragmentState is one step of a
 * character-driven parser and hands control to other states by code point. The remaining types are
 * small conversion, value or wrapper classes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SizedStreamWriter : EntryWriter
{
    private readonly System.Drawing.Size size;
    /// <summary>
    /// Receives the buffer stream on each Write call, so the entry's content is produced only when
    /// it is written.
    /// </summary>
    private readonly System.Action<System.IO.Stream> writeCallback;

    public SizedStreamWriter(System.Drawing.Size size, System.Action<System.IO.Stream> writeCallback, GenerationContext context)
        : base(context)
    {
        this.size = size;
        this.writeCallback = writeCallback;
    }

    /// <summary>
    /// The callback runs before base.Write, so the buffer already holds the content when the base
    /// class emits it.
    /// </summary>
    public override void Write(ContentWriter3 writer)
    {
        writeCallback.Invoke(GetBufferStream());
        base.Write(writer);
    }

    /// <summary>
    /// Writes five named header entries: two fixed string pairs, the stored width and height, and a
    /// last integer entry set to 8.
    /// </summary>
    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293095));
        writer.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245113));
        writer.WriteNamedInt(StringDecoder2.GetString(1580245004), size.Width);
        writer.WriteNamedInt(StringDecoder2.GetString(1580244995), size.Height);
        writer.WriteNamedString(StringDecoder2.GetString(1580246129), StringDecoder2.GetString(1580245189));
        writer.WriteNamedInt(StringDecoder2.GetString(1580290704), 8);
    }

    /// <summary>
    /// Only the Flate and Lzw settings get custom options. Window bits come from the width, with
    /// memory level 8, compression level 1 and no-wrap set. Every other kind falls back to the base
    /// class.
    /// </summary>
    internal override IFilterStage __n97afab6799fe072bdff526a8()
    {
        StreamFilterKind filterKind = context.GetSettings().ehge();
        if (filterKind == StreamFilterKind.Flate || filterKind == StreamFilterKind.Lzw)
        {
            CompressionOptions2 options = new CompressionOptions2();
            options.SetMemoryLevel(8);
            options.SetWindowBits(size.Width);
            options.SetCompressionLevel(1);
            options.SetNoWrap(true);
            return options;
        }
        return base.__n97afab6799fe072bdff526a8();
    }
}

internal sealed class NamedValueSet : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState
{
    /// <summary>
    /// Fixed set of keyword instances. Each one is sealed in its constructor, so no children can be
    /// added after construction.
    /// </summary>
    public sealed class NamedValue : EnumBase
    {
        private NamedValue(string name, bool withChildren = true)
            : base(name, System.Array.Empty<ErrorDetail>())
        {
            // Default and Unspecified skip this step, while Initial, Inherit and Current each get
            // one NodeGroup3 child.
            if (withChildren)
            {
                AddChildren(new ErrorDetail[]
                {
                    new NodeGroup3(StringDecoder2.GetString(1581245495), new XmlWrapper(StringDecoder2.GetString(1581245656))),
                });
            }

            Seal();
        }

        public static NamedValue Default = new NamedValue(StringDecoder2.GetString(1581245879), false);

        public static NamedValue Initial = new NamedValue(StringDecoder2.GetString(1581245505), true);

        public static NamedValue Inherit = new NamedValue(StringDecoder2.GetString(1581245549), true);

        public static NamedValue Current = new NamedValue(StringDecoder2.GetString(1581245561), true);

        public static NamedValue Unspecified = new NamedValue(StringDecoder2.GetString(1581245444), false);
    }
}

internal static class FillModeConverter
{
    /// <summary>
    /// Only Alternate maps to Alternate, and every other value becomes Winding. ToNativeFillMode
    /// below mirrors this, so a round trip keeps Alternate and turns anything else into Winding.
    /// </summary>
    internal static FillMode ToFillMode(this FillModeType fillModeType)
    {
        if (fillModeType == FillModeType.Alternate)
        {
            return FillMode.Alternate;
        }
        return FillMode.Winding;
    }

    internal static FillModeType ToNativeFillMode(this FillMode fillMode)
    {
        if (fillMode == FillMode.Alternate)
        {
            return FillModeType.Alternate;
        }
        return FillModeType.Winding;
    }
}

/// <summary>
/// Holds three values that can't change once built, because the setters are private and only the
/// constructor calls them.
/// </summary>
internal sealed class StyleContext
{
    private ResolutionKind primary;
    private LayoutParts secondary;
    private ScriptValue2 tertiary;

    public StyleContext(ResolutionKind primary, LayoutParts secondary, ScriptValue2 tertiary)
    {
        SetPrimary(primary);
        SetSecondary(secondary);
        SetTertiary(tertiary);
    }

    internal ResolutionKind Primary()
    {
        return primary;
    }

    private void SetPrimary(ResolutionKind value)
    {
        primary = value;
    }

    internal LayoutParts Secondary()
    {
        return secondary;
    }

    private void SetSecondary(LayoutParts value)
    {
        secondary = value;
    }

    internal ScriptValue2 Tertiary()
    {
        return tertiary;
    }

    private void SetTertiary(ScriptValue2 value)
    {
        tertiary = value;
    }
}

internal sealed class ArrowRenderer : GraphicsObjectBase
{
    private NodeBinding2 boundingBox;
    private NodeBinding2 startPoint;
    private NodeBinding2 endPoint;

    /// <summary>
    /// Draws only when all three bindings have been set, and silently does nothing otherwise. The
    /// bounds are clamped against the context's value, and each point uses the first two numbers of
    /// its binding.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        if (boundingBox != null && startPoint != null && endPoint != null)
        {
            RectangleF bounds = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), context.__na319ac8a7cbbde6d27a2be11());
            float[] start = GraphicsObjectBase.GetPointValues(startPoint);
            float[] end = GraphicsObjectBase.GetPointValues(endPoint);
            ((IGraphicsCanvas)context.__na319ac8a7cbbde6d27a2be11())
                .DrawLine(
                    bounds,
                    new PointF(start[0], start[1]),
                    new PointF(end[0], end[1]),
                    false);
        }
    }

    public override string GetKey() => GraphicsObjectBase.ToHexString(158);

    /// <summary>
    /// Writes the three attributes first and the opcode byte 158 after them, the same number GetKey
    /// converts to hex.
    /// </summary>
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(boundingBox, writer);
        GraphicsObjectBase.WriteAttribute(startPoint, writer);
        GraphicsObjectBase.WriteAttribute(endPoint, writer);
        writer.WriteByte(158);
    }

    /// <summary>
    /// Routes a binding by its link to one of three slots. A repeated link overwrites the earlier
    /// binding, and links that match none of the three are ignored.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        if (binding.GetLink() == PclParameter.BoundingBox)
        {
            boundingBox = binding;
            return;
        }

        if (binding.GetLink() == PclParameter.StartPoint)
        {
            startPoint = binding;
            return;
        }

        if (binding.GetLink() == PclParameter.EndPoint)
        {
            endPoint = binding;
        }
    }

    public NodeBinding2 BoundingBox()
    {
        return boundingBox;
    }

    public void SetBoundingBox(NodeBinding2 value)
    {
        boundingBox = value;
    }

    public NodeBinding2 StartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(NodeBinding2 value)
    {
        startPoint = value;
    }

    public NodeBinding2 EndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(NodeBinding2 value)
    {
        endPoint = value;
    }
}

internal sealed class HuffmanTableDecoder
{
    private SegmentReader reader;
    private ScriptSession session;

    public HuffmanTableDecoder(ScriptSession session, SegmentReader reader)
    {
        this.reader = reader;
        this.session = session;
    }

    /// <summary>
    /// Fills table values with one entry per index, using a count taken from the current session
    /// cell. It then builds a reverse array in which each value points back to its index.
    /// </summary>
    public void ReadSymbolTable(SparseTable table)
    {
        int count = session.GetCurrentCell().awma().eora();
        table.SetValues(new ushort[count]);

        // Offsets above 2 point into the stream. The values 0, 1 and 2 select one of three
        // built-in tables instead.
        if (session.GetCurrentCell().gbac().giak() > 2L)
        {
            reader.SeekAbsolute(session.GetCurrentCell().gbac().giak());
            byte format = reader.ReadByte();
            if (format == 0)
            {
                // Index 0 is never read here and stays 0 from the new array.
                for (int index = 1; index < count; index++)
                    table.GetValues()[index] = reader.ReadUShortBigEndian();
            }
            else if (format == 1 || format == 2)
            {
                // Each range covers left + 1 entries with consecutive values. For example,
                // first=10 and left=2 set indices 1, 2 and 3 to 10, 11 and 12. Format 1 reads left
                // as a byte and format 2 reads it as a ushort. A range that runs past count is cut
                // off by the inner loop's index check.
                int index = 1;
                while (index < count)
                {
                    ushort first = reader.ReadUShortBigEndianAlt();
                    int left = format == 1 ? reader.ReadByte() : (int)reader.ReadUShortBigEndianAlt();
                    int step = 0;
                    while (index < count && step <= left)
                    {
                        table.GetValues()[index] = first;
                        step++;
                        index++;
                        first++;
                    }
                }
            }
        }
        else
        {
            // Any other value below 3 leaves all values at 0.
            switch ((int)session.GetCurrentCell().gbac().giak())
            {
                case 0:
                    for (int index = 0; index < count; index++)
                        table.GetValues()[index] = ServiceLocator5.Instance().GetFrs().enmm((byte)index);
                    break;
                case 1:
                    for (int index = 0; index < count; index++)
                        table.GetValues()[index] = ServiceLocator5.Instance().GetYla().enmm((byte)index);
                    break;
                case 2:
                    for (int index = 0; index < count; index++)
                        table.GetValues()[index] = ServiceLocator5.Instance().GetNuf().enmm((byte)index);
                    break;
            }
        }

        ushort maxValue = 0;
        for (int index = 0; index < count; index++)
        {
            if (table.GetValues()[index] > maxValue)
                maxValue = table.GetValues()[index];
        }

        // The reverse array needs max + 1 slots so that the largest value is a valid index. With
        // values [0, 5, 6, 7] it has 8 slots and entries[5] = 1. If count is 0 it has a single
        // slot.
        maxValue++;
        table.SetEntries(new ushort[(int)maxValue]);
        for (int index = 0; index < maxValue; index++)
            table.GetEntries()[index] = 0;
        // When two indices share a value, the later index wins. Slots for values that never occur
        // stay 0.
        for (int index = 0; index < count; index++)
            table.GetEntries()[(int)table.GetValues()[index]] = (ushort)index;
    }
}

internal sealed class QueryFragmentState : CommandBase4
{
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        // Code point 92 is a backslash, and on this branch it also sends a message through the
        // parser before the state moves on.
        if (parser.GetRootToken().cqxx())
        {
            if (cursor.CurrentCodePoint() == 92)
            {
                parser.Send(StringDecoder2.GetString(1580254441));
            }

            parser.SetCurrentState(CommandBase4.etrg);
            // Retreating the cursor makes the new state read the same character again. This is
            // skipped when hakd accepts the code point with 47 and 92.
            if (!CharClass.hakd(cursor.CurrentCodePoint(), 47, 92))
                cursor.Retreat();
            return;
        }

        // Code point 63 is '?'. It clears the query text and changes state, but only when there is
        // no initial state.
        if (parser.GetInitialState() == null && cursor.CurrentCodePoint() == 63)
        {
            parser.GetRootToken().cqxm = string.Empty;
            parser.SetCurrentState(CommandBase4.etri);
            return;
        }

        // Code point 35 is '#'. It clears the fragment text and changes state, under the same
        // no-initial-state condition.
        if (parser.GetInitialState() == null && cursor.CurrentCodePoint() == 35)
        {
            parser.GetRootToken().cqxn = string.Empty;
            parser.SetCurrentState(CommandBase4.etra);
            return;
        }

        // Any other character, before the end, moves to etrg. The cursor is rewound unless the
        // character is '/' (47).
        if (!cursor.AtEnd())
        {
            parser.SetCurrentState(CommandBase4.etrg);
            if (cursor.CurrentCodePoint() != 47)
                cursor.Retreat();
            return;
        }

        // At the end of input, and only with an initial state present and cqxo null, an empty
        // builder is appended to cqxs.
        if (parser.GetInitialState() != null && parser.GetRootToken().cqxo == null)
        {
            parser.GetRootToken().cqxs.Add(new System.Text.StringBuilder());
        }
    }
}

/// <summary>
/// Represents a CSS length value.
/// </summary>
internal sealed class LengthValue2 : NotSupportedWriter
{
    private float value;

    internal LengthValue2(float value)
        : base(36)
    {
        this.value = value;
    }

    /// <summary>
    /// Returns a new instance of the <see cref="LengthValue2"/> class with the specified value.
    /// </summary>
    public static LengthValue2 Create(float value)
    {
        return new LengthValue2(value);
    }

    public override string CSSText
    {
        get
        {
            // Formats the number with StyleEngine.eiou and appends a fixed unit suffix. The setter
            // always throws, so the text is read-only.
            return value.ToString(StyleEngine.eiou) + StringDecoder2.GetString(1580644529);
        }

        set
        {
            ThrowHelper.ThrowError15();
        }
    }

    /// <summary>
    /// Returns the stored value.
    /// </summary>
    /// <param name="unitType">Unused parameter.</param>
    public override float GetFloatValue(ushort unitType)
    {
        return value;
    }

    /// <summary>
    /// Equality needs a LengthValue2 with the same primitive type and a float value that compares
    /// equal.
    /// </summary>
    protected override bool IsEqualTo(CssValue3 other)
    {
        LengthValue2 length = other as LengthValue2;
        if (length is null)
            return false;

        if (ReferenceEquals(this, length))
            return true;

        return PrimitiveType.Equals(length.PrimitiveType)
            && value.Equals(length.value);
    }
}

internal sealed class ChildRule : CssStyleDeclaration
{
    private ICssRule parentRule;

    /// <summary>
    /// The declaration is built from a value reached through the rule, and the rule itself is kept
    /// as ParentRule.
    /// </summary>
    public ChildRule(CssRuleBase rule)
        : base(rule.dhnv().dbde())
    {
        parentRule = rule;
    }

    public override ICssRule ParentRule
    {
        get
        {
            return parentRule;
        }
    }
}
