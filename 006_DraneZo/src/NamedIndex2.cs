/// <summary>
/// Immutable pair of a label and an index, built on Pair6 with the fixed arguments 8 and 5.
/// </summary>
internal sealed class NamedIndex2 : Pair6
{
    private readonly string label;
    private int index;

    public NamedIndex2(string label, int index) : base(8, 5)
    {
        this.label = label;
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }

    public string GetLabel()
    {
        return label;
    }
}
