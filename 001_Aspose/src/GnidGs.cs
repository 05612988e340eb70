/*
 * Brings together a bit-set base with a size-based factory, an XML writer for a list of keyed and
 * unkeyed text items, and a fixed-layout binary pivot item record. It also holds a shape whose
 * outline uses corner arcs and whose text inset shrinks by the corner size. The writer takes its
 * items from the workbook settings when constructed and emits them in one pass. Each part stands
 * alone; none calls another.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract partial class BitSet
{
    public abstract BitSet Clone();
    public abstract int Count();
    public abstract bool GetBit(int index);
    public abstract bool IsBitSet(int index);
    public abstract void SetBit(int index, bool value);
    public abstract void SetAll(bool value);
    public abstract void SetRange(int start, int end, bool value);
    public abstract void ClearAll();
    public abstract void ClearRange(int start, int end);
    public abstract bool IsEmpty();
    public abstract bool AllBitsIn(int start, int end);
    public abstract bool IsFull();
    public abstract bool AnyBitsIn(int start, int end);

    protected BitSet() { }

    /// <summary>
    /// Storage is chosen by length: up to 16 uses SmallBitSet, 17 to 32 uses MediumBitSet, and
    /// above 32 uses LargeBitSet. Zero or negative lengths also land in SmallBitSet.
    /// </summary>
    public static BitSet Create(int len)
    {
        if (len <= 16) return new SmallBitSet(len);
        else if (len <= 32) return new MediumBitSet(len);
        else return new LargeBitSet(len);
    }

    public virtual bool IsSupported() { return true; }

    [InternalMarker]
    private sealed partial class LargeBitSet : BitSet
    {
        internal readonly FlagSet2 lowWords;
        internal readonly FlagSet2 highWords;

        internal LargeBitSet(int len)
        {
            lowWords = FlagSet2.Create(len);
            highWords = FlagSet2.Create(len);
        }

        /// <summary>
        /// Copy constructor: calls Clone on both FlagSet2 fields instead of copying the source's
        /// references; both halves were originally created with the full requested length.
        /// </summary>
        private LargeBitSet(LargeBitSet src)
        {
            lowWords = (FlagSet2)src.lowWords.Clone();
            highWords = (FlagSet2)src.highWords.Clone();
        }
    }
    private sealed partial class MediumBitSet : BitSet
    {
        private readonly int len;
        internal int low;
        internal int high;

        internal MediumBitSet(int len)
        {
            this.len = len;
        }
    }
    private sealed partial class SmallBitSet : BitSet
    {
        private readonly int len;
        internal int bits;

        internal SmallBitSet(int len)
        {
            this.len = len;
        }
    }
}

internal sealed class SheetListWriter : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IBookSource bookSource;

    internal SheetListWriter(ExportContext7 context)
    {
        bookSource = context.Workbook.Worksheets.GetSettings().BookSource;
    }

    internal override void WriteSheets(XmlStreamWriter workbookWriter)
    {
        workbookWriter.WriteDeclaration();
        workbookWriter.WriteSimpleElement(StringTable.Get(-301116682));
        workbookWriter.WriteAttributeValue(StringTable.Get(-301380479), StringTable.Get(-301116739));
        workbookWriter.WriteAttributeValue(StringTable.Get(-301081430), StringTable.Get(-301081445));
        workbookWriter.WriteAttributeValue(StringTable.Get(-301122392), StringTable.Get(-301208323));
        workbookWriter.WriteAttributeValue(StringTable.Get(-301293904), ConstantsHolder.DefaultNamespace);
        // isFirst tracks whether the wrapper for keyed items is still unopened. The wrapper is
        // opened at the first keyed item and closed only after the loop, so unkeyed items that
        // follow a keyed one are written inside it.
        bool isFirst = true;
        foreach (TextPair ci in bookSource.Items)
        {
            if (ci.Key == null)
            {
                workbookWriter.WriteSimpleElement(StringTable.Get(-301116700));
            }
            else
            {
                if (isFirst)
                {
                    workbookWriter.WriteSimpleElement(StringTable.Get(-301116713));
                    isFirst = false;
                }
                workbookWriter.WriteSimpleElement(StringTable.Get(-301357884));
                workbookWriter.WriteEscapedAttribute(StringTable.Get(-301357850), ci.Key);
            }
            // The value goes out through WriteRawString, while the key was written with
            // WriteEscapedAttribute; each item element is then closed with a full end tag.
            workbookWriter.WriteRawString(ci.Value);
            workbookWriter.WriteFullEndElement();
        }
        // Closes the keyed-item wrapper only if one was opened, then closes the root element.
        if (!isFirst) workbookWriter.WriteFullEndElement();
        workbookWriter.WriteFullEndElement();
        workbookWriter.WriteNewLineIfIndented();
    }
}

internal sealed class PivotItemRecord : RecordBase
{
    /// <summary>
    /// Buffer layout: byte 0 item type, bytes 1–2 hasVal, bytes 3–6 item.Type, and from byte 7 the
    /// optional FldVal string. With FldVal "abc" the buffer is 7 + 3·2 + 4 = 17 bytes.
    /// </summary>
    internal PivotItemRecord(Aspose.Cells.Pivot.PivotItem item)
    {
        tpl = 282;
        string iChanged;
        int len = 7;
        short hasVal;
        int index;

        ushort itemType = item.Field.Table.TypeMapping.ItemType;
        iChanged = item.FldVal;
        if (iChanged != null)
        {
            len += iChanged.Length * 2 + 4;
        }

        buff = new byte[len];

        hasVal = item.Hasval;
        // Flag 0x0010 marks that a string follows at byte 7.
        if (item.FldVal != null)
            hasVal |= 0x0010;

        // Only the first byte of the ushort type is copied, and only for items whose Type is -1;
        // otherwise byte 0 stays zero.
        if (item.Type == -1)
            Array.Copy(BitConverter.GetBytes(itemType), 0, buff, 0, 1);

        Array.Copy(BitConverter.GetBytes(hasVal), 0, buff, 1, 2);
        Array.Copy(BitConverter.GetBytes(item.Type), 0, buff, 3, 4);

        index = 7;
        iChanged = item.FldVal;
        if (iChanged != null)
        {
            index = BinaryRecordCodec.WriteEmptyableString(buff, index, iChanged);
        }
    }

    /// <summary>
    /// Fixed seven-byte record: byte 0 is 1, the flag bytes stay zero, and bytes 3–6 hold -1.
    /// </summary>
    internal PivotItemRecord(bool isBool)
    {
        tpl = 282;
        buff = new byte[7];
        buff[0] = 0x01;
        Array.Copy(BitConverter.GetBytes(-1), 0, buff, 3, 4);
    }

    /// <summary>
    /// Same seven-byte layout, with the given error byte at position 0.
    /// </summary>
    internal PivotItemRecord(byte error)
    {
        tpl = 282;
        buff = new byte[7];
        buff[0] = error;
        Array.Copy(BitConverter.GetBytes(-1), 0, buff, 3, 4);
    }
}

internal sealed class RoundedRectangleShape2 : ShapeBase
{
    internal RoundedRectangleShape2(RenderContext gra, float x, float y, ShapeOptions2 param) : base(gra, x, y, param)
    {
    }

    /// <summary>
    /// The radius is the shorter side times the first frame value divided by ShapeScale, or 0.165
    /// of the shorter side when there is no value. For example, a 200 x 100 shape with no frame
    /// gets 16.5.
    /// </summary>
    private float GetCornerRadius(RectangleF rect)
    {
        float dis = Math.Min(rect.Width, rect.Height);
        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().Vals.Count > 0)
        {
            return dis * Convert.ToSingle(RenderContext2.GetFrame().Vals[0]) / ShapeScale;
        }
        else
        {
            return dis * 0.165f;
        }
    }

    /// <summary>
    /// graphicsBounds is a struct copy, so moving its X and Y to m_X − r and m_Y − r changes only
    /// the local value; its width and height still give the shape size. A radius of zero or below
    /// yields a plain closed rectangle.
    /// </summary>
    internal override GraphicsPath BuildPath(RectangleF graphicsBounds)
    {
        GraphicsPath gp = new GraphicsPath();
        PointF[] lines = new PointF[8];
        float r = GetCornerRadius(graphicsBounds);
        if (r <= 0)
        {
            gp.AddRectangle(graphicsBounds);
            gp.CloseFigure();
            return gp;
        }
        float sideLength = r * 2;

        SizeF size = new SizeF(sideLength, sideLength);
        graphicsBounds.X = -r + m_X;
        graphicsBounds.Y = -r + m_Y;
        RectangleF arc = new RectangleF(graphicsBounds.Location, size);

        lines[0] = new PointF(r + m_X, m_Y);
        lines[1] = new PointF(graphicsBounds.Width - r + m_X, m_Y);
        lines[2] = new PointF(graphicsBounds.Width + m_X, r + m_Y);
        lines[3] = new PointF(graphicsBounds.Width + m_X, graphicsBounds.Height - r + m_Y);
        lines[4] = new PointF(graphicsBounds.Width - r + m_X, graphicsBounds.Height + m_Y);
        lines[5] = new PointF(r + m_X, graphicsBounds.Height + m_Y);
        lines[6] = new PointF(m_X, graphicsBounds.Height - r + m_Y);
        lines[7] = new PointF(m_X, r + m_Y);

        gp.AddLine(lines[6], lines[7]);
        // Each arc square is 2r wide and centred on a corner of the shape. Its sweep of −90 runs
        // counter-clockwise between the two edge points r away from that corner, so the arcs lie
        // inside the rectangle.
        gp.AddArc(arc, 90, -90);
        gp.AddLine(lines[0], lines[1]);
        arc.X = graphicsBounds.Right;
        gp.AddArc(arc, 180, -90);
        gp.AddLine(lines[2], lines[3]);
        arc.Y = graphicsBounds.Bottom;
        gp.AddArc(arc, 270, -90);
        gp.AddLine(lines[4], lines[5]);
        arc.X = graphicsBounds.Left;
        gp.AddArc(arc, 360, -90);
        gp.AddLine(lines[6], lines[7]);

        return gp;
    }

    internal override RectangleF GetInset(RectangleF origBounds)
    {
        float r = GetCornerRadius(origBounds);
        // The inset per side is r·√2/2. For r = 16.5 that is about 11.67, so width and height each
        // shrink by about 23.33 before the base inset applies.
        float broki = (float)Math.Sqrt(2) * r / 2;

        origBounds.X += broki;
        origBounds.Y += broki;
        origBounds.Width -= 2 * broki;
        origBounds.Height -= 2 * broki;

        return base.GetInset(origBounds);
    }
}
