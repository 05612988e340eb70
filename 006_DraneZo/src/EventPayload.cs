/// <summary>
/// Mutable record carrying a target object, an untyped value and an integer index.
/// </summary>
internal sealed class EventPayload
{
    public object Target;
    public object Value;

    public int Index;
}
