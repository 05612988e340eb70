/*
 * Pairs an index with a PointF location and renders them as bracketed text. The index picks the
 * entry from byzq.avof() that Describe prints, so SetIndex and SetLocation change later
 * descriptions.
 */
using System.Drawing;
using System.Text;

internal sealed class PositionedInfo : IDrawable
{
    private int index;
    private PointF location;

    internal PositionedInfo(int index, PointF location, BlockStore store)
        : base(store)
    {
        this.index = index;
        this.location = location;
    }

    internal override string Describe()
    {
        StringBuilder builder = new StringBuilder(32);
        builder.Append('[');
        // Looks up the entry by the current index; fixed StringTable separators then frame the
        // location that IHeaderWriter.tgi appends.
        builder.Append(byzq.avof().GetItem(GetIndex()));
        builder.Append(StringTable.xjd(-301246634));
        IHeaderWriter.tgi(location, builder);
        builder.Append(StringTable.xjd(-301246655));
        return builder.ToString();
    }

    internal int GetIndex()
    {
        return index;
    }

    internal void SetIndex(int value)
    {
        index = value;
    }

    internal PointF GetLocation()
    {
        return location;
    }

    internal void SetLocation(PointF value)
    {
        location = value;
    }
}
