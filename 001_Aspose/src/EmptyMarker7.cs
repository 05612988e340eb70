/// <summary>
/// Holds no fields or behaviour, only a public parameterless constructor.
/// </summary>
internal sealed class EmptyMarker7
{
    public EmptyMarker7()
    {
    }
}
