/// <summary>
/// Immutable record of a cell's index, name and value, fixed at construction.
/// </summary>
internal sealed class CellInfo
{
    private int index;

    private string name;

    private string value;

    public CellInfo(int index, string name, string value)
    {
        this.index = index;
        this.name = name;
        this.value = value;
    }

    public int GetIndex()
    {
        return this.index;
    }

    public string GetName()
    {
        return this.name;
    }

    public string GetValue()
    {
        return this.value;
    }
}
