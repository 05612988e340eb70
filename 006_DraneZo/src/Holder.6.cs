/// <summary>
/// Mutable box around a single object reference, which is null until Value is assigned.
/// </summary>
internal sealed class Holder
{
    public object Value;
}
