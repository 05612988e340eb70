using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class ReportOptions
{
    private String title;
    private String label;
    private PenStyle2 style;
    private Boolean visible;
    private BorderInfo border;
    private ElementFlags legend;
    private System.Collections.Generic.IList<FloatPoint2> items;
    private ReportKind kind;
    private FloatPoint2 firstItem;
    private FloatPoint2 secondItem;
    private FloatPoint2 thirdItem;
    private FloatPoint2 fourthItem;

    # region Constructors

    public ReportOptions(ReportKind linkType)
    {
        SetKind(linkType);
    }

    #endregion Constructors

    public String GetTitle()
    {
        return title;
    }

    public void SetTitle(String value)
    {
        title = value;
    }

    public String GetLabel()
    {
        return label;
    }

    public void SetLabel(String value)
    {
        label = value;
    }

    public PenStyle2 GetStyle()
    {
        return style;
    }

    public void SetStyle(PenStyle2 value)
    {
        style = value;
    }

    public Boolean GetVisible()
    {
        return visible;
    }

    public void SetVisible(Boolean value)
    {
        visible = value;
    }

    public BorderInfo GetBorder()
    {
        return border;
    }

    public void SetBorder(BorderInfo value)
    {
        border = value;
    }

    public ElementFlags GetLegend()
    {
        return legend;
    }

    public void SetLegend(ElementFlags value)
    {
        legend = value;
    }

    public System.Collections.Generic.IList<FloatPoint2> GetItems()
    {
        return items;
    }

    public void SetItems(System.Collections.Generic.IList<FloatPoint2> value)
    {
        items = value;
    }

    public ReportKind GetKind()
    {
        return kind;
    }

    public void SetKind(ReportKind value)
    {
        kind = value;
    }

    public FloatPoint2 GetFirstItem()
    {
        return firstItem;
    }

    public void SetFirstItem(FloatPoint2 value)
    {
        firstItem = value;
    }

    public FloatPoint2 GetSecondItem()
    {
        return secondItem;
    }

    public void SetSecondItem(FloatPoint2 value)
    {
        secondItem = value;
    }

    public FloatPoint2 GetThirdItem()
    {
        return thirdItem;
    }

    public void SetThirdItem(FloatPoint2 value)
    {
        thirdItem = value;
    }

    public FloatPoint2 GetFourthItem()
    {
        return fourthItem;
    }

    public void SetFourthItem(FloatPoint2 value)
    {
        fourthItem = value;
    }

    public Boolean IsKindOne()
    {
        return kind == ReportKind.KindOne;
    }

    public Boolean IsKindZero()
    {
        return kind == ReportKind.KindZero;
    }
}

internal sealed partial class DescriptionItem : OptionItemBase
{
    private String description;

    public DescriptionItem(ConfigNode page, String text)
    {
        DescriptionItem th = this;
        th.SetParent(page);
        th.description = text;
    }

    public String GetDescription()
    {
        return description;
    }

    public void SetDescription(String value)
    {
        if (value == null) return;
        description = value;
    }

    /// <summary>
    /// Creates a copy of the item.
    /// </summary>
    public override object Clone()
    {
        DescriptionItem th = this;
        DescriptionItem item = (DescriptionItem)base.Clone();
        item.SetDescription(th.GetDescription());
        return item;
    }

    internal override void LoadFrom(XmlContext internalRepresentation, System.Xml.XmlNode elementInfo)
    {
        DescriptionItem th = this;
        th.SetDescription(internalRepresentation.GetText(elementInfo));
        base.LoadFrom(internalRepresentation, elementInfo);
    }

    internal override OptionItemBase CreateCopy()
    {
        return new DescriptionItem();
    }

    internal override String GetSerializationKey()
    {
        return StringDecoder2.GetString(1580918213);
    }

    public String GetDescriptionValue()
    {
        return description;
    }

