/// <summary>
/// A StyledElement3 that meets ICounter with a plain stored count, unchecked on set.
/// </summary>
internal sealed class OrderedItem : StyledElement3, ICounter
{
    private int count;

    public int GetCount() { return count; }
    public void SetCount(int a) { count = a; }
}
