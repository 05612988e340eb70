/// <summary>
/// A Pair6 fixed at base values 0 and 13 that carries one extra integer code.
/// </summary>
internal sealed class RangeValue2 : Pair6
{
    private int code;

    public RangeValue2(int code) : base(0, 13)
    {
        this.code = code;
    }

    public int GetCode()
    {
        return code;
    }
}