    /// <summary>
    /// Compares the text with another text.
    /// </summary>
    /// <param name="sourceText">Source text.</param>
    /// <returns>
    /// True if text is same.
    /// </returns>
    public Boolean MatchesDescription(String sourceText)
    {
        DescriptionItem th = this;
        return th.description != null && th.description.Equals(sourceText);
    }
}

internal sealed class ItemBuffer
{
    private System.Collections.Generic.List<ScriptValue2> values = new System.Collections.Generic.List<ScriptValue2>();

    public void Append(ScriptValue2 mark)
    {
        ItemBuffer th = this;
        th.values.Add(mark);
    }

    public void Reset()
    {
        ItemBuffer th = this;
        th.values.Clear();
    }
}

internal sealed class LayerCommand2 : Pair6
{
    private LineCapKind source;
    private DashCapKind layer;

    public LayerCommand2(LineCapKind widget, DashCapKind eventAnnotation) : base(5, 44)
    {
        LayerCommand2 th = this;
        th.source = widget;
        th.layer = eventAnnotation;
    }

    public DashCapKind GetLayer()
    {
        return layer;
    }

    public LineCapKind GetSource()
    {
        return source;
    }
}

internal sealed class ArcPainter : GuardedOperation
{
    protected override void Execute()
    {
        var lp = GetContext() as TextBlockBounds;
        var d0 = new System.Drawing.RectangleF(
            (float)(lp.GetOrigin().X - lp.GetScale()),
            (float)(lp.GetOrigin().Y - lp.GetScale()),
            (float)(2 * lp.GetScale()),
            (float)(2 * lp.GetScale()));
        var nPoint1 = new System.Drawing.PointF((float)(lp.GetOrigin().X + lp.GetLeft()), (float)(lp.GetOrigin().Y + lp.GetTop()));
        var nPoint2 = new System.Drawing.PointF((float)(lp.GetOrigin().X + lp.GetRight()), (float)(lp.GetOrigin().Y + lp.GetBottom()));
        double endAngle = System.Math.Atan2(nPoint1.Y - lp.GetOrigin().Y, nPoint1.X - lp.GetOrigin().X);
        double sweepAngle = System.Math.Atan2(nPoint2.Y - lp.GetOrigin().Y, nPoint2.X - lp.GetOrigin().X) - endAngle;
        if (System.Math.Abs(sweepAngle) < double.Epsilon)
        {
            sweepAngle = 360.0;
        }
        else
        {
            if (sweepAngle > System.Math.PI)
            {
                sweepAngle -= 2 * System.Math.PI;
            }
            else if (sweepAngle < -System.Math.PI)
            {
                sweepAngle += 2 * System.Math.PI;
            }
            sweepAngle = AngleConverter.ToDegrees(sweepAngle);
            if (sweepAngle < 0)
            {
                sweepAngle = 360 + sweepAngle;
            }
        }
        endAngle = AngleConverter.ToDegrees(endAngle);
        GraphicsPath2 p = null;
        if (lp.GetStyle() == Canvas2.DualEdge)
        {
            p = ShapeGeometry.CreateRectangleDualEdge(d0, (float)endAngle, (float)sweepAngle);
        }
        else if (lp.GetStyle() == Canvas2.Single)
        {
            p = ShapeGeometry.CreateRectangleShape(d0, (float)endAngle, (float)sweepAngle);
        }
        GetState().SetPath(p);
        GetState().ApplyPath(p);
    }
}

[System.Runtime.InteropServices.Guid("ebc25cf6-9120-4283-b972-0e5520d0000C")]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
internal sealed class Crc322
{
    private uint _reversePolynomial;
    private long _totalBytesRead;
    private bool _reflectOutput;
    private uint[] _table;
    private uint _checksumValue = 0xFFFFFFFF;

    public Crc322(int polynomial, bool reflectOutput)
    {
        _reflectOutput = reflectOutput;
        _reversePolynomial = (uint)polynomial;
        BuildTable();
    }

    public long GetTotalBytesRead()
    {
        return _totalBytesRead;
    }

    public int GetValue()
    {
        return (int)~_checksumValue;
    }

