/// <summary>
/// Has no state or behavior beyond a public parameterless constructor.
/// </summary>
internal sealed class Placeholder
{
    public Placeholder()
    {
    }
}
