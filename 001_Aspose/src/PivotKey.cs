/*
 * Compares pivot keys by rows, columns and flags, with reference equality as a shortcut.
 */
using System;

internal sealed class PivotKey : Criteria, IEquatable<PivotKey>
{

    /// <summary>
    /// Constructor
    /// </summary>
    public PivotKey()
        : base()
    { }

    public bool Equals(PivotKey other)
    {
        return other != null && ((object)other == this || (HasSameRows(other) && this.HasSameColumns(other) && this.HasSameFlags(other)));
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as PivotKey);
    }

    /// <summary>
    /// Hashes the first row, with the first column and the last row folded in by XOR.
    /// </summary>
    public override int GetHashCode()
    {
        return GetFirstRow() ^ LazyHelpers.HashOrZero(GetFirstColumn()) ^ LazyHelpers.HashOrZero(GetLastRow());
    }
}
