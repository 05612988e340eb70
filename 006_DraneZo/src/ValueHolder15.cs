internal sealed partial class ValueHolder15
{
    /// <summary>
    /// Decides which fields carry meaning. The getters check it and return null, or -1, when the
    /// kind does not match.
    /// </summary>
    private ValueKind kind;
    private string firstText;
    private int number;
    private string secondText;

    public ValueHolder15(int number)
    {
        kind = ValueKind.Number;
        this.number = number;
    }

    public ValueHolder15(string first, string second)
    {
        kind = ValueKind.Text;
        firstText = first;
        secondText = second;
    }

    /// <summary>
    /// Sets only the kind, so texts stay null and number stays 0. A holder built this way with
    /// ValueKind.Number therefore reports 0 from GetNumber.
    /// </summary>
    public ValueHolder15(ValueKind a)
    {
        kind = a;
    }

    internal ValueKind GetKind() => kind;

    internal string GetFirstText()
    {
        if (kind != ValueKind.Text)
            return null;
        return firstText;
    }

    internal int GetNumber()
    {
        if (kind != ValueKind.Number)
            return -1;
        return number;
    }

    internal string GetSecondText()
    {
        if (kind != ValueKind.Text)
            return null;
        return secondText;
    }

    /// <summary>
    /// Compares secondText with three decoded strings and, unlike the getters, ignores kind.
    /// </summary>
    internal bool IsDefaultText() =>
        secondText == StringDecoder2.GetString(1580714667)
        || secondText == StringDecoder2.GetString(1580288739)
        || secondText == StringDecoder2.GetString(1580288749);
}
