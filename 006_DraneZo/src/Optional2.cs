/// <summary>
/// Holds either no value or one value of T, built only through Empty and Of because both
/// constructors are private; callers check HasValue before reading GetValue.
/// </summary>
internal sealed class Optional2<T>
{
    private bool hasValue;
    private T value;

    internal bool HasValue()
    {
        return hasValue;
    }

    private void SetHasValue(bool flag)
    {
        hasValue = flag;
    }

    internal T GetValue()
    {
        return value;
    }

    private void SetValue(T item)
    {
        value = item;
    }

    /// <summary>
    /// An empty instance returns default(T) from GetValue.
    /// </summary>
    public static Optional2<T> Empty()
    {
        return new Optional2<T>();
    }

    /// <summary>
    /// Of marks the value present even when item is null.
    /// </summary>
    public static Optional2<T> Of(T item)
    {
        return new Optional2<T>(item);
    }

    private Optional2()
    {
        SetHasValue(false);
    }

    /// <summary>
    /// The item is stored here and hasValue is set to true.
    /// </summary>
    private Optional2(T item)
    {
        SetValue(item);
        SetHasValue(true);
    }
}
