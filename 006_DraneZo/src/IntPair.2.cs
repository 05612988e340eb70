/// <summary>
/// Value pair of two integers that the constructor sets and that only the two getters read back,
/// since both fields are private.
/// </summary>
internal struct IntPair
{
    private int first;
    private int second;
    public IntPair(int first, int second)
    {
        this.first = first;
        this.second = second;
    }
    public int GetFirst()
    {
        return this.first;
    }

    public int GetSecond()
    {
        return this.second;
    }
}
