/// <summary>
/// Mutable record with owner and target objects and an integer depth, the same fields as
/// ContextEntry.
/// </summary>
internal sealed class ScopeEntry
{
    public object Owner;
    public object Target;
    public int Depth;
}
