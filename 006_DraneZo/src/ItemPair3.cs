/// <summary>
/// Holds a pair of ColumnFilter values that are assigned only by the constructor. ToString joins a
/// decoded prefix, the first filter's text, a decoded separator and the second filter's text, and a
/// null filter adds nothing to the result.
/// </summary>
internal sealed class ItemPair3
{
    public ItemPair3(ColumnFilter first, ColumnFilter second)
    {
        this.first = first;
        this.second = second;
    }

    public ColumnFilter GetFirst()
    {
        return first;
    }

    public ColumnFilter GetSecond()
    {
        return second;
    }

    /// <summary>
    /// Convert an instance to string
    /// </summary>
    public override string ToString()
    {
        string prefix = StringDecoder2.GetString(1579547944);
        string firstText = first != null ? first.ToString() : null;
        string separator = StringDecoder2.GetString(1579547964);
        string secondText = second != null ? second.ToString() : null;
        return prefix + firstText + separator + secondText;
    }

    private ColumnFilter first, second;
}
