/// <summary>
/// Holds no state and has only a parameterless constructor.
/// </summary>
internal sealed class NullBuilder
{
    public NullBuilder()
    {
    }
}
