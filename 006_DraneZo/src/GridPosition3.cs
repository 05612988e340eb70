/*
 * An immutable column-and-row pair with value equality, so it can serve as a dictionary or set
 * key. == and != both use the typed Equals, and ToString writes both numbers in invariant culture
 * around a separator from StringDecoder2.
 */
using System;
using System.Globalization;

internal struct GridPosition3 : IEquatable<GridPosition3>
{
    private readonly int column;
    private readonly int row;

    public GridPosition3(int column, int row)
    {
        this.column = column;
        this.row = row;
    }

    internal int Column()
    {
        return column;
    }

    internal int Row()
    {
        return row;
    }

    public override bool Equals(object obj)
    {
        // Null or any other type gives false before the unboxing cast below.
        if (!(obj is GridPosition3))
        {
            return false;
        }
        return Equals((GridPosition3)obj);
    }

    public bool Equals(GridPosition3 other)
    {
        if (column != other.column)
        {
            return false;
        }
        return row == other.row;
    }

    public override int GetHashCode()
    {
        // The column is scaled before the XOR so that swapped pairs usually differ. For example,
        // (2,5) gives 794^5 = 799, while (5,2) gives 1985^2 = 1987.
        return (column * 397) ^ row;
    }

    public override string ToString()
    {
        return column.ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709144) + row.ToString(CultureInfo.InvariantCulture);
    }

    public static bool operator ==(GridPosition3 left, GridPosition3 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(GridPosition3 left, GridPosition3 right)
    {
        return !left.Equals(right);
    }
}
