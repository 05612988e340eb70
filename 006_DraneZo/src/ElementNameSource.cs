/// <summary>
/// Abstract source of an optional name, prefix and suffix, with an emptiness test.
/// </summary>
internal abstract class ElementNameSource
{
    public abstract string? GetName();
    public abstract string? GetPrefix();
    public abstract string? GetSuffix();
    public abstract bool IsEmpty();
}
