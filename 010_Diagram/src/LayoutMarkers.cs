/// <summary>
/// Holds two empty nested classes that have no members or behavior.
/// </summary>
internal sealed class LayoutMarkers
{
    internal sealed class EmptyMarkerOne
    {
    }

    internal sealed class EmptyMarkerTwo
    {
    }
}
