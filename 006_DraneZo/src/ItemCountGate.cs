/// <summary>
/// Answers size questions about one stack without changing it, so callers can check before they
/// pop.
/// </summary>
internal sealed class ItemCountGate
{
    private readonly ValueStack3 stack;

    public ItemCountGate(ValueStack3 a)
    {
        stack = a;
    }

    public bool HasItems()
    {
        return stack.Size() > 0;
    }

    public bool HasAtLeastTwo()
    {
        return HasAtLeast(2);
    }

    /// <summary>
    /// For a zero or negative count this is always true, even on an empty stack.
    /// </summary>
    public bool HasAtLeast(int a)
    {
        return stack.Size() >= a;
    }
}
