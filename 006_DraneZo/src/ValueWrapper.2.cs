/// <summary>
/// Wraps a single object value in a mutable reference-type holder.
/// </summary>
internal sealed class ValueWrapper
{
    public object Value;
}
