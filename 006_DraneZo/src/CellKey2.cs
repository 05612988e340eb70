/*
 * A value-type key that groups a cell's row, column, text metrics, size, segment list and flags,
 * with field-by-field equality and a matching hash so it can serve as a dictionary or set key.
 */
using System;
using System.Collections.Generic;

internal struct CellKey2 : IEquatable<CellKey2>
{
    public int row;
    public int column;
    public ITextMetrics fill;
    public float width;
    public float height;
    public List<TextSegment8> items;
    public int flags;

    public CellKey2(float height, float width, int row, int column, ITextMetrics fill, List<TextSegment8> items, int flags)
    {
        this.row = row;
        this.column = column;
        this.fill = fill;
        this.width = width;
        this.height = height;
        this.items = items;
        this.flags = flags;
    }

    public override bool Equals(Object obj)
    {
        if (obj == null)
            return false;

        if (obj is CellKey2)
            return Equals((CellKey2)obj);
        else
            return false;
    }

    public bool Equals(CellKey2 p)
    {
        // The segment list is compared with object.Equals, which for List<T> means by reference,
        // so two keys holding separate lists with the same contents are unequal.
        return row == p.row && column == p.column && object.Equals(fill, p.fill) && width.Equals(p.width) && height.Equals(p.height) && object.Equals(items, p.items) && flags == p.flags;
    }

    public override int GetHashCode()
    {
        int hash = row.GetHashCode();
        // Each field is folded in by multiplying by 397 and XOR-ing; a null fill or item list
        // contributes 0.
        hash = hash * 397 ^ column.GetHashCode();
        hash = hash * 397 ^ (fill != null ? fill.GetHashCode() : 0);
        hash = hash * 397 ^ width.GetHashCode();
        hash = hash * 397 ^ height.GetHashCode();
        hash = hash * 397 ^ (items != null ? HashCombiner2.GetSequenceHash(items) : 0);
        hash = hash * 397 ^ flags.GetHashCode();
        return hash;
    }

    public override string ToString()
    {
        // Only the column appears in the text form, so keys that differ in other fields print the
        // same.
        return column.ToString();
    }
}
