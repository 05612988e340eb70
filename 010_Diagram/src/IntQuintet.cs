/// <summary>
/// Holds five ints, set by the constructor and read through getters; nothing here changes them
/// later. The -1 initializers on the second, fourth and fifth fields are always overwritten by the
/// constructor.
/// </summary>
internal sealed class IntQuintet
{
    private int first;

    private int second = -1;

    private int third;

    private int fourth = -1;

    private int fifth = -1;

    public IntQuintet(int first, int second, int third, int fourth, int fifth)
    {
        this.first = first;
        this.second = second;
        this.third = third;
        this.fourth = fourth;
        this.fifth = fifth;
    }

    public int GetFirst()
    {
        return first;
    }

    public int GetSecond()
    {
        return second;
    }

    public int GetThird()
    {
        return third;
    }

    public int GetFourth()
    {
        return fourth;
    }

    public int GetFifth()
    {
        return fifth;
    }
}
