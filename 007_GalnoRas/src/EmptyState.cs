/// <summary>
/// Holds no data and defines only a parameterless constructor.
/// </summary>
internal sealed class EmptyState
{
    public EmptyState()
    {
    }
}
