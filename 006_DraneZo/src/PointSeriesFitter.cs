/*
 * Walks a list of ContentPainter2 items and sets display flags on b.Store by comparing each item
 * with the one and two steps before it. The deviation helpers reduce to the MatchPrefix of the
 * current item's items against the earlier item's items, so g and e hold those results. A shape
 * built from the last g is added when only series display remains on.
 */
using System;

internal sealed class PointSeriesFitter : DynamicMemberBase
{
    public PointSeriesFitter()
    {
        InitializeBase(this);
    }
    protected static void InitializeBase(PointSeriesFitter a)
    {
    }
    public static void FitSegments(DynamicArray<object> a, ComponentState b)
    {
        // A single item leaves the store unchanged, while an empty list skips the loop and still
        // reaches the final check.
        if (a.Count == 1)
        {
            return;
        }
        ContentPainter2 c;
        ContentPainter2 d = null;
        double e;
        int f;
        double g;
        int h;
        ContentPainter2 i = null;
        g = 0d;
        e = 0d;
        h = 0;
        DynamicArray<object> j = a;
        while (h < j.Count)
        {
            ContentPainter2 l = (ContentPainter2)j[h];
            // f is the current item's index, d holds the previous item and i holds the one before
            // that.
            f = h++;
            c = l;
            if (f == 0)
            {
                d = c;
            }
            else
            {
                g = c.Value - ComputeDeviation(b.Store, c, d, f + 1);
                // At index 1, e has not been assigned yet, so headers are always switched on and
                // series off here.
                if (f == 1)
                {
                    i = d;
                    d = c;
                    if (e == 0d)
                    {
                        b.Store.ShowHeaders = true;
                        b.Store.ShowSeries = false;
                    }
                }
                else
                {
                    e = c.Value - ComputeDeviation(b.Store, c, i, f + 1);
                    // At index 2, a positive two-back result switches series on and headers off. A
                    // zero one-back result turns footers on; otherwise series is turned on.
                    if (f == 2)
                    {
                        if (e > 0d)
                        {
                            b.Store.ShowHeaders = false;
                            b.Store.ShowSeries = true;
                        }
                        if (g == 0d)
                        {
                            b.Store.ShowFooters = true;
                        }
                        else
                        {
                            b.Store.ShowSeries = true;
                        }
                        i = d;
                        d = c;
                    }
                    else
                    {
                        // From index 3 on, the scan stops with series off once both results are
                        // zero, or once footers are on and the two-back result is zero.
                        if (g == 0d && e == 0d)
                        {
                            b.Store.ShowSeries = false;
                            break;
                        }
                        if (b.Store.ShowFooters && e == 0d)
                        {
                            b.Store.ShowSeries = false;
                            break;
                        }
                        i = d;
                        d = c;
                    }
                }
            }
        }
        if (b.Store.ShowSeries && !b.Store.ShowHeaders && !b.Store.ShowFooters)
        {
            SizedShape k = SizedShape.Create(0d, g);
            b.Store.Shapes.Add(k);
        }
    }
    public static double GetXValue(ContentPainter2 a, ContentPainter2 b)
    {
        return a.Value;
    }
    public static double GetYValue(ContentPainter2 a, ContentPainter2 b)
    {
        return a.Value;
    }
    public static double ComputeResidual(ContentPainter2 a, ContentPainter2 b, double c, double d)
    {
        double g = a.Value;
        ChainNode j = a.GetItems();
        double m = g - j.MatchPrefix(b.GetItems());
        return m;
    }
    /// <summary>
    /// Returns b.Value minus the MatchPrefix of b's items against c's items, and both value helpers
    /// passed in return b.Value.
    /// </summary>
    public static double ComputeDeviation(SettingsStore3 a, ContentPainter2 b, ContentPainter2 c, int d)
    {
        double k = ComputeResidual(b, c, GetYValue(b, c), GetXValue(b, c));
        return k;
    }
}
