/// <summary>
/// An empty sealed class with no fields or behaviour.
/// </summary>
internal sealed class Marker
{
}
