/// <summary>
/// Holds five values, three ScriptValue2 and two IColorMixer, in the constructor's order. The
/// setters are private and only the constructor calls them, so the values cannot change after
/// construction. Nulls are stored as given, without checks. Callers read the values through the
/// getters or by positional deconstruction.
/// </summary>
internal sealed class LayoutParts
{
    private ScriptValue2 first;
    private IColorMixer second;
    private IColorMixer third;
    private ScriptValue2 fourth;
    private ScriptValue2 fifth;
    public LayoutParts(ScriptValue2 firstValue, IColorMixer secondValue, IColorMixer thirdValue, ScriptValue2 fourthValue, ScriptValue2 fifthValue)
    {
        SetFirst(firstValue);
        SetSecond(secondValue);
        SetThird(thirdValue);
        SetFourth(fourthValue);
        SetFifth(fifthValue);
    }

    internal ScriptValue2 GetFirst()
    {
        return this.first;
    }

    private void SetFirst(ScriptValue2 value)
    {
        first = value;
    }

    internal IColorMixer GetSecond()
    {
        return this.second;
    }

    private void SetSecond(IColorMixer value)
    {
        second = value;
    }

    internal IColorMixer GetThird()
    {
        return this.third;
    }

    private void SetThird(IColorMixer value)
    {
        third = value;
    }

    internal ScriptValue2 GetFourth()
    {
        return this.fourth;
    }

    private void SetFourth(ScriptValue2 value)
    {
        fourth = value;
    }

    internal ScriptValue2 GetFifth()
    {
        return this.fifth;
    }

    private void SetFifth(ScriptValue2 value)
    {
        fifth = value;
    }

    /// <summary>
    /// Lets callers write var (a, b, c, d, e) = parts. The out parameters come in the same order as
    /// the constructor parameters.
    /// </summary>
    public void Deconstruct(out ScriptValue2 firstValue, out IColorMixer secondValue, out IColorMixer thirdValue, out ScriptValue2 fourthValue, out ScriptValue2 fifthValue)
    {
        firstValue = GetFirst();
        secondValue = GetSecond();
        thirdValue = GetThird();
        fourthValue = GetFourth();
        fifthValue = GetFifth();
    }
}
