/// <summary>
/// Holds four short values set once by the constructor and returns each through its own getter;
/// nothing in the class changes them afterward.
/// </summary>
internal sealed class ShortQuad
{
    private short firstValue;
    private short thirdValue;
    private short secondValue;
    private short fourthValue;

    /// <summary>
    /// Each argument goes to the field of the same name, whatever order the fields are declared in.
    /// </summary>
    public ShortQuad(short first, short second, short third, short fourth)
    {
        firstValue = first;
        thirdValue = third;
        secondValue = second;
        fourthValue = fourth;
    }

    internal short GetFirstValue()
    {
        return firstValue;
    }

    internal short GetSecondValue()
    {
        return secondValue;
    }

    internal short GetThirdValue()
    {
        return thirdValue;
    }

    internal short GetFourthValue()
    {
        return fourthValue;
    }
}
