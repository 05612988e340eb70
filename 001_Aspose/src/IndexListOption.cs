/// <summary>
/// An option holding a sorted list of indices, which callers fill through Fallback; it returns the
/// live list. HasValue is true for every index, and GetIndices returns null rather than an empty
/// array when nothing was added.
/// </summary>
internal sealed class IndexListOption : IOptionalValue
{
    private readonly SortedIntList indices;
    private readonly bool isSet;

    internal IndexListOption(bool isSet)
    {
        this.indices = new SortedIntList();
        this.isSet = isSet;
    }

    public bool HasValue(int index)
    {
        return true;
    }

    public bool IsSet()
    {
        return this.isSet;
    }

    public int[] GetIndices()
    {
        if (this.indices.GetCount() > 0)
        {
            return this.indices.ToArray(false);
        }
        return null;
    }

    public SortedIntList Fallback()
    {
        return this.indices;
    }
}
