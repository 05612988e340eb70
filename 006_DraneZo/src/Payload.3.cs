/// <summary>
/// Mutable box around one object reference, null until assigned; a value type stored in it is
/// boxed.
/// </summary>
internal sealed class Payload
{
    public object Value;
}
