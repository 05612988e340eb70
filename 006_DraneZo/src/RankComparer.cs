/// <summary>
/// Compares two interval nodes, first by dmos with the larger value first, then by dmor with the
/// smaller value first. A first dmos of 5 against a second of 3 gives -1, equal dmos with dmor 2
/// against 4 also gives -1, and a full tie gives 0.
/// </summary>
internal sealed class RankComparer : ArgumentDispatcher
{
    public static RankComparer Instance;

    public override double CallTwoDouble(double a, object x, double b, object y)
    {
        IntervalNode x1 = (y == StringOps.ahgf) ? (IntervalNode)(object)b : (IntervalNode)y;
        IntervalNode y1 = (x == StringOps.ahgf) ? (IntervalNode)(object)a : (IntervalNode)x;

        if (y1.dmos > x1.dmos)
        {
            return -1;
        }

        if (y1.dmos < x1.dmos)
        {
            return 1;
        }

        if (y1.dmos == x1.dmos)
        {
            if (y1.dmor < x1.dmor)
            {
                return -1;
            }

            if (y1.dmor > x1.dmor)
            {
                return 1;
            }
        }

        return 0;
    }
}
