/// <summary>
/// Holds no state; only a public parameterless constructor is declared.
/// </summary>
internal sealed class SharedContext
{
    public SharedContext()
    {
    }
}
