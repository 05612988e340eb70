/*
 * A value holding a layer index of at least zero and row and column counts of at least one,
 * checked when built through the constructor; default(LayerGrid) skips that check and has zero
 * rows and columns. Equality compares all three fields, but ordering compares rows and then
 * columns and never looks at the layer, so two grids differing only by layer compare as 0 while
 * not being Equal. The object overloads of Equals and CompareTo treat null as Default.
 */
using System;

internal struct LayerGrid
    : IEquatable<LayerGrid>, IComparable, IComparable<LayerGrid>
{
    /// <summary>
    /// Layer 0 with one row and one column, the substitute for null in the object overloads.
    /// </summary>
    public static readonly LayerGrid Default = new LayerGrid(0, 1, 1);

    private int layer;

    private int rows;

    private int columns;

    public LayerGrid(int layerIndex, int rowCount, int columnCount)
        : this()
    {
        if (layerIndex < 0)
        {
            ArgumentChecks.ThrowOutOfRange(StringDecoder2.GetString(1580710985), StringDecoder2.GetString(1579473731));
        }
        if (rowCount < 1)
        {
            ArgumentChecks.ThrowOutOfRange(StringDecoder2.GetString(1580697464), StringDecoder2.GetString(1579473676));
        }
        if (columnCount < 1)
        {
            ArgumentChecks.ThrowOutOfRange(StringDecoder2.GetString(1580671650), StringDecoder2.GetString(1579473725));
        }
        SetLayer(layerIndex);
        SetRows(rowCount);
        SetColumns(columnCount);
    }

    internal int GetLayer()
    {
        return layer;
    }

    private void SetLayer(int value)
    {
        layer = value;
    }

    internal int GetRows()
    {
        return rows;
    }

    private void SetRows(int value)
    {
        rows = value;
    }

    internal int GetColumns()
    {
        return columns;
    }

    private void SetColumns(int value)
    {
        columns = value;
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1579473900), GetRows(), GetColumns(), GetLayer());
    }

    public override bool Equals(object other)
    {
        // Null becomes Default, while a boxed value of another type fails the unboxing cast with
        // InvalidCastException.
        return Equals((LayerGrid)(other ?? Default));
    }

    public bool Equals(LayerGrid other)
    {
        if (GetLayer() == other.GetLayer() && GetRows() == other.GetRows())
        {
            return GetColumns() == other.GetColumns();
        }
        return false;
    }

    public override int GetHashCode()
    {
        // All three fields feed the hash, matching the fields Equals compares.
        return HashCombiner.CombineHash(GetLayer().GetHashCode(), HashCombiner.CombineHash(GetRows().GetHashCode(), GetColumns().GetHashCode()));
    }

    public int CompareTo(object other)
    {
        return CompareTo((LayerGrid)(other ?? Default));
    }

    /// <summary>
    /// For (layer 2, 3 rows, 4 columns) against (layer 0, 3 rows, 5 columns) the rows tie, so the
    /// columns decide and 4 against 5 gives a negative result.
    /// </summary>
    public int CompareTo(LayerGrid other)
    {
        int value = GetRows();
        int result = value.CompareTo(other.GetRows());
        if (result == 0)
        {
            value = GetColumns();
            result = value.CompareTo(other.GetColumns());
        }
        return result;
    }
}
