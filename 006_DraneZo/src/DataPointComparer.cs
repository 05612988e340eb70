/// <summary>
/// Orders two points by Y descending, then by X ascending, and returns 0 when neither rule
/// separates them. Each point comes from the object argument unless that argument is
/// StringOps.Undefined, in which case the double is cast instead. Instance is one shared comparer.
/// </summary>
internal sealed class DataPointComparer : ArgumentDispatcher
{
    public override double CallTwoDouble(double leftValue, object left, double rightValue, object right)
    {
        Glyph2 y = (right == StringOps.Undefined) ? (Glyph2)(object)rightValue : (Glyph2)right;
        Glyph2 x = (left == StringOps.Undefined) ? (Glyph2)(object)leftValue : (Glyph2)left;

        if (x.Y > y.Y)
        {
            return -1;
        }

        if (x.Y < y.Y)
        {
            return 1;
        }

        if (x.Y == y.Y)
        {
            if (x.X < y.X)
            {
                return -1;
            }

            if (x.X > y.X)
            {
                return 1;
            }
        }
        return 0;
    }

    public static DataPointComparer Instance = new DataPointComparer();
}