    public int Calculate(System.IO.Stream inputStream)
    {
        return CalculateAndCopy(inputStream, null);
    }

    public int CalculateAndCopy(System.IO.Stream inputStream, System.IO.Stream outputStream)
    {
        if (inputStream == null)
        {
            throw new System.Exception(StringDecoder2.GetString(1580253661));
        }
        var data = new byte[8192];
        var size = 8192;

        _totalBytesRead = 0;
        var bytesRead = inputStream.Read(data, 0, size);
        if (outputStream != null)
        {
            outputStream.Write(data, 0, bytesRead);
        }
        while (bytesRead > 0)
        {
            Append(data, 0, bytesRead);
            bytesRead = inputStream.Read(data, 0, size);
            if (outputStream != null)
            {
                outputStream.Write(data, 0, bytesRead);
            }
        }
        return ~(int)_checksumValue;
    }

    public int Update(int crc, byte b)
    {
        return ComputeCrcStep((uint)crc, b);
    }

    internal int ComputeCrcStep(uint a, byte b)
    {
        return (int)(_table[(a ^ b) & 0xFF] ^ (a >> 8));
    }

    public void Append(byte[] block, int offset, int count)
    {
        if (block == null)
        {
            throw new System.Exception(StringDecoder2.GetString(1580253684));
        }
        for (var i = 0; i < count; i++)
        {
            byte b = block[offset + i];
            if (_reflectOutput)
            {
                uint index = (_checksumValue >> 24) ^ b;
                _checksumValue = (_checksumValue << 8) ^ _table[index];
            }
            else
            {
                uint index = (_checksumValue & 0xFF) ^ b;
                _checksumValue = (_checksumValue >> 8) ^ _table[index];
            }
        }
        _totalBytesRead += count;
    }

    public void AppendByte(byte b)
    {
        if (_reflectOutput)
        {
            uint index = (_checksumValue >> 24) ^ b;
            _checksumValue = (_checksumValue << 8) ^ _table[index];
            return;
        }
        uint lowIndex = (_checksumValue & 0xFF) ^ b;
        _checksumValue = (_checksumValue >> 8) ^ _table[lowIndex];
    }

    public void AppendByte(byte b, int repeat)
    {
        while (repeat-- > 0)
        {
            if (_reflectOutput)
            {
                uint index = (_checksumValue >> 24) ^ b;
                _checksumValue = (_checksumValue << 8) ^ _table[index];
            }
            else
            {
                uint index = (_checksumValue & 0xFF) ^ b;
                _checksumValue = (_checksumValue >> 8) ^ _table[index];
            }
        }
    }

    private static uint ReverseBits(uint b)
    {
        uint s = b;
        s = ((s & 0x55555555) << 1) | ((s >> 1) & 0x55555555);
        s = ((s & 0x33333333) << 2) | ((s >> 2) & 0x33333333);
        s = ((s & 0x0F0F0F0F) << 4) | ((s >> 4) & 0x0F0F0F0F);
        s = (s << 24) | ((s & 0xFF00) << 8) | ((s >> 8) & 0xFF00) | (s >> 24);
        return s;
    }

    private static byte ReverseBits(byte value)
    {
        uint spread = value * 0x20202u;
        uint mask = 0x1044010u;
        uint low = spread & mask;
        uint high = (spread << 2) & (mask << 1);
        return (byte)((0x1001001u * (low + high)) >> 24);
    }

    private void BuildTable()
    {
        _table = new uint[256];
        for (var i = 0; i < 256; i++)
        {
            var w = (uint)i;
            for (var j = 8; j > 0; j--)
            {
                if ((w & 1) == 1)
                {
                    w = (w >> 1) ^ _reversePolynomial;
                }
                else
                {
                    w >>= 1;
                }
            }
            if (_reflectOutput)
            {
                _table[ReverseBits((byte)i)] = ReverseBits(w);
            }
            else
            {
                _table[i] = w;
            }
        }
    }

