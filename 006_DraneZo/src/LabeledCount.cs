/*
 * Keeps a fixed name and a count, both passed once to the constructor, with read-only getters.
 */
#pragma warning disable CS1591

internal sealed class LabeledCount : Pair6
{
    private readonly string name;
    private int count;
    public LabeledCount(string a, int b) : base(8, 5)
    {
        name = a;
        count = b;
    }
    public int GetCount()
    {
        return count;
    }

    public string GetName()
    {
        return name;
    }
}
