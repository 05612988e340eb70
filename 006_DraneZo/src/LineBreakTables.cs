/// <summary>
/// Maps break classes to integers through static lookup tables indexed by the enum's numeric value.
/// ToBreakClass maps integers back: 0 gives None, 1 Mandatory, 2 Allowed, and any other value
/// Prohibited.
/// </summary>
internal sealed class LineBreakTables
{
    private static int[] firstTable;

    private static int[] secondTable;

    private static int[] thirdTable;

    private static int[] fourthTable;

    public static int LookupFirst(BreakClass breakClass)
    {
        return firstTable[(int)breakClass];
    }

    public static int LookupSecond(BreakClass breakClass)
    {
        return secondTable[(int)breakClass];
    }

    public static int LookupFourth(BreakClass breakClass)
    {
        return fourthTable[(int)breakClass];
    }

    public static BreakClass ToBreakClass(int value)
    {
        switch (value)
        {
            case 0:
                return BreakClass.None;
            case 1:
                return BreakClass.Mandatory;
            case 2:
                return BreakClass.Allowed;
            default:
                return BreakClass.Prohibited;
        }
    }
}
