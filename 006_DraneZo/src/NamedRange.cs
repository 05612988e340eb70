/// <summary>
/// Record of a name, a start and a length; ToString leaves out the name, so start 3 with length 5
/// gives "3[5]".
/// </summary>
internal sealed class NamedRange : Builder2
{
    private string name;
    private int start;
    private int length;

    internal NamedRange(string input, int minimumTableCount, int minimumRowsCount)
        => (name, start, length) = (input, minimumTableCount, minimumRowsCount);

    public string GetName()
        => name;

    public int GetStart()
        => start;

    public int GetLength()
        => length;

    public override string ToString()
        => start.ToString() + "[" + length.ToString() + "]";
}
