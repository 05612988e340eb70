/// <summary>
/// Holds three independent 16-bit signed values, each behind a get/set method pair with no
/// validation or derived state, so a setter only replaces its own field.
/// </summary>
internal sealed class Int16Triple
{
    private short first;

    private short second;

    private short third;


    internal short GetFirst()
    {
        return this.first;
    }


    internal void SetFirst(short value)
    {
        this.first = value;
    }


    internal short GetSecond()
    {
        return this.second;
    }


    internal void SetSecond(short value)
    {
        this.second = value;
    }


    internal short GetThird()
    {
        return this.third;
    }


    internal void SetThird(short value)
    {
        this.third = value;
    }
}
