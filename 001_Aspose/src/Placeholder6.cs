/// <summary>
/// An empty sealed class with only a public parameterless constructor.
/// </summary>
internal sealed class Placeholder6
{
    public Placeholder6()
    {
    }
}
