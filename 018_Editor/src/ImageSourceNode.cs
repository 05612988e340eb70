/// <summary>
/// Sealed element node marked with IItemMarker, with only an empty constructor.
/// </summary>
internal sealed class ImageSourceNode : ElementNodeBase, IItemMarker
{
    public ImageSourceNode()
    {
    }
}
