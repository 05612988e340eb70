/// <summary>
/// Abstract holder of a reference-type value, with a test for whether an item matches.
/// </summary>
internal abstract class ItemMatcher2<T> : IValueHolder<T> where T : class
{
    public abstract T GetValue();
    public abstract bool IsMatch(T item);
}
