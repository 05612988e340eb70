/// <summary>
/// Abstract holder of two strings, both empty unless the two-argument constructor sets them. A null
/// passed there is kept as null.
/// </summary>
internal abstract class StringPair
{
    private string first = string.Empty;
    private string second = string.Empty;

    public StringPair()
    {
    }

    public StringPair(string first, string second)
    {
        this.first = first;
        this.second = second;
    }

    public string GetFirst()
    {
        return this.first;
    }

    internal string GetSecond()
    {
        return this.second;
    }
}
