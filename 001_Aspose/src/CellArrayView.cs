using System;

/// <summary>
/// A read-only view over a slice of points.
/// </summary>
sealed class CellArrayView : IPointTable
{
    /// <summary>
    /// All existed members
    /// </summary>
    private readonly IPoint[] values;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="values">All Members.</param>
    /// <param name="start">Start index of members to take.</param>
    /// <param name="count">Count of members to take.</param>
    public CellArrayView(IPoint[] values, int start, int count)
    {
        // Copies the slice, so later changes to the source array are not seen; start + count must
        // not pass the array end.
        this.values = Mid(values, start, count);
    }

    private static IPoint[] Mid(IPoint[] values, int start, int count)
    {
        IPoint[] res = new IPoint[count];

        //copy
        for (int i = 0; i < count; i++)
        {
            res[i] = values[start + i];
        }
        return res;
    }

    #region IPointTable Members

    /// <summary>
    /// Gets the count of all members.
    /// </summary>
    public override int Count
    {
        get { return values.Length; }
    }

    /// <summary>
    /// Not supported.
    /// </summary>
    public override IPoint oqv(int index)
    {
        // Only access through oqw is supported by this view.
        throw new NotSupportedException(StringTable.xjd(-301830965));
    }

    /// <summary>
    /// Gets the member by index.
    /// </summary>
    public override IPoint oqw(int index)
    {
        return values[index];
    }

    #endregion
}
