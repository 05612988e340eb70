/// <summary>
/// Provided for internal purposes only.
/// </summary>  
internal sealed partial class ValueHolder8<T> : Failure2
{
    private readonly T result;

    /// <summary>
    /// The value constructor always passes an empty message and true to the base.
    /// </summary>
    public ValueHolder8(T value) : this(string.Empty, true)
    {
        result = value;
    }

    internal T GetValue()
    {
        return result;
    }
}
