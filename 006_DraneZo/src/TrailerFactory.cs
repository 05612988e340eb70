/// <summary>
/// Ranks two ChangeEvent values for sorting: a higher Score comes first (-1), then a lower Offset
/// comes first, and 0 means both values tie. Each side is taken from its object argument, or from
/// its double when that argument is ValueConverter2.Missing. A shared Instance is exposed.
/// </summary>
internal sealed class TrailerFactory : ComparerBase
{
    public static TrailerFactory Instance = new TrailerFactory();
    public override double Compare(double xValue, object x, double yValue, object context)
    {
        ChangeEvent y = context == ValueConverter2.Missing ? (ChangeEvent)(object)yValue : (ChangeEvent)context;
        ChangeEvent fx = x == ValueConverter2.Missing ? (ChangeEvent)(object)xValue : (ChangeEvent)x;

        if (fx.Score > y.Score)
        {
            return -1;
        }

        if (fx.Score < y.Score)
        {
            return 1;
        }

        if (fx.Score == y.Score)
        {
            if (fx.Offset < y.Offset)
            {
                return -1;
            }
            else if (fx.Offset > y.Offset)
            {
                return 1;
            }
        }

        return 0;
    }
}
