/// <summary>
/// Holds no state; its one public constructor does nothing.
/// </summary>
internal sealed class EmptyHolder
{
    public EmptyHolder()
    {
    }
}
