/*
 * Wraps a chart series so that series can be sorted by GetOrder (ccmm()) and then by GetIndex
 * (ccns()).
 */
using System;

internal sealed class SeriesAccessor : IComparable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Aspose.Cells.Charts.Series series;
    internal SeriesAccessor(Aspose.Cells.Charts.Series series)
    {
        this.series = series;
    }

    internal Aspose.Cells.Charts.Series GetSeries()
    {
        return this.series;
    }
    internal int GetIndex()
    {
        return this.series.ccns();
    }
    internal int GetOrder()
    {
        return this.series.ccmm();
    }

    /// <summary>
    /// Compares order first, then index. For example, orders 2 and 3 give -1, and equal orders with
    /// indexes 5 and 4 give 1. A null argument returns -1, and an argument of any other type makes
    /// the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object p_0)
    {
        if (p_0 == null)
        {
            return -1;
        }
        SeriesAccessor exf = (SeriesAccessor)p_0;
        if (GetOrder() == exf.GetOrder() && GetIndex() == exf.GetIndex())
        {
            return 0;
        }

        if (GetOrder() > exf.GetOrder())
        {
            return 1;
        }
        else if (GetOrder() < exf.GetOrder())
        {
            return -1;
        }

        if (GetIndex() > exf.GetIndex())
        {
            return 1;
        }
        return -1;
    }
}
