/// <summary>
/// Holds no fields or behaviour beyond an empty parameterless constructor.
/// </summary>
internal sealed class ReservedBlockMarker
{
    public ReservedBlockMarker()
    {
    }
}
