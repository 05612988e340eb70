/// <summary>
/// Iterates over a copy of a collection taken at construction, so later changes to the source are
/// not seen. IsEmpty returns true while an item remains, and Current moves forward and then returns
/// that item; once the items run out it throws InvalidOperationException.
/// </summary>
internal sealed class ListEnumerator<T0> : IIterator<T0>
{
    private System.Collections.Generic.List<T0> items = new System.Collections.Generic.List<T0>();

    private int index = -1;

    public ListEnumerator(System.Collections.Generic.ICollection<T0> source)
    {
        foreach (T0 item in source)
        {
            items.Add(item);
        }
    }

    public bool IsEmpty()
    {
        if (items.Count == 0)
        {
            return false;
        }
        return index + 1 < items.Count;
    }

    public T0 Current()
    {
        if (IsEmpty())
        {
            index = index + 1;
            return items[index];
        }
        throw new System.InvalidOperationException();
    }

    public void Reset()
    {
        index = -1;
    }
}
