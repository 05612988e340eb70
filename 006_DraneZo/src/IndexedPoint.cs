/*
 * A labeled node that holds an index and a point offset, where a negative index means no index.
 * The constructor rejects a non-empty offset that has no index. The equality override compares
 * index and offset but not the label. Visit emits a start element whose attribute table depends on
 * whether an index is set, followed by a processing instruction. Describe concatenates label,
 * index, offset and a flag into a summary string.
 */
using System;
using System.Drawing;
using System.Globalization;

internal sealed class IndexedPoint : LabeledNode2
{
    /// <summary>
    /// -1 marks "no index". In that state GetIndex reports 0, while HasIndex and HasOffset report
    /// false.
    /// </summary>
    private int index = -1;

    private PointF offset;

    public IndexedPoint(string name, int parameterIdx, PointF defaultVal)
    {
        SetLabel(name);
        // For example, index -1 with offset (0,0) is accepted, but index -1 with offset (1,2)
        // throws.
        if (parameterIdx < 0 && !defaultVal.IsEmpty)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579534544));
        }
        SetIndex(parameterIdx);
        SetOffset(defaultVal);
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public int GetIndex()
    {
        if (index >= 0)
        {
            return index;
        }
        return 0;
    }

    public PointF GetOffset()
    {
        return offset;
    }

    public void SetOffset(PointF value)
    {
        offset = value;
    }

    private bool HasIndex()
    {
        return index >= 0;
    }

    public bool HasOffset()
    {
        return HasIndex();
    }

    /// <summary>
    /// A null argument throws instead of returning false, and a node of another type returns false.
    /// The raw index fields are compared, so two unindexed points holding different negative values
    /// are not equal.
    /// </summary>
    public override bool __n6a172f973b62fbad25c9c8eb(LabeledNode2 other)
    {
        if (other == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1579534486));
        }
        IndexedPoint point = other as IndexedPoint;
        if (point == null)
        {
            return false;
        }
        if (index != point.index)
        {
            return false;
        }
        if (!GetOffset().Equals(point.GetOffset()))
        {
            return false;
        }
        return true;
    }

    public override void Visit(ITextEmitter emitter)
    {
        RecordTable table = new RecordTable();
        // With an index, four attributes are written: the label, the index, and the offset X and
        // Y. The coordinates use the invariant culture, so the decimal separator does not depend
        // on locale. Without an index, only the label is written, under a different attribute
        // name.
        if (HasIndex())
        {
            PointF pointF = GetOffset();
            table.Add(null, StringDecoder2.GetString(1580718051), StringDecoder2.GetString(1580718051), StringDecoder2.GetString(1579568415), GetLabel());
            table.Add(null, StringDecoder2.GetString(1579534458), StringDecoder2.GetString(1579534458), StringDecoder2.GetString(1579568415), index.ToString());
            table.Add(null, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1579568415), pointF.X.ToString(CultureInfo.InvariantCulture));
            table.Add(null, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1579568415), pointF.Y.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            table.Add(null, StringDecoder2.GetString(1580670858), StringDecoder2.GetString(1580670858), StringDecoder2.GetString(1579568415), GetLabel());
        }
        emitter.OnElementStart(ColorKeyRegistry.NameKeyE.eyuc(), ColorKeyRegistry.NameKeyE.eyue(), ColorKeyRegistry.NameKeyE.eyuf(), table);
        emitter.OnProcessingInstruction(ColorKeyRegistry.NameKeyE.eyuc(), ColorKeyRegistry.NameKeyE.eyue(), ColorKeyRegistry.NameKeyE.eyuf());
    }

    public string Describe()
    {
        // HasOffset simply repeats HasIndex, so the last part of the string reflects whether an
        // index is set.
        return string.Concat(new string[8]
        {
            StringDecoder2.GetString(1579534517),
            GetLabel(),
            StringDecoder2.GetString(1579535175),
            GetIndex().ToString(),
            StringDecoder2.GetString(1579535189),
            GetOffset().ToString(),
            StringDecoder2.GetString(1580704150),
            HasOffset() ? StringDecoder2.GetString(1580366099) : StringDecoder2.GetString(1579535208)
        });
    }
}
