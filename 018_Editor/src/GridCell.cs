/*
 * Identifies a cell by 1-based row and column within an owning CellGrid, and asks that grid to
 * resolve the cell into a navigable position. Two cells are equal only when row, column and the
 * same grid instance all match.
 */
using System;

internal struct GridCell : IEquatable<GridCell>
{
    private readonly int row;
    private readonly int column;
    private readonly CellGrid owner;
    /// <summary>
    /// Rejects rows or columns below 1 and a null owner, so any cell built through this constructor
    /// passes IsValid.
    /// </summary>
    internal GridCell(int row, int column, CellGrid owner)
    {
        if (row < 1)
        {
            throw new ArgumentOutOfRangeException("startLine");
        }

        if (column < 1)
        {
            throw new ArgumentOutOfRangeException("rowNumber");
        }

        if (owner == null)
        {
            throw new ArgumentNullException("source");
        }

        this.row = row;
        this.column = column;
        this.owner = owner;
    }

    /// <summary>
    /// Returns false for default(GridCell), whose row, column and owner are 0, 0 and null.
    /// </summary>
    public bool IsValid()
    {
        return row > 0 && column > 0 && owner != null;
    }

    public int GetRow()
    {
        return row;
    }

    public int GetColumn()
    {
        return column;
    }

    public CellGrid GetOwner()
    {
        return owner;
    }

    public INavigable GetPosition()
    {
        return owner.GetCell(this);
    }

    private static bool AreEqual(GridCell first, GridCell second)
    {
        // The owner is compared by reference, not by the grid's own Equals.
        return first.row == second.row && first.column == second.column && (object)first.owner == (object)second.owner;
    }

    public bool Equals(GridCell other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        return AreEqual(this, (GridCell)obj);
    }

    public static bool operator ==(GridCell left, GridCell right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(GridCell left, GridCell right)
    {
        return !AreEqual(left, right);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Example: row 2, column 3 gives (794 ^ 3) * 397 = 793 * 397 = 314821, which is then
            // XORed with the owner's hash; ToString for the same cell gives 2:3.
            return ((row * 397) ^ column) * 397 ^ (owner != null ? owner.GetHashCode() : 0);
        }
    }

    public override string ToString()
    {
        return string.Format("{0}:{1}", row, column);
    }
}
