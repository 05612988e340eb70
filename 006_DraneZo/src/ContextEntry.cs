/// <summary>
/// Mutable record holding an owner object, a target object and an integer depth.
/// </summary>
internal sealed class ContextEntry
{
    public object Owner;
    public object Target;
    public int Depth;
}
