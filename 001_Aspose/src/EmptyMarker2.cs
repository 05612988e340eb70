/// <summary>
/// Stateless class with only a public parameterless constructor.
/// </summary>
internal sealed class EmptyMarker2
{
    public EmptyMarker2()
    {
    }
}
