/// <summary>
/// Wraps a single mutable object value in a reference type so it can be shared by reference.
/// </summary>
internal sealed class ValueHolder
{
    public object Value;
}
