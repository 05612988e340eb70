/// <summary>
/// Sealed type with only an empty parameterless constructor and no state.
/// </summary>
internal sealed class Marker
{
    public Marker()
    {
    }
}
