/// <summary>
/// Type with no members, carrying no state or behaviour.
/// </summary>
internal sealed class EmptyMarker
{
}
