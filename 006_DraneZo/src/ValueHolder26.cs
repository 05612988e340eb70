/// <summary>
/// Mutable box for one value of type T0, held in a public field.
/// </summary>
internal class ValueHolder26<T0>
{
    public T0 Value;
    public ValueHolder26(T0 r0)
    {
        Value = r0;
    }
}