    private uint MultiplyMatrix(uint[] matrix, uint vector)
    {
        var r = 0u;
        var i = 0;
        while (vector != 0)
        {
            if ((vector & 1) == 1)
            {
                r ^= matrix[i];
            }
            vector >>= 1;
            ++i;
        }
        return r;
    }

    private void SquareMatrix(uint[] square, uint[] matrix)
    {
        for (var i = 0; i < 32; ++i)
        {
            square[i] = MultiplyMatrix(matrix, matrix[i]);
        }
    }

    public void Combine(int checksumAtEnd, int length)
    {
        var odd = new uint[32];
        var even = new uint[32];

        if (length == 0)
        {
            return;
        }

        uint fraction = ~_checksumValue;
        var dividend = (uint)checksumAtEnd;
        even[0] = _reversePolynomial;

        uint row = 1;

        for (var i = 1; i < 32; ++i)
        {
            even[i] = row;
            row <<= 1;
        }

        SquareMatrix(odd, even);
        SquareMatrix(even, odd);

        var ops = (uint)length;

        do
        {
            SquareMatrix(odd, even);
            if ((ops & 1) == 1)
            {
                fraction = MultiplyMatrix(odd, fraction);
            }
            ops >>= 1;
            if (ops == 0)
            {
                break;
            }

            SquareMatrix(even, odd);
            if ((ops & 1) == 1)
            {
                fraction = MultiplyMatrix(even, fraction);
            }
            ops >>= 1;
        }
        while (ops != 0);

        fraction ^= dividend;
        _checksumValue = ~fraction;
    }

    public void Reset()
    {
        _checksumValue = uint.MaxValue;
    }
}

internal sealed class ChunkHeader
{
    private System.Collections.Generic.List<ILayoutNode> entries;
    private int index;
    private int count;
    private int depth;
    private WriterState context;
    private ulong length;
    private JoiningType format;
    private byte? marker;
    private int tag;

    internal ChunkHeader(int depth, JoiningType format, byte? marker, int tag, System.Collections.Generic.List<ILayoutNode> entries, int index, int count)
    {
        SetDepth(depth);
        SetContext(new WriterState());
        SetFormat(format);
        SetMarker(marker);
        SetTag(tag);
        SetEntries(entries);
        SetIndex(index);
        SetCount(count);
    }

    internal System.Collections.Generic.List<ILayoutNode> GetEntries()
    {
        return entries;
    }

    internal void SetEntries(System.Collections.Generic.List<ILayoutNode> value)
    {
        entries = value;
    }

    internal int GetIndex()
    {
        return index;
    }

    internal void SetIndex(int value)
    {
        index = value;
    }

    internal int GetCount()
    {
        return count;
    }

    internal void SetCount(int value)
    {
        count = value;
    }

    internal int GetDepth()
    {
        return depth;
    }

    private void SetDepth(int value)
    {
        depth = value;
    }

    internal WriterState GetContext()
    {
        return context;
    }

    private void SetContext(WriterState value)
    {
        context = value;
    }

    internal ulong GetLength()
    {
        return length;
    }

    internal void SetLength(ulong value)
    {
        length = value;
    }

    internal JoiningType GetFormat()
    {
        return format;
    }

    internal void SetFormat(JoiningType value)
    {
        format = value;
    }

    internal byte? GetMarker()
    {
        return marker;
    }

    internal void SetMarker(byte? value)
    {
        marker = value;
    }

    internal int GetTag()
    {
        return tag;
    }

    internal void SetTag(int value)
    {
        tag = value;
    }

    internal bool HasMarkerCode()
    {
        return GetMarker() == 13;
    }

    public override string ToString()
    {
        string separator = StringDecoder2.GetString(1580697006);
        return string.Concat(new string[]
        {
            ((char)(ushort)GetTag()).ToString(),
            separator,
            GetTag().ToString(),
            separator,
            GetDepth().ToString(),
            separator,
            GetLength().ToString(),
            separator,
            GetFormat().ToString()
        });
    }
}
