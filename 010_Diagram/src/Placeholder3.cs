/// <summary>
/// Sealed type with no state; its constructor does nothing beyond allocation.
/// </summary>
internal sealed class Placeholder3
{
    public Placeholder3()
    {
    }
}
