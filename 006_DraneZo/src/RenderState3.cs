/// <summary>
/// Holds a brush, a pen and flag bits. The setters are private, so only this class assigns them.
/// </summary>
internal sealed class RenderState3 : SizedElementBase
{
    private RangeTable4 brush;
    private RecordHeader2 pen;
    private ushort flags;

    internal RangeTable4 GetBrush()
    {
        return brush;
    }

    private void SetBrush(RangeTable4 value)
    {
        brush = value;
    }

    internal RecordHeader2 GetPen()
    {
        return pen;
    }

    private void SetPen(RecordHeader2 value)
    {
        pen = value;
    }

    internal ushort GetFlags()
    {
        return flags;
    }

    private void SetFlags(ushort value)
    {
        flags = value;
    }

    internal override string GetKindName()
    {
        return StringDecoder2.GetString(1580479457);
    }
}
