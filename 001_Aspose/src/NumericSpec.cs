/// <summary>
/// Holds a kind, a number and a limit, which are set only through the private constructor and read
/// back through getters. Kind 0 is the default with limit 65535, kind 1 holds a single long, and
/// kind 2 stores c as the number and e as the limit.
/// </summary>
internal sealed class NumericSpec
{
    private int kind;

    private long number;

    private long limit;

    private NumericSpec(int c, long e, long g)
    {
        kind = c;
        number = e;
        limit = g;
    }

    public int GetKind()
    {
        return kind;
    }

    public long GetNumber()
    {
        return number;
    }

    public long GetLimit()
    {
        return limit;
    }

    public static NumericSpec CreateDefault()
    {
        return new NumericSpec(0, 0L, 65535L);
    }

    public static NumericSpec CreateFromLong(long c)
    {
        return new NumericSpec(1, c, 0L);
    }

    public static NumericSpec CreateRange(int c, int e)
    {
        return new NumericSpec(2, c, e);
    }
}
