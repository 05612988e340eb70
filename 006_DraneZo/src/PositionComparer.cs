/// <summary>
/// Compares two WordBox values. For each side it uses the double argument when the paired object is
/// StringOps.ahgf, and otherwise the object. It orders by dmor ascending, then dmos descending.
/// Example: equal dmor with dmos 5 and 4 returns -1.
/// </summary>
internal sealed class PositionComparer : ArgumentDispatcher
{
    public static PositionComparer Instance;

    public override double CallTwoDouble(double value, object right, double y, object x)
    {
        WordBox second = (x == StringOps.ahgf) ? (WordBox)(object)y : (WordBox)x;
        WordBox first = (right == StringOps.ahgf) ? (WordBox)(object)value : (WordBox)right;
        if (first.dmor < second.dmor)
        {
            return -1.0;
        }
        if (first.dmor > second.dmor)
        {
            return 1.0;
        }
        if (first.dmor == second.dmor)
        {
            if (first.dmos > second.dmos)
            {
                return -1.0;
            }
            if (first.dmos < second.dmos)
            {
                return 1.0;
            }
        }
        return 0.0;
    }
}
