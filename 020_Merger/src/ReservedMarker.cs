/// <summary>
/// Sealed class with no members beyond a parameterless constructor.
/// </summary>
internal sealed class ReservedMarker
{
    public ReservedMarker()
    {
    }
}
