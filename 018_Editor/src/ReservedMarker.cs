/// <summary>
/// An empty class with only an internal parameterless constructor.
/// </summary>
internal sealed class ReservedMarker
{
    internal ReservedMarker() { }
}
