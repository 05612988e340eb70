/// <summary>
/// Sealed ElementBase2 node marked with IItemMarker, with an empty constructor.
/// </summary>
internal sealed class DefaultHtmlNode : ElementBase2, IItemMarker
{
    public DefaultHtmlNode()
    {
    }
}
